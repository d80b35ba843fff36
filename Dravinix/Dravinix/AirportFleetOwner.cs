/*
 * Who owns an airport fleet relative to the local player, from Player (0) to OtherPlayer (3).
 */
namespace Dravinix
{
    public enum AirportFleetOwner
    {
        Player = 0,
        PlayerTeam = 1,
        OtherTeam = 2,
        OtherPlayer = 3,
    }
}
