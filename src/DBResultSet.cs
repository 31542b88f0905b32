using System.Collections.Generic;

/// <summary>Rows of a game server answer; FetchRow makes the next row current.</summary>
public class DBResultSet
{
	List<string[]> m_Rows;
	int m_iCurrent = -1;

	public DBResultSet( List<string[]> rows )
	{
		m_Rows = rows;
	}

	public int RowCount()
	{
		return m_Rows.Count;
	}

	public int ColumnCount()
	{
		return m_Rows.Count > 0 ? m_Rows[0].Length : 0;
	}

	public bool FetchRow()
	{
		if( m_iCurrent + 1 >= m_Rows.Count )
		{
			return false;
		}
		m_iCurrent++;
		return true;
	}

	public string GetFieldString( int iColumn )
	{
		return m_Rows[m_iCurrent][iColumn];
	}
}
