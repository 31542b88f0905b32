using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Gives the player the quests of his level: the ids go to QuestList, and QuestLevel remembers the
/// level they were given for.
/// </summary>
public class AchievementCheck
{
	public static void ReassignQuest( int iLevel )
	{
		List<int> quests = new List<int>();
		foreach( KeyValuePair<int, int> quest in CommonData.m_pQuestTable.m_mapLevel )
		{
			if( quest.Value <= iLevel )
			{
				quests.Add( quest.Key );
			}
		}
		quests.Sort();
		MPlayerPrefab.SetString( "QuestList", string.Join( ",", quests ) );
		MPlayerPrefab.SetInt( "QuestLevel", iLevel );
		Debug.Log( "Quests reassigned for level " + iLevel + ": " + string.Join( ",", quests ) );
	}

	public static void ReassignQuestIfNecessary()
	{
		int iLevel = MPlayerPrefab.GetInt( "PC_Lv", 1 );
		if( MPlayerPrefab.GetInt( "QuestLevel", 0 ) != iLevel )
		{
			ReassignQuest( iLevel );
		}
	}
}
