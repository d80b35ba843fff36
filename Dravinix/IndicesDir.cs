/*
 * Directions valued 0 to 15: NORMAL, then single, two, three and four-way compass combinations.
 */
using UnityEngine;

internal enum IndicesDir
{
    NORMAL = 0x0,
    NORTH,
    SOUTH,
    WEST,
    EAST,
    NORTH_WEST,
    NORTH_EAST,
    SOUTH_WEST,
    SOUTH_EAST,
    WEST_NORTH_EAST,
    NORTH_EAST_SOUTH,
    EAST_SOUTH_WEST,
    SOUTH_WEST_NORTH,
    NORTH_EAST_SOUTH_WEST,
    NORTH_SOUTH,
    WEST_EAST
}
