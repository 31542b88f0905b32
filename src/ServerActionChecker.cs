using UnityEngine;

/// <summary>
/// The bonus actions the game server runs now: for each mode (Camelot, Arena, Arena02) a rate of
/// silver, experience and fp, in use when the server names it ("Arena_Silver_Bonus" = 1.5).
/// </summary>
public class ServerActionChecker
{
	static ServerActionChecker m_Instance = new ServerActionChecker();

	public static ServerActionChecker Instance
	{
		get { return m_Instance; }
	}

	public bool Use_Camelot_Silver_Bonus, Use_Camelot_Exp_Bonus, Use_Camelot_Fp_Bonus;
	public float Camelot_Silver_Bonus, Camelot_Exp_Bonus, Camelot_Fp_Bonus;
	public bool Use_Arena_Silver_Bonus, Use_Arena_Exp_Bonus, Use_Arena_Fp_Bonus;
	public float Arena_Silver_Bonus, Arena_Exp_Bonus, Arena_Fp_Bonus;
	public bool Use_Arena02_Silver_Bonus, Use_Arena02_Exp_Bonus, Use_Arena02_Fp_Bonus;
	public float Arena02_Silver_Bonus, Arena02_Exp_Bonus, Arena02_Fp_Bonus;

	public void QueryServerAction()
	{
		K1DBRequest.GetServerAction( _OnResponse );
	}

	/// <summary>Rows of [name, rate]; the actions the server does not name are off.</summary>
	void _OnResponse( DBResultSet rs )
	{
		foreach( System.Reflection.FieldInfo f in GetType().GetFields() )
		{
			if( f.FieldType == typeof( bool ) )
			{
				f.SetValue( this, false );
			}
		}
		while( rs.FetchRow() )
		{
			string sName = rs.GetFieldString( 0 );
			float fRate;
			System.Reflection.FieldInfo use = GetType().GetField( "Use_" + sName );
			if( use != null && float.TryParse( rs.GetFieldString( 1 ), System.Globalization.NumberStyles.Float,
				System.Globalization.CultureInfo.InvariantCulture, out fRate ) )
			{
				use.SetValue( this, true );
				GetType().GetField( sName ).SetValue( this, fRate );
			}
			else
			{
				Debug.Log( "Unknown server action " + sName );
			}
		}
	}
}
