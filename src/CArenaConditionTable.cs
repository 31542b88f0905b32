/*
 * ParseRow reads the first three cells as integers and returns false if any of them fails, so a
 * bad row stores nothing. Clear empties the whole map.
 */
using System.Collections.Generic;

/// <summary>Arena entry conditions: Arena, Step, Level, by arena and then step.</summary>
public class CArenaConditionTable : GUtTableLoader
{
	public Dictionary<int, Dictionary<int, CArenaConditionEntry>> m_mapArenaCondition = new Dictionary<int, Dictionary<int, CArenaConditionEntry>>();

	protected override void Clear()
	{
		m_mapArenaCondition.Clear();
	}

	protected override bool ParseRow( string[] cells )
	{
		CArenaConditionEntry entry = new CArenaConditionEntry();
		if( !int.TryParse( cells[0], out entry.m_iArena ) || !int.TryParse( cells[1], out entry.m_iStep ) ||
			!int.TryParse( cells[2], out entry.m_iLevel ) )
		{
			return false;
		}
		if( !m_mapArenaCondition.ContainsKey( entry.m_iArena ) )
		{
			m_mapArenaCondition[entry.m_iArena] = new Dictionary<int, CArenaConditionEntry>();
		}
		// A later row with the same arena and step replaces the earlier entry instead of failing.
		m_mapArenaCondition[entry.m_iArena][entry.m_iStep] = entry;
		return true;
	}
}
