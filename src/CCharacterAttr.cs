/// <summary>Names of the character attributes; a saved value is kept under "PC_" + name.</summary>
public class CCharacterAttr
{
	public static string[] m_AttrString = new string[]
	{
		"Lv", "Exp", "HP", "MP", "Atk", "Def", "Str", "Agi", "Silver", "Fp", "Diamond", "Honor",
	};
}
