/// <summary>
/// It adds no members; parsing and storage are those of GUtTableLoader.
/// </summary>
public class CItemNameTable : GUtTableLoader
{
}
