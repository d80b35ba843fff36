/*
 * Team request display message that adds a medal count to the base fields.
 */
using System;

[Serializable]
public class DisplayTeamRequestMsg : DisplayMsg
{
	public int medal;
}
