/*
 * Holds one duel setup (the NPC plane, the AI ID and the game time), set once by the constructor
 * and exposed only through read-only properties.
 */
using UnityEngine;

/// <summary>
/// 决斗数据对象
/// </summary>
public class DuelData {

	private int npcPlane;
	private int aiID;
	private int gameTime;

	public DuelData (int npcPlane, int aiID, int gameTime)
	{
		this.npcPlane = npcPlane;
		this.aiID = aiID;
		this.gameTime = gameTime;
	}

	public int NpcPlane {
		get {
			return this.npcPlane;
		}
	}

	public int AiID {
		get {
			return this.aiID;
		}
	}

	public int GameTime {
		get {
			return this.gameTime;
		}
	}

	public override string ToString ()
	{
		return string.Format ("[DuelData: npcPlane={0}, aiID={1}, gameTime={2}]", npcPlane, aiID, gameTime);
	}
}
