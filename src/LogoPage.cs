/*
 * Runs the opening scene as a sequence of pages: an optional eISLogo or eClassify image, a version
 * check, three animated story pages, then the title logo that leads into the loading scene. Awake
 * picks a language on first launch and swaps in localized textures, while Start sets up persistent
 * service objects and picks the first page from the operator. _SetPage is the single place m_ePage
 * changes; Update timers, taps in OnGUI_Page and callbacks from the story prefab and the version
 * check move the flow on. Two CUIFadeInOut components hold the fade state: one draws the page, the
 * other a blinking start prompt.
 */
using UnityEngine;
using System.Collections;

public class LogoPage : MonoBehaviour
{
	/// <summary>
	/// Pages in display order. OnStoryOver relies on this order, since eStory3 + 1 is eLogo, so
	/// adding a value between the story pages and eLogo changes the flow.
	/// </summary>
	public enum PageOrder
	{
		eISLogo = 0,
		eClassify,		
		eVersionCheck,
		eStory1,
		eStory2,
		eStory3,
		eLogo,
	}
	
    public GUISkin	m_Skin;
    public Texture m_TLogo;
    /// <summary>
    /// Story images in front/grey pairs: stories 1, 2 and 3 read indices 0-1, 2-3 and 4-5, so at
    /// least six entries are needed.
    /// </summary>
    public Texture[] m_TStory;    
    /// <summary>
    /// Awake overwrites indices 0-2 for non-English languages and for the EU operator. English
    /// outside EU also reads indices 3 and 4 as second subtitle textures.
    /// </summary>
    public Texture[] m_tStoryTxt;
    public Texture m_tStartGameBoard;
    /// <summary>
    /// Index 0 is drawn by the blinking prompt layer in OnGUI_StartGame; index 1 is drawn by the
    /// page layer while the title page fades out.
    /// </summary>
    public Texture[] m_tStartGame;    
		
	public GameObject m_pfLogoStory;
	/// <summary>
	/// Current story instance made by _CreateLogoStory. m_pStoryAnimeState is set once a tap queues
	/// its fade-out, so repeated taps don't queue it again.
	/// </summary>
	GameObject m_pStory;		
	AnimationState m_pStoryAnimeState;
    GUITexture m_pLogo;
    GUITexture m_pBackground;
    Camera m_pSFXCamera;
    GameObject m_pSFXLogoFire;
    GameObject m_pSFXLogoSpot;
    GameObject m_pSFXLight;    
	
    /// <summary>
    /// Start always sets the real first page, so this value only matters before Start runs.
    /// </summary>
    PageOrder m_ePage = PageOrder.eStory1;
    /// <summary>
    /// Applied to both the logo and the background on every GUI pass; only its alpha changes,
    /// following the page fade.
    /// </summary>
    Color		m_FadeColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);
	/// <summary>
	/// Zoom multiplier for the title logo's fly-in: at 30 the logo starts 31 times its final size
	/// (see OnGUI_Page).
	/// </summary>
	public float		m_fLogoSpeed = 30.0f;
    float       m_fUpdateInterval = 0.5f;
    
    CommonData.ELANG m_eLanguage = CommonData.ELANG.LANG_ENG;
    /// <summary>
    /// Set by OnGUI_Page once the title page has fully faded out; Update then calls _Exit on the
    /// next frame.
    /// </summary>
    bool	m_bExit		= false;
    /// <summary>
    /// Set when the title page times out rather than being tapped, so _Exit replays the story
    /// instead of leaving the scene.
    /// </summary>
    bool m_bRestart = false;
	
	CUIFadeInOut	m_pPage;
	CUIFadeInOut	m_pStartGame;
	
    /// <summary>
    /// Counts down how long a page stays shown: 3 s on the logo pages, 180 s on the title page.
    /// </summary>
    float       m_fWaitTimer = 0.0f;
    /// <summary>
    /// This class never sets it above zero, so the prompt fades out as soon as it is fully shown,
    /// which makes it blink.
    /// </summary>
    float       m_fStartGameWaitTimer = 0.0f;
    
    Texture		m_tWarningBG;
	/// <summary>
	/// Warning text area in base GUI coordinates; Awake recomputes its height to fit the text.
	/// </summary>
	public Rect	m_rWarning		=	new Rect( 307.0f, 583.0f, 411.0f, 120.0f);
    public Rect m_rRecord       =   new Rect( 0.0f, 0.0f, 80.0f, 80.0f );
    public Rect m_rPlayStory    =   new Rect( 846.0f, 0.0f, 180.0f, 180.0f );

    /// <summary>
    /// Clears the global SFX and sound players and this component's MRelease entries when the scene
    /// object is torn down.
    /// </summary>
    void OnDestroy()
    {
        PlaySFX.Clear();
        PlaySound.Clear();
        MRelease.ClearAllObjectPoint( this );
    }
    
	void Awake()
	{
		// Blocks the main thread until CommonData reports ready; nothing below may read CommonData
		// before then.
		while( !CommonData.ReadyToUse )
        { }

        Application.targetFrameRate = 60;
        // Lite mode covers single-core devices whose model string isn't "iPhone"; it also gates
        // the device-language fallback below.
        CommonData.Lite = ( SystemInfo.processorCount <= 1 && SystemInfo.deviceModel != "iPhone" );

		MPlayerPrefab.Init();
		
		// An empty FirstTime value means the intro has never completed, so the language is chosen
		// only on first launch. Later launches skip this and use whatever MutiLanguage already
		// holds.
		string strFirstTime = MPlayerPrefab.GetString( "FirstTime", string.Empty );
		if ( strFirstTime.Length == 0 )
		{
			if ( CommonData.Operator == CommonData.OPERATOR.OPERATOR_KR )
            {
				MutiLanguage.SetCurLanguage( "KR" );
            }
            else if ( CommonData.Operator == CommonData.OPERATOR.OPERATOR_JP )
            {
                MutiLanguage.SetCurLanguage( "JP" );
            }
            else if( CommonData.Operator == CommonData.OPERATOR.OPERATOR_INC )
			{
				// Codes are compared exactly, e.g. "ko" gives KR and "ja" gives JP; any other
				// code, including a regional form such as "ko_KR", falls to ENG.
				string sLanguage = ServerInterface.GetLanguage();
				if( sLanguage == "ko" )
				{
					MutiLanguage.SetCurLanguage( "KR" );
				}
				else if( sLanguage == "ja" )
				{
					MutiLanguage.SetCurLanguage( "JP" );
				}
				else
				{
					MutiLanguage.SetCurLanguage( "ENG" );
				}
			}
			else if( CommonData.Operator == CommonData.OPERATOR.OPERATOR_EU )
			{
				MutiLanguage.SetCurLanguage( "ENG" );
			}
			else if( CommonData.Operator == CommonData.OPERATOR.OPERATOR_WO )
			{
				MutiLanguage.SetCurLanguage( "CN" );
			}
			else if(CommonData.Operator == CommonData.OPERATOR.OPERATOR_IS 
			|| CommonData.Operator  == CommonData.OPERATOR.OPERATOR_TW_TWM
			|| CommonData.Operator  == CommonData.OPERATOR.OPERATOR_TW_CHT)
			{
				string sLanguage = ServerInterface.GetLanguage();
				
				// Traditional-Chinese codes and bare "zh" map to TW, "zh_CN" maps to CN, and
				// anything else maps to ENG.
				if( sLanguage == "zh_TW" || sLanguage == "zh_HK" || sLanguage == "zh" )
				{
					MutiLanguage.SetCurLanguage( "TW" );
				}
				else if( sLanguage == "zh_CN" )
				{
					MutiLanguage.SetCurLanguage( "CN" );
				}
				else
				{
					MutiLanguage.SetCurLanguage( "ENG" );
				}
			}
			else if( !CommonData.Lite )
			{
				// Fallback for any other operator on non-Lite devices: only Chinese codes change
				// the language, and otherwise the current language stays as is. Lite devices skip
				// this entirely.
				string sLanguage = ServerInterface.GetLanguage();
                Debug.Log("Logo Page GetLanguage = "+sLanguage);
				// The TW operator maps every Chinese code, including "zh_CN", to TW; other codes
				// leave the language unchanged.
				if ( CommonData.Operator == CommonData.OPERATOR.OPERATOR_TW )
				{
					if ( sLanguage == "zh_TW" || sLanguage == "zh_HK" || sLanguage == "zh" || sLanguage == "zh_CN")
						MutiLanguage.SetCurLanguage( "TW" );
				}
				else if ( sLanguage == "zh_TW" || sLanguage == "zh_HK" || sLanguage == "zh" )
				{
					MutiLanguage.SetCurLanguage( "TW" );
				}
				else if ( sLanguage == "zh_CN" )
				{
					MutiLanguage.SetCurLanguage( "CN" );
				}
			}
		}
		
	    // Swaps logo, prompt and story subtitle textures to the chosen language. ENG keeps the
	    // inspector textures except for the EU subtitles, and an unlisted language keeps them all,
	    // with m_eLanguage left at LANG_ENG.
	    string curLang =  MutiLanguage.GetCurLanguage();
		if ( curLang == "ENG" )
		{
			if (CommonData.Operator == CommonData.OPERATOR.OPERATOR_EU) 
			{
                m_tStoryTxt[ 0 ] = (Texture)Resources.Load("ScenePageData/LogoPage/ENG/story_1_sub01_EU", typeof(Texture));
                m_tStoryTxt[ 1 ] = (Texture)Resources.Load("ScenePageData/LogoPage/ENG/story_2_sub01_EU", typeof(Texture));
                m_tStoryTxt[ 2 ] = (Texture)Resources.Load("ScenePageData/LogoPage/ENG/story_3_sub01_EU", typeof(Texture));
            }
		}
		else if( curLang == "TW" )
		{
            m_eLanguage = CommonData.ELANG.LANG_TW;
            CUICommon.ReplaceTexture(ref m_TLogo, "ScenePageData/LogoPage/TW", "ScenePageData/LogoPage/ENG");
            CUICommon.ReplaceTextureArray(ref m_tStartGame, "ScenePageData/LogoPage/TW", "ScenePageData/LogoPage/ENG");

            m_tStoryTxt[ 0 ] = (Texture)Resources.Load("ScenePageData/LogoPage/TW/story_1_sub01_cht", typeof(Texture));
            m_tStoryTxt[ 1 ] = (Texture)Resources.Load("ScenePageData/LogoPage/TW/story_2_sub01_cht", typeof(Texture));
            m_tStoryTxt[ 2 ] = (Texture)Resources.Load("ScenePageData/LogoPage/TW/story_3_sub01_cht", typeof(Texture));
        }
        else if( curLang == "CN" )
        {
            m_eLanguage = CommonData.ELANG.LANG_CN;
            CUICommon.ReplaceTexture(ref m_TLogo, "ScenePageData/LogoPage/CN", "ScenePageData/LogoPage/TW");
            CUICommon.ReplaceTextureArray(ref m_tStartGame, "ScenePageData/LogoPage/CN", "ScenePageData/LogoPage/TW");

            m_tStoryTxt[ 0 ] = (Texture)Resources.Load("ScenePageData/LogoPage/CN/story01_chc", typeof(Texture));
            m_tStoryTxt[ 1 ] = (Texture)Resources.Load("ScenePageData/LogoPage/CN/story02_chc", typeof(Texture));
            m_tStoryTxt[ 2 ] = (Texture)Resources.Load("ScenePageData/LogoPage/CN/story03_chc", typeof(Texture));
        }
		else if( curLang == "KR" )
		{
			m_eLanguage = CommonData.ELANG.LANG_KR;
            CUICommon.ReplaceTexture(ref m_TLogo, "ScenePageData/LogoPage/KR", "ScenePageData/LogoPage/KR");
            CUICommon.ReplaceTextureArray(ref m_tStartGame, "ScenePageData/LogoPage/KR", "ScenePageData/LogoPage/KR");

            m_tStoryTxt[ 0 ] = (Texture)Resources.Load("ScenePageData/LogoPage/KR/story_1_sub01_kr", typeof(Texture));
            m_tStoryTxt[ 1 ] = (Texture)Resources.Load("ScenePageData/LogoPage/KR/story_2_sub01_kr", typeof(Texture));
            m_tStoryTxt[ 2 ] = (Texture)Resources.Load("ScenePageData/LogoPage/KR/story_3_sub01_kr", typeof(Texture));
        }
        else if( curLang == "JP" )
        {
			m_eLanguage = CommonData.ELANG.LANG_JP;
            CUICommon.ReplaceTexture(ref m_TLogo, "ScenePageData/LogoPage/JP", "ScenePageData/LogoPage/JP");
            CUICommon.ReplaceTextureArray(ref m_tStartGame, "ScenePageData/LogoPage/JP", "ScenePageData/LogoPage/JP");

            m_tStoryTxt[ 0 ] = (Texture)Resources.Load("ScenePageData/LogoPage/JP/story_1_sub01_jp", typeof(Texture));
            m_tStoryTxt[ 1 ] = (Texture)Resources.Load("ScenePageData/LogoPage/JP/story_2_sub01_jp", typeof(Texture));
            m_tStoryTxt[ 2 ] = (Texture)Resources.Load("ScenePageData/LogoPage/JP/story_3_sub01_jp", typeof(Texture));
        }
        else if( curLang == "DE" )
        {
			m_eLanguage = CommonData.ELANG.LANG_DE;
            CUICommon.ReplaceTexture(ref m_TLogo, "ScenePageData/LogoPage/DE", "ScenePageData/LogoPage/ENG");
            CUICommon.ReplaceTextureArray(ref m_tStartGame, "ScenePageData/LogoPage/DE", "ScenePageData/LogoPage/ENG");

            m_tStoryTxt[ 0 ] = (Texture)Resources.Load("ScenePageData/LogoPage/DE/story_1_sub01_de", typeof(Texture));
            m_tStoryTxt[ 1 ] = (Texture)Resources.Load("ScenePageData/LogoPage/DE/story_2_sub01_de", typeof(Texture));
            m_tStoryTxt[ 2 ] = (Texture)Resources.Load("ScenePageData/LogoPage/DE/story_3_sub01_de", typeof(Texture));
        }
        else if( curLang == "FR" )
        {
			m_eLanguage = CommonData.ELANG.LANG_FR;
            CUICommon.ReplaceTexture(ref m_TLogo, "ScenePageData/LogoPage/FR", "ScenePageData/LogoPage/ENG");
            CUICommon.ReplaceTextureArray(ref m_tStartGame, "ScenePageData/LogoPage/FR", "ScenePageData/LogoPage/ENG");

            m_tStoryTxt[ 0 ] = (Texture)Resources.Load("ScenePageData/LogoPage/FR/story_1_sub01_fr", typeof(Texture));
            m_tStoryTxt[ 1 ] = (Texture)Resources.Load("ScenePageData/LogoPage/FR/story_2_sub01_fr", typeof(Texture));
            m_tStoryTxt[ 2 ] = (Texture)Resources.Load("ScenePageData/LogoPage/FR/story_3_sub01_fr", typeof(Texture));
        }

		// These effect objects must already exist in the scene. They stay hidden until _SetPage
		// shows them for the title page.
		m_pSFXCamera = GameObject.Find( "SFXCamera" ).camera;		
		m_pSFXLogoFire = GameObject.Find( "logo_fire" );
		m_pSFXLogoFire.SetActiveRecursively( false );
		m_pSFXLogoSpot = GameObject.Find( "logo_spot" );
		m_pSFXLogoSpot.SetActiveRecursively( false );
		m_pSFXLight = GameObject.Find( "loading_light" );
		m_pSFXLight.SetActiveRecursively( false );
		
		// The page layer draws at depth 0 through OnGUI_Page and the prompt layer at depth -1
		// through OnGUI_StartGame. Both start hidden until _SetPage or _UpdateStartGame fades one
		// in.
		m_pPage = gameObject.AddComponent<CUIFadeInOut>();
		m_pPage.m_fnOnGUI = OnGUI_Page;		
		m_pPage.m_iGUIDepth = 0;
		m_pPage.Hide();
		
		m_pStartGame = gameObject.AddComponent<CUIFadeInOut>();
		m_pStartGame.m_fnOnGUI = OnGUI_StartGame;
		m_pStartGame.m_iGUIDepth = -1;
		m_pStartGame.Hide();
		
		m_pLogo = (GUITexture)GetComponent( typeof( GUITexture ) );
		// Seeds the fade colour from the logo's own tint, so later passes only change alpha.
		m_FadeColor = m_pLogo.color;
        m_pBackground = GameObject.Find( "Background" ).GetComponent<GUITexture>();
                
		m_tWarningBG = (Texture)Resources.Load( "Common/alpha_60", typeof( Texture ) );       
        
        if ( m_Skin )
        {
			GUIStyle pStyle = m_Skin.FindStyle( "Warning" );
            if( pStyle != null )
            {
                // Height is fitted to the wrapped text at the fixed width plus 4 units of padding,
                // e.g. text needing 96 units gives a 100-unit rect. The EU operator also shifts
                // the rect 10 units up.
                GUIContent pContent = new GUIContent( CommonData.UIContent( 20000 ) );
                m_rWarning.height = pStyle.CalcHeight( pContent, m_rWarning.width ) + 4.0f;
				if( CommonData.Operator == CommonData.OPERATOR.OPERATOR_EU )
				{
					m_rWarning.y -= 10.0f;
				}
				pContent = null;
            }
        }

        // Letterboxing stays off through the logo and story pages and is turned on only when the
        // title page opens.
        CUICommon.EnableLetterBox( false );
    }
    
    // Use this for initialization
    void Start()
	{
		if( CommonData.Operator == CommonData.OPERATOR.OPERATOR_KR )
		{
			TStoreIAP.Instance.InitActivity();
		}
		
        CUICommon.AutoReplaceAllFontsAndTextures(this, "ScenePageData/ShopPage/ENG/");
        CUICommon.Scale(GameObject.Find("Background").guiTexture);
        IGameCenter.DoInit();

        // AppStore and PlayerRecord persist across scenes, so an instance found by name is reused
        // (the record is restarted) rather than duplicated each time this scene loads.
        GameObject pAppStore = GameObject.Find( "AppStore" );
        if( pAppStore == null )
        {
			pAppStore = (GameObject) Instantiate( (GameObject) Resources.Load( "ScenePageData/LogoPage/AppStore", typeof( GameObject ) ) );
            pAppStore.name = "AppStore";
        }
        DontDestroyOnLoad( pAppStore );

        // afterSetup runs as the callback once the Android store manager finishes initializing.
        AndroidStoreManager.Initialize(this.afterSetup);

        ITapjoyAD pTapjoy = ITapjoyAD.Instance;

        GameObject pRecord = GameObject.Find("PlayerRecord");
        if(pRecord == null)
        {
            pRecord = new GameObject("PlayerRecord");
            pRecord.AddComponent<MPlayerRecord>();
        }
        else
        {
            pRecord.GetComponent<MPlayerRecord>().Restart();            
        }        
        DontDestroyOnLoad(pRecord);

		// KR, JP and EU open with eISLogo, TW-family operators with eClassify, and all others go
		// straight to the version check.
		if( CommonData.Operator == CommonData.OPERATOR.OPERATOR_KR ||
		    CommonData.Operator == CommonData.OPERATOR.OPERATOR_JP ||
		    CommonData.Operator == CommonData.OPERATOR.OPERATOR_EU )
		{
			_SetPage( PageOrder.eISLogo );
		}
		else if( CommonData.Operator == CommonData.OPERATOR.OPERATOR_TW 
				|| CommonData.Operator  == CommonData.OPERATOR.OPERATOR_IS 
				|| CommonData.Operator  == CommonData.OPERATOR.OPERATOR_TW_TWM 
				|| CommonData.Operator  == CommonData.OPERATOR.OPERATOR_TW_CHT )
		{
			_SetPage( PageOrder.eClassify );	
		}
		else
		{
			_SetPage( PageOrder.eVersionCheck );
		}
        MProfile.Create();   
        
		Resources.UnloadUnusedAssets();
		System.GC.Collect( 0 );
		
		// Frame-rate sampling starts m_fUpdateInterval (0.5 s) of real time from now, with the
		// frame count reset.
		m_fNextInterval = Time.realtimeSinceStartup + m_fUpdateInterval;
		m_iFrames = 0;
    }
    
    /// <summary>
    /// Runs only when dynamic IAP display is enabled, and queries each store-table entry of type 5,
    /// passing its ID as a string.
    /// </summary>
    void afterSetup()
    {
        if( CommonData.UseDynamicIAPDisplay == true )
        {
            Debug.Log("Start query product items...");
            foreach( StoreTableEntry pEntry in CommonData.m_pStoreTable.m_mapEntry.Values )
            {
                if( pEntry.m_iType == 5 )
                {
                    AndroidStoreManager.CallSearchItem( pEntry.m_iID.ToString() );
                }            
            }
        }
    }
    
    // Update is called once per frame
    void Update()
    {
		// Leaving the scene is deferred to Update rather than done inside the GUI callback that
		// detects the finished fade.
		if(m_bExit)
		{
			_Exit();
			return;
		}
		
		// The 180 s title timer runs only while the page is fully shown. The prompt starts
		// blinking after one second (timer below 179), and at zero both layers fade out with
		// m_bRestart set so the story replays.
		if(m_ePage == PageOrder.eLogo)
		{
			if(m_pPage.state == CUIFadeInOut.State.Show)
			{
				m_fWaitTimer -= Time.deltaTime;
				if(m_fWaitTimer < 0.0f)
				{
                    m_bRestart = true;
					// Issued once, because the page leaves the Show state and this branch stops
					// running.
					m_pPage.FadeOut(1.0f);
					m_pStartGame.FadeOut(1.0f);
				}
				else if(m_fWaitTimer < 179.0f)
				{
					_UpdateStartGame();					
				}
			}
		}
		else if(m_ePage == PageOrder.eISLogo || m_ePage == PageOrder.eClassify)
		{
			// Logo pages fade out after 3 s fully shown; OnGUI_Page moves on to the version check
			// when that fade reaches zero.
			if(m_pPage.state == CUIFadeInOut.State.Show)
			{
				m_fWaitTimer -= Time.deltaTime;
				if(m_fWaitTimer < 0.0f)
				{
					m_pPage.FadeOut(0.5f);
				}
			}
		}
    }
	
	/// <summary>
	/// Makes the prompt blink. When hidden it fades in over 1 s; when fully shown, the zero wait
	/// timer makes it fade out over 1 s. States in between are left alone, so a cycle takes about 2
	/// s.
	/// </summary>
	void _UpdateStartGame()
	{
		if(m_pStartGame.state == CUIFadeInOut.State.Show)
		{
			m_fStartGameWaitTimer -= Time.deltaTime;
			if(m_fStartGameWaitTimer < 0.0f)
			{
                m_fStartGameWaitTimer = 0.0f;
				m_pStartGame.FadeOut(1.0f);
			}
		}
		else if(m_pStartGame.state == CUIFadeInOut.State.Hide)
		{
			m_pStartGame.FadeIn(1.0f);
		}
	}
    
    /// <summary>
    /// Receives the page layer's fade factor, from 0 hidden to 1 shown. Handles taps, notices when
    /// a fade-out has finished so the flow can move on, and ends by applying the fade alpha to the
    /// logo and background.
    /// </summary>
    void OnGUI_Page( float fFadeFactor )
    {
        GUI.skin = m_Skin;
		GUI.matrix = CUICommon.GUIMatrix;		
		m_FadeColor.a = fFadeFactor;
        
        if(m_ePage == PageOrder.eLogo)
        {
            CUICommon.DrawLabel( m_rWarning, CommonData.UIContent( 20000 ), "Warning" );

            // The Play-story and Record buttons come before the full-screen button, so in Unity's
            // immediate-mode GUI they take a click before the full-screen button sees it.
            if ( GUI.Button( m_rPlayStory, string.Empty, "PlayStory" ) )
            {
                _PlayStory(); 
                // Makes the title page fetch the bulletin when it opens again after the replayed
                // story.
                CommonData.DownloadBulletin = true;
            }

            if (CommonData.UseBackupData) // iCloud 계정일 경우
            {
                if (GUI.Button(m_rRecord, string.Empty, "Record"))
                {
                    // Check Dialog열릴 상황이 있었는지 확인하고 닫기
                    if (CUICheckDialog.IsVisible())
                    {
                        // Any open check dialog is closed first, so the record dialog isn't
                        // stacked on it.
                        CUICheckDialog.Close();
                    }
                    _PopRecordInfo();
                }
            }

            // An invisible button covers the whole base area. A tap stops sounds, removes the
            // title effects and fades both layers out; the finished fade then sets m_bExit with
            // m_bRestart false, so the scene moves on instead of replaying.
            if ( GUI.Button( new Rect( 0.0f, 0.0f, CUICommon.BaseX, CUICommon.BaseY ), string.Empty, GUIStyle.none ) )
			{
                _ClosePage();
				m_pPage.FadeOut(1.0f);
				m_pStartGame.FadeOut(1.0f);
				SEPlayerManager.PlayOverScene("ui_click_02", 1.0f, false, m_pSFXCamera.transform.position);
            }
        }
        else if( GUI.Button( new Rect( 0.0f, 0.0f, CUICommon.BaseX, CUICommon.BaseY ), string.Empty, GUIStyle.none ) )
        {
			if(m_ePage == PageOrder.eStory1 || m_ePage == PageOrder.eStory2 || m_ePage == PageOrder.eStory3)
			{
				// During a story, a tap queues its fade-out animation once; the story prefab's
				// callbacks then close the page and advance.
				if(m_pStory && m_pStoryAnimeState == null)
				{
					m_pStoryAnimeState = m_pStory.animation.CrossFadeQueued("fadeout", 0.3f, QueueMode.PlayNow );
				}
			}
            else if(m_ePage == PageOrder.eISLogo || m_ePage == PageOrder.eClassify)
            {
                m_pPage.FadeOut(0.5f);
            }
        }
		
        if(m_ePage == PageOrder.eLogo)
		{
			if(m_pPage.state == CUIFadeInOut.State.FadeIn)
			{
				// Logo zoom during fade-in. At fade 1 the inset is the final 1024×422 rect around
				// the anchor. At fade 0 the extra terms scale by 30, e.g. x = -512 - 512·30 =
				// -15872 and width = 1024 + 1024·30 = 31744; at 0.5 the width is 1024 + 512·30 =
				// 16384.
				float fScale = Screen.width / CUICommon.BaseX;
				float fScaleH = Screen.height / CUICommon.BaseY;
				// Screens 1024 or 960 pixels wide use unscaled insets.
				if(Screen.width == 1024 || Screen.width == 960) 
				{
					fScale = 1.0f;
					fScaleH = 1.0f;
				}
				m_pLogo.pixelInset = new Rect(
				    -512.0f * fScale + (-512.0f + ( fFadeFactor * 512.0f )) * m_fLogoSpeed * fScale,
				    -160.0f * fScaleH + (-160.0f + ( fFadeFactor * 160.0f )) * m_fLogoSpeed * fScaleH,
				    1024.0f * fScale + (1024.0f - ( fFadeFactor * 1024.0f )) * m_fLogoSpeed * fScale,
				    422.0f * fScaleH + (422.0f - ( fFadeFactor * 422.0f )) * m_fLogoSpeed * fScaleH
					);
			}
			else if ( m_pPage.state == CUIFadeInOut.State.FadeOut && fFadeFactor == 0.0f )
            {
                // The title page's fade-out reaching zero ends the page; the exit itself runs in
                // the next Update.
                m_bExit = true;
            }
			
			// The board appears together with the blinking prompt, after the first second of the
			// 180 s timer.
			if (m_fWaitTimer  < 179.0f) 
			{
                CUICommon.DrawTexture(m_tStartGameBoard, new Vector2(309f, 500f));
            }
						
			// While the page fades out, m_tStartGame[1] is drawn at the prompt's spot through the
			// page layer.
			if(m_pPage.state == CUIFadeInOut.State.FadeOut) 
			{
				CUICommon.DrawTexture(m_tStartGame[1], new Vector2(309f, 500f));					
			}
        }
        else if(m_ePage == PageOrder.eISLogo || m_ePage == PageOrder.eClassify)
        {
            // When a logo page's fade-out completes, the flow continues to the version check.
            if ( m_pPage.state == CUIFadeInOut.State.FadeOut && fFadeFactor == 0.0f )
            {
                _SetPage( PageOrder.eVersionCheck );
            }
        }
        
		// Both the logo and the background share the page's fade alpha.
		m_pLogo.color = m_FadeColor;
		m_pBackground.color = m_FadeColor;
    }
	
	/// <summary>
	/// Draws the prompt at the board's position; its own layer's fade makes it blink.
	/// </summary>
	void OnGUI_StartGame(float fFadeFactor)
	{
		CUICommon.DrawTexture(m_tStartGame[0], new Vector2(309f, 500f));
	}
    
    /// <summary>
    /// Enters a page by setting m_ePage and then the textures, sounds, effects and fades for it.
    /// The eVersionCheck case may recurse at once into eLogo or eStory1, or leave that choice to
    /// _OnVersionCheck.
    /// </summary>
    void _SetPage( PageOrder page )
    {
        m_ePage = page;
        
        switch( m_ePage )
        {
		case PageOrder.eISLogo:            
			{
                string sLogoPath = CommonData.Operator == CommonData.OPERATOR.OPERATOR_EU ? 
                    "ScenePageData/LogoPage/Logo/UN/IS_Logo_EN" : "ScenePageData/LogoPage/Logo/UN/IS_Logo";
				m_pLogo.texture = Resources.Load( sLogoPath ) as Texture;
				// Centres the image on the logo's anchor, e.g. a 512×256 texture gives inset
				// (-256, -128, 512, 256).
				m_pLogo.pixelInset = new Rect( -(int)(m_pLogo.texture.width / 2), -(int)(m_pLogo.texture.height / 2), 
					m_pLogo.texture.width, m_pLogo.texture.height );
				
				m_pBackground.gameObject.active = false;
	            
	            m_pPage.FadeIn( 0.5f );
	            // Shown for 3 s, counted by Update, before fading out.
	            m_fWaitTimer = 3.0f;
			}
            break;
		case PageOrder.eClassify:            
			{
				m_pLogo.texture = Resources.Load( "ScenePageData/LogoPage/TW/12+" ) as Texture;
				m_pLogo.pixelInset = new Rect( -(int)(m_pLogo.texture.width / 2), -(int)(m_pLogo.texture.height / 2), 
					m_pLogo.texture.width, m_pLogo.texture.height );
				
				m_pBackground.gameObject.active = false;
	            
	            m_pPage.FadeIn( 0.5f );
	            m_fWaitTimer = 3.0f;
			}
            break;
        case PageOrder.eVersionCheck:
			// m_bFirst is static, so the version check runs once per app session; later loads of
			// this scene pick the next page directly.
			if ( m_bFirst )
			{
	           	// Check Version
                VersionCheck.Instance.CheckVersion( _OnVersionCheck );
                
                m_bFirst = false;
            }
			else if ( MPlayerPrefab.HasKey( "FirstTime" ) )
			{
				// A stored FirstTime key means the intro has been completed, so the story is
				// skipped for the title page.
				_SetPage( PageOrder.eLogo );
			}
			else
			{
	            _SetPage( PageOrder.eStory1 );
			}
            break;
        case PageOrder.eStory1:
			CUICommon.IsDrawSideMask = false;
			// Story 1 always uses one subtitle texture. Its looping effects keep playing until
			// _ClosePage stops them when the story fades out.
			_CreateLogoStory(m_TStory[0], m_TStory[1], null, m_tStoryTxt[0], "story1");
			
			m_pBackground.gameObject.active = false;				
			
			SEPlayerManager.Play("effect_fire_branch_01", 1.0f, true, m_pSFXCamera.transform.position);			
			SEPlayerManager.Play("effect_keith_01", 1.0f, true, m_pSFXCamera.transform.position);			
			SEPlayerManager.Play("voice_story_1_01", 1.0f, false, 30000, m_pSFXCamera.transform.position);			
			PlaySound.PlayMusic("SceneMusic_01d");
            break;
        case PageOrder.eStory2:
			CUICommon.IsDrawSideMask = false;
			// English outside EU uses two subtitle textures (indices 1 and 2), while EU and other
			// languages use index 1 alone.
			if( CommonData.Operator == CommonData.OPERATOR.OPERATOR_EU )
			{
				_CreateLogoStory(m_TStory[2], m_TStory[3], null, m_tStoryTxt[1], "story2");
			}
			else if( m_eLanguage == CommonData.ELANG.LANG_ENG )
			{
				_CreateLogoStory(m_TStory[2], m_TStory[3], m_tStoryTxt[1], m_tStoryTxt[2], "story2");
			}
			else
			{
				_CreateLogoStory(m_TStory[2], m_TStory[3], null, m_tStoryTxt[1], "story2");
			}
			
			m_pBackground.gameObject.active = false;
			
			SEPlayerManager.Play("effect_effect_up_01", 1.0f, true, m_pSFXCamera.transform.position);
            break;
        case PageOrder.eStory3:
			CUICommon.IsDrawSideMask = false;
			// English outside EU uses subtitle indices 3 and 4; every other case uses index 2
			// alone.
			if( m_eLanguage == CommonData.ELANG.LANG_ENG && CommonData.Operator != CommonData.OPERATOR.OPERATOR_EU )
			{
				_CreateLogoStory(m_TStory[4], m_TStory[5], m_tStoryTxt[3], m_tStoryTxt[4], "story3");
			}
			else
			{
				_CreateLogoStory(m_TStory[4], m_TStory[5], null, m_tStoryTxt[2], "story3");
			}
			
			m_pBackground.gameObject.active = false;	
			
			SEPlayerManager.Play("voice_horse_02", 1.0f, false, m_pSFXCamera.transform.position);
			SEPlayerManager.Play("surface_horse_01", 1.0f, true, m_pSFXCamera.transform.position);
            break;
        case PageOrder.eLogo:
            CUICommon.IsDrawSideMask = true;
            m_pLogo.texture = m_TLogo;
			
            m_pBackground.gameObject.active = true;		
			
			SEPlayerManager.Play("effect_boom_01", m_pSFXCamera.transform.position );
            m_pSFXLogoFire.SetActiveRecursively( true );
            m_pSFXLogoSpot.SetActiveRecursively( true );
            m_pSFXLight.SetActiveRecursively( true );
			
            m_pPage.FadeIn( 0.5f );
            // After 180 s Update times the page out and the story replays.
            m_fWaitTimer = 180.0f;			            
            // m_bFirstAuth is static, so StartAuthorize, or for EU the ad button registration,
            // runs only on the first title page of a session.
            if ( m_bFirstAuth )
            {
                IGameCenterAndroid pMarket = (IGameCenterAndroid)IGameCenter.Instance;
				if( CommonData.Operator == CommonData.OPERATOR.OPERATOR_EU )
				{
					EUAdPlayer.ButtonRegister();
				}
				else
				{
	                pMarket.StartAuthorize();
				}
                m_bFirstAuth = false;
            }
            
            // Set by the Play-story button, so a replayed intro fetches news when the title page
            // returns.
            if( CommonData.DownloadBulletin == true )
            {
				CBulltinSystem.Instance.News();
            }
            CUICommon.EnableLetterBox( true );
            break;
        }
    }
	
	/// <summary>
	/// Gives the prefab its textures and a story ID of page + 1 (4, 5 and 6 for the three stories),
	/// and wires its fade-out and end callbacks before starting the named animation. Without a
	/// LogoStory component the animation still plays, but no callback advances the page.
	/// </summary>
	void _CreateLogoStory(Texture front, Texture grey, Texture subtitle1, Texture subtitle2, string anime)
	{
		m_pStory = (GameObject)Instantiate(m_pfLogoStory);
		LogoStory pLogoStory = m_pStory.GetComponent<LogoStory>();
		if (pLogoStory) 
		{
			pLogoStory.SetTexture(front, grey, subtitle1, subtitle2);
			pLogoStory.SetStoryID((int)m_ePage+1);	// StoryBoard id
			pLogoStory.m_fnOnFadeOut = OnStoryFadeOut;
			pLogoStory.m_fnOnOver = OnStoryOver;
		}
		m_pStory.name = "Story";
		m_pStory.animation.Play(anime);
	}
	
	/// <summary>
	/// Stops every playing sound effect. On the title page it also destroys the three effect
	/// objects, which _PlayStory recreates if the story is replayed.
	/// </summary>
	void _ClosePage()
	{
		SEPlayerManager.StopAll();
		if( m_ePage == PageOrder.eLogo )
		{					
            Destroy( m_pSFXLogoFire );
            Destroy( m_pSFXLogoSpot );
            Destroy( m_pSFXLight );
        }
	}
    
    /// <summary>
    /// Called from Update once the title page has faded out. A timeout replays the story. Otherwise
    /// a first run goes to Fighting_01 via LoadingPage and stores FirstTime so later launches skip
    /// the story, while returning players go to MainPage.
    /// </summary>
    void _Exit()
    {
		if(m_bRestart)
		{
			m_bExit = false;
			m_bRestart = false;
			_PlayStory();
			return;
		}
		
		if( CommonData.UseMADS )
		{        
	        MPlayerPrefab.SetString( "FromPage", "LogoPage" );
		}
		
		string strFirstTime = MPlayerPrefab.GetString( "FirstTime", string.Empty );
		if ( strFirstTime.Length == 0 )
		{
			MPlayerPrefab.SetString( "NextLoadingPage", "Fighting_01" );
			MPlayerPrefab.SetString( "FirstTime", "Done" );
			CommonData.LoadScene( "LoadingPage" );
		}
		else
		{
		    MPlayerPrefab.SetString("NextLoadingPage", "MainPage");
			CommonData.LoadScene("LoadingPage");
		}
    }
	
	void OnStoryFadeOut()
	{
		_ClosePage();
	}
	
	void OnStoryOver()
	{
		// Advances by enum order, so the end of eStory3 opens eLogo.
		_SetPage( m_ePage + 1 );
	}
    
    /// <summary>
    /// Whatever the check result, the next page depends only on the FirstTime key, as in _SetPage.
    /// </summary>
    void _OnVersionCheck( bool result )
    {
			if( MPlayerPrefab.HasKey( "FirstTime" ) )
			{
				_SetPage( PageOrder.eLogo );
			}
			else
			{
	            _SetPage( PageOrder.eStory1 );
			}
    }

	/// <summary>
	/// Keeps the URL from column 1 for the click handler and shows column 0 as the message.
	/// </summary>
	void _OnBulltinResponse(DBResultSet rs)
	{
		string strMsg = rs.GetFieldString(0);
		m_sBulltinURL = rs.GetFieldString( 1 );
		Debug.Log( "Bulltin Msg: " + strMsg );

		StartCoroutine( _PopBulltin(strMsg) );
	}
	
	/// <summary>
	/// Polls once a second until no check dialog is popping. It then shows a one-button notice when
	/// there is no URL, or a two-button one whose confirm opens the URL.
	/// </summary>
	IEnumerator _PopBulltin(string msg)
	{
		while( true )
		{
			if( CUICheckDialog.IsPoping() == false )
			{
				break;
			}
			yield return new WaitForSeconds( 1.0f );
		}
		
        if( m_sBulltinURL == null || m_sBulltinURL == string.Empty )
        {
			CUICheckDialog.Popup( CommonData.m_pUIContentTable.m_mapEntry[ 205001 ].m_Text, msg, 
				null, 
				CommonData.m_pUIContentTable.m_mapEntry[ 205002 ].m_Text, 
				null  );
        }
        else
        {
            CUICheckDialog.Popup( CommonData.UIContent( 205001 ), msg, 
				CommonData.UIContent( 205003 ), 
				CommonData.UIContent( 205004 ), 
                _OnBulltinClick );
            CUICheckDialog.SetButtonPosType( 1 );
        }
        CUICheckDialog.UseDynamicFont(true);
	}
	
	void _OnBulltinClick(bool result)
	{
		// Confirm opens the stored URL and then clears it.
		if( result == true )
		{
			ServerInterface.OpenURL( m_sBulltinURL );
			m_sBulltinURL = string.Empty;
		}
	}
	
	/// <summary>
	/// Restarts the intro. _ClosePage may already have destroyed the effect objects, so fresh
	/// inactive copies are loaded from Resources, the prompt layer is hidden, and the story starts
	/// again at eStory1.
	/// </summary>
	void _PlayStory()
	{
        m_pLogo.texture = null;
        Destroy(m_pSFXLogoFire);
        Destroy(m_pSFXLogoSpot);
        Destroy(m_pSFXLight);
        m_pSFXLogoFire = Instantiate(Resources.Load("ScenePageData/LogoPage/logo_fire")) as GameObject;
        m_pSFXLogoFire.SetActiveRecursively(false);
        m_pSFXLogoSpot = Instantiate(Resources.Load("ScenePageData/LogoPage/logo_spot")) as GameObject;
        m_pSFXLogoSpot.SetActiveRecursively(false);
        m_pSFXLight = Instantiate(Resources.Load("ScenePageData/LogoPage/loading_light")) as GameObject;
        m_pSFXLight.SetActiveRecursively(false);

        m_pStartGame.Hide();

        _SetPage(PageOrder.eStory1);
    }

    /// <summary>
    /// Fills the record template's placeholders from saved prefs. The name falls back to one text
    /// when no account ID is stored and to another when only the name is missing. Counts use N0
    /// grouping, e.g. 1234567 becomes "1,234,567" in an English culture.
    /// </summary>
    void _PopRecordInfo()
    {
        string sMessage;

        // get record info
        string sAccountID = MPlayerPrefab.GetStringUnique("CurrentPlayer", string.Empty);
        string sName = MPlayerPrefab.GetStringUnique("CurrentPlayerName", string.Empty);        
        int iLevel = MPlayerPrefab.GetInt( "PC_" + CCharacterAttr.m_AttrString[ 0 ], 0 );
        int iSilver  = MPlayerPrefab.GetInt( "PC_" + CCharacterAttr.m_AttrString[ 8 ], 0 );
        int iHonor = MPlayerPrefab.GetInt( "PC_" + CCharacterAttr.m_AttrString[ 11 ], 0 );
        int iDiamond = MPlayerPrefab.GetInt( "PC_" + CCharacterAttr.m_AttrString[ 10 ], 0 );
        // The backup time falls back to a UI text when none is stored.
        string sTime = MPlayerPrefab.GetString("BackupTime", CommonData.UIContent(20104));

        sMessage = CommonData.UIContent(20102);

        if (sName == string.Empty)
        {
            if (sAccountID == string.Empty)
            {
                sName = CommonData.UIContent(20108);
            }
            else
            {
                sName = CommonData.UIContent(20107);
            }
        }
        sMessage = sMessage.Replace("%ACCOUNT", sName);
        sMessage = sMessage.Replace("%LEVEL", iLevel.ToString());
        sMessage = sMessage.Replace("%SILVER", iSilver.ToString("N0"));
        sMessage = sMessage.Replace("%HONOR", iHonor.ToString("N0"));
        sMessage = sMessage.Replace("%DIAMOND", iDiamond.ToString("N0"));
        sMessage = sMessage.Replace("%TIME", sTime);

        CUIiCloudDialog.Popup(CommonData.UIContent(20100),
         sMessage,
         CommonData.UIContent(20105),
         null,
         CommonData.UIContent(20106),
         _OnClickRecordInfo);
        CUIiCloudDialog.UseDynamicFont(true);
    }

    void _OnClickRecordInfo(int result)
    {
        // Result 1 leaves for OptionPage via LoadingPage and marks FirstTime done, so the story
        // isn't forced on the next launch.
        if (result == 1)
        {            
            MPlayerPrefab.SetString("NextLoadingPage", "OptionPage");
            MPlayerPrefab.SetString("FirstTime", "Done");
            CommonData.LoadScene("LoadingPage");
        }
    }
	
	/// <summary>
	/// Frame-rate sampling state; Start seeds m_fNextInterval and resets m_iFrames.
	/// </summary>
	float				m_fNextInterval;
	float				m_fTimeNow;
	
	int					m_iFrames = 0;
	float				m_fFPS = 0.0f;
	
	float				m_fTotalSec = 0.0f;
	int					m_iLowFPSCount = 0;

	string m_sBulltinURL = string.Empty;
	/// <summary>
	/// Static, so these flags survive reloads of this scene for the whole app session.
	/// </summary>
	static bool m_bFirst = true;
	static bool m_bFirstAuth = true;
}
