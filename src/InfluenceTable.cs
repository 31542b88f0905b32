/// <summary>
/// Accepts any row whose cells match the title row's count; stores nothing.
/// </summary>
public class InfluenceTable : GUtTableLoader
{
}
