using System.Collections.Generic;

/// <summary>Store items: ID, Type, then the item's other cells.</summary>
public class StoreTable : GUtTableLoader
{
	public Dictionary<int, StoreTableEntry> m_mapEntry = new Dictionary<int, StoreTableEntry>();
	public Dictionary<int, int> m_mapOrderCount = new Dictionary<int, int>();

	protected override void Clear()
	{
		m_mapEntry.Clear();
	}

	protected override bool ParseRow( string[] cells )
	{
		StoreTableEntry entry = new StoreTableEntry();
		if( !int.TryParse( cells[0], out entry.m_iID ) || !int.TryParse( cells[1], out entry.m_iType ) )
		{
			return false;
		}
		m_mapEntry[entry.m_iID] = entry;
		return true;
	}

	/// <summary>Counts the items of each type, the order of a shop tab.</summary>
	public void ComputeOrderCount()
	{
		m_mapOrderCount.Clear();
		foreach( StoreTableEntry entry in m_mapEntry.Values )
		{
			int iCount;
			m_mapOrderCount.TryGetValue( entry.m_iType, out iCount );
			m_mapOrderCount[entry.m_iType] = iCount + 1;
		}
	}
}
