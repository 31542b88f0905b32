/// <summary>
/// It declares no members, so it behaves exactly as its GUtTableLoader base does.
/// </summary>
public class AchievementTable : GUtTableLoader
{
}
