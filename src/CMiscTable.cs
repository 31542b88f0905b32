/// <summary>
/// It has no members, so it behaves exactly as its GUtTableLoader base.
/// </summary>
public class CMiscTable : GUtTableLoader
{
}
