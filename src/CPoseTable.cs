/// <summary>
/// It has no members of its own; GUtTableLoader's behaviour applies unchanged.
/// </summary>
public class CPoseTable : GUtTableLoader
{
}
