/*
 * Holds the game's global static configuration and data tables, chosen by a distribution operator
 * and a display language. The static Operator field decides several things: which store, misc,
 * monster and arena tables the getters return, which Resources folder and file names get loaded,
 * and which feature flags, store identifiers and payment methods ReadyForKey turns on.
 * Language-keyed getters pass the current language through CheckAllowLang, so only languages the
 * operator allows are served, with a fallback for each operator. Every table starts empty and is
 * filled once, the first time ReadyToUse is read, so Operator must be set before any table,
 * UIContent or ReadyToUse is touched. LoadScene routes scene changes through an empty scene and
 * records the target name.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;

public class CommonData
{
	public enum ELANG
	{
		LANG_ENG,
		LANG_TW,
		LANG_CN,
		LANG_KR,
		LANG_JP,
		LANG_DE,
		LANG_FR,
	}

    /// <summary>
    /// Stays empty unless ReadyForKey runs the OPERATOR_IS branch, which sets it together with
    /// CheckUpdate.
    /// </summary>
    public static string URLAndroidOnlineVersion = string.Empty;
    /// <summary>
    /// Most of this class branches on this value: the table getters, the loaders, op_suffix,
    /// OperatorString and ReadyForKey. Changing it after ReadyToUse has run reloads nothing, so the
    /// getters would then return tables that were never filled.
    /// </summary>
    public static OPERATOR Operator = OPERATOR.OPERATOR_IS;

	 /// <summary>
	 /// Declaration order matters because op_suffix casts these values to int to index
	 /// operator_suffixes. A new operator must go at the same position here and in that array.
	 /// </summary>
	 public enum OPERATOR 
	{
		OPERATOR_GENERAL,   
        OPERATOR_KR,
		OPERATOR_TW,
        OPERATOR_JP,
		OPERATOR_EU,
		OPERATOR_WO,
		OPERATOR_IS,
		OPERATOR_TW_TWM,
		OPERATOR_TW_CHT,
		OPERATOR_INC
    }

    /// <summary>
    /// CheckLang compares these codes with MutiLanguage.GetCurLanguage() by exact, case-sensitive
    /// match. The fallback used when a code is missing lives in CheckAllowLang, not here.
    /// </summary>
    public static string[] GENERAL_ALLOWLANG = { "ENG", "TW", "CN" };
    public static string[] KR_ALLOWLANG = { "ENG", "KR" };
    public static string[] JP_ALLOWLANG = { "ENG", "JP" };
    public static string[] EU_ALLOWLANG = { "ENG", "DE", "FR" };
    public static string[] TW_ALLOWLANG = { "ENG", "TW", "CN" };
    public static string[] WO_ALLOWLANG = { "CN" };
    public static string[] IS_ALLOWLANG = { "ENG", "TW", "CN" };
    public static string[] TW_TWM_ALLOWLANG = { "ENG", "TW", "CN" };
    public static string[] TW_CHT_ALLOWLANG = { "ENG", "TW", "CN" };
    public static string[] INC_ALLOWLANG = { "ENG", "KR", "JP" };


    //if Operator == OPERATOR_GENERAL, use general key
    static string[] operator_suffixes = { string.Empty,
                                           "_KR",
                                           "_TW",
                                            "_JP_IOS",
                                            "_EU",
                                            "_WO",
                                            "_IS",
	                                        "_TWM",
	                                        "_CHT",
	                                        "_INC"};
    /// <summary>
    /// Indexes operator_suffixes by the numeric value of Operator. OPERATOR_IS is the seventh value
    /// (6) and yields "_IS", while OPERATOR_GENERAL (0) yields an empty string. A cast value
    /// outside 0 to 9 throws IndexOutOfRangeException.
    /// </summary>
    public static string op_suffix
    {
        get
        {
            return operator_suffixes[(int)Operator];
        }
    }

    //FEATURE
    public static bool UseCheatCode = false;
    /// <summary>
    /// These are defaults. ReadyForKey overwrites several of them per operator (UseTapjoy,
    /// UseTapjoyAD, Arena02, Use_WO_Func, useiCloud, UseFriend, UseBackupData), so their final
    /// values exist only after ReadyToUse has run.
    /// </summary>
    public static bool Lite = false;
    public static bool MainPageLite = false;
    public static bool DownloadBulletin = true;
    public static bool LastVersion = true;
    public static bool useiCloud = false;
    public static bool UseMADS = false;
    public static bool UseTapjoy = false;
    public static bool UseTapjoyAD = true;
    public static bool UseFriend = true;
    public static bool UseBackupData = true;
    public static bool Arena02 = false;
    public static bool UseDynamicIAPDisplay = false;
	public static bool CheckUpdate = false;
	public static bool UseFacebookAD = false;
	public static bool UseServerBonusAction = false;
    public static bool Use_WO_Func = false;

    // APP URLs
    public static string AppID = "YOUR_APPLE_APP_ID";
    /// <summary>
    /// Operators whose ReadyForKey branch does not overwrite these keep the values declared here.
    /// EU, KR, JP and INC replace some of them.
    /// </summary>
    public static string FacebookAppID = "YOUR_FACEBOOK_APP_ID";
    public static string FacebookADAppID = string.Empty;
    public static string FaceBookURL = "https://www.facebook.com/ApocalypseKnights";
    public static string AppleStoreURL = "https://itunes.apple.com/us/app/apocalypse-knights/idYOUR_APPLE_APP_ID?ls=1&mt=8";

    /// <summary>
    /// Keys of PaymentMethod; ReadyForKey decides which of them are present for the current
    /// operator.
    /// </summary>
    public enum EPayment
    {
        TWM,
        GOOGLEPLAY,
        TSTORE,
        CHT
    }

    /// <summary>
    /// Starts empty, and ReadyForKey adds entries for the current operator. Every value it writes
    /// is true, so a key's presence is what marks a method as offered. For OPERATOR_IS, TWM is
    /// added only when the MCC string matches.
    /// </summary>
    public static Dictionary<EPayment, bool> PaymentMethod = new Dictionary<EPayment, bool>();

    /// <summary>
    /// Builds the display text once and caches it in m_sVersionInfo, and later reads return the
    /// cached text. Changes to language, operator or play time after the first read therefore do
    /// not show up.
    /// </summary>
    public static string VersionInfo
    {
        get
        {
            // An empty cache means the text has not been built yet. The concatenations below never
            // produce an empty string, so the build runs only once.
            if (m_sVersionInfo == string.Empty)
            {
                string version = "0.0.33";
                // A non-empty version from ServerInterface wins. The operator chain below only
                // supplies a fallback when that version is empty.
                string apk_version = ServerInterface.Version();
                string lang = ServerInterface.GetLanguage();

                if (apk_version != string.Empty)
                {
                    version = apk_version;
                }
                else if (Operator == OPERATOR.OPERATOR_KR)
                {
                    version = "1.0.0";
                }
                else if (Operator == OPERATOR.OPERATOR_JP)
                {
                    version = "1.0.0";
                }
                else if (Operator == OPERATOR.OPERATOR_EU)
                {
                    version = "1.0.0";
                }
                else if (Operator == OPERATOR.OPERATOR_WO)
                {
                    version = "1.0.0";
                }
                else if (Operator == OPERATOR.OPERATOR_IS)
                {
                    version = "1.0.0";
                }
                else if (Operator == OPERATOR.OPERATOR_TW_TWM)
                {
                    version = "1.0.0";
                }
                else if (Operator == OPERATOR.OPERATOR_TW_CHT)
                {
                    version = "1.0.0";
                }
                else if (Operator == OPERATOR.OPERATOR_INC)
                {
                    version = "1.0.0";
                }                    
                else 
                {
                    // Reached when the reported version is empty and Operator is OPERATOR_GENERAL
                    // or OPERATOR_TW, the two values the chain above does not list.
                    version = "0.0.1";
                }

                // The label is chosen separately from the version. OPERATOR_WO and
                // OPERATOR_GENERAL have no branch of their own and fall to the Universal text,
                // which OPERATOR_INC also uses explicitly.
                if (Operator == OPERATOR.OPERATOR_KR)
                {
                    m_sVersionInfo = "Apocalypse Knights\n" + "\nKorea Version " + version + " ";
                }
                else if (Operator == OPERATOR.OPERATOR_JP)
                {
                    m_sVersionInfo = "Apocalypse Knights\n" + "\nJapan Version " + version + " ";
                }
                else if (Operator == OPERATOR.OPERATOR_TW)
                {
                    m_sVersionInfo = "Apocalypse Knights\n" + "\nTaiwan Version " + version + " ";
                }
                else if (Operator == OPERATOR.OPERATOR_EU)
                {
                    m_sVersionInfo = "Apocalypse Knights\n" + "\nEU Version " + version + " ";
                }
				else if (Operator == OPERATOR.OPERATOR_IS)
				{
					m_sVersionInfo = "Apocalypse Knights\n" + "\nGlobal Version " + version + " ";
				}
	            else if (Operator == OPERATOR.OPERATOR_TW_TWM)
	            {
		            m_sVersionInfo = "Apocalypse Knights\n" + "\nTaiwan Version " + version + " ";
	            }
	            else if (Operator == OPERATOR.OPERATOR_TW_CHT)
	            {
		            m_sVersionInfo = "Apocalypse Knights\n" + "\nTaiwan Version " + version + " ";
	            }
	            else if (Operator == OPERATOR.OPERATOR_INC)
	            {
		            m_sVersionInfo = "Apocalypse Knights\n" + "\nUniversal Version " + version + " ";
	            }
				else
				{
					m_sVersionInfo = "Apocalypse Knights\n" + "\nUniversal Version " + version + " ";
				}

                // Appends the language reported by ServerInterface.GetLanguage(), not the in-game
                // MutiLanguage setting that the table getters use.
                m_sVersionInfo += "\n\n" + lang;
                // Divides the stored PR_PlayTime integer by 60.0f, so 150 shows as "( 2.5 )" and a
                // missing key shows as "( 0 )".
                m_sVersionInfo += "( " + (MPlayerPrefab.GetInt("PR_PlayTime", 0) / 60.0f)+ " )";
            }
            return m_sVersionInfo;
        }
    }
	static string m_sVersionInfo = string.Empty;

    #region BASE TABLE
    /// <summary>
    /// These shared tables are constructed empty when the class initializes and filled only by
    /// ReadyToUse. Reading their contents before then finds no entries.
    /// </summary>
    public static CItemTable        m_pItemTable = new CItemTable();
    public static CPlayerLevelTable m_pPlayerLevelTable = new CPlayerLevelTable();
    public static CPlayerAttrLevelTable m_pPlayerAttrLevelTable = new CPlayerAttrLevelTable();
    public static InfluenceTable     m_pInfluenceTable = new InfluenceTable();
    public static CPoseRateTable    m_pPoseRateTable = new CPoseRateTable();
    public static CPoseTable        m_pPoseTable = new CPoseTable();
    public static BscDataParser      m_pBscData = new BscDataParser();
    public static SkillTable         m_pSkillTable = new SkillTable();
    public static HorseSkillTable    m_pHorseSkillTable = new HorseSkillTable();
    public static CFriendBonusTable   m_pFriendBonusTable = new CFriendBonusTable();
	public static QuestTable         m_pQuestTable = new QuestTable();
	public static QuestRewardTable      m_pQuestRewardTable = new QuestRewardTable();
	public static ScoreNPCTable		m_pScoreNPCTable = new ScoreNPCTable();
    /// <summary>
    /// Filled from score_npc_table_cht for every operator, alongside m_pScoreNPCTable.
    /// </summary>
    public static ScoreNPCTable m_pScoreNPCTableTW = new ScoreNPCTable();

    //ui_content
    public static CUIContentTable m_pUIContentTableENG = new CUIContentTable();
    /// <summary>
    /// There is one table per language. Only the ones the current operator's _LoadUIContent branch
    /// loads get filled; the rest stay empty.
    /// </summary>
    public static CUIContentTable m_pUIContentTableTW = new CUIContentTable();
    public static CUIContentTable m_pUIContentTableCN = new CUIContentTable();
    public static CUIContentTable m_pUIContentTableKR = new CUIContentTable();
    public static CUIContentTable m_pUIContentTableJP = new CUIContentTable();
    public static CUIContentTable m_pUIContentTableDE = new CUIContentTable();
    public static CUIContentTable m_pUIContentTableFR = new CUIContentTable();
	/// <summary>
	/// Resolves the current language through CheckAllowLang and returns the matching table. With
	/// Operator KR and current language "JP", the code resolves to "KR" and this returns
	/// m_pUIContentTableKR. It is re-evaluated on every read, so a language change takes effect at
	/// once.
	/// </summary>
	public static CUIContentTable m_pUIContentTable
    {
		get
		{
            string allow_lang = CheckAllowLang(MutiLanguage.GetCurLanguage());
            switch (allow_lang)
			{
				case "ENG":
					return m_pUIContentTableENG;
				case "TW":
					return m_pUIContentTableTW;
				case "KR":
					return m_pUIContentTableKR;
				case "CN":
					return m_pUIContentTableCN;
                case "JP":
                    return m_pUIContentTableJP;
                case "DE":
                    return m_pUIContentTableDE;
                case "FR":
                    return m_pUIContentTableFR;
				default:
					return m_pUIContentTableENG;
			}
		}
    }

    //item_name
    public static CItemNameTable m_pItemNameTableENG = new CItemNameTable();
    /// <summary>
    /// Same layout as the UI content tables: seven per-language instances, of which only those in
    /// the current operator's _LoadItem branch get filled.
    /// </summary>
    public static CItemNameTable m_pItemNameTableTW = new CItemNameTable();
    public static CItemNameTable m_pItemNameTableCN = new CItemNameTable();
    public static CItemNameTable m_pItemNameTableKR = new CItemNameTable();
    public static CItemNameTable m_pItemNameTableJP = new CItemNameTable();
    public static CItemNameTable m_pItemNameTableDE = new CItemNameTable();
    public static CItemNameTable m_pItemNameTableFR = new CItemNameTable();
	/// <summary>
	/// Same lookup as m_pUIContentTable: the language passes through CheckAllowLang, then one of
	/// the seven item name tables is picked.
	/// </summary>
	public static CItemNameTable m_pItemNameTable
	{
		get
		{
            string allow_lang = CheckAllowLang(MutiLanguage.GetCurLanguage());
            switch (allow_lang) 
			{
				case "ENG":
					return m_pItemNameTableENG;
				case "TW":
					return m_pItemNameTableTW;
				case "CN":
					return m_pItemNameTableCN;
				case "KR":
					return m_pItemNameTableKR;
                case "JP":
                    return m_pItemNameTableJP;
                case "DE":
                    return m_pItemNameTableDE;
                case "FR":
                    return m_pItemNameTableFR;
				default:
					return m_pItemNameTableENG;
            }
        }
    }

    /// <summary>
    /// Achievement text per language, filled by _LoadAchievement according to Operator.
    /// </summary>
    public static AchievementTable m_pAchievementTableENG = new AchievementTable();
    public static AchievementTable m_pAchievementTableTW = new AchievementTable();
    public static AchievementTable m_pAchievementTableCN = new AchievementTable();
    public static AchievementTable m_pAchievementTableKR = new AchievementTable();
    public static AchievementTable m_pAchievementTableJP = new AchievementTable();
    public static AchievementTable m_pAchievementTableDE = new AchievementTable();
    public static AchievementTable m_pAchievementTableFR = new AchievementTable();

	/// <summary>
	/// Picks the achievement table for the allowed form of the current language. With Operator EU
	/// and "JP", the code resolves to "ENG" and this returns m_pAchievementTableENG.
	/// </summary>
	public static AchievementTable m_pAchievementTable
	{
		get
		{
            string allow_lang = CheckAllowLang(MutiLanguage.GetCurLanguage());
            switch (allow_lang) 
			{
				case "ENG":
					return m_pAchievementTableENG;
				case "TW":
					return m_pAchievementTableTW;
				case "CN":
					return m_pAchievementTableCN;
				case "KR":
					return m_pAchievementTableKR;
                case "JP":
                    return m_pAchievementTableJP;
                case "DE":
                    return m_pAchievementTableDE;
                case "FR":
                    return m_pAchievementTableFR;
				default:
					return m_pAchievementTableENG;
            }
        }
    }

    /// <summary>
    /// Quest text per language, filled by _LoadQuest. The language-independent quest data lives in
    /// m_pQuestTable.
    /// </summary>
    public static QuestTextTable m_pQuestTextTableENG = new QuestTextTable();
    public static QuestTextTable m_pQuestTextTableTW = new QuestTextTable();
    public static QuestTextTable m_pQuestTextTableCN = new QuestTextTable();
    public static QuestTextTable m_pQuestTextTableKR = new QuestTextTable();
    public static QuestTextTable m_pQuestTextTableJP = new QuestTextTable();
    public static QuestTextTable m_pQuestTextTableDE = new QuestTextTable();
    public static QuestTextTable m_pQuestTextTableFR = new QuestTextTable();
    /// <summary>
    /// Same language resolution as the other text getters, returning the quest text table for the
    /// allowed language.
    /// </summary>
    public static QuestTextTable m_pQuestTextTable
    {
        get
        {
            string allow_lang = CheckAllowLang(MutiLanguage.GetCurLanguage());
            switch (allow_lang)
            {
                case "ENG":
                    return m_pQuestTextTableENG;
                case "TW":
                    return m_pQuestTextTableTW;
                case "CN":
                    return m_pQuestTextTableCN;
                case "KR":
                    return m_pQuestTextTableKR;
                case "JP":
                    return m_pQuestTextTableJP;
                case "DE":
                    return m_pQuestTextTableDE;
                case "FR":
                    return m_pQuestTextTableFR;
                default:
                    return m_pQuestTextTableENG;
            }
        }
    }

    /// <summary>
    /// Level tip text per language, filled by _LoadLevelTip.
    /// </summary>
    public static LevelTipTable m_pLevelTipTableENG = new LevelTipTable();
    public static LevelTipTable m_pLevelTipTableTW = new LevelTipTable();
    public static LevelTipTable m_pLevelTipTableCN = new LevelTipTable();
    public static LevelTipTable m_pLevelTipTableKR = new LevelTipTable();
    public static LevelTipTable m_pLevelTipTableJP = new LevelTipTable();
    public static LevelTipTable m_pLevelTipTableDE = new LevelTipTable();
    public static LevelTipTable m_pLevelTipTableFR = new LevelTipTable();
    /// <summary>
    /// Operator WO allows only "CN", so under WO any current language resolves to "CN" and this
    /// returns m_pLevelTipTableCN.
    /// </summary>
    public static LevelTipTable m_pLevelTipTable
    {
        get
        {
            string allow_lang = CheckAllowLang(MutiLanguage.GetCurLanguage());
            switch (allow_lang)
            {
                case "ENG":
                    return m_pLevelTipTableENG;
                case "TW":
                    return m_pLevelTipTableTW;
                case "CN":
                    return m_pLevelTipTableCN;
                case "KR":
                    return m_pLevelTipTableKR;
                case "JP":
                    return m_pLevelTipTableJP;
                case "DE":
                    return m_pLevelTipTableDE;
                case "FR":
                    return m_pLevelTipTableFR;
                default:
                    return m_pLevelTipTableENG;
            }
        }
    }

    /// <summary>
    /// Unlike the text tables, store tables are keyed by Operator, with one instance per operator.
    /// UN serves OPERATOR_GENERAL.
    /// </summary>
    public static StoreTable m_pStoreTableUN = new StoreTable();
    public static StoreTable m_pStoreTableKR = new StoreTable();
    public static StoreTable m_pStoreTableJP = new StoreTable();
    public static StoreTable m_pStoreTableTW = new StoreTable();
    public static StoreTable m_pStoreTableEU = new StoreTable();
    public static StoreTable m_pStoreTableWO = new StoreTable();
    public static StoreTable m_pStoreTableIS = new StoreTable();
    public static StoreTable m_pStoreTableTWM = new StoreTable();
    public static StoreTable m_pStoreTableCHT = new StoreTable();
    public static StoreTable m_pStoreTableINC = new StoreTable();

    /// <summary>
    /// Every operator has its own case here. OPERATOR_GENERAL and any out-of-range value reach the
    /// default and get m_pStoreTableUN. _LoadStore fills only the table for the current Operator.
    /// </summary>
    public static StoreTable m_pStoreTable
    {
        get
        {
            switch (Operator) 
            {
				case OPERATOR.OPERATOR_KR:
                    return m_pStoreTableKR; 
				case OPERATOR.OPERATOR_JP:
                    return m_pStoreTableJP;  
				case OPERATOR.OPERATOR_TW:
                    return m_pStoreTableTW; 
				case OPERATOR.OPERATOR_EU:
                    return m_pStoreTableEU;
				case OPERATOR.OPERATOR_WO:
                    return m_pStoreTableWO;
				case OPERATOR.OPERATOR_TW_TWM:
					return m_pStoreTableTWM;
				case OPERATOR.OPERATOR_IS:
					return m_pStoreTableIS;
				case OPERATOR.OPERATOR_TW_CHT:
					return m_pStoreTableCHT;
				case OPERATOR.OPERATOR_INC:
					return m_pStoreTableINC;
				default:
                    return m_pStoreTableUN;
            }
        }
    } 
		

    /// <summary>
    /// Only five operators have their own misc table. All others share m_pMiscTableUN, matching the
    /// default branch of _LoadMisc.
    /// </summary>
    public static CMiscTable m_pMiscTableUN = new CMiscTable();
    public static CMiscTable m_pMiscTableWO = new CMiscTable();
	public static CMiscTable m_pMiscTableIS = new CMiscTable();
	public static CMiscTable m_pMiscTableTWM = new CMiscTable();
	public static CMiscTable m_pMiscTableCHT = new CMiscTable();
	public static CMiscTable m_pMiscTableINC = new CMiscTable();

    /// <summary>
    /// KR, JP, TW, EU and GENERAL fall to the default, the same split _LoadMisc uses, so getter and
    /// loader agree on which instance holds data. Adding an operator case to one of them needs the
    /// same case in the other.
    /// </summary>
    public static CMiscTable m_pMiscTable
    {
        get
        {
            switch (Operator) 
            {   
                case OPERATOR.OPERATOR_WO:
                    return m_pMiscTableWO;
				case OPERATOR.OPERATOR_TW_TWM:
					return m_pMiscTableTWM;
				case OPERATOR.OPERATOR_IS:
					return m_pMiscTableIS;
				case OPERATOR.OPERATOR_TW_CHT:
					return m_pMiscTableCHT;
				case OPERATOR.OPERATOR_INC:
					return m_pMiscTableINC;
				default:
                    return m_pMiscTableUN;
            }
        }
    }
	
		/// <summary>
		/// Same split as the misc tables (five own tables plus a shared one), filled by
		/// _LoadMonsterTable.
		/// </summary>
		public static CMonsterTable m_pMonsterTableUN = new CMonsterTable();
		public static CMonsterTable m_pMonsterTableWO = new CMonsterTable();
		public static CMonsterTable m_pMonsterTableIS = new CMonsterTable();
		public static CMonsterTable m_pMonsterTableTWM = new CMonsterTable();
		public static CMonsterTable m_pMonsterTableCHT = new CMonsterTable();
		public static CMonsterTable m_pMonsterTableINC = new CMonsterTable();
	
		/// <summary>
		/// Operators without a case here read m_pMonsterTableUN, which _LoadMonsterTable fills from
		/// the monster_table asset at the Resources root.
		/// </summary>
		public static CMonsterTable m_pMonsterTable
    {
        get
        {
            switch (Operator)
            {
				case OPERATOR.OPERATOR_WO:
					return m_pMonsterTableWO;
				case OPERATOR.OPERATOR_TW_TWM:
					return m_pMonsterTableTWM;
				case OPERATOR.OPERATOR_IS:
					return m_pMonsterTableIS;
				case OPERATOR.OPERATOR_TW_CHT:
					return m_pMonsterTableCHT;
				case OPERATOR.OPERATOR_INC:
					return m_pMonsterTableINC;
				default:
					return m_pMonsterTableUN;
            }
        }
    }
	

		/// <summary>
		/// Arena conditions follow the same split (five own tables plus a shared one), filled by
		/// _LoadArenaCondition.
		/// </summary>
		public static CArenaConditionTable m_pArenaConditionUN = new CArenaConditionTable();
    public static CArenaConditionTable m_pArenaConditionWO = new CArenaConditionTable();
		public static CArenaConditionTable m_pArenaConditionIS = new CArenaConditionTable();
		public static CArenaConditionTable m_pArenaConditionTWM = new CArenaConditionTable();
		public static CArenaConditionTable m_pArenaConditionCHT = new CArenaConditionTable();
		public static CArenaConditionTable m_pArenaConditionINC = new CArenaConditionTable();
	
		/// <summary>
		/// Its cases mirror those of _LoadArenaCondition, so the returned instance is the one that
		/// was loaded.
		/// </summary>
		public static CArenaConditionTable m_pArenaConditionTable
		{
			get
			{
			switch (Operator)
			{
			case OPERATOR.OPERATOR_WO:
				return m_pArenaConditionWO;
			case OPERATOR.OPERATOR_TW_TWM:
				return m_pArenaConditionTWM;
			case OPERATOR.OPERATOR_IS:
				return m_pArenaConditionIS;
			case OPERATOR.OPERATOR_TW_CHT:
				return m_pArenaConditionCHT;
			case OPERATOR.OPERATOR_INC:
				return m_pArenaConditionINC;
			default:
				return m_pArenaConditionUN;
			}
		}
	}

	/// <summary>
	/// Arena rewards follow the same split, filled by _LoadArenaReward.
	/// </summary>
	public static CArenaRewardTable m_pArenaRewardUN = new CArenaRewardTable();
	public static CArenaRewardTable m_pArenaRewardWO = new CArenaRewardTable();
	public static CArenaRewardTable m_pArenaRewardIS = new CArenaRewardTable();
	public static CArenaRewardTable m_pArenaRewardTWM = new CArenaRewardTable();
	public static CArenaRewardTable m_pArenaRewardCHT = new CArenaRewardTable();
	public static CArenaRewardTable m_pArenaRewardINC = new CArenaRewardTable();
	
	/// <summary>
	/// Its cases mirror those of _LoadArenaReward, and the default returns m_pArenaRewardUN.
	/// </summary>
	public static CArenaRewardTable m_pArenaRewardTable
	{
		get
		{
			switch (Operator)
			{
				case OPERATOR.OPERATOR_WO:
					return m_pArenaRewardWO;
				case OPERATOR.OPERATOR_TW_TWM:
					return m_pArenaRewardTWM;
				case OPERATOR.OPERATOR_IS:
					return m_pArenaRewardIS;
				case OPERATOR.OPERATOR_TW_CHT:
					return m_pArenaRewardCHT;
				case OPERATOR.OPERATOR_INC:
					return m_pArenaRewardINC;
				default:
					return m_pArenaRewardUN;
			}
		}
	}
    #endregion

	//ui content
	public static string UIContent(int iUIContentID)
    {
        // ReadyToUse always returns true; its first read loads every table. This check therefore
        // forces the load before the lookup rather than skipping it.
        if (ReadyToUse) //to avoid some file are loaded before load table
        {
            // The table is chosen on every call through m_pUIContentTable, so the same ID can
            // return different text after a language change.
            if (m_pUIContentTable.m_mapEntry.ContainsKey(iUIContentID))
            {
                string valString = m_pUIContentTable.m_mapEntry[iUIContentID].m_Text;
                // A missing ID and empty text give the same marker form: ID 1203 returns "*1203*".
                // Untranslated strings thus show up on screen instead of as blanks.
                if (valString == string.Empty) return "*" + iUIContentID + "*";
                else return valString;
            }
            else return "*" + iUIContentID + "*";
        }
        else return "*" + iUIContentID + "*";
    }


    /// <summary>
    /// Set by LoadScene and LoadTestScene and reported by loadedLevelName. It holds the requested
    /// scene name even while the async load is still running.
    /// </summary>
    private static string m_sCurrentSceneName = string.Empty;
    public static string loadedLevelName
    {
        get
        {
            return m_sCurrentSceneName;
        }
    }
    /// <summary>
    /// Switches scenes in steps: load the "empty" scene, release unused assets, record the target
    /// name, then add the target scene asynchronously.
    /// </summary>
    public static void LoadScene(string scene)
    {
        Application.LoadLevel("empty");
        // Runs after the old scene has been replaced by "empty", so assets only that scene
        // referenced can be released.
        Resources.UnloadUnusedAssets();
        m_sCurrentSceneName = scene;
        // The additive load places the target on top of the empty scene. The returned operation is
        // not kept, so callers cannot wait on completion through this method.
        Application.LoadLevelAdditiveAsync(scene);
    }
    /// <summary>
    /// Uses the same empty-scene step as LoadScene, but loads "Test" non-additively and records its
    /// name after the load call.
    /// </summary>
    public static void LoadTestScene()
    {
        Application.LoadLevel("empty");
        Resources.UnloadUnusedAssets();
        Application.LoadLevel("Test");
        m_sCurrentSceneName = "Test";
    }

	//TapJoy
    public static string TapjoyAppID = "YOUR_TAPJOY_APP_ID";
    /// <summary>
    /// ReadyForKey replaces TapjoyAppID and TapjoySecretKey for EU, IS and TW_CHT.
    /// </summary>
    public static string TapjoySecretKey = "YOUR_TAPJOY_SECRET_KEY";


    /// <summary>
    /// Convenience overload that passes false for replaceComma.
    /// </summary>
    public static bool LoadTable(GUtTableLoader table, string assetName)
    {
        return LoadTable(table, assetName, false);
    }
    /// <summary>
    /// Loads a text asset from a Resources path such as "IS/store_table_IS" and hands its text to
    /// the table's ParseText. It logs an error and returns false if the asset is missing or the
    /// parse fails. The loaders in this class ignore the result, so a failed table simply stays
    /// empty.
    /// </summary>
    public static bool LoadTable(GUtTableLoader table, string assetName, bool replaceComma)
    {
        // The as-cast also gives null when the asset exists but is not a TextAsset, which takes
        // the same failure path.
        TextAsset txtAssets = Resources.Load(assetName) as TextAsset;
        if (txtAssets == null)
        {
            Debug.LogError(string.Format("Load {0} Failed", assetName));
            return false;
        }

		// The parsed data ends up inside the table object passed in; this method only reports
		// success or failure.
		if (!table.ParseText(txtAssets.text, true))
        {
            Debug.LogError(string.Format("Load {0} Failed", assetName));
            return false;
        }
        return true;
    }

    /// <summary>
    /// Sets operator-specific flags, keys, URLs and payment methods; each case assigns only the
    /// fields it names, and all other fields keep their declared or earlier values. Payment entries
    /// are either written through the indexer or added after a ContainsKey check, so a repeated
    /// call does not throw on an existing key.
    /// </summary>
    public static void ReadyForKey()
    {
        switch (Operator)
        {
            case OPERATOR.OPERATOR_EU:
                // Indexer assignment inserts or overwrites and never throws on an existing key,
                // unlike Dictionary.Add.
                PaymentMethod[EPayment.GOOGLEPLAY] = true;

                UseTapjoy = true;
                UseTapjoyAD = false;
                TapjoyAppID = "YOUR_TAPJOY_APP_ID_EU";
                TapjoySecretKey = "YOUR_TAPJOY_SECRET_KEY_EU";

                UseMADS = true;
                UseDynamicIAPDisplay = true;

                FacebookAppID = "YOUR_FACEBOOK_APP_ID_EU";
                FaceBookURL = "http://www.facebook.com/example-publisher";

                AppleStoreURL = "https://itunes.apple.com/us/app/apocalypse-knights/idYOUR_APPLE_APP_ID_EU?ls=1&mt=8";
                AppID = "YOUR_APPLE_APP_ID_EU";

                GooglePlay.PublicKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY_EU";
                // Keeps GooglePlayIAB.PublicKey identical to GooglePlay.PublicKey.
                GooglePlayIAB.PublicKey = GooglePlay.PublicKey;
                break;
            case OPERATOR.OPERATOR_GENERAL:
                useiCloud = true;

                // Guarded Add: Dictionary.Add throws ArgumentException if the key is already
                // present.
                if (PaymentMethod.ContainsKey(EPayment.GOOGLEPLAY)==false)
                {
                    PaymentMethod.Add(EPayment.GOOGLEPLAY, true);
                }
                Arena02 = true;
                string general_key = "YOUR_GOOGLE_PLAY_PUBLIC_KEY_GENERAL";
                GooglePlay.PublicKey = general_key;
                GooglePlayIAB.PublicKey = general_key;
                break;
            case OPERATOR.OPERATOR_TW:
                Arena02 = true;
                break;
            case OPERATOR.OPERATOR_WO:
                UseFriend = false;
                UseBackupData = false;
                Use_WO_Func = true;
                break;
            case OPERATOR.OPERATOR_KR:
                if (PaymentMethod.ContainsKey(EPayment.TSTORE)==false)
                {
                    PaymentMethod.Add(EPayment.TSTORE, true);
                }
                FacebookAppID = "YOUR_FACEBOOK_APP_ID_ASIA";
                AppleStoreURL = "https://itunes.apple.com/kr/app/idYOUR_APPLE_APP_ID_KR";
                AppID = "YOUR_APPLE_APP_ID_KR";
                break;
            case OPERATOR.OPERATOR_JP:
                if (PaymentMethod.ContainsKey(EPayment.TSTORE)==false)
                {
                    PaymentMethod.Add(EPayment.TSTORE, true);
                }
                FacebookAppID = "YOUR_FACEBOOK_APP_ID_ASIA";
                AppleStoreURL = "https://itunes.apple.com/jp/app/idYOUR_APPLE_APP_ID_JP";
                AppID = "YOUR_APPLE_APP_ID_JP";
                break;
            case OPERATOR.OPERATOR_IS:
				// Only this branch sets the version-check address and enables CheckUpdate.
				URLAndroidOnlineVersion = "http://knights-game-1.example/AKWebServ_GooglePlay/version.txt";
				CheckUpdate = true;

	            // The MCC string from ServerInterface is compared literally with "466". Only on
	            // that match is TWM added beside Google Play as an extra payment method.
	            string mcc = ServerInterface.GetMCC();
                PaymentMethod[EPayment.GOOGLEPLAY] = true;
				if (mcc == "466")
				{
					Debug.Log("MCC = 466, add TWM payment");
					PaymentMethod[EPayment.TWM] = true;
				}

                UseTapjoy = true;
                Use_WO_Func = true;
                // Use_WO_Func was set true on the line above, so Arena02 is always set here. The
                // same pattern repeats in the TW_TWM, TW_CHT and INC branches.
                if (Use_WO_Func)
                {
                    Arena02 = true;
                }

                UseServerBonusAction = true;

                GooglePlay.PublicKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY_IS";
                GooglePlayIAB.PublicKey = GooglePlay.PublicKey;

                TapjoyAppID = "YOUR_TAPJOY_APP_ID_IS";
                TapjoySecretKey = "YOUR_TAPJOY_SECRET_KEY_IS";
				UseFacebookAD = true;
				break;
            case OPERATOR.OPERATOR_TW_TWM:
                Use_WO_Func = true;
                if (Use_WO_Func)
                {
	                Arena02 = true;
                }
                break;
            case OPERATOR.OPERATOR_TW_CHT:
                Use_WO_Func = true;
                if (Use_WO_Func)
                {
		            Arena02 = true;
                }
		        UseTapjoy = true;
		        TapjoyAppID = "YOUR_TAPJOY_APP_ID_CHT";
		        TapjoySecretKey = "YOUR_TAPJOY_SECRET_KEY_CHT";
		        // TW_CHT enables CHT payment and Tapjoy with its own keys, on top of the
		        // Use_WO_Func and Arena02 flags.
		        PaymentMethod[EPayment.CHT] = true;
		        break;
	        case CommonData.OPERATOR.OPERATOR_INC:
		        PaymentMethod[EPayment.GOOGLEPLAY]=true;
                GooglePlay.PublicKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY_INC";
                GooglePlayIAB.PublicKey = GooglePlay.PublicKey;

                FacebookAppID = "YOUR_FACEBOOK_APP_ID_ASIA";
                Use_WO_Func = true;
                if (Use_WO_Func)
                {
		            Arena02 = true;
                }
		        break;
        }
    }

    /// <summary>
    /// One-time lazy initializer. The first read runs ReadyForKey, calls MPlayerPrefab.CheckInit,
    /// loads every table for the current Operator, corrects the saved language, then sets m_bReady.
    /// Every read returns true, so callers use it for its side effect rather than as a test.
    /// </summary>
    public static bool ReadyToUse
    {
        get
        {
            if (m_bReady == false)
            {
                // Runs first, so feature flags and payment methods are set before any table is
                // loaded.
                ReadyForKey();
                MPlayerPrefab.CheckInit();

                // The per-operator loaders and plain LoadTable calls below ignore LoadTable's
                // result. A missing asset leaves its table empty, and only an error log shows it.
                _LoadUIContent(); 

                _LoadItem(); 
                _LoadStore();

                LoadTable(m_pPlayerLevelTable, "player_level");
                LoadTable(m_pPlayerAttrLevelTable, "player_attr_level");

                _LoadMonsterTable();

                _LoadMisc();
                LoadTable(m_pInfluenceTable, "Influence");
                LoadTable(m_pPoseRateTable, "pose_rate");
                LoadTable(m_pPoseTable, "pose");
                LoadTable(m_pSkillTable, "skill");
                LoadTable(m_pHorseSkillTable, "horse_skill");
                LoadTable(m_pFriendBonusTable, "friend_bonus");

                _LoadAchievement();

                _LoadQuest();                
				LoadTable(m_pQuestRewardTable, "quest_reward_table");
				LoadTable(m_pScoreNPCTable, "score_npc_table");
                LoadTable(m_pScoreNPCTableTW, "score_npc_table_cht");

                _LoadLevelTip();

                _LoadArenaReward();
                _LoadArenaCondition();

                // Loads every TextAsset under the Resources "bsc" folder and passes each asset's
                // name to m_pBscData.ParseFromFile. A failure is logged for that file and does not
                // stop the loop.
                UnityEngine.Object[] bscs = Resources.LoadAll("bsc", typeof(TextAsset));
                for (int i = 0; i < bscs.Length; i++)
                {
                    string fileName = bscs[i].name;
                    if (!m_pBscData.ParseFromFile(fileName)) Debug.Log("Load " + fileName + ".txt Fail");
                }


				// If the saved language is not allowed for this operator, it is replaced with the
				// operator's fallback. With Operator JP, a saved "CN" becomes "JP".
				string cur = MutiLanguage.GetCurLanguage();
				string avail = CommonData.CheckAllowLang(cur);
				if (cur != avail)
				{
					MutiLanguage.SetCurLanguage(avail);
				}

	            // Set only after all loading has finished. If an exception escapes the steps
	            // above, m_bReady stays false and the next read runs the whole sequence again.
	            m_bReady = true;
            }

			return true;
		}

    }

    /// <summary>
    /// Fills only the UI content languages this operator ships. The files sit under the
    /// OperatorString() folder and carry the operator code in their names, so OPERATOR_EU loads
    /// "EU/ui_content_EU_de"; GENERAL files have no code in the name. There is no default case, so
    /// an out-of-range Operator loads nothing.
    /// </summary>
    static void _LoadUIContent()
    {
        switch (Operator)
        {
            case OPERATOR.OPERATOR_GENERAL:
                LoadTable(m_pUIContentTableENG, OperatorString() + "/ui_content_eng");
                LoadTable(m_pUIContentTableTW, OperatorString() + "/ui_content_cht");
                LoadTable(m_pUIContentTableCN, OperatorString() + "/ui_content_cn");
                break;
            case OPERATOR.OPERATOR_TW:
                LoadTable(m_pUIContentTableENG, OperatorString() + "/ui_content_TW_eng");
                LoadTable(m_pUIContentTableTW, OperatorString() + "/ui_content_TW_cht");
                break;
            case OPERATOR.OPERATOR_EU:
                LoadTable(m_pUIContentTableENG, OperatorString() + "/ui_content_EU_eng");
                LoadTable(m_pUIContentTableDE, OperatorString() + "/ui_content_EU_de");
                LoadTable(m_pUIContentTableFR, OperatorString() + "/ui_content_EU_fr");
                break;
            case OPERATOR.OPERATOR_JP:
                LoadTable(m_pUIContentTableENG, OperatorString() + "/ui_content_JP_eng");
                LoadTable(m_pUIContentTableJP, OperatorString() + "/ui_content_JP_jp");
                break;
            case OPERATOR.OPERATOR_KR:
                LoadTable(m_pUIContentTableENG, OperatorString() + "/ui_content_KR_eng");
                LoadTable(m_pUIContentTableKR, OperatorString() + "/ui_content_KR_kr");
                break;
            case OPERATOR.OPERATOR_WO:
                LoadTable(m_pUIContentTableENG, OperatorString() + "/ui_content_WO_eng");
                LoadTable(m_pUIContentTableTW, OperatorString() + "/ui_content_WO_cht");
                LoadTable(m_pUIContentTableCN, OperatorString() + "/ui_content_WO_cn");
                break;
		    case OPERATOR.OPERATOR_TW_TWM:
	            LoadTable(m_pUIContentTableENG, OperatorString() + "/ui_content_TWM_eng");
	            LoadTable(m_pUIContentTableTW, OperatorString() + "/ui_content_TWM_cht");
	            LoadTable(m_pUIContentTableCN, OperatorString() + "/ui_content_TWM_cn");
		        break;
			case OPERATOR.OPERATOR_IS:
				LoadTable(m_pUIContentTableENG, OperatorString() + "/ui_content_IS_eng");
				LoadTable(m_pUIContentTableTW, OperatorString() + "/ui_content_IS_cht");
				LoadTable(m_pUIContentTableCN, OperatorString() + "/ui_content_IS_cn");
				break;
			case OPERATOR.OPERATOR_TW_CHT:
				LoadTable(m_pUIContentTableENG, OperatorString() + "/ui_content_CHT_eng");
			    LoadTable(m_pUIContentTableTW, OperatorString() + "/ui_content_CHT_cht");
			    LoadTable(m_pUIContentTableCN, OperatorString() + "/ui_content_CHT_cn");
				break;
			case OPERATOR.OPERATOR_INC:
				LoadTable(m_pUIContentTableENG, OperatorString() + "/ui_content_INC_eng");
			    LoadTable(m_pUIContentTableKR, OperatorString() + "/ui_content_INC_kr");
			    LoadTable(m_pUIContentTableJP, OperatorString() + "/ui_content_INC_jp");
				break;
        }
    }

    /// <summary>
    /// Loads the shared item_table from the Resources root, then this operator's per-language item
    /// names, using the same folder and naming scheme as _LoadUIContent.
    /// </summary>
    static void _LoadItem()
    {
        LoadTable(m_pItemTable, "item_table");
        switch (Operator)
        {
            case OPERATOR.OPERATOR_GENERAL:
                LoadTable(m_pItemNameTableENG, OperatorString() + "/item_name_eng");
                LoadTable(m_pItemNameTableTW, OperatorString() + "/item_name_cht");
                LoadTable(m_pItemNameTableCN, OperatorString() + "/item_name_cn");
                break;
            case OPERATOR.OPERATOR_TW:
                LoadTable(m_pItemNameTableENG, OperatorString() + "/item_name_TW_eng");
                LoadTable(m_pItemNameTableTW, OperatorString() + "/item_name_TW_cht");
                break;
            case OPERATOR.OPERATOR_KR:
                LoadTable(m_pItemNameTableENG, OperatorString() + "/item_name_KR_eng");
                LoadTable(m_pItemNameTableKR, OperatorString() + "/item_name_KR_kr");
                break;
            case OPERATOR.OPERATOR_JP:
                LoadTable(m_pItemNameTableENG, OperatorString() + "/item_name_JP_eng");
                LoadTable(m_pItemNameTableJP, OperatorString() + "/item_name_JP_jp");
                break;
            case OPERATOR.OPERATOR_EU:
                LoadTable(m_pItemNameTableENG, OperatorString() + "/item_name_EU_eng");
                LoadTable(m_pItemNameTableDE, OperatorString() + "/item_name_EU_de");
                LoadTable(m_pItemNameTableFR, OperatorString() + "/item_name_EU_fr");
                break;
            case OPERATOR.OPERATOR_WO:
                LoadTable(m_pItemNameTableENG, OperatorString() + "/item_name_WO_eng");
                LoadTable(m_pItemNameTableTW, OperatorString() + "/item_name_WO_cht");
                LoadTable(m_pItemNameTableCN, OperatorString() + "/item_name_WO_cn");
                break;
		    case OPERATOR.OPERATOR_TW_TWM:
		        LoadTable(m_pItemNameTableENG, OperatorString() + "/item_name_TWM_eng");
		        LoadTable(m_pItemNameTableTW, OperatorString() + "/item_name_TWM_cht");
		        LoadTable(m_pItemNameTableCN, OperatorString() + "/item_name_TWM_cn");
		        break;
			case OPERATOR.OPERATOR_IS:
				LoadTable(m_pItemNameTableENG, OperatorString() + "/item_name_IS_eng");
				LoadTable(m_pItemNameTableTW, OperatorString() + "/item_name_IS_cht");
				LoadTable(m_pItemNameTableCN, OperatorString() + "/item_name_IS_cn");
				break;
			case OPERATOR.OPERATOR_TW_CHT:
				LoadTable(m_pItemNameTableENG, OperatorString() + "/item_name_CHT_eng");
			    LoadTable(m_pItemNameTableTW, OperatorString() + "/item_name_CHT_cht");
			    LoadTable(m_pItemNameTableCN, OperatorString() + "/item_name_CHT_cn");
				break;
			case OPERATOR.OPERATOR_INC:
				LoadTable(m_pItemNameTableENG, OperatorString() + "/item_name_INC_eng");
			    LoadTable(m_pItemNameTableKR, OperatorString() + "/item_name_INC_kr");
			    LoadTable(m_pItemNameTableJP, OperatorString() + "/item_name_INC_jp");
				break;
        }
    }

    /// <summary>
    /// Same per-operator language split as _LoadUIContent, for achievement text. OPERATOR_TW's
    /// Traditional Chinese file is the one without the "_TW" part in its name.
    /// </summary>
    static void _LoadAchievement()
    {
        switch (Operator)
        {
            case OPERATOR.OPERATOR_GENERAL:
                LoadTable(m_pAchievementTableENG, OperatorString() + "/achievement_table_eng");
                LoadTable(m_pAchievementTableTW, OperatorString() + "/achievement_table_cht");
                LoadTable(m_pAchievementTableCN, OperatorString() + "/achievement_table_cn");
                break;
            case OPERATOR.OPERATOR_TW:
                LoadTable(m_pAchievementTableENG, OperatorString() + "/achievement_table_TW_eng");
                LoadTable(m_pAchievementTableTW, OperatorString() + "/achievement_table_cht");
                break;
            case OPERATOR.OPERATOR_KR:
                LoadTable(m_pAchievementTableENG, OperatorString() + "/achievement_table_KR_eng");
                LoadTable(m_pAchievementTableKR, OperatorString() + "/achievement_table_KR_kr");
                break;
            case OPERATOR.OPERATOR_JP:
                LoadTable(m_pAchievementTableENG, OperatorString() + "/achievement_table_JP_eng");
                LoadTable(m_pAchievementTableJP, OperatorString() + "/achievement_table_JP_jp");
                break;
            case OPERATOR.OPERATOR_EU:
                LoadTable(m_pAchievementTableENG, OperatorString() + "/achievement_table_EU_eng");
                LoadTable(m_pAchievementTableDE, OperatorString() + "/achievement_table_EU_de");
                LoadTable(m_pAchievementTableFR, OperatorString() + "/achievement_table_EU_fr");
                break;
            case OPERATOR.OPERATOR_WO:
                LoadTable(m_pAchievementTableENG, OperatorString() + "/achievement_table_WO_eng");
                LoadTable(m_pAchievementTableTW, OperatorString() + "/achievement_table_WO_cht");
                LoadTable(m_pAchievementTableCN, OperatorString() + "/achievement_table_WO_cn");
                break;
		    case OPERATOR.OPERATOR_TW_TWM:
		        LoadTable(m_pAchievementTableENG, OperatorString() + "/achievement_table_TWM_eng");
		        LoadTable(m_pAchievementTableTW, OperatorString() + "/achievement_table_TWM_cht");
		        LoadTable(m_pAchievementTableCN, OperatorString() + "/achievement_table_TWM_cn");
		        break;
			case OPERATOR.OPERATOR_IS:
				LoadTable(m_pAchievementTableENG, OperatorString() + "/achievement_table_IS_eng");
				LoadTable(m_pAchievementTableTW, OperatorString() + "/achievement_table_IS_cht");
				LoadTable(m_pAchievementTableCN, OperatorString() + "/achievement_table_IS_cn");
				break;
			case OPERATOR.OPERATOR_TW_CHT:
				LoadTable(m_pAchievementTableENG, OperatorString() + "/achievement_table_CHT_eng");
			    LoadTable(m_pAchievementTableTW, OperatorString() + "/achievement_table_CHT_cht");
			    LoadTable(m_pAchievementTableCN, OperatorString() + "/achievement_table_CHT_cn");
				break;
			case OPERATOR.OPERATOR_INC:
				LoadTable(m_pAchievementTableENG, OperatorString() + "/achievement_table_INC_eng");
			    LoadTable(m_pAchievementTableKR, OperatorString() + "/achievement_table_INC_kr");
			    LoadTable(m_pAchievementTableJP, OperatorString() + "/achievement_table_INC_jp");
				break;
        }
    }

    /// <summary>
    /// Loads the shared quest_table from the Resources root, then the quest text for the languages
    /// this operator ships.
    /// </summary>
    static void _LoadQuest()
    {
        LoadTable(m_pQuestTable, "quest_table");
        switch (Operator)
        {
            case OPERATOR.OPERATOR_GENERAL:
                LoadTable(m_pQuestTextTableENG, OperatorString() + "/quest_text_table_eng");
                LoadTable(m_pQuestTextTableTW, OperatorString() + "/quest_text_table_cht");
                LoadTable(m_pQuestTextTableCN, OperatorString() + "/quest_text_table_cn");
                break;
            case OPERATOR.OPERATOR_TW:
                LoadTable(m_pQuestTextTableENG, OperatorString() + "/quest_text_table_TW_eng");
                LoadTable(m_pQuestTextTableTW, OperatorString() + "/quest_text_table_TW_cht");
                break;
            case OPERATOR.OPERATOR_KR:
                LoadTable(m_pQuestTextTableENG, OperatorString() + "/quest_text_table_KR_eng");
                LoadTable(m_pQuestTextTableKR, OperatorString() + "/quest_text_table_KR_kr");
                break;
            case OPERATOR.OPERATOR_JP:
                LoadTable(m_pQuestTextTableENG, OperatorString() + "/quest_text_table_JP_eng");
                LoadTable(m_pQuestTextTableJP, OperatorString() + "/quest_text_table_JP_jp");
                break;
            case OPERATOR.OPERATOR_EU:
                LoadTable(m_pQuestTextTableENG, OperatorString() + "/quest_text_table_EU_eng");
                LoadTable(m_pQuestTextTableDE, OperatorString() + "/quest_text_table_EU_de");
                LoadTable(m_pQuestTextTableFR, OperatorString() + "/quest_text_table_EU_fr");
                break;
            case OPERATOR.OPERATOR_WO:
                LoadTable(m_pQuestTextTableENG, OperatorString() + "/quest_text_table_WO_eng");
                LoadTable(m_pQuestTextTableTW, OperatorString() + "/quest_text_table_WO_cht");
                LoadTable(m_pQuestTextTableCN, OperatorString() + "/quest_text_table_WO_cn");
                break;
		    case OPERATOR.OPERATOR_TW_TWM:
		        LoadTable(m_pQuestTextTableENG, OperatorString() + "/quest_text_table_TWM_eng");
		        LoadTable(m_pQuestTextTableTW, OperatorString() + "/quest_text_table_TWM_cht");
		        LoadTable(m_pQuestTextTableCN, OperatorString() + "/quest_text_table_TWM_cn");
		        break;
			case OPERATOR.OPERATOR_IS:
				LoadTable(m_pQuestTextTableENG, OperatorString() + "/quest_text_table_IS_eng");
				LoadTable(m_pQuestTextTableTW, OperatorString() + "/quest_text_table_IS_cht");
				LoadTable(m_pQuestTextTableCN, OperatorString() + "/quest_text_table_IS_cn");
				break;
			case OPERATOR.OPERATOR_TW_CHT:
				LoadTable(m_pQuestTextTableENG, OperatorString() + "/quest_text_table_CHT_eng");
			    LoadTable(m_pQuestTextTableTW, OperatorString() + "/quest_text_table_CHT_cht");
			    LoadTable(m_pQuestTextTableCN, OperatorString() + "/quest_text_table_CHT_cn");
				break;
			case OPERATOR.OPERATOR_INC:
				LoadTable(m_pQuestTextTableENG, OperatorString() + "/quest_text_table_INC_eng");
			    LoadTable(m_pQuestTextTableKR, OperatorString() + "/quest_text_table_INC_kr");
			    LoadTable(m_pQuestTextTableJP, OperatorString() + "/quest_text_table_INC_jp");
				break;
		}
	}

    /// <summary>
    /// Loads level tip text, split by operator and language like the other text loaders.
    /// </summary>
    static void _LoadLevelTip()
    {
        switch (Operator)
        {
            case OPERATOR.OPERATOR_GENERAL:
                LoadTable(m_pLevelTipTableENG, OperatorString() + "/level_tip_table_eng");
                LoadTable(m_pLevelTipTableTW, OperatorString() + "/level_tip_table_cht");
                LoadTable(m_pLevelTipTableCN, OperatorString() + "/level_tip_table_cn");
                break;
            case OPERATOR.OPERATOR_TW:
                LoadTable(m_pLevelTipTableENG, OperatorString() + "/level_tip_table_TW_eng");
                LoadTable(m_pLevelTipTableTW, OperatorString() + "/level_tip_table_TW_cht");
                break;
            case OPERATOR.OPERATOR_KR:
                LoadTable(m_pLevelTipTableENG, OperatorString() + "/level_tip_table_KR_eng");
                LoadTable(m_pLevelTipTableKR, OperatorString() + "/level_tip_table_KR_kr");
                break;
            case OPERATOR.OPERATOR_JP:
                LoadTable(m_pLevelTipTableENG, OperatorString() + "/level_tip_table_JP_eng");
                LoadTable(m_pLevelTipTableJP, OperatorString() + "/level_tip_table_JP_jp");
                break;
            case OPERATOR.OPERATOR_EU:
                LoadTable(m_pLevelTipTableENG, OperatorString() + "/level_tip_table_EU_eng");
                LoadTable(m_pLevelTipTableDE, OperatorString() + "/level_tip_table_EU_de");
                LoadTable(m_pLevelTipTableFR, OperatorString() + "/level_tip_table_EU_fr");
                break;
            case OPERATOR.OPERATOR_WO:
                LoadTable(m_pLevelTipTableENG, OperatorString() + "/level_tip_table_WO_eng");
                LoadTable(m_pLevelTipTableTW, OperatorString() + "/level_tip_table_WO_cht");
                LoadTable(m_pLevelTipTableCN, OperatorString() + "/level_tip_table_WO_cn");
                break;
            case OPERATOR.OPERATOR_TW_TWM:
                LoadTable(m_pLevelTipTableENG, OperatorString() + "/level_tip_table_TWM_eng");
                LoadTable(m_pLevelTipTableTW, OperatorString() + "/level_tip_table_TWM_cht");
                LoadTable(m_pLevelTipTableCN, OperatorString() + "/level_tip_table_TWM_cn");
                break;
			case OPERATOR.OPERATOR_IS:
				LoadTable(m_pLevelTipTableENG, OperatorString() + "/level_tip_table_IS_eng");
				LoadTable(m_pLevelTipTableTW, OperatorString() + "/level_tip_table_IS_cht");
				LoadTable(m_pLevelTipTableCN, OperatorString() + "/level_tip_table_IS_cn");
				break;
			case OPERATOR.OPERATOR_TW_CHT:
				LoadTable(m_pLevelTipTableENG, OperatorString() + "/level_tip_table_CHT_eng");
			    LoadTable(m_pLevelTipTableTW, OperatorString() + "/level_tip_table_CHT_cht");
			    LoadTable(m_pLevelTipTableCN, OperatorString() + "/level_tip_table_CHT_cn");
				break;
			case OPERATOR.OPERATOR_INC:
				LoadTable(m_pLevelTipTableENG, OperatorString() + "/level_tip_table_INC_eng");
			    LoadTable(m_pLevelTipTableKR, OperatorString() + "/level_tip_table_INC_kr");
			    LoadTable(m_pLevelTipTableJP, OperatorString() + "/level_tip_table_INC_jp");
				break;
        }
    }

    /// <summary>
    /// Loads only the current operator's store table, then calls ComputeOrderCount on that same
    /// instance after the load. There is no default case, so an out-of-range Operator loads no
    /// store table.
    /// </summary>
    static void _LoadStore()
    {
        switch (Operator)
        {
            case OPERATOR.OPERATOR_GENERAL:
                LoadTable(m_pStoreTableUN, OperatorString() + "/store_table");
                // GENERAL reads "UN/store_table", the one store file whose name has no operator
                // part.
                m_pStoreTableUN.ComputeOrderCount();
                break;
            case OPERATOR.OPERATOR_EU:
                LoadTable(m_pStoreTableEU, OperatorString() + "/store_table_EU");
                m_pStoreTableEU.ComputeOrderCount();
                break;
            case OPERATOR.OPERATOR_JP:
                LoadTable(m_pStoreTableJP, OperatorString() + "/store_table_JP_iOS");
                m_pStoreTableJP.ComputeOrderCount();
                break;
            case OPERATOR.OPERATOR_KR:
                LoadTable(m_pStoreTableKR, OperatorString() + "/store_table_KR");
                m_pStoreTableKR.ComputeOrderCount();
                break;
            case OPERATOR.OPERATOR_TW:
                LoadTable(m_pStoreTableTW, OperatorString() + "/store_table_TW");
                m_pStoreTableTW.ComputeOrderCount();
                break;
            case OPERATOR.OPERATOR_WO:
                LoadTable(m_pStoreTableWO, OperatorString() + "/store_table_WO");
                m_pStoreTableWO.ComputeOrderCount();
                break;
		    case OPERATOR.OPERATOR_TW_TWM:
		        LoadTable(m_pStoreTableTWM, OperatorString() + "/store_table_TWM");
		        m_pStoreTableTWM.ComputeOrderCount();
		        break;
			case OPERATOR.OPERATOR_IS:
				LoadTable(m_pStoreTableIS, OperatorString() + "/store_table_IS");
				m_pStoreTableIS.ComputeOrderCount();
				break;
			case OPERATOR.OPERATOR_TW_CHT:
				LoadTable(m_pStoreTableCHT, OperatorString() + "/store_table_CHT");
				m_pStoreTableCHT.ComputeOrderCount();
				break;
			case OPERATOR.OPERATOR_INC:
				LoadTable(m_pStoreTableINC, OperatorString() + "/store_table_INC");
				m_pStoreTableINC.ComputeOrderCount();
				break;
        }
    }

    /// <summary>
    /// IS, WO, TWM, CHT and INC each read their own prefixed file into their own table. Every other
    /// operator loads the root "misc_table" into m_pMiscTableUN, which is what m_pMiscTable returns
    /// for them.
    /// </summary>
    static void _LoadMisc()
    {
        switch (Operator)
        {
			case OPERATOR.OPERATOR_IS:
				LoadTable(m_pMiscTableIS, OperatorString() + "/misc_table_IS");
				break;
            case OPERATOR.OPERATOR_WO:
                LoadTable(m_pMiscTableWO, OperatorString() + "/misc_table_WO");
                break;
		    case OPERATOR.OPERATOR_TW_TWM:
		        LoadTable(m_pMiscTableTWM, OperatorString() + "/misc_table_TWM");
		        break;
			case OPERATOR.OPERATOR_TW_CHT:
				LoadTable(m_pMiscTableCHT, OperatorString() + "/misc_table_CHT");
				break;
			case CommonData.OPERATOR.OPERATOR_INC:
				LoadTable(m_pMiscTableINC, OperatorString() + "/misc_table_INC");
				break;
			default:
				// This path has no folder prefix, unlike the operator branches above.
				LoadTable(m_pMiscTableUN, "misc_table");
                break;

        }
    }
    /// <summary>
    /// Same split as _LoadMisc (five own tables plus a default); the default reads the root
    /// "monster_table".
    /// </summary>
    static void _LoadMonsterTable()
    {
        switch (Operator)
        {
            case OPERATOR.OPERATOR_WO:
                LoadTable(m_pMonsterTableWO, OperatorString() + "/monster_table_WO");
                break;
		    case OPERATOR.OPERATOR_TW_TWM:
		        LoadTable(m_pMonsterTableTWM, OperatorString() + "/monster_table_TWM");
		        break;
			case OPERATOR.OPERATOR_IS:
				LoadTable(m_pMonsterTableIS, OperatorString() + "/monster_table_IS");
				break;
			case OPERATOR.OPERATOR_TW_CHT:
				LoadTable(m_pMonsterTableCHT, OperatorString() + "/monster_table_CHT");
				break;
			case OPERATOR.OPERATOR_INC:
				LoadTable(m_pMonsterTableINC, OperatorString() + "/monster_table_INC");
				break;
			default:
				LoadTable(m_pMonsterTableUN, "monster_table");
                break;
        }
    }

    /// <summary>
    /// The five listed operators read their prefixed files. The default reads the root
    /// "Arena_Condition" into m_pArenaConditionUN.
    /// </summary>
    static void _LoadArenaCondition()
    {
        switch (Operator)
        {
            case OPERATOR.OPERATOR_WO:
                LoadTable(m_pArenaConditionWO, OperatorString() + "/Arena_Condition_WO");
                break;
    		    case OPERATOR.OPERATOR_TW_TWM:
    		        LoadTable(m_pArenaConditionTWM, OperatorString() + "/Arena_Condition_TWM");
    		        break;
				case OPERATOR.OPERATOR_IS:
					LoadTable(m_pArenaConditionIS, OperatorString() + "/Arena_Condition_IS");
					break;
				case OPERATOR.OPERATOR_TW_CHT:
					LoadTable(m_pArenaConditionCHT, OperatorString() + "/Arena_Condition_CHT");
					break;
				case OPERATOR.OPERATOR_INC:
					LoadTable(m_pArenaConditionINC, OperatorString() + "/Arena_Condition_INC");
					break;
				default:
                LoadTable(m_pArenaConditionUN, "Arena_Condition");
                break;
        }
    }

    /// <summary>
    /// Same split as _LoadArenaCondition, for arena rewards; the default reads the root
    /// "Arena_Reward".
    /// </summary>
    static void _LoadArenaReward()
    {
        switch (Operator)
        {
            case OPERATOR.OPERATOR_WO:
                LoadTable(m_pArenaRewardWO, OperatorString() + "/Arena_Reward_WO");
                break;
            case OPERATOR.OPERATOR_TW_TWM:
                LoadTable(m_pArenaRewardTWM, OperatorString() + "/Arena_Reward_TWM");
                break;
			case OPERATOR.OPERATOR_IS:
				LoadTable(m_pArenaRewardIS, OperatorString() + "/Arena_Reward_IS");
				break;
			case OPERATOR.OPERATOR_TW_CHT:
				LoadTable(m_pArenaRewardCHT, OperatorString() + "/Arena_Reward_CHT");
				break;
			case OPERATOR.OPERATOR_INC:
				LoadTable(m_pArenaRewardINC, OperatorString() + "/Arena_Reward_INC");
				break;
			default:
                LoadTable(m_pArenaRewardUN, "Arena_Reward");
                break;
        }
    }

    /// <summary>
    /// Linear, exact, case-sensitive search. An empty array or a null lang returns false, while a
    /// null allows array throws.
    /// </summary>
    static bool CheckLang(string lang, string[] allows)
    {
        for (int i = 0; i < allows.Length; i++)
        {
            if (lang == allows[i]) return true;
        }
        return false;
    }

    /// <summary>
    /// Returns lang when the operator allows it, otherwise that operator's fallback: "TW" for TW,
    /// "KR" for KR, "JP" for JP, "CN" for WO and "ENG" for the rest. For example, OPERATOR_TW with
    /// "KR" gives "TW", OPERATOR_INC with "JP" gives "JP", and OPERATOR_IS with "DE" gives "ENG".
    /// </summary>
    public static string CheckAllowLang(string lang)
    {

        bool allowed = false;
        switch (Operator)
        {
            case OPERATOR.OPERATOR_GENERAL:
                allowed = CheckLang(lang, GENERAL_ALLOWLANG);
                if (allowed == false) return "ENG";
                break;
            case OPERATOR.OPERATOR_TW:
                allowed = CheckLang(lang, TW_ALLOWLANG);
                if (allowed == false) return "TW";
                break;
            case OPERATOR.OPERATOR_KR:
                allowed = CheckLang(lang, KR_ALLOWLANG);
                if (allowed == false) return "KR";
                break;
            case OPERATOR.OPERATOR_JP:
                allowed = CheckLang(lang, JP_ALLOWLANG);
                if (allowed == false) return "JP";
                break;
            case OPERATOR.OPERATOR_EU:
                allowed = CheckLang(lang, EU_ALLOWLANG); 
                if (allowed == false) return "ENG";
                break;
            case OPERATOR.OPERATOR_WO:
                allowed = CheckLang(lang, WO_ALLOWLANG);
                if (allowed == false) return "CN";
                break;
		    case OPERATOR.OPERATOR_TW_TWM:
		        allowed = CheckLang(lang, TW_TWM_ALLOWLANG);
		        if (allowed == false) return "ENG";
		        break;  
			case OPERATOR.OPERATOR_TW_CHT:
				allowed = CheckLang(lang, TW_CHT_ALLOWLANG);
			    if (allowed == false) return "ENG";
				break;
			case OPERATOR.OPERATOR_IS:
				allowed = CheckLang(lang, IS_ALLOWLANG);
				if (allowed == false) return "ENG";
				break;
			case OPERATOR.OPERATOR_INC:
				allowed = CheckLang(lang, INC_ALLOWLANG);
				if (allowed == false) return "ENG";
				break; 
			default:
                return "ENG";
        }

        // Each case above returns early when the language is not allowed, so arriving here with
        // allowed true returns the input unchanged.
        if (allowed) return lang;
        else return "ENG";
    }

    /// <summary>
    /// Gives the folder prefix for operator-specific Resources paths, so "IS" plus
    /// "/store_table_IS" becomes "IS/store_table_IS". GENERAL and any unlisted value map to "UN".
    /// </summary>
    public static string OperatorString()
    {
        switch (Operator)
        {
            case OPERATOR.OPERATOR_EU:
                return "EU";
            case OPERATOR.OPERATOR_GENERAL:
                return "UN";
			case OPERATOR.OPERATOR_IS:
				return "IS";
            case OPERATOR.OPERATOR_JP:
                return "JP";
            case OPERATOR.OPERATOR_KR:
                return "KR";
            case OPERATOR.OPERATOR_TW:
                return "TW";
		        case OPERATOR.OPERATOR_TW_CHT:
			        return "CHT";
		        case OPERATOR.OPERATOR_TW_TWM:
			        return "TWM";
            case OPERATOR.OPERATOR_WO:
                return "WO";
			case OPERATOR.OPERATOR_INC:
				return "INC";
			default:
				return "UN";

        }
    }

    /// <summary>
    /// Guard for ReadyToUse's one-time load. It is static and never reset, so the tables load once
    /// per app run.
    /// </summary>
    static bool m_bReady = false;
}
