// Replacement for the JSONObject library (the members Texture2DExt calls), handing on to
// System.Text.Json.
using System.Text.Json;

public class JSONObject
{
	JsonElement m_Element;
	bool m_bHasValue;

	public JSONObject()
	{
	}

	/// <summary>Parses the text; a leading byte-order mark is skipped, bad text gives an empty object.</summary>
	public JSONObject( string json )
	{
		try
		{
			using( JsonDocument doc = JsonDocument.Parse( json.TrimStart( '\uFEFF' ) ) )
			{
				m_Element = doc.RootElement.Clone();
				m_bHasValue = true;
			}
		}
		catch( JsonException )
		{
		}
	}

	JSONObject( JsonElement element )
	{
		m_Element = element;
		m_bHasValue = true;
	}

	public bool HasField( string name )
	{
		JsonElement child;
		return m_bHasValue && m_Element.ValueKind == JsonValueKind.Object && m_Element.TryGetProperty( name, out child );
	}

	public JSONObject GetField( string name )
	{
		JsonElement child;
		if( HasField( name ) && m_Element.TryGetProperty( name, out child ) )
		{
			return new JSONObject( child );
		}
		return null;
	}

	public JSONObject this[string name]
	{
		get { return GetField( name ); }
	}

	/// <summary>The number, 0 when this is not one.</summary>
	public float n
	{
		get { return m_bHasValue && m_Element.ValueKind == JsonValueKind.Number ? (float)m_Element.GetDouble() : 0f; }
	}
}
