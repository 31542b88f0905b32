/// <summary>
/// It declares no members, so it loads rows exactly as GUtTableLoader does.
/// </summary>
public class CPlayerAttrLevelTable : GUtTableLoader
{
}
