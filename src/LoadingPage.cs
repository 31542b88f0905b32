using UnityEngine;

public class LoadingPage : MonoBehaviour {
	public Texture[] m_vLoadingAnime;
	public Rect m_rLoadingAnime;

    private string sNextPage = string.Empty;
    private string sCurrPage = string.Empty;
	/// <summary>
	/// Frame timer for the spinner; this first value is twice the later reset of 0.0333, so the
	/// first frame stays up about twice as long before the roughly 30 fps cycle starts.
	/// </summary>
	private float m_fAnimeTimer = 0.0666f;
	private int m_iCurrentTexture;
	private string[] m_vTexName={"001","002"};
	
	private float fTimePass;
    /// <summary>
    /// Deadline in seconds of fTimePass before the next scene loads. If the asset unload never
    /// reports done, the scene still loads once 10 seconds have passed.
    /// </summary>
    private float m_fLoadTime = 10;
    private float m_fGCTime = 10;

    private Texture m_tBackTex;
	private Rect m_rBack;
    private AsyncOperation m_pRelease=null;
    private bool m_bFadeOutSE = false;
    private bool m_bLoadingScene = false;

    //This will release reference
    private void OnDestroy()
    {
        MRelease.ClearAllObjectPoint(this);
    }

	void Awake()
	{
        MPlayerPrefab.CheckInit();
        PlaySFX.Clear();
        PlaySound.Clear();
        CUICommon.ClearFonts();

        // Random.value can return 1.0, which would give an index equal to Length; the clamp pulls
        // that back, so with two names 1.0 gives 2 and is clamped to 1.
        int rand = (int)(Random.value * m_vTexName.Length);
        rand = Mathf.Clamp(rand, 0, m_vTexName.Length - 1);
        string ml = MutiLanguage.GetCurLanguage();
        string texPath = "ScenePageData/LoadingPage/" + ml + "/" + m_vTexName[rand];
        m_tBackTex = Resources.Load(texPath, typeof(Texture)) as Texture;
        // Falls back to the ENG folder when the current language has no texture with this name.
        if (m_tBackTex == null)
        {
            texPath = "ScenePageData/LoadingPage/" + "ENG" + "/" + m_vTexName[rand];
            m_tBackTex = Resources.Load(texPath, typeof(Texture)) as Texture;
        }
        // Uses texPath after any fallback, so the size matches the texture that was actually
        // loaded.
        m_rBack.width = Texture2DExt.WidthOrg(texPath);
        m_rBack.height = Texture2DExt.HeightOrg(texPath);

        // Places the spinner at 1.2 times its frame size in the bottom-right corner, with 10 and
        // 15 unit margins. For a 100x50 frame this gives width 120 and x = BaseX - 130. Frame 0
        // must exist.
        m_rLoadingAnime.x = CUICommon.BaseX - (m_vLoadingAnime[0].width * 1.2f) - 10;
        m_rLoadingAnime.y = CUICommon.BaseY - (m_vLoadingAnime[0].height * 1.2f) - 15;
        m_rLoadingAnime.width = m_vLoadingAnime[0].width * 1.2f;
        m_rLoadingAnime.height = m_vLoadingAnime[0].height * 1.2f;
        m_rLoadingAnime = CUICommon.NearScreen(m_rLoadingAnime);

        CUICommon.EnableLetterBox(true);
    }

	// Use this for initialization
	void Start()
	{
        Debug.Log("Loading Start...");
	if( CommonData.Operator == CommonData.OPERATOR.OPERATOR_KR )
	{
		TStoreIAP.Instance.InitActivity();
	}

        SEPlayerManager.Play("surface_horse_01", 1f, true, GameObject.Find("Camera").transform.position);

        // The scene that opened this page stores the target scene name under this key before
        // loading it.
        sNextPage = MPlayerPrefab.GetString("NextLoadingPage", string.Empty);

        // Starts the asset unload without waiting; Update polls isDone and only then sets the real
        // load deadline.
        m_pRelease = Resources.UnloadUnusedAssets();
        System.GC.Collect(0);

        // For Tapjoy display AD in page
        if (CommonData.UseTapjoy && CommonData.UseTapjoyAD)
        {
            ITapjoyAD.DisplayAD((int)ITapjoyAD.ADTYPE.STARTPAGE);
        }

        if (CommonData.UseMADS)
        {
            RunMadsAdRule();
        }
	}

    /// <summary>
    /// Matches the previous page against the target page. The listed pairs are all different, so at
    /// most one ad overlay is shown per visit.
    /// </summary>
    void RunMadsAdRule()
    {
        string page = MPlayerPrefab.GetString("FromPage", string.Empty);
        Debug.Log("LoadingPage=> FromPage " + page + " NextPage " + sNextPage);
        if (page == "LogoPage" && sNextPage == "MainPage")
        {
            Debug.Log("LoadingPage=> from LogoPage to MainPage, display ZONE_START_HALFPAGE");
            EUAdPlayer.DisplayAdOverlay(EUAdPlayer.ADZONE.ZONE_START_HALFPAGE);
        }
        if (page == "MainPage" && sNextPage == "ShopPage")
        {
            Debug.Log("LoadingPage=> from MainPage to ShopPage, display ZONE_TOSTORE_HALFPAGE");
            EUAdPlayer.DisplayAdOverlay(EUAdPlayer.ADZONE.ZONE_TOSTORE_HALFPAGE);
        }
        if (page == "ShopPage" && sNextPage == "MainPage")
        {
            Debug.Log("LoadingPage=> from ShopPage to MainPage, display ZONE_STOREHALF_HALFPAGE");
            EUAdPlayer.DisplayAdOverlay(EUAdPlayer.ADZONE.ZONE_STOREHALF_HALFPAGE);
        }
        if (page == "AchievementViewPage" && sNextPage == "MainPage")
        {
            Debug.Log("LoadingPage=> from AchievementViewPage to MainPage, display ZONE_FRIENDACHIEVEHALFPAGE_HALFPAGE");
            EUAdPlayer.DisplayAdOverlay(EUAdPlayer.ADZONE.ZONE_FRIENDACHIEVEHALFPAGE_HALFPAGE);
        }
        if (page == "FriendPage" && sNextPage == "MainPage")
        {
            Debug.Log("LoadingPage=> from FriendPage to MainPage, display ZONE_FRIENDACHIEVEHALFPAGE_HALFPAGE");
            EUAdPlayer.DisplayAdOverlay(EUAdPlayer.ADZONE.ZONE_FRIENDACHIEVEHALFPAGE_HALFPAGE);
        }
        if (page == "MainPage" && sNextPage == "Fighting_01")
        {
            Debug.Log("LoadingPage=> from MainPage to Fighting_01, display ZONE_GAME_HALFPAGE");
            EUAdPlayer.DisplayAdOverlay(EUAdPlayer.ADZONE.ZONE_GAME_HALFPAGE);
        }
        if (page == "Fighting_01" && sNextPage == "ShopPage")
        {
            Debug.Log("LoadingPage=> from Fighting_01 to ShopPage, display ZONE_STOREHALF_HALFPAGE");
            EUAdPlayer.DisplayAdOverlay(EUAdPlayer.ADZONE.ZONE_STOREHALF_HALFPAGE);
        }
    }
	
	// Update is called once per frame
	void Update()
	{
	// The spinner keeps advancing even after the scene load has started, because this runs before
	// the early return below.
	m_fAnimeTimer -=Time.deltaTime;
	if(m_fAnimeTimer<=0)
	{
	m_fAnimeTimer =0.0333f;
	if(++m_iCurrentTexture==m_vLoadingAnime.Length)m_iCurrentTexture=0;
	}
	
		if (m_bLoadingScene) return;

			fTimePass+=Time.deltaTime;
        
        if (null != m_pRelease)
        {
            // Once the unload finishes, the load is scheduled 3 seconds later. Shop, Main and any
            // Fighting scene get 4 seconds, or 5 in Lite. For example, if the unload finishes at
            // 0.8 s, MainPage loads at 4.8 s, or 5.8 s in Lite.
            if (m_pRelease.isDone)
            {
                m_pRelease = null;
                System.GC.Collect(0);
                m_fGCTime = fTimePass;
                m_fLoadTime = fTimePass + 3;

                if (sNextPage=="ShopPage" || sNextPage =="MainPage" || -1 != sNextPage.IndexOf("Fighting"))
                {
                    m_fLoadTime = fTimePass + 4;
                    if (CommonData.Lite)
                    {
                        m_fLoadTime = fTimePass + 5;
                    }
                }
            }
        }

        // Pressing F12 redirects the pending load to the "Test" scene.
        if (Input.GetKeyUp(KeyCode.F12))
        {
            sNextPage = "Test";
        }
        
 	       if((fTimePass>m_fLoadTime))
                {
                    // With no target stored, MainPage is loaded.
                    if (0 == sNextPage.Length)
                    {
                        sNextPage = "MainPage";
                    }
                    // Clears the handoff keys so a later visit to this page does not reuse a stale
                    // target or background.
                    MPlayerPrefab.DeleteKey("NextLoadingPage");
                    MPlayerPrefab.DeleteKey("NextLoadingBKTexture");
                    // Stops Update from calling LoadScene again on the following frames while the
                    // load is in progress.
                    m_bLoadingScene = true;

                    EUAdPlayer.CloseAds();
                    CommonData.LoadScene(sNextPage);
                }
                else
                {
                    // Starts the sound fade once, in the last second before the deadline, and the
                    // flag keeps it from repeating.
                    if (false == m_bFadeOutSE && fTimePass > (m_fLoadTime - 1))
                    {
                        m_bFadeOutSE = true;
                        SEPlayerManager.FadeOut();
                    }
                }
	}

	void OnGUI()
	{
        // Applies the shared GUI scale, so both rects, which are given in base coordinates, are
        // mapped onto the actual screen.
        GUI.matrix = CUICommon.GUIMatrix;
				GUI.DrawTexture(m_rBack,m_tBackTex);
                GUI.DrawTexture(m_rLoadingAnime,m_vLoadingAnime[m_iCurrentTexture]);
	}
}
