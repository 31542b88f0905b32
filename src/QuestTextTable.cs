/// <summary>
/// Keeps no entries; a row fails only when its cell count differs.
/// </summary>
public class QuestTextTable : GUtTableLoader
{
}
