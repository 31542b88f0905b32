/// <summary>
/// One store item: ID and Type, as StoreTable.ParseRow reads them.
/// </summary>
public class StoreTableEntry
{
	public int m_iID;
	public int m_iType;
}
