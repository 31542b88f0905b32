/// <summary>
/// Loads like the base table: every row with matching cell count passes.
/// </summary>
public class ScoreNPCTable : GUtTableLoader
{
}
