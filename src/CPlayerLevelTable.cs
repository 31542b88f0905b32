using System.Collections.Generic;

/// <summary>The cells of each level's row, by the level in the first column.</summary>
public class CPlayerLevelTable : GUtTableLoader
{
	public Dictionary<int, string[]> m_mapEntry = new Dictionary<int, string[]>();

	protected override void Clear()
	{
		m_mapEntry.Clear();
	}

	protected override bool ParseRow( string[] cells )
	{
		int iLevel;
		if( !int.TryParse( cells[0], out iLevel ) )
		{
			return false;
		}
		m_mapEntry[iLevel] = cells;
		return true;
	}
}
