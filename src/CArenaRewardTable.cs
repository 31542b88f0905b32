/// <summary>
/// It adds nothing of its own; rows load exactly as in GUtTableLoader.
/// </summary>
public class CArenaRewardTable : GUtTableLoader
{
}
