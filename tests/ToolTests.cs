/*
 * Tests the debugging and ad tools. The profiler overlay is toggled by holding a screen corner.
 * The player viewer turns the player with horizontal drags and renders through a material into a
 * texture. EU ad calls reach the Android activity only under OPERATOR_EU with UseMADS on.
 */
using UnityEngine;
using Xunit;

public class ToolTests : GameTest
{
	[Fact]
	public void ProfilerTogglesOnAThreeSecondHoldAndListsTheLabels()
	{
		Data.Reload( CommonData.OPERATOR.OPERATOR_IS );
		CommonData.UseCheatCode = true;
		// GameTest makes EngineHost rethrow exceptions, so calling End without Begin here shows
		// that it does not throw.
		MProfile.Create();
		EngineHost.Frame();
		MProfile.End( "Never begun" );

		// A hold of just over three seconds at (30, 30) turns the profiler on.
		EngineHost.Press( 30, 30 );
		EngineHost.Run( 3.2f );
		Assert.True( MProfile.IsActive );
		MProfile.Begin( "Test:Work" );
		MProfile.End( "Test:Work" );
		EngineHost.Run( 1.6f );
		// The report shows the frame rate, system info and the labels that were timed.
		Assert.Contains( EngineHost.Screen, s => s.Contains( " FPS (" ) && s.Contains( "SystemInfo.processorCount:" ) && s.Contains( "Test:Work" ) );

		// The pointer has been held 6.2 seconds in all, and the profiler is expected to be off
		// again.
		EngineHost.Run( 1.4f );
		Assert.False( MProfile.IsActive );
		EngineHost.Release();
		EngineHost.Frame();
		// End without Begin must also be harmless once the profiler is off.
		MProfile.End( "Never begun" );
		CommonData.UseCheatCode = false;
	}

	[Fact]
	public void ViewerTurnsThePlayerOutOfTheBandAndBack()
	{
		GameObject cam = new GameObject( "ViewCamera" );
		cam.AddComponent<Camera>();
		MPlayerViewer viewer = cam.AddComponent<MPlayerViewer>();
		viewer.AreaRect = new Rect( 0, 0, 400, 768 );
		CMainPlayer pc = new GameObject( "Player" ).AddComponent<CMainPlayer>();
		// SetPlayer sets the facing to 20 degrees, and the viewer draws a four-vertex quad on the
		// next frame.
		viewer.SetPlayer( pc );
		Assert.Equal( 20f, pc.FaceDegree.y );
		EngineHost.Frame();
		Assert.Equal( 4, EngineHost.GLVertices.Count );

		// While ReadyUse is false, dragging leaves the facing unchanged.
		EngineHost.Press( 100, 300 );
		EngineHost.Frame();
		EngineHost.MoveTo( 200, 300 );
		EngineHost.Frame();
		Assert.Equal( 20f, pc.FaceDegree.y );

		pc.ReadyUse = true;
		EngineHost.Press( 100, 300 );
		EngineHost.Frame();
		EngineHost.MoveTo( 200, 300 );
		EngineHost.Frame();
		// Moving 100 pixels right takes the facing from 20 to 335, and later 20 pixels right takes
		// it from 20 to 11. Both work out to 0.45 degrees per pixel, with the angle falling as x
		// rises.
		Assert.Equal( 335f, pc.FaceDegree.y, 3 );
		EngineHost.MoveTo( 80, 300 );
		EngineHost.Frame();
		Assert.Equal( 20f, pc.FaceDegree.y, 3 );
		EngineHost.MoveTo( 100, 300 );
		EngineHost.Frame();
		Assert.Equal( 11f, pc.FaceDegree.y, 3 );

		// After release the player keeps turning by itself, to about 321 after 0.5 seconds and to
		// 205 after two seconds in all.
		EngineHost.Release();
		EngineHost.Run( 0.5f );
		Assert.InRange( pc.FaceDegree.y, 320.9f, 321.1f );
		EngineHost.Run( 1.5f );
		Assert.Equal( 205f, pc.FaceDegree.y, 3 );
	}

	[Fact]
	public void ViewerRendersThroughItsMaterialIntoATextureForTheScreen()
	{
		GameObject cam = new GameObject( "ViewCamera" );
		cam.AddComponent<Camera>();
		MPlayerViewer viewer = cam.AddComponent<MPlayerViewer>();
		viewer.m_bUseRenderTexture = true;
		// Even with an SFX material name that does not exist, the render texture is still expected
		// on the default material's _MainTex.
		viewer.m_mRTDefault = new Material( "" );
		viewer.SetSFXMaterial( "NoSuchMaterial" );
		EngineHost.Frame();

		RenderTexture rt = cam.GetComponent<Camera>().targetTexture;
		// The render texture is 800 by 600, a different size from the 1024 by 768 screen that
		// GameTest sets.
		Assert.Equal( 800, rt.width );
		Assert.Equal( 600, rt.height );
		Assert.Equal( 4, EngineHost.GLVertices.Count );
		Assert.Same( rt, viewer.m_mRTDefault.GetTexture( "_MainTex" ) );
		Assert.Contains( "[RenderTexture]", EngineHost.Screen );
	}

	[Fact]
	public void EuAdsReachTheActivityOnlyUnderEu()
	{
		CommonData.Operator = CommonData.OPERATOR.OPERATOR_EU;
		CommonData.UseMADS = true;
		// The inline ad passes its position and then the screen size. CloseAds closes both the
		// inline ad and the overlay.
		EUAdPlayer.DisplayAdInline( EUAdPlayer.ADZONE.ZONE_MAINMENU_INLINE, 10, 20 );
		EUAdPlayer.DisplayAdOverlay( EUAdPlayer.ADZONE.ZONE_GAME_HALFPAGE );
		EUAdPlayer.CloseAds();
		EUAdPlayer.ButtonRegister();
		EUAdPlayer.AppsFlyerTracking( EUAdPlayer.APPSFLYER_EVENT.EVENT_GEMS0050 );
		// EVENT_NONE sends no tracking call, so the expected list has six lines.
		EUAdPlayer.AppsFlyerTracking( EUAdPlayer.APPSFLYER_EVENT.EVENT_NONE );
		Assert.Equal( new string[]
		{
			"activity call DisplayAdInline(ANDROID_MAINMENU_INLINE_ZONE_ID, ANDROID_MAINMENU_INLINE_SECRET, 10, 20, 1024, 768)",
			"activity call DisplayAdOverlay(ANDROID_GAME_HALFPAGE_ZONE_ID, ANDROID_GAME_HALFPAGE_SECRET)",
			"activity call CloseAdInline()",
			"activity call CloseAdOverlay()",
			"activity call ButtonRegister()",
			"activity call AppsFlyerSendTracking(GEMS0050)",
		}, EngineHost.Log.FindAll( s => s.StartsWith( "activity call" ) ) );

		// The log is cleared so that only calls made under OPERATOR_IS are counted next.
		EngineHost.Log.Clear();
		CommonData.Operator = CommonData.OPERATOR.OPERATOR_IS;
		EUAdPlayer.DisplayAdOverlay( EUAdPlayer.ADZONE.ZONE_GAME_HALFPAGE );
		EUAdPlayer.ButtonRegister();
		CommonData.UseMADS = false;
		Assert.Empty( EngineHost.Log.FindAll( s => s.StartsWith( "activity call" ) ) );
	}
}
