/// <summary>
/// It declares no members, so it loads just as GUtTableLoader does.
/// </summary>
public class CFriendBonusTable : GUtTableLoader
{
}
