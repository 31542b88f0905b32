/// <summary>
/// Parses tab-separated text as the base does, checking only each row's cell count.
/// </summary>
public class HorseSkillTable : GUtTableLoader
{
}
