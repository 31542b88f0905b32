/// <summary>
/// Uses the base parser unchanged: each row is accepted and nothing is kept.
/// </summary>
public class LevelTipTable : GUtTableLoader
{
}
