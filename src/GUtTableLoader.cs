using System.Collections.Generic;

/// <summary>
/// Base of the data tables: text of tab-separated rows under a title row. Each row must have as
/// many cells as the title row, and the table class must accept it.
/// </summary>
public class GUtTableLoader
{
	public bool ParseText( string text )
	{
		return ParseText( text, false );
	}

	/// <summary>With bClear the entries loaded before are dropped first.</summary>
	public bool ParseText( string text, bool bClear )
	{
		if( bClear )
		{
			Clear();
		}
		string[] lines = text.Replace( "\r", string.Empty ).Split( '\n' );
		if( lines[0].Length == 0 )
		{
			return false;
		}
		int iColumns = lines[0].Split( '\t' ).Length;
		for( int i = 1; i < lines.Length; i++ )
		{
			if( lines[i].Trim().Length == 0 )
			{
				continue;
			}
			string[] cells = lines[i].Split( '\t' );
			if( cells.Length != iColumns || !ParseRow( cells ) )
			{
				return false;
			}
		}
		return true;
	}

	protected virtual void Clear()
	{
	}

	protected virtual bool ParseRow( string[] cells )
	{
		return true;
	}
}
