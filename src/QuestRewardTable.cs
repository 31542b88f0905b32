/// <summary>
/// Inherits ParseText; rows are checked against the title row's column count only.
/// </summary>
public class QuestRewardTable : GUtTableLoader
{
}
