using System.Collections.Generic;

/// <summary>Quests: ID, Level (the player level from which the quest is given).</summary>
public class QuestTable : GUtTableLoader
{
	public Dictionary<int, int> m_mapLevel = new Dictionary<int, int>();

	protected override void Clear()
	{
		m_mapLevel.Clear();
	}

	protected override bool ParseRow( string[] cells )
	{
		int iID, iLevel;
		if( !int.TryParse( cells[0], out iID ) || !int.TryParse( cells[1], out iLevel ) )
		{
			return false;
		}
		m_mapLevel[iID] = iLevel;
		return true;
	}
}
