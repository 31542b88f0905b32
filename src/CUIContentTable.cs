using System.Collections.Generic;

/// <summary>Texts of one language by id: ID, Text ("\n" in a text is a line break).</summary>
public class CUIContentTable : GUtTableLoader
{
	public Dictionary<int, CUIContentEntry> m_mapEntry = new Dictionary<int, CUIContentEntry>();

	protected override void Clear()
	{
		m_mapEntry.Clear();
	}

	protected override bool ParseRow( string[] cells )
	{
		CUIContentEntry entry = new CUIContentEntry();
		if( !int.TryParse( cells[0], out entry.m_iID ) )
		{
			return false;
		}
		entry.m_Text = cells[1].Replace( "\\n", "\n" );
		m_mapEntry[entry.m_iID] = entry;
		return true;
	}
}
