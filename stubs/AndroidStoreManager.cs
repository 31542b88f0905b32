// Stand-in for the Google Play store: it is set up at once and only logs the item queries.
// Nothing is ever bought.
using System;
using UnityEngine;

public class AndroidStoreManager
{
	public static void Initialize( Action onSetup )
	{
		Debug.Log( "Store set up" );
		if( onSetup != null )
		{
			onSetup();
		}
	}

	public static void CallSearchItem( string sku )
	{
		Debug.Log( "Store query item " + sku );
	}
}
