// The scenes of the game, built in code as the engine would load them from its scene files:
// the objects the scripts look up and the inspector fields they read. Textures set in the
// inspector are blank textures of a plausible size.
using UnityEngine;

/// <summary>
/// Each builder adds objects to the scene being loaded. The scripts find these objects by the names
/// given to the GameObjects, so renaming one here breaks that lookup.
/// </summary>
public static class Scenes
{
	/// <summary>Builds the named scene; false for a scene outside this program (left empty).</summary>
	public static bool Build( string name )
	{
		// Program's scene builder reports Build's result: true prints the scene banner, and false
		// prints that the scene is left empty.
		switch( name )
		{
			case "LogoPage":
				LogoPage();
				return true;
			case "LoadingPage":
				LoadingPage();
				return true;
			case "MainPage":
				MainPage();
				return true;
			case "OptionPage":
				OptionPage();
				return true;
			// The empty scene builds nothing but still counts as known, and Program prints no
			// banner for it.
			case "empty":
				return true;
		}
		// Any other name is unknown, so Program reports the scene as outside this program.
		return false;
	}

	/// <summary>
	/// The name is the texture's only content. CUICommon.ReplaceTexture looks for a replacement by
	/// tex.name, so a replacement is found only when this name matches a resource.
	/// </summary>
	static Texture Tex( string name, int width, int height )
	{
		Texture2D tex = new Texture2D( width, height );
		tex.name = name;
		return tex;
	}

	/// <summary>
	/// Textures come back in the order of the names, all of the same size.
	/// </summary>
	static Texture[] Texs( int width, int height, params string[] names )
	{
		Texture[] texs = new Texture[names.Length];
		for( int i = 0; i < names.Length; i++ )
		{
			texs[i] = Tex( names[i], width, height );
		}
		return texs;
	}

	/// <summary>
	/// Each style takes its argument's name, font size 24 and word wrap, and the styles keep the
	/// argument order.
	/// </summary>
	static GUISkin Skin( params string[] styles )
	{
		GUISkin skin = new GUISkin();
		skin.customStyles = new GUIStyle[styles.Length];
		for( int i = 0; i < styles.Length; i++ )
		{
			skin.customStyles[i] = new GUIStyle() { name = styles[i], fontSize = 24, wordWrap = true };
		}
		return skin;
	}

	/// <summary>
	/// The texture covers the whole 1024 x 768 layout.
	/// </summary>
	static GameObject Background()
	{
		GameObject bg = new GameObject( "Background" );
		bg.AddComponent<GUITexture>().texture = Tex( "background", 1024, 768 );
		return bg;
	}

	/// <summary>A menu's panel: a child object showing a texture.</summary>
	static GameObject Panel( GameObject menu, string name, string texture )
	{
		GameObject panel = new GameObject( name );
		// Parenting makes the panel a child of the menu object.
		panel.transform.parent = menu.transform;
		GUITexture gt = panel.AddComponent<GUITexture>();
		gt.texture = Tex( texture, 300, 400 );
		return panel;
	}

	public static void LogoPage()
	{
		// These objects carry no components; they exist only so that lookups by name succeed.
		new GameObject( "SFXCamera" ).AddComponent<Camera>();
		new GameObject( "logo_fire" );
		new GameObject( "logo_spot" );
		new GameObject( "loading_light" );
		Background();

		GameObject page = new GameObject( "LogoPage" );
		page.AddComponent<GUITexture>();
		LogoPage logo = page.AddComponent<LogoPage>();
		logo.m_Skin = Skin( "Warning", "PlayStory", "Record" );
		logo.m_TLogo = Tex( "title_logo", 1024, 422 );
		logo.m_TStory = Texs( 1024, 768, "story1_front", "story1_grey", "story2_front", "story2_grey", "story3_front", "story3_grey" );
		logo.m_tStoryTxt = Texs( 800, 60, "story_1_sub01", "story_2_sub01", "story_2_sub02", "story_3_sub01", "story_3_sub02" );
		logo.m_tStartGameBoard = Tex( "start_board", 406, 100 );
		logo.m_tStartGame = Texs( 406, 100, "touch_to_start", "touch_to_start_on" );
		logo.m_pfLogoStory = EngineHost.CreateTemplate( "LogoStory", go =>
		{
			go.AddComponent<LogoStory>();
			Animation anim = go.AddComponent<Animation>();
			foreach( string clip in new string[] { "story1", "story2", "story3" } )
			{
				// Each story clip lasts 10 s, which is 300 frames of 1/30 s; fadeout lasts 1 s, or
				// 30 frames.
				anim.AddClip( new AnimationClip() { length = 10.0f }, clip );
			}
			anim.AddClip( new AnimationClip() { length = 1.0f }, "fadeout" );
		} );
	}

	public static void LoadingPage()
	{
		new GameObject( "Camera" ).AddComponent<Camera>();
		LoadingPage page = new GameObject( "LoadingPage" ).AddComponent<LoadingPage>();
		page.m_vLoadingAnime = Texs( 64, 64, "loading_01", "loading_02", "loading_03", "loading_04" );
	}

	public static void MainPage()
	{
		GameObject page = new GameObject( "MainPage" );
		MainPage main = page.AddComponent<MainPage>();
		main.m_Skin = Skin( "SubInfo", "BonusText" );
		main.m_objCurrentPos = new GameObject( "CurrentPos" );
		main.m_objHidePos = new GameObject( "HidePos" );
		// If this position is passed to CUIOrbitMenu.SetLineRenderPos, _StationRect shifts the row
		// by -(-5) x 100 = 500 units, moving its centre from 280 to 780, below the 768-unit
		// layout.
		main.m_objHidePos.transform.position = new Vector3( 0.0f, -5.0f, 0.0f );
		main.m_objShowPos = new GameObject( "ShowPos" );
		main.m_vOrbitTex = Texs( 160, 160, "orbit_1", "orbit_2", "orbit_3", "orbit_4", "orbit_5" );
		main.m_vOrbitSelectedTex = Texs( 160, 160, "orbit_1_on", "orbit_2_on", "orbit_3_on", "orbit_4_on", "orbit_5_on" );
		main.m_vOrbitArrow = Texs( 32, 64, "arrow_left", "arrow_right" );

		CUIOrbitMenu menu = page.AddComponent<CUIOrbitMenu>();
		menu.m_bHorizontal = true;
		// Station i takes m_vOrbitTex[i], so there can be no more stations than orbit textures;
		// here both counts are five.
		string[] stations = { "2.1_LevelPage_01", "2.2_ArenaPage_01", "2.3_ArenaPage_02", "2.4_ComingSoon", "2.5_Continue" };
		menu.Station = new GameObject[stations.Length];
		Texture tLock = Tex( "lock", 160, 160 );
		for( int i = 0; i < stations.Length; i++ )
		{
			GameObject station = new GameObject( stations[i] );
			ParticleRenderer pr = station.AddComponent<ParticleRenderer>();
			// CUIOrbitMenu draws material 1 and overlays material 2 while that material's texture
			// scale is not zero. The scale of one set below makes the lock show on every station.
			pr.materials = new Material[] { new Material( "" ), new Material( "" ), new Material( "" ) };
			pr.materials[0].mainTexture = main.m_vOrbitTex[i];
			pr.materials[1].mainTexture = main.m_vOrbitTex[i];
			pr.materials[2].mainTexture = tLock;
			pr.materials[2].SetTextureScale( "_MainTex", Vector2.one );
			menu.Station[i] = station;
		}
		page.AddComponent<MainPageMenu>();
		Panel( page, "MainMenuPanel", "main_menu" );
		new GameObject( "mainpage_fire" );
		GameObject levels = new GameObject( "LevelMenu" );
		levels.AddComponent<LevelMenu>();
		// The level panel starts inactive under LevelMenu.
		Panel( levels, "LevelMenuPanel", "level_menu" ).active = false;
	}

	public static void OptionPage()
	{
		Background();
		GameObject script = new GameObject( "Main Script" );
		OptionUI option = script.AddComponent<OptionUI>();
		option.m_Skin = Skin( "Home", "Record", "OptionBtn", "OptionBtnShadow", "About", "LanguageLeftArrow", "LanguageRightArrow" );
		option.m_tLeftArrow = (Texture2D)Tex( "arrow_left", 32, 64 );
		option.m_tRightArrow = (Texture2D)Tex( "arrow_right", 32, 64 );
		option.m_rRecord = new Rect( 70.0f, 104.0f, 104.0f, 102.0f );

		// The frame's centre is 262 + 500 / 2 = 512, the middle of the layout, and five 80-unit
		// rows fill its 400-unit height. The row count stays 0, so OnGUI draws no cells until it
		// is set.
		CUIScrollMenu options = script.AddComponent<CUIScrollMenu>();
		options.m_sName = "Options";
		options.m_rFrameRect = new Rect( 262.0f, 220.0f, 500.0f, 400.0f );
		options.m_fGridWidth = 500.0f;
		options.m_fGridHeight = 80.0f;
		CUIScrollMenu about = script.AddComponent<CUIScrollMenu>();
		about.m_sName = "About";
		// The centre is 212 + 600 / 2 = 512, so this frame is centred too.
		about.m_rFrameRect = new Rect( 212.0f, 220.0f, 600.0f, 400.0f );
		about.m_fGridWidth = 600.0f;
		// One row of the default 80 units is shorter than the 400-unit frame, so _MaxScroll is 0
		// and the clamp keeps the scroll at 0.
		about.m_iRowCount = 1;
	}
}
