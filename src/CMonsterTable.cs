/// <summary>
/// It adds no fields or overrides; GUtTableLoader does all of the loading.
/// </summary>
public class CMonsterTable : GUtTableLoader
{
}
