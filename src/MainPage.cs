/*
 * Runs the main menu scene. It has a horizontal orbit menu of stations, a panel that slides
 * between a hidden and a shown position, and three fade-driven GUI layers: a caption, the tint on
 * the focused station, and a pair of hint arrows. Awake prepares textures, the fade components and
 * stored defaults, and Start wires the orbit menu callbacks, applies arena locks from the player
 * level and sends the panel toward its shown position. Focus changes go through SaveMainPageIndexH
 * to _OnHorizontalMenuSwitched, and clicks go through _OnIconClicked, which either pops a message
 * or loads LoadingPage. m_bPause blocks Update, focus switching and clicks.
 */
using UnityEngine;
using System;

public class MainPage : MonoBehaviour
{
	/// <summary>
	/// Length of the slide animation in timer units. Update advances the timer by 0.8 times
	/// deltaTime, so a term of 0.5 takes 0.625 seconds of real time.
	/// </summary>
	public float m_fPopMenuTerm = 0.5f;

	/// <summary>
	/// Keys into the UI content table, used by _OnHorizontalMenuSwitched to pick the caption text
	/// for each station.
	/// </summary>
	private enum UIContentID {
		LevelPage_01 = 8001,
		ArenaPage_01 = 8002,
		ArenaPage_02 = 8003,
		ComingSoon = 8004,
		Continue = 8005,
	}

	public GUISkin m_Skin = null;
	/// <summary>
	/// m_objCurrentPos is the point that slides. The hide and show objects are deactivated in Awake
	/// and used only for their positions.
	/// </summary>
	public GameObject m_objCurrentPos = null;
	public GameObject m_objHidePos = null;
	public GameObject m_objShowPos = null;

	/// <summary>
	/// Slide state written by _PopMenu. A timer equal to m_fPopMenuTerm means no slide is running.
	/// </summary>
	private Vector3 m_vPopMenuStartPos;
	private Vector3 m_vPopMenuMovement;
	private float m_fPopMenuTimer = 1.0f;
	private bool m_bPopMenuAppeared = false;

	/// <summary>
	/// Both flags start locked and are cleared in Start when the player level meets the arena
	/// condition. OnGUI_MenuH and _OnIconClicked read them.
	/// </summary>
	private bool m_bArenaLocked = true;
	private bool m_bArena2Locked = true;

	private GameObject m_pSFXMainpage_fire;

	private bool m_bPause = false;

	private CUIOrbitMenu m_menuH;
	private CUIFadeInOut m_uiSubInfo;
	private CUIFadeInOut m_uiMenuHFadeInOut;

	private CUIFadeInOut m_uiOrbitArrow;

	private Rect rSubInfoRect = new Rect(367, 480, 290, 80);
	private string m_sSubInfo;

	/// <summary>
	/// Hint cycle for the arrows. After the panel has shown for pop time seconds the arrows fade
	/// in. After flash time more seconds they fade out and the pop timer restarts, so the hint
	/// repeats.
	/// </summary>
	public float m_fOrbitArrowPopTime = 3.0f;
	public float m_fOrbitArrowFlashTime = 3.0f;
	private float m_fOrbitArrowPopTimer = 0.0f;
	private float m_fOrbitArrowFlashTimer = 0.0f;

	public Texture[] m_vOrbitTex;
	public Texture[] m_vOrbitSelectedTex;
	public Texture[] m_vOrbitArrow;

	private string m_sInfoBG = "Common/alpha_50";
	private Texture m_tInfoBG = null;

	private static bool m_bFirstEnter = true;

	// Iphone을 위한 해상도 체크
	bool m_bBigScreen = (Screen.width >= 1024);

	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so the static SaveMainPageIndexH only reaches a live
	/// page.
	/// </summary>
	public static MainPage Instance
	{
		get { return m_Instance; }
	}


	private static MainPage m_Instance = null;
	void OnDestroy()
	{
		m_Instance = null;

		MRelease.ClearAllObjectPoint(this);
	}

	void Awake()
	{
		MPlayerPrefab.CheckInit();

		string strENG_ContentPath = "ScenePageData/MainPage/ENG/";

		CUICommon.AutoReplaceAllFontsAndTextures(this, strENG_ContentPath);

		// Without Arena02, stations 2 and 3 reuse the images of station 0, and the Arena02
		// station's first two materials take texture 0 as well.
		if (!CommonData.Arena02)
		{
			m_vOrbitTex[2] = m_vOrbitTex[0];
			m_vOrbitTex[3] = m_vOrbitTex[0];
			m_vOrbitSelectedTex[2] = m_vOrbitSelectedTex[0];
			m_vOrbitSelectedTex[3] = m_vOrbitSelectedTex[0];

			// switch comingsoon to texture arena02
			GameObject go_comingsoon = GameObject.Find("2.3_ArenaPage_02");
			ParticleRenderer pr_comingsoon = go_comingsoon.GetComponent<ParticleRenderer>();

			if (pr_comingsoon)
			{
				pr_comingsoon.materials[0].mainTexture = m_vOrbitTex[0];
				pr_comingsoon.materials[1].mainTexture = m_vOrbitTex[0];
			}
		}

		m_Instance = this;

		// Puts the slide timer at its end so Update does nothing until _PopMenu resets it.
		m_fPopMenuTimer = m_fPopMenuTerm;

		// Once the helpers are hidden, the sliding point starts at the hide position, so the first
		// pop slides in from hidden.
		m_objShowPos.active = m_objHidePos.active = m_objCurrentPos.active = false;
		m_objCurrentPos.transform.position = m_objHidePos.transform.position;

		// Each fade component draws through its callback, which receives the current fade factor.
		// The caption and arrows start hidden, and the menu tint starts shown so its fade in and
		// out loop can begin.
		m_uiSubInfo = gameObject.AddComponent< CUIFadeInOut >();
		m_uiSubInfo.m_fnOnGUI = OnGUI_SubInfo;
		m_uiSubInfo.Hide();

		m_uiMenuHFadeInOut = gameObject.AddComponent< CUIFadeInOut >();
		m_uiMenuHFadeInOut.m_fnOnGUI = OnGUI_MenuH;
		m_uiMenuHFadeInOut.Show();

		m_uiOrbitArrow = gameObject.AddComponent< CUIFadeInOut >();
		m_uiOrbitArrow.m_fnOnGUI = OnGUI_OrbitArrow;
		m_uiOrbitArrow.Hide();

		if (m_tInfoBG == null)
		{
			m_tInfoBG = Resources.Load(m_sInfoBG, typeof(Texture)) as Texture;
		}

		// Resets the stored focus to station 1 on every load, so InitMenuIndex in Start opens on
		// that station.
		MPlayerPrefab.SetInt("MainPageIndexH", 1);

		m_pSFXMainpage_fire = GameObject.Find("mainpage_fire");

		// Lite modes disable the fire object, and Start also skips the fire sound in these modes.
		if (CommonData.Lite || CommonData.MainPageLite)
		{
			m_pSFXMainpage_fire.SetActiveRecursively(false);
		}

		if (MProfile.IsActive)
		{
			//Init Player's Info;
			K1DBRequest.Login();
		}
	}


	void Start()
	{

		// Prepares the style used by _DrawRateAction and asks the server for its bonus settings.
		if (CommonData.UseServerBonusAction)
		{
			m_BonusStyle.font = Resources.Load("Font/1_ENG_2") as Font;
			m_BonusStyle.normal.textColor = Color.cyan;
			m_BonusStyle.fontSize = 40;
			m_BonusStyle.alignment = TextAnchor.MiddleLeft;
			ServerActionChecker.Instance.QueryServerAction();
		}


		if (CommonData.Operator == CommonData.OPERATOR.OPERATOR_KR)
		{
			TStoreIAP.Instance.InitActivity();
		}

		ITapjoyAD.HideAD();
		ITapjoyAD.QueryTapjoyPoints();

		// Every orbit menu on this object gets the click handler and the stored index. A
		// horizontal menu also reports focus changes, and the last horizontal one found becomes
		// m_menuH.
		CUIOrbitMenu[] vMenus = GetComponents<CUIOrbitMenu>();
		foreach (CUIOrbitMenu menu in vMenus)
		{
			if (menu.m_bHorizontal)
			{
				menu.m_fnOnChangeIndex = SaveMainPageIndexH;
				if (m_bBigScreen)
				{
					menu.m_fParticleSize = 1.5f;
				}
				m_menuH = menu;
			}
			menu.m_fnOnClick = _OnIconClicked;
			menu.InitMenuIndex(GetMainPageIndexH());
		}

		m_menuH.SetLineRenderPos(m_objCurrentPos.transform.position);

		//-- Check Lock!
		_SetLockOrbit(GameObject.Find("2.1_LevelPage_01"), false);
		_SetLockOrbit(GameObject.Find("2.5_Continue"), false);

		CArenaConditionTable pCondTable = CommonData.m_pArenaConditionTable;
		int n_charLv = MPlayerPrefab.GetInt("PC_Lv", 1);

		if (n_charLv >= pCondTable.m_mapArenaCondition[1][1].m_iLevel)
		{
			m_bArenaLocked = false;
			_SetLockOrbit(GameObject.Find("2.2_ArenaPage_01"), false);
		}

		if (n_charLv >= pCondTable.m_mapArenaCondition[2][1].m_iLevel && CommonData.Arena02)
		{
			m_bArena2Locked = false;
			_SetLockOrbit(GameObject.Find("2.3_ArenaPage_02"), false);
		}

		//--

		AchievementCheck.ReassignQuestIfNecessary();

		// m_bPopMenuAppeared is still false here unless ShowMenu already ran, so this normally
		// slides the panel to the shown position.
		_PopMenu(!m_bPopMenuAppeared);

		if (!CommonData.Lite)
		{
			GameObject go = GameObject.Find("Dark Mask4");
			if (go) go.SetActiveRecursively(false);
		}

		PlaySound.PlayTitleMusic();

		if (!CommonData.Lite && !CommonData.MainPageLite)
		{
			// trigger fire black_branch_01
			SEPlayerManager.Play("effect_fire_branch_01", 0.5f, true, m_pSFXMainpage_fire.transform.position);
		}

		MProfile.Create();

		if (CommonData.Operator == CommonData.OPERATOR.OPERATOR_EU)
		{
			if (CUIPrompt.Popup(CUIPrompt.PromptID.CampaignTeaser, _Resume))
				_Pause();
		}

		Resources.UnloadUnusedAssets();

		if (CommonData.UseMADS)
		{
			RunMadsAdRule();
		}
	}

	/// <summary>
	/// Always shows the main menu inline ad. An overlay zone is then chosen from the page stored in
	/// FromPage, with the friend and achievement pages sharing one zone. MainPage is then recorded
	/// as the new FromPage.
	/// </summary>
	private void RunMadsAdRule()
	{
		string fromPage = MPlayerPrefab.GetString("FromPage", string.Empty);

		Debug.Log("MainPage=> FromPage = " + fromPage);

		Debug.Log("MainPage=> Display MainMenu Inline");
		EUAdPlayer.DisplayAdInline(EUAdPlayer.ADZONE.ZONE_MAINMENU_INLINE, 0, 0);

		if (fromPage == "ShopPage")
		{
			Debug.Log("MainPage=> From ShopPage to MainPage, display ZONE_STOREOVERLAY_OVERLAY");
			EUAdPlayer.DisplayAdOverlay(EUAdPlayer.ADZONE.ZONE_STOREOVERLAY_OVERLAY);
		}
		if (fromPage == "FriendPage")
		{
			Debug.Log("MainPage=> From FriendPage to MainPage, display ZONE_FRIENDACHIEVEOVERLAY_OVERLAY");
			EUAdPlayer.DisplayAdOverlay(EUAdPlayer.ADZONE.ZONE_FRIENDACHIEVEOVERLAY_OVERLAY);
		}
		if (fromPage == "AchievementViewPage")
		{
			Debug.Log("MainPage=> From AchievementViewPage to MainPage, display ZONE_FRIENDACHIEVEOVERLAY_OVERLAY");
			EUAdPlayer.DisplayAdOverlay(EUAdPlayer.ADZONE.ZONE_FRIENDACHIEVEOVERLAY_OVERLAY);
		}
		if (fromPage == "OptionPage")
		{
			Debug.Log("MainPage=> From OptionPage to MainPage, display ZONE_OPTIONMENU_OVERLAY");
			EUAdPlayer.DisplayAdOverlay(EUAdPlayer.ADZONE.ZONE_OPTIONMENU_OVERLAY);
		}

		MPlayerPrefab.SetString("FromPage", "MainPage");
	}

	void Update()
	{
		// While paused even the slide animation stops. _Pause has already set the menu's own pause
		// flag.
		if (m_bPause) return;

		MProfile.Begin("MainPage:Update");

		// The orbit menu is frozen while the panel is hidden. When the panel is shown, both drag
		// branches unpause it.
		if (!m_bPopMenuAppeared)
		{
			m_menuH.bPause = true;
		}
		else
		{
			if (m_menuH.IsDragging)
			{
				m_menuH.bPause = false;
			}
			else
			{
				m_menuH.bPause = false;
			}
		}

		// Moves the point by the fraction of the term elapsed. For example, with a term of 0.5 and
		// a deltaTime of 0.1 the timer gains 0.08, so the fraction is 0.16. The clamp puts the
		// point exactly on the end position.
		if (m_fPopMenuTimer < m_fPopMenuTerm)
		{
			m_fPopMenuTimer += Time.deltaTime * 0.8f;
			if (m_fPopMenuTimer >= m_fPopMenuTerm)
			{
				m_fPopMenuTimer = m_fPopMenuTerm;
			}
			m_objCurrentPos.transform.position =
				m_vPopMenuStartPos + (m_fPopMenuTimer / m_fPopMenuTerm) * m_vPopMenuMovement;
			m_menuH.SetLineRenderPos(m_objCurrentPos.transform.position);
		}

		// The pop timer runs only while the panel is shown, and it is reset in OnGUI_OrbitArrow
		// after the flash period. The fade in starts only from the fully hidden state.
		if (m_bPopMenuAppeared)
		{
			m_fOrbitArrowPopTimer += Time.deltaTime;
			if (m_fOrbitArrowPopTimer > m_fOrbitArrowPopTime)
			{
				if (m_uiOrbitArrow.state == CUIFadeInOut.State.Hide)
				{
					m_uiOrbitArrow.FadeIn(0.5f);
					m_fOrbitArrowFlashTimer = 0.0f;
				}
			}
		}

		MProfile.End("MainPage:Update");
	}

	/// <summary>
	/// Sets both flags at once, since Update returns early while paused and would not update the
	/// menu flag itself.
	/// </summary>
	private void _Pause( bool bPause )
	{
		m_bPause = m_menuH.bPause = bPause;
	}

	private void _Pause()
	{
		_Pause( true );
	}

	private void _Resume()
	{
		_Pause( false );
	}

	public static int GetMainPageIndexH()
	{
		return MPlayerPrefab.GetInt("MainPageIndexH", 1);
	}

	/// <summary>
	/// Used as the menu's index change callback. It refreshes from the menu's current iFocusIndex
	/// rather than from iIndex.
	/// </summary>
	static public void SaveMainPageIndexH( int iIndex )
	{
		MPlayerPrefab.SetInt("MainPageIndexH", iIndex);
		if (Instance != null)
		{
			Instance._OnHorizontalMenuSwitched(Instance.m_menuH.Station[Instance.m_menuH.iFocusIndex].name);
		}
	}

	void OnGUI()
	{
		MProfile.Begin("MainPage:OnGUI");
		GUI.skin = m_Skin;
		MProfile.End("MainPage:OnGUI");
	}

	/// <summary>
	/// Drawn by m_uiSubInfo on each GUI pass. The bonus labels are drawn on top when server bonuses
	/// are enabled.
	/// </summary>
	void OnGUI_SubInfo( float fFadeFactor )
	{
		MProfile.Begin("MainPage:OnGUI_SubInfo");
		CUICommon.DrawLabel(rSubInfoRect, m_sSubInfo, m_Skin.GetStyle("SubInfo"));
		if (CommonData.UseServerBonusAction)
		{
			_DrawRateAction();
		}
		MProfile.End("MainPage:OnGUI_SubInfo");
	}

	public Rect m_BonusRect = new Rect(622, 117, 64, 64);
	public Rect m_BonusTextRect = new Rect(550, 117, 64, 64);

	private GUIStyle m_BonusStyle = new GUIStyle();

	/// <summary>
	/// Flags for silver, exp and fp, rebuilt on every draw.
	/// </summary>
	private bool[] m_bBonus = new bool[3];

	/// <summary>
	/// Picks bonuses by focused station: 0 and 4 use the Camelot values, 1 uses Arena, 2 uses
	/// Arena02 and 3 uses none. Nothing is drawn when no bonus is active or the panel is hidden.
	/// </summary>
	void _DrawRateAction()
	{
		if (!CommonData.UseServerBonusAction)
		{
			return;
		}

		for (int i = 0; i < m_bBonus.Length; ++i)
		{
			m_bBonus[i] = false;
		}

		int	nCount = 0;

		float silver = 0.0f;
		float exp = 0.0f;
		float fp = 0.0f;

		ServerActionChecker server = ServerActionChecker.Instance;

		if (m_menuH.iFocusIndex == 0 || m_menuH.iFocusIndex == 4)
		{
			if (server.Use_Camelot_Silver_Bonus)
			{
				m_bBonus[0] = true;
				silver = server.Camelot_Silver_Bonus;
				nCount++;
			}

			if (server.Use_Camelot_Exp_Bonus)
			{
				m_bBonus[1] = true;
				exp = server.Camelot_Exp_Bonus;
				nCount++;
			}

			if (server.Use_Camelot_Fp_Bonus)
			{
				m_bBonus[2] = true;
				fp = server.Camelot_Fp_Bonus;
				nCount++;
			}
		}
		else if (m_menuH.iFocusIndex == 1)
		{
			if (server.Use_Arena_Silver_Bonus)
			{
				m_bBonus[0] = true;
				silver = server.Arena_Silver_Bonus;
				nCount++;
			}

			if (server.Use_Arena_Exp_Bonus)
			{
				m_bBonus[1] = true;
				exp = server.Arena_Exp_Bonus;
				nCount++;
			}

			if (server.Use_Arena_Fp_Bonus)
			{
				m_bBonus[2] = true;
				fp = server.Arena_Fp_Bonus;
				nCount++;
			}
		}
		else if (m_menuH.iFocusIndex == 2)
		{
			if (server.Use_Arena02_Silver_Bonus)
			{
				m_bBonus[0] = true;
				silver = server.Arena02_Silver_Bonus;
				nCount++;
			}

			if (server.Use_Arena02_Exp_Bonus)
			{
				m_bBonus[1] = true;
				exp = server.Arena02_Exp_Bonus;
				nCount++;
			}

			if (server.Use_Arena02_Fp_Bonus)
			{
				m_bBonus[2] = true;
				fp = server.Arena02_Fp_Bonus;
				nCount++;
			}
		}
		else if (m_menuH.iFocusIndex == 3)
		{
		}

		if (nCount == 0)
		{
			return;
		}

		if (m_bPopMenuAppeared)
		{
			string n_content = string.Empty;
			string t_content = string.Empty;

			// With several bonuses active, later checks overwrite earlier ones, so one pair is
			// drawn with fp before exp before silver. For example, silver 2 and exp 1.5 show the
			// exp text with "x1.5 !!!".
			if (m_bBonus[0])
			{
				n_content = CommonData.UIContent(4001);
				t_content = "x" + silver + " !!!";
			}

			if (m_bBonus[1])
			{
				n_content = CommonData.UIContent(4002);
				t_content = "x" + exp + " !!!";
			}

			if (m_bBonus[2])
			{
				n_content = CommonData.UIContent(7004);
				t_content = "x" + fp + " !!!";
			}

			// Draws a black copy offset by 2 pixels first, then the cyan text over it, which gives
			// a shadow.
			m_BonusStyle.normal.textColor = Color.black;
			CUICommon.DrawLabel(new Rect(m_BonusRect.x + 10 + 2, m_BonusRect.y + 20 + 2, 64, 64), t_content, m_BonusStyle);
			GUIStyle textStyle = m_Skin.GetStyle("BonusText");
			textStyle.normal.textColor = Color.black;
			CUICommon.DrawLabel(new Rect(m_BonusTextRect.x + 10 + 2, m_BonusTextRect.y + 20 + 2, 64, 64), n_content, textStyle);

			m_BonusStyle.normal.textColor = Color.cyan;
			CUICommon.DrawLabel(new Rect(m_BonusRect.x + 10, m_BonusRect.y + 20, 64, 64), t_content, m_BonusStyle);
			textStyle.normal.textColor = Color.cyan;
			CUICommon.DrawLabel(new Rect(m_BonusTextRect.x + 10, m_BonusTextRect.y + 20, 64, 64), n_content, textStyle);

		}
	}

	/// <summary>
	/// Pulses the focused station by setting its second material's tint alpha to half the fade
	/// factor, so a factor of 0.6 gives 0.3. Locked and coming soon stations get alpha 0.
	/// </summary>
	void OnGUI_MenuH( float fFadeFactor )
	{
		GameObject go = m_menuH.Station[Instance.m_menuH.iFocusIndex];
		ParticleRenderer prPlane = go.GetComponent<ParticleRenderer>();

		// Drops everything through the first underscore, so "2.2_ArenaPage_01" becomes
		// "ArenaPage_01". A name with no underscore stays whole because IndexOf returns -1.
		string sIconName = go.name.Substring(go.name.IndexOf('_') + 1);

		bool bIsLocked = false;
		if (sIconName == "ArenaPage_01" && m_bArenaLocked)
		{
			bIsLocked = true;
		}
		else if (sIconName == "ArenaPage_02" && m_bArena2Locked)
		{
			bIsLocked = true;
		}
		else if (sIconName == "ComingSoon")
		{
			bIsLocked = true;
		}

		if (bIsLocked == true)
		{
			prPlane.materials[1].SetColor("_TintColor",
				new Color(0.5f, 0.5f, 0.5f, 0.0f));
		}
		else
		{
			prPlane.materials[1].SetColor("_TintColor",
				new Color(0.5f, 0.5f, 0.5f, fFadeFactor * 0.5f));
		}

		// Reversing at each end keeps the fade looping for as long as the menu is shown.
		if (fFadeFactor <= 0.0f)
		{
			m_uiMenuHFadeInOut.FadeIn();
		}
		else if (fFadeFactor >= 1.0f)
		{
			m_uiMenuHFadeInOut.FadeOut();
		}
	}

	/// <summary>
	/// Draws both arrows at fixed screen points and counts the time they have been visible.
	/// </summary>
	void OnGUI_OrbitArrow( float fFadeFactor )
	{
		if (m_uiOrbitArrow.state == CUIFadeInOut.State.Hide)
		{
			return;
		}

		CUICommon.DrawTexture(m_vOrbitArrow[0],
		    new Vector2(324, 440));
		CUICommon.DrawTexture(m_vOrbitArrow[1],
		    new Vector2(669, 440));

		m_fOrbitArrowFlashTimer += Time.deltaTime;

		// When the flash time is over, the arrows fade out and the pop timer is cleared so Update
		// shows them again later. Before that, the fade ping-pongs between 0 and 1.
		if (m_fOrbitArrowFlashTimer > m_fOrbitArrowFlashTime)
		{
			m_fOrbitArrowPopTimer = 0.0f;
			if (m_uiOrbitArrow.state != CUIFadeInOut.State.FadeOut)
			{
				m_uiOrbitArrow.FadeOut(0.5f);
			}
		}
		else
		{
			if (fFadeFactor <= 0.0f)
			{
				m_uiOrbitArrow.FadeIn(0.5f);
			}
			else if (fFadeFactor >= 1.0f)
			{
				m_uiOrbitArrow.FadeOut(0.5f);
			}
		}
	}

	/// <summary>
	/// Starts every slide from the current position, so calling it mid-slide turns the motion
	/// around smoothly. The caption fades only on a real state change, and hiding the panel removes
	/// the arrows at once.
	/// </summary>
	private void _PopMenu(bool b)
	{
		bool bPopStateChanged = (m_bPopMenuAppeared != b);

		Vector3 vPopMenuEndPos =
			b ? m_objShowPos.transform.position : m_objHidePos.transform.position;
		m_vPopMenuStartPos = m_objCurrentPos.transform.position;
		m_vPopMenuMovement = vPopMenuEndPos - m_vPopMenuStartPos;
		m_fPopMenuTimer = 0.0f;

		m_bPopMenuAppeared = b;

		if (bPopStateChanged)
		{
			if (m_bPopMenuAppeared)
			{
				m_uiSubInfo.FadeIn();
			}
			else
			{
				m_uiSubInfo.FadeOut(0.2f);
			}
		}

		if (b == false)
		{
			m_uiOrbitArrow.Hide();
		}
	}

	private void _QuestPrompt()
	{
	}

	/// <summary>
	/// Maps the stripped station name to a caption. If the table is not ready or has no key, for
	/// example id 0 for an unknown name, the name itself is shown.
	/// </summary>
	void _OnHorizontalMenuSwitched( string sIconName )
	{
		if (m_bPause) return;

		sIconName = sIconName.Substring(sIconName.IndexOf('_') + 1);

		int uiContentID = 0;
		switch (sIconName)
		{
			case "LevelPage_01":
				uiContentID = (int)UIContentID.LevelPage_01;
				break;
			case "ArenaPage_01":
				uiContentID = (int)UIContentID.ArenaPage_01;
				break;
			case "ArenaPage_02":
				uiContentID = (CommonData.Arena02) ? (int)UIContentID.ArenaPage_02 : (int)UIContentID.ComingSoon;
				break;
			case "ComingSoon":
				uiContentID = (int)UIContentID.ComingSoon;
				break;
			case "Continue":
				uiContentID = (int)UIContentID.Continue;
				break;
		}

		if ( CommonData.ReadyToUse && CommonData.m_pUIContentTable.m_mapEntry.ContainsKey( uiContentID ) )
		{
			m_sSubInfo = CommonData.m_pUIContentTable.m_mapEntry[ uiContentID ].m_Text;
		}
		else
		{
			m_sSubInfo = sIconName;
		}

		if ( m_bPopMenuAppeared )
		{
			m_uiSubInfo.FadeIn();
		}

		// Unfocused stations get their normal texture and a fixed half alpha tint. The focused one
		// gets its selected texture, and OnGUI_MenuH drives its tint. Both arrays are indexed by
		// station, so they need an entry for each station.
		for ( int i = 0; i != m_menuH.Station.Length; ++i )
		{
			GameObject go = m_menuH.Station[i];
			ParticleRenderer pr = go.GetComponent<ParticleRenderer>();
			if ( !pr ) continue;

			if ( i != m_menuH.iFocusIndex ) {
				pr.materials[1].mainTexture = m_vOrbitTex[i];
				pr.materials[1].SetColor("_TintColor",
					new Color(0.5f, 0.5f, 0.5f, 0.5f)
				);
			} else {
				pr.materials[1].mainTexture = m_vOrbitSelectedTex[i];
			}
		}
	}

	/// <summary>
	/// Clicking an unfocused icon only rotates to it, so only the focused icon acts. Clicks are
	/// ignored while paused or while a check dialog is open.
	/// </summary>
	void _OnIconClicked( CUIOrbitMenu menu, int iIconIndex, string sIconName )
	{
		if (m_bPause) return;

		if (CUICheckDialog.IsVisible())
		{
			return;
		}
		if ( iIconIndex != menu.iFocusIndex ) {
			menu.GotoStation( iIconIndex );
			return;
		}

		sIconName = sIconName.Substring( sIconName.IndexOf('_') + 1 );

		if ( sIconName == "Bank" )
		{
			// Every scene change goes through LoadingPage, with the target stored in
			// NextLoadingPage, and ads are closed first when MADS is on.
			MPlayerPrefab.SetInt("ShopType", 4);
			MPlayerPrefab.SetString("NextLoadingPage", "ShopPage");
			if (CommonData.UseMADS)
			{
				EUAdPlayer.CloseAds();
			}
			CommonData.LoadScene("LoadingPage");
		}
		else if ( sIconName == "ArenaPage_01" && m_bArenaLocked )
		{
			CUISystemMsg.Popup( 100004 );
		}
		else if ( sIconName == "ArenaPage_02" && m_bArena2Locked )
		{
			// Message 100003, the coming soon text, is used when the player is level 30 or higher
			// or Arena02 is off. Otherwise 100005 is used.
			int nPCLv = MPlayerPrefab.GetInt("PC_Lv", 1);

			if( nPCLv >= 30 || !CommonData.Arena02)
			{
				CUISystemMsg.Popup( 100003 );
			}
			else
			{
				CUISystemMsg.Popup( 100005 );
			}
		}
		else if ( sIconName == "ComingSoon" )
		{
			CUISystemMsg.Popup( 100003 );
		}
		else if ( sIconName == "LevelPage_01" )
		{
			// The level page opens in this scene: this menu hides and LevelMenu shows.
			ShowMenu( false );
			GameObject.Find("LevelMenu").GetComponent<LevelMenu>().ShowMenu(true);
		}
		else if ( sIconName == "Continue" )
		{
			SEPlayerManager.PlayOverScene( "ui_click_02", 1.0f, false, Vector3.zero );
			MPlayerPrefab.SetInt("Selected_Continue", 1);
			MPlayerPrefab.SetString("NextLoadingPage", "Fighting_01");
			if (CommonData.UseMADS)
			{
				EUAdPlayer.CloseAds();
			}
			CommonData.LoadScene("LoadingPage");
		}
		else
		{
			// Any other station uses its stripped name directly as the next page to load.
			SEPlayerManager.PlayOverScene( "ui_click_02", 1.0f, false, Vector3.zero );
			MPlayerPrefab.SetString("NextLoadingPage", sIconName);
			if (CommonData.UseMADS)
			{
				EUAdPlayer.CloseAds();
			}
			CommonData.LoadScene("LoadingPage");
		}
	}

	/// <summary>
	/// The third material shows at a texture scale of one and collapses at zero. A missing orbit or
	/// renderer is ignored.
	/// </summary>
	private void _SetLockOrbit(GameObject orbit, bool islock)
	{
		if (!orbit)
		{
			return;
		}
		ParticleRenderer pr_orbit = orbit.GetComponent<ParticleRenderer>();

		if (pr_orbit)
		{
			if (islock)
			{
				pr_orbit.materials[2].SetTextureScale("_MainTex", Vector2.one);
			}
			else
			{
				pr_orbit.materials[2].SetTextureScale("_MainTex", Vector2.zero);
			}
		}
	}

	/// <summary>
	/// Slides the panel and passes the same state to MainPageMenu on this object.
	/// </summary>
	public void ShowMenu(bool b)
	{
		_PopMenu(b);
		GetComponent<MainPageMenu>().ShowMenu(b);
	}
}
