/*
 * Tests the UI widgets with EngineHost frames and taps. It covers the fade factor and state in
 * each phase, the modal check dialog and the three-button cloud dialog, and which scroll menu row
 * a tap hits after scrolling. Page stands behind the dialogs as an invisible full-screen button,
 * and its tap count shows whether a tap got through.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class UiTests : GameTest
{
	class Page : MonoBehaviour
	{
		/// <summary>
		/// Counts the taps that reach the page instead of being taken by a dialog.
		/// </summary>
		public int m_iTaps;

		void OnGUI()
		{
			if( GUI.Button( new Rect( 0, 0, 1024, 768 ), string.Empty, GUIStyle.none ) )
			{
				m_iTaps++;
			}
		}
	}

	[Fact]
	public void FadeStatesEndOnExactFactors()
	{
		CUIFadeInOut fade = new GameObject( "Fade" ).AddComponent<CUIFadeInOut>();
		List<string> calls = new List<string>();
		// Records the factor and the state at each OnGUI callback, with the factor rounded to
		// three places.
		fade.m_fnOnGUI = f => calls.Add( f.ToString( "0.###" ) + " " + fade.state );
		fade.Hide();
		EngineHost.Frame();
		Assert.Equal( new List<string> { "0 Hide" }, calls );

		calls.Clear();
		// The fade is expected to take three steps over 0.1 seconds, with factors of one third,
		// two thirds and one, and then to settle in Show at 1. Fading out mirrors this and ends in
		// Hide at 0.
		fade.FadeIn( 0.1f );
		EngineHost.Run( 0.1f );
		EngineHost.Frame();
		Assert.Equal( new List<string> { "0.333 FadeIn", "0.667 FadeIn", "1 FadeIn", "1 Show" }, calls );

		calls.Clear();
		fade.FadeOut( 0.1f );
		EngineHost.Run( 0.1f );
		EngineHost.Frame();
		Assert.Equal( new List<string> { "0.667 FadeOut", "0.333 FadeOut", "0 FadeOut", "0 Hide" }, calls );
	}

	[Fact]
	public void CheckDialogAnswersByButtonAndTakesEveryTap()
	{
		Page page = new GameObject( "Page" ).AddComponent<Page>();
		List<bool> answers = new List<bool>();
		CUICheckDialog.Popup( "Title", "Message", "Yes", "No", answers.Add );
		EngineHost.Frame();
		Assert.Contains( "Message", EngineHost.Screen );

		// A tap outside the dialog gives no answer, leaves the dialog open and does not reach the
		// page.
		EngineHost.Tap( 50, 50 );
		Assert.Empty( answers );
		Assert.True( CUICheckDialog.IsVisible() );
		Assert.Equal( 0, page.m_iTaps );

		// The first button, at x 400, answers true and closes the dialog.
		EngineHost.Tap( 400, 520 );
		Assert.Equal( new List<bool> { true }, answers );
		Assert.False( CUICheckDialog.IsVisible() );

		CUICheckDialog.Popup( "Title", "Message", "Yes", "No", answers.Add );
		// The second button, at x 620, answers false.
		EngineHost.Tap( 620, 520 );
		Assert.Equal( new List<bool> { true, false }, answers );

		// A dialog with no buttons and no callback ignores taps and closes only through Close.
		// After that a tap reaches the page, making one tap in all.
		CUICheckDialog.Popup( "Wait", "Please wait", null, null, null );
		EngineHost.Tap( 400, 520 );
		Assert.True( CUICheckDialog.IsVisible() );
		CUICheckDialog.Close();
		EngineHost.Tap( 50, 50 );
		Assert.Equal( 1, page.m_iTaps );
	}

	[Fact]
	public void CloudDialogAnswersOneTwoAndZero()
	{
		List<int> answers = new List<int>();
		// The buttons at 290, 510 and 730 answer 1, 2 and 0.
		foreach( float x in new float[] { 290, 510, 730 } )
		{
			CUIiCloudDialog.Popup( "Title", "Message", "A", "B", "C", answers.Add );
			EngineHost.Tap( x, 520 );
		}
		Assert.Equal( new List<int> { 1, 2, 0 }, answers );
	}

	[Fact]
	public void ScrollMenuRowsAreHitWhereTheyAreScrolledToUnlessLocked()
	{
		CUIScrollMenu menu = new GameObject( "Menu" ).AddComponent<CUIScrollMenu>();
		// A frame 200 high with rows 100 high shows two of the five rows at once.
		menu.m_rFrameRect = new Rect( 100, 100, 400, 200 );
		menu.m_fGridWidth = 400;
		menu.m_fGridHeight = 100;
		menu.m_iRowCount = 5;
		List<int> rows = new List<int>();
		menu.m_fnOnGUI = ( col, row ) =>
		{
			if( GUI.Button( new Rect( 0, 0, 400, 100 ), "Row " + row ) )
			{
				rows.Add( row );
			}
		};
		menu.Initialize();
		EngineHost.Frame();
		Assert.Equal( new List<string> { "<Row 0>", "<Row 1>" }, EngineHost.Screen );

		// A drag of 100 pixels upward scrolls one row and sets bDragged. A tap at y 150 then lands
		// on row 1.
		_Drag( 250, 150 );
		Assert.True( menu.bDragged );
		EngineHost.Tap( 300, 150 );
		Assert.Equal( new List<int> { 1 }, rows );

		// With bLocked set, the same drag does not scroll, so the tap lands on row 0 again.
		menu.GotoRow( 0 );
		menu.bLocked = true;
		_Drag( 250, 150 );
		EngineHost.Tap( 300, 150 );
		Assert.Equal( new List<int> { 1, 0 }, rows );
	}

	/// <summary>
	/// Presses, moves halfway, moves to the end and releases, with a frame after each step so the
	/// menu sees every stage of the drag.
	/// </summary>
	static void _Drag( float fromY, float toY )
	{
		EngineHost.Press( 300, fromY );
		EngineHost.Frame();
		EngineHost.MoveTo( 300, ( fromY + toY ) / 2 );
		EngineHost.Frame();
		EngineHost.MoveTo( 300, toY );
		EngineHost.Frame();
		EngineHost.Release();
		EngineHost.Frame();
	}
}
