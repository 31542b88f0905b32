/// <summary>
/// Base parsing only: a row with too few or many cells fails.
/// </summary>
public class SkillTable : GUtTableLoader
{
}
