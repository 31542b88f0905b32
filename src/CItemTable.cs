/// <summary>
/// It declares nothing of its own beyond inheriting GUtTableLoader's loading.
/// </summary>
public class CItemTable : GUtTableLoader
{
}
