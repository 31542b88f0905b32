/// <summary>
/// It adds nothing, so it behaves just like its GUtTableLoader base class.
/// </summary>
public class CPoseRateTable : GUtTableLoader
{
}
