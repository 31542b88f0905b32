// Replacement for the MiniJSON library (only Json.Deserialize is called), handing on to
// System.Text.Json.
using System.Collections.Generic;
using System.Text.Json;

namespace MiniJSON
{
	public static class Json
	{
		/// <summary>Lists for arrays, dictionaries for objects, long/double/string/bool/null; null on bad input.</summary>
		public static object Deserialize( string json )
		{
			if( json == null )
			{
				return null;
			}
			try
			{
				using( JsonDocument doc = JsonDocument.Parse( json ) )
				{
					return _Value( doc.RootElement );
				}
			}
			catch( JsonException )
			{
				return null;
			}
		}

		static object _Value( JsonElement e )
		{
			switch( e.ValueKind )
			{
				case JsonValueKind.Array:
					List<object> list = new List<object>();
					foreach( JsonElement item in e.EnumerateArray() )
					{
						list.Add( _Value( item ) );
					}
					return list;
				case JsonValueKind.Object:
					Dictionary<string, object> dict = new Dictionary<string, object>();
					foreach( JsonProperty p in e.EnumerateObject() )
					{
						dict[p.Name] = _Value( p.Value );
					}
					return dict;
				case JsonValueKind.String:
					return e.GetString();
				case JsonValueKind.Number:
					long l;
					if( e.TryGetInt64( out l ) )
					{
						return l;
					}
					return e.GetDouble();
				case JsonValueKind.True:
					return true;
				case JsonValueKind.False:
					return false;
				default:
					return null;
			}
		}
	}
}
