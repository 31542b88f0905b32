/*
 * Runs the options scene. OnGUI draws a full-screen foreground, a home button and an optional
 * record button, and two CUIScrollMenu components on the same object get per-cell draw callbacks:
 * one for the option rows and one for the About text. The option rows toggle language, sound and
 * music, open About or start the backup flow. In debug mode six extra rows reset or reseed saved
 * data. Backup runs as a chain of dialog callbacks: a server choice leads to a save or load
 * request, and its response handler closes the waiting dialog and shows the outcome.
 * m_bIsUIAboutDisplayed is shared state: it hides the option rows while the About text is drawn,
 * and tapping the About frame clears it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class OptionUI : MonoBehaviour
{
    public GUISkin		m_Skin;
    public int          m_iGUIDepth = 0;
    /// <summary>
    /// Loaded in Awake from m_sForeground and drawn by OnGUI at the texture's original width and
    /// height.
    /// </summary>
    Texture				m_tForeground;
    Texture2D           m_tLogo;
    public Texture2D    m_tRightArrow;
    public Texture2D    m_tLeftArrow;
    /// <summary>
    /// Both menus are picked from this object's CUIScrollMenu components by their m_sName in Awake.
    /// </summary>
    CUIScrollMenu       m_uiOptionMenu;
    CUIScrollMenu       m_uiAboutContent;
    /// <summary>
    /// Set once the About grid height has been measured. Every language change clears it, so the
    /// next repaint measures the text again in the new language.
    /// </summary>
    bool                m_bIsUIAboutInitialized = false;
    bool                m_bIsUIAboutDisplayed = false;
    Texture             m_tDynamicFontTest = null;
    // Button
    readonly Rect       m_rHome = new Rect(850, 104, 104, 102);
    public Rect         m_rRecord;

    // Option
    enum OPTION_INDEX
    {
        /// <summary>
        /// Row order matters. The first five values line up with m_iStrIDs and the last six with
        /// m_sDebugStrings, because the row index is cast straight to this enum.
        /// </summary>
        LANGUAGE,
        SOUND,
        MUSIC,
        BACKUP,
        ABOUT,
        NORMAL_RESET,
        SUPER_RESET,
        MONEY_RESET,
        EVENTS_RESET,
        DYNA_FONT_TEST,
		HAPPY_PLAY,
    };

    /// <summary>
    /// Static so the instance field initializer below can build a path from it.
    /// </summary>
    static string m_sDefaultPath = "ScenePageData/OptionPage/ENG/";
    string m_sForeground = m_sDefaultPath + "k07_p35_2";
    // 12001=Language, 12002=Sound, 12004=Music, 12030=Backup Manager, 12006=About
    int[] m_iStrIDs = new int[] { 12001, 12002, 12004, 12030, 12006 };

    /// <summary>
    /// Polled every frame by Update, so turning the profile on or off shows or hides the debug rows
    /// while the page is open.
    /// </summary>
    bool bDebugMode { get { return MProfile.IsActive; } }

    /// <summary>
    /// Labels for rows 5 to 10. Row 7, for example, gives 7 - 5 = 2 and shows "Money Reset".
    /// </summary>
    string[] m_sDebugStrings = new string[] { "Normal Reset", "Super Reset", "Money Reset", "Events Reset", "DynaFontTest", "Happy Play" };
    /// <summary>
    /// Holds the key list from the last load response until the player accepts or declines the load
    /// in _OnClickLoadSuccess.
    /// </summary>
    string m_sKeylist = string.Empty;

    void OnDestroy()
    {
        MRelease.ClearAllObjectPoint(this);
    }
    void Awake()
    {
		// Waits in a loop until CommonData reports it is ready, before saved preferences are
		// touched.
		while (!CommonData.ReadyToUse) {}
        MPlayerPrefab.CheckInit();
        // Both an "Options" and an "About" component must be present, because the lines after the
        // loop dereference both fields.
        foreach (CUIScrollMenu uiComp in this.GetComponents(typeof(CUIScrollMenu)))
        {
            if (uiComp.m_sName == "Options")
            {
                m_uiOptionMenu = uiComp;
            }
            else if (uiComp.m_sName == "About")
            {
                m_uiAboutContent = uiComp;
            }
        }
        m_uiOptionMenu.m_fnOnGUI = OnGUI_OptionMenu;
        m_uiAboutContent.m_fnOnGUI = OnGUI_AboutContent;
        m_uiAboutContent.bNoReposition = true;
        m_uiAboutContent.bAlwaysDraggableY = true;
        m_tForeground = Resources.Load(m_sForeground) as Texture;
        // Creates the profile whose IsActive flag drives bDebugMode.
        MProfile.Create();
    }

    void Start()
    {
        if (CommonData.Operator == CommonData.OPERATOR.OPERATOR_KR)
        {
            // IAP init
            TStoreIAP.Instance.InitActivity();
        }
        CUICommon.AutoReplaceAllFontsAndTextures(this, m_sDefaultPath);

        // Option
        m_uiOptionMenu.m_iRowCount = m_iStrIDs.Length + m_sDebugStrings.Length;
        m_uiOptionMenu.Initialize();

        // Background
        CUICommon.Scale(GameObject.Find("Background").guiTexture);

        // For this operator a logo is loaded and the About frame is moved to y 300 with height
        // 300. This leaves room for the logo, which OnGUI draws at y 150.
        if (CommonData.Operator == CommonData.OPERATOR.OPERATOR_EU)
        {
            // EU Option logo
            m_tLogo = Resources.Load("ScenePageData/OptionPage/velsatro-full-logo-iPad2-transp_white") as Texture2D;
            GameObject mainScriptObj = GameObject.Find("Main Script");
            Component[] components = mainScriptObj.GetComponents(typeof(CUIScrollMenu));
            foreach (CUIScrollMenu uiComponent in components)
            {
                if (uiComponent.m_sName == "About")
                {
                    uiComponent.m_rFrameRect.y = 300;
                    uiComponent.m_rFrameRect.height = 300;
                }
            } 
        }
		if (CommonData.UseTapjoy)
        {
			ITapjoyAD.HideAD();
		}
        if (CommonData.UseMADS)
        {
            MPlayerPrefab.SetString("FromPage", "OptionPage");
        }
    }

    void Update()
    {
        // Runs only when the debug state has changed since the last frame. It locks the menu when
        // debug mode is off and scrolls back to the first row, so a hidden debug row is not left
        // in view.
        if (m_uiOptionMenu.bLocked != !bDebugMode)
        {
            m_uiOptionMenu.bLocked = !bDebugMode;
            m_uiOptionMenu.GotoRow(0);
        }
    }

    void OnGUI()
    {
        // Applies the shared scaling matrix before any drawing, so the fixed rectangles here, such
        // as m_rHome, go through CUICommon's matrix.
        GUI.matrix = CUICommon.GUIMatrix;
        GUI.depth = m_iGUIDepth;
        if (m_Skin)
        {
            GUI.skin = m_Skin;
        }

        // Foreground
        CUICommon.DrawTexture(m_tForeground, 0, 0, Texture2DExt.WidthOrg(m_sForeground), Texture2DExt.HeightOrg(m_sForeground));

        if(m_bIsUIAboutDisplayed && CommonData.Operator == CommonData.OPERATOR.OPERATOR_EU)
        {
            // The current depth is saved and restored after the logo, so the home and record
            // buttons keep m_iGUIDepth.
            int iTempDepth = GUI.depth;
            GUI.depth = int.MinValue;
            //Display Logo
            int iLogoWidth = (int)(m_tLogo.width * 0.26f);
            int iLogoHeight = (int)(m_tLogo.height * 0.3f);
            Rect logoRect = new Rect((CUICommon.BaseX - iLogoWidth) / 2, 150, iLogoWidth, iLogoHeight);
            GUI.DrawTexture(logoRect, m_tLogo);
            if(GUI.Button(logoRect, string.Empty, GUIStyle.none))
            {
                EUAdPlayer.ButtonRegister();
            }
            GUI.depth = iTempDepth;
        }
        if (GUI.Button(m_rHome, string.Empty, "Home"))
        {
            // Preferences are saved before the scene changes, and NextLoadingPage tells the
            // loading scene to continue to MainPage.
            MPlayerPrefab.Save();
            MPlayerPrefab.SetString("NextLoadingPage", "MainPage");
            CommonData.LoadScene("LoadingPage");
        }
        // Close the 'About' page
        if (m_bIsUIAboutDisplayed && !m_uiAboutContent.bDragged && GUI.Button(m_uiAboutContent.m_rFrameRect, string.Empty, GUIStyle.none))
        {
            // An invisible button over the whole About frame closes it. The bDragged check keeps
            // the release at the end of a scroll drag from counting as a tap.
            m_bIsUIAboutDisplayed = false;
            // open OptionPage_OVERLAY when display OptionPage
            _MadsOptionPageAD();
        }

        if (m_tDynamicFontTest != null)
        {
            // Once the debug font test has produced a texture, it is drawn centred on the base
            // resolution every frame for the rest of the scene.
            CUICommon.DrawFontTexture(m_tDynamicFontTest, (CUICommon.BaseX - m_tDynamicFontTest.width)/2, (CUICommon.BaseY - m_tDynamicFontTest.height)/2);
            CUICommon.DrawLabelWithDynamicFont(new Rect(100, 100, 256, 256), CommonData.UIContent(12001), 30);
        }

        // Record
        if (CommonData.UseBackupData && GUI.Button(m_rRecord, string.Empty, "Record"))
        {
            // Any open check dialog is closed first so the record dialog does not stack on top of
            // it.
            if (CUICheckDialog.IsVisible())
            {
                CUICheckDialog.Close();
            }
            _PopRecordInfo();
        }
    }

    void OnGUI_OptionMenu(int iColIdx, int iRowIdx)
    {
        // A cell draws nothing while About is shown, when it is the Backup row and backup data is
        // off, or when it is a debug row outside debug mode.
        if (m_bIsUIAboutDisplayed)
        {
            return;
        }
        if (iRowIdx == (int)OPTION_INDEX.BACKUP && !CommonData.UseBackupData) // BackupManager
        {
            return;
        }
        if (iRowIdx >= m_iStrIDs.Length && !bDebugMode)
        {
            return;
        }

        if (m_Skin)
        {
            GUI.skin = m_Skin;
        }
        GUI.matrix = CUICommon.GUIMatrix;

        Rect rGrid = new Rect(0, 0, m_uiOptionMenu.m_fGridWidth, m_uiOptionMenu.m_fGridHeight);
        string sOption = string.Empty;
        // Rows 0 to 4 take localized text by string ID, and later rows take the fixed debug
        // labels.
        if (iRowIdx < m_iStrIDs.Length)
        {
            sOption = CommonData.UIContent(m_iStrIDs[iRowIdx]);
        }
        else
        {
            sOption = m_sDebugStrings[iRowIdx - m_iStrIDs.Length];
        }

        // The Language row gets extra left and right arrow buttons for this operator only. Left
        // steps with SetNextLanguage(true) and right with false. Each arrow refreshes fonts and
        // About sizing the same way a tap on the row does.
        if(CommonData.Operator == CommonData.OPERATOR.OPERATOR_EU && iRowIdx == (int)OPTION_INDEX.LANGUAGE)
        {
            if (GUI.Button(new Rect(rGrid.x + 80, rGrid.y + 15, m_tLeftArrow.width + 20, m_tLeftArrow.height + 20), 
                string.Empty, "LanguageLeftArrow"))
            {
                MutiLanguage.SetNextLanguage(true);
                CUICommon.ClearFonts();
                CUICommon.AutoReplaceAllFontsAndTextures(this, m_sDefaultPath);
                m_bIsUIAboutInitialized = false;
            }
            if (GUI.Button(new Rect(rGrid.x + rGrid.width - 118, rGrid.y + 15, m_tLeftArrow.width + 20, m_tLeftArrow.height + 20), 
                string.Empty, "LanguageRightArrow"))
            {
                MutiLanguage.SetNextLanguage(false);
                CUICommon.ClearFonts();
                CUICommon.AutoReplaceAllFontsAndTextures(this, m_sDefaultPath);
                m_bIsUIAboutInitialized = false;
            }
        }

        // Disabled sound or music shows the string just after the row's ID. Sound off gives 12002
        // + 1 = 12003, and music off gives 12004 + 1 = 12005.
        if ((iRowIdx == (int)OPTION_INDEX.SOUND && !PlaySound.IsSoundEnabled) ||
            (iRowIdx == (int)OPTION_INDEX.MUSIC && !PlaySound.IsMusicEnabled))
        {
            sOption = CommonData.UIContent(m_iStrIDs[iRowIdx] + 1);
        }

        // The shadow label is drawn first, and the button is drawn over it in the same rectangle.
        GUI.Label(rGrid, sOption, "OptionBtnShadow");
        if (GUI.Button(rGrid, sOption, "OptionBtn"))
        {
            switch ((OPTION_INDEX)iRowIdx)
            {
                case OPTION_INDEX.LANGUAGE:
                    // Tapping the row advances the language. Fonts and textures are then replaced
                    // for the new language, and About is marked for remeasuring.
                    MutiLanguage.SetNextLanguage(false);
                    CUICommon.ClearFonts();
                    CUICommon.AutoReplaceAllFontsAndTextures(this, m_sDefaultPath);
                    m_bIsUIAboutInitialized = false;
                    break;
                case OPTION_INDEX.SOUND:
                    PlaySound.EnableSound(!PlaySound.IsSoundEnabled);
                    break;
                case OPTION_INDEX.MUSIC:
                    PlaySound.EnableMusic(!PlaySound.IsMusicEnabled);
                    // Turning music back on restarts the title track right away.
                    if (PlaySound.IsMusicEnabled)
					{
						PlaySound.PlayTitleMusic ();
					}
                    break;
                case OPTION_INDEX.BACKUP:
                    // Passing 0 skips the first branch of _OnClickSelectSaveFunction and goes
                    // straight to the login checks and the server backup dialog.
                    _OnClickSelectSaveFunction(0);
                    break;
                case OPTION_INDEX.ABOUT:
                    // From the next GUI pass, option cells return early and OnGUI_AboutContent
                    // starts drawing.
                    m_bIsUIAboutDisplayed = true;
                    break;
                case OPTION_INDEX.NORMAL_RESET:
                    // Wipes all saved preferences and rebuilds the player level table from the
                    // player_level resource.
                    MPlayerPrefab.DeleteAll();
                    CommonData.m_pPlayerLevelTable.m_mapEntry.Clear();
                    CommonData.m_pPlayerLevelTable.ParseText(((TextAsset)Resources.Load("player_level")).text);
                    ServerInterface.MessageBox("Debug Mode", "Normal Reset !!!");
                    break;
                case OPTION_INDEX.SUPER_RESET:
                    MPlayerPrefab.DeleteAll();
                    // After the wipe, seeds TestPCType 1 and the Level_1 onslaught and wave values
                    // of 10 and 60, then rebuilds the level table.
                    MPlayerPrefab.SetInt("TestPCType", 1);
                    MPlayerPrefab.SetInt("Level_1_Onslaught", 10);
                    MPlayerPrefab.SetInt("Level_1_Wave", 60);
                    CommonData.m_pPlayerLevelTable.m_mapEntry.Clear();
                    CommonData.m_pPlayerLevelTable.ParseText(((TextAsset)Resources.Load("player_level")).text);
                    ServerInterface.MessageBox("Debug Mode", "Super Reset !!!");
                    break;
                case OPTION_INDEX.MONEY_RESET:
                    // Seeds TestPCType 2 with both Level_1 values at 1. Unlike the other resets,
                    // it leaves the level table as it is.
                    MPlayerPrefab.DeleteAll();
                    MPlayerPrefab.SetInt("TestPCType", 2);
                    MPlayerPrefab.SetInt("Level_1_Onslaught", 1);
                    MPlayerPrefab.SetInt("Level_1_Wave", 1);
                    ServerInterface.MessageBox("Debug Mode", "Money Reset !!!");
                    break;
                case OPTION_INDEX.EVENTS_RESET:
                    // Reassigns quests for the stored PC_Lv, or for level 1 when no level is
                    // saved.
                    AchievementCheck.ReassignQuest(MPlayerPrefab.GetInt("PC_Lv", 1));
                    ServerInterface.MessageBox("Debug Mode", "Events Reset !!!");
                    break;
                case OPTION_INDEX.DYNA_FONT_TEST:
                    // Renders string 12007 into a 256 by 256 texture with a 20-point Arial font.
                    // OnGUI keeps drawing that texture from then on.
                    m_tDynamicFontTest = CUICommon.GetDynamicFontTexture(CommonData.UIContent(12007), "Arial", 20, 256, 256);// test size
                    ServerInterface.MessageBox("Dynamic Font Test", CommonData.UIContent(12007));
                    break;
                case OPTION_INDEX.HAPPY_PLAY:
                    // Swaps the level table for the player_level_happy resource without touching
                    // saved preferences.
                    CommonData.m_pPlayerLevelTable.m_mapEntry.Clear();
                    CommonData.m_pPlayerLevelTable.ParseText(((TextAsset)Resources.Load("player_level_happy")).text);
                    ServerInterface.MessageBox("Debug Mode", "Use Happy Mode");
                    break;
            }
        }
    }
    void OnGUI_AboutContent(int iColIdx, int iRowIdx)
    {
        if (!m_bIsUIAboutDisplayed)
        {
            return;
        }
        string sAboutString = CommonData.VersionInfo + "\n\n" + CommonData.UIContent(12007);
        GUIStyle style = m_Skin.FindStyle("About");
        if (style == null)
        {
            style = GUIStyle.none;
        }

        // Repaiting to calculate IconSizeY
        if (!m_bIsUIAboutInitialized && Event.current.type == EventType.Repaint)
        {
            // The height can only be measured in a Repaint event. The grid height is set from the
            // full text at the current grid width, then the menu is initialized with it, so the
            // scroll range fits the text.
            m_uiAboutContent.m_fGridHeight = style.CalcHeight(new GUIContent(sAboutString), m_uiAboutContent.m_fGridWidth);
            m_uiAboutContent.Initialize();
            m_bIsUIAboutInitialized = true;
        }
        // Version
        Rect rFrame = new Rect(0, 0, m_uiAboutContent.m_fGridWidth, m_uiAboutContent.m_fGridHeight);
        // The whole text is one grid cell, drawn with the skin's "About" style, or an empty style
        // if the skin has none.
        CUICommon.DrawLabel(rFrame, sAboutString, style);
    }

    void _OnClickSelectSaveFunction(int result)
    {
        // Only a result of 1 opens the cloud save and load choice. Every other value goes through
        // the server backup checks.
        if (result == 1)
        {
            CUIiCloudDialog.Popup(CommonData.m_pUIContentTable.m_mapEntry[12008].m_Text,
                                  CommonData.m_pUIContentTable.m_mapEntry[12009].m_Text,
                                  CommonData.m_pUIContentTable.m_mapEntry[12010].m_Text,
                                  CommonData.m_pUIContentTable.m_mapEntry[12011].m_Text,
                                  CommonData.m_pUIContentTable.m_mapEntry[12012].m_Text, _OnClickiCloudBtn
                                  );
        }
        else
        {
            // Without a game center login, the flow stops here. For this operator it starts the
            // Android authorization, and otherwise it shows message 100015.
            if (!K1DBRequest.IsLoggedInGameCenter)
            {
                if(CommonData.Operator == CommonData.OPERATOR.OPERATOR_EU)
                {
                    // For EU Google
                    IGameCenterAndroid gc = (IGameCenterAndroid)IGameCenter.Instance;
                    gc.StartAuthorize();
                }
                else
                {
                    CUISystemMsg.Popup(100015);
                }
                return;
            }
            if (!K1DBRequest.IsLoggedInK1Server)
            {
                // Starts the server login and stops after message 100012, so the player has to
                // choose Backup again once logged in.
                K1DBRequest.Login();
                CUISystemMsg.Popup(100012);
                return;
            }
            CUIiCloudDialog.Popup(CommonData.m_pUIContentTable.m_mapEntry[12030].m_Text,
                                  CommonData.m_pUIContentTable.m_mapEntry[12031].m_Text,
                                  CommonData.m_pUIContentTable.m_mapEntry[12032].m_Text,
                                  CommonData.m_pUIContentTable.m_mapEntry[12033].m_Text,
                                  CommonData.m_pUIContentTable.m_mapEntry[12034].m_Text, _OnClickServerBtn);
        }
    }

    void _OnClickiCloudBtn(int result)
    {
        // Button 1 leads to a save confirmation and button 2 to a load confirmation. Any other
        // result closes the flow.
        if (result == 1)
        {
            CUIiCloudDialog.Popup(CommonData.m_pUIContentTable.m_mapEntry[12008].m_Text,
                                  CommonData.m_pUIContentTable.m_mapEntry[12019].m_Text,
                                  CommonData.m_pUIContentTable.m_mapEntry[12021].m_Text,
                                  null,
                                  CommonData.m_pUIContentTable.m_mapEntry[12022].m_Text, _OnClickiCloudCheckSave
                                  );
        }
        else if (result == 2)
        {
            CUIiCloudDialog.Popup(CommonData.m_pUIContentTable.m_mapEntry[12008].m_Text,
                                  CommonData.m_pUIContentTable.m_mapEntry[12020].m_Text,
                                  CommonData.m_pUIContentTable.m_mapEntry[12021].m_Text,
                                  null,
                                  CommonData.m_pUIContentTable.m_mapEntry[12022].m_Text, _OnClickiCloudCheckLoad
                                  );
        }
    }

    void _OnClickiCloudCheckSave(int result)
    {
        if (result == 1)
        {
            // Preferences are saved before the key list is read, so the uploaded list reflects the
            // current state.
            MPlayerPrefab.Save();
            ServerInterface.iCloudSaveGame(MPlayerPrefab.GetKeyList());
        }
    }

    void _OnClickiCloudCheckLoad(int result)
    {
        if(result == 1)
        {
            ServerInterface.iCloudLoadGame();
        }
    }

    void _OnClickServerBtn(int result)
    {
		// Button 1 asks to confirm a save, and button 2 sends a load request at once for the
		// stored CurrentPlayer. Any other result shows the overlay ad.
		if (result == 1)
        {
            CUIiCloudDialog.Popup(CommonData.m_pUIContentTable.m_mapEntry[12030].m_Text,
                                  CommonData.m_pUIContentTable.m_mapEntry[12041].m_Text,
                                  CommonData.m_pUIContentTable.m_mapEntry[12043].m_Text,
                                  null,
                                  CommonData.m_pUIContentTable.m_mapEntry[12044].m_Text, _OnClickCheckSave
                                  );
        }
        else if (result == 2)
        {
            string sName = MPlayerPrefab.GetStringUnique("CurrentPlayer", string.Empty);
            K1DBRequest.BackupLoadData(sName, _LoadDataResponse);
            // This dialog has no buttons. It waits until _LoadDataResponse closes it.
            CUICheckDialog.Popup(CommonData.m_pUIContentTable.m_mapEntry[12045].m_Text,
                                 CommonData.m_pUIContentTable.m_mapEntry[12046].m_Text,
                                 null,
                                 null,
                                 null);
        }
        else
        {
            // open OptionPage_OVERLAY when display OptionPage
            _MadsOptionPageAD();
        }
    }

    void _OnClickCheckSave(int result)
    {
        // On confirm, preferences are saved first. A missing CurrentPlayer shows the failure text
        // instead of sending a request. The overlay ad call after this block runs whatever the
        // result.
        if (result == 1)
        {
            MPlayerPrefab.Save();
            string sName = MPlayerPrefab.GetStringUnique("CurrentPlayer", string.Empty);
            if (sName == string.Empty)
            {
                // can't save to server
                CUICheckDialog.Popup(null,
                                     CommonData.m_pUIContentTable.m_mapEntry[12036].m_Text,
                                     null,
                                     CommonData.m_pUIContentTable.m_mapEntry[12040].m_Text,
                                     null);
            }
            else
            {
                K1DBRequest.BackupSaveData(sName, MPlayerPrefab.GetKeyList(), _SaveDataResponse);
                // This dialog has no buttons. It waits until _SaveDataResponse closes it.
                CUICheckDialog.Popup(CommonData.m_pUIContentTable.m_mapEntry[12045].m_Text,
                                     CommonData.m_pUIContentTable.m_mapEntry[12046].m_Text,
                                     null,
                                     null,
                                     null);
            }
        }
        // open OptionPage_OVERLAY when display OptionPage
        _MadsOptionPageAD();
    }

    void _SaveDataResponse(DBResultSet rs)
    {
        Debug.Log("_SaveDataResponse(), row = " + rs.RowCount() + " col = " + rs.ColumnCount());
        // The waiting dialog is closed before the result is shown, so only one check dialog is
        // open.
        CUICheckDialog.Close();
        // No returned rows means the server stored nothing.
        if (rs.RowCount() == 0)
        {
            // can't save to server
            CUICheckDialog.Popup(null,
                                 CommonData.m_pUIContentTable.m_mapEntry[12036].m_Text,
                                 null,
                                 CommonData.m_pUIContentTable.m_mapEntry[12040].m_Text,
                                 null);
        }
        else
        {
            if (rs.FetchRow())
            {
                string sName = rs.GetFieldString(0);
                string sKeylist = rs.GetFieldString(1);
                // BackupTime is written before the comparison, so it is updated even when the
                // returned data does not match.
                MPlayerPrefab.SetString("BackupTime", System.DateTime.Now.ToString());
                // Success needs the server to echo back both the current player name and the exact
                // local key list. Any difference shows text 12037.
                if (sName == MPlayerPrefab.GetStringUnique("CurrentPlayer") &&
                    sKeylist == MPlayerPrefab.GetKeyList())
                {
                    CUICheckDialog.Popup(null,
                                         CommonData.m_pUIContentTable.m_mapEntry[12035].m_Text,
                                         null,
                                         CommonData.m_pUIContentTable.m_mapEntry[12040].m_Text,
                                         null);
                    // SaveReward_1 is set only while GotSaveReward_1 has never been recorded.
                    if (!MPlayerPrefab.HasKeyUnique("GotSaveReward_1"))
                    {
                        MPlayerPrefab.SetIntUnique("SaveReward_1", 1);
                    }   
                }
                else
                {
                    CUICheckDialog.Popup(null,
                                         CommonData.m_pUIContentTable.m_mapEntry[12037].m_Text,
                                         null,
                                         CommonData.m_pUIContentTable.m_mapEntry[12040].m_Text,
                                         null);
                }
            }
        }
    }

    void _LoadDataResponse(DBResultSet rs)
    {
        Debug.Log("_LoadDataResponse(), row = " + rs.RowCount() + " col = " + rs.ColumnCount());
        CUICheckDialog.Close();
        // No returned rows means no backup was found for the player.
        if (rs.RowCount() == 0)
        {
            CUICheckDialog.Popup(null,
                                 CommonData.m_pUIContentTable.m_mapEntry[12039].m_Text,
                                 null,
                                 CommonData.m_pUIContentTable.m_mapEntry[12040].m_Text,
                                 null);
        }
        else
        {
            if (rs.FetchRow())
            {
                string sName = rs.GetFieldString(0);
                // Stored in the field so _OnClickLoadSuccess can apply this same key list after
                // the player confirms.
                m_sKeylist = rs.GetFieldString(1);
                string sPCName = rs.GetFieldString(2);
                string sPopupMsg = CommonData.m_pUIContentTable.m_mapEntry[12042].m_Text + "\n\n";
                
                // The key list is parsed as a JSON array. If it is not an array, or the array is
                // empty, the "not found" text is shown.
                var key = MiniJSON.Json.Deserialize(m_sKeylist) as List<object>;

                if (key != null && key.Count > 0)
                {
                    // Only the first array element is read as a dictionary. Its PC_Lv value, say
                    // 12, adds "Lv: 12" and a newline before the character name.
                    var obj = (IDictionary<string, object>)key[0];
                    foreach (var o in obj.Keys)
                    {
                        if (o == "PC_Lv")
                        {
                            sPopupMsg += "Lv: " + obj[o].ToString() + "\n";
                            break;
                        }
                    }
                    sPopupMsg += sPCName;
                    CUIiCloudDialog.Popup(CommonData.m_pUIContentTable.m_mapEntry[12030].m_Text,
                                          sPopupMsg,
                                          CommonData.m_pUIContentTable.m_mapEntry[12043].m_Text,
                                          null,
                                          CommonData.m_pUIContentTable.m_mapEntry[12044].m_Text, _OnClickLoadSuccess);
                }
                else
                {
                    CUICheckDialog.Popup(null,
                                 CommonData.m_pUIContentTable.m_mapEntry[12039].m_Text,
                                 null,
                                 CommonData.m_pUIContentTable.m_mapEntry[12040].m_Text,
                                 null);
                }
            }
        }
    }

    void _OnClickLoadSuccess(int result)
    {
        if (result == 1)
        {
            // Applies the key list kept from the load response.
            MPlayerPrefab.LoadGameFromiCloud(m_sKeylist);
        }
        else
        {
            // On decline, the pending key list is cleared so a later confirmation cannot apply
            // stale data.
            m_sKeylist = string.Empty;
            // open OptionPage_OVERLAY when display OptionPage
            _MadsOptionPageAD();
        }
    }


    void _PopRecordInfo()
    {
        string sRecord;
        string sName = MPlayerPrefab.GetStringUnique("CurrentPlayer", string.Empty);
        string sPCName = MPlayerPrefab.GetStringUnique("CurrentPlayerName", string.Empty);
        // Attribute names at indexes 0, 8, 11 and 10 build the keys for the values that fill
        // %LEVEL, %SILVER, %HONOR and %DIAMOND. Each value is 0 if it was never saved.
        int iLevel = MPlayerPrefab.GetInt("PC_" + CCharacterAttr.m_AttrString[0], 0);
        int iSilver = MPlayerPrefab.GetInt("PC_" + CCharacterAttr.m_AttrString[8], 0);
        int iHonor = MPlayerPrefab.GetInt("PC_" + CCharacterAttr.m_AttrString[11], 0);
        int iJewel = MPlayerPrefab.GetInt("PC_" + CCharacterAttr.m_AttrString[10], 0);
        // If no backup has been made yet, the time shown is string 20104.
        string sBackupTime = MPlayerPrefab.GetString("BackupTime", CommonData.UIContent(20104));
        
        sRecord = CommonData.UIContent(20102);
        // Fallback names: no account at all shows 20108, and an account without a character name
        // shows 20107.
        if(sPCName == string.Empty)
        {
            if (sName == string.Empty) 
            {
                sPCName = CommonData.UIContent(20108); 
            }
            else 
            { 
                sPCName = CommonData.UIContent(20107); 
            }
        }
        sRecord = sRecord.Replace("%ACCOUNT", sPCName);
        sRecord = sRecord.Replace("%LEVEL", iLevel.ToString());
        // "N0" formats with group separators and no decimals. In an English culture, 1234567
        // becomes "1,234,567".
        sRecord = sRecord.Replace("%SILVER", iSilver.ToString("N0"));
        sRecord = sRecord.Replace("%HONOR", iHonor.ToString("N0"));
        sRecord = sRecord.Replace("%DIAMOND", iJewel.ToString("N0"));
        sRecord = sRecord.Replace("%TIME", sBackupTime);
        CUIiCloudDialog.Popup(CommonData.UIContent(20100),
                              sRecord,
                              CommonData.UIContent(12043),
                              null,
                              CommonData.UIContent(12044),
                              _OnClickRecordInfo);
        // Switches the dialog just opened to the dynamic font, since the record text holds a
        // player name.
        CUIiCloudDialog.UseDynamicFont(true);
    }

    void _OnClickRecordInfo(int result)
    {
        // Confirming the record dialog starts the same backup flow as the Backup row.
        if(result == 1)
        {
            _OnClickSelectSaveFunction(0);
        }
    }

    void _MadsOptionPageAD()
    {
        // The overlay is shown only when the MADS setting is on. Otherwise returning to the option
        // list shows nothing extra.
        if(CommonData.UseMADS)
        {
            Debug.Log("OptionUI=> From About to OptionPage, display ZONE_OPTIONPAGE_OVERLAY");
            // open OptionPage_OVERLAY when display OptionPage
            EUAdPlayer.DisplayAdOverlay(EUAdPlayer.ADZONE.ZONE_OPTIONPAGE_OVERLAY);
        }
    }
}
