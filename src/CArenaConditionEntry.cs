/// <summary>
/// It holds one parsed condition row: the arena, step and level as integers.
/// </summary>
public class CArenaConditionEntry
{
	public int m_iArena;
	public int m_iStep;
	public int m_iLevel;
}
