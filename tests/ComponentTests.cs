/*
 * Tests engine-side components one at a time on the fresh engine that GameTest sets up. It covers
 * path-find grid scanning of box and sphere colliders, texture size lookup, GL line drawing for
 * one frame, the weapon trail moving between tagged dummies, and the clearing of public
 * references. The helpers build colliders, turn grid coordinates into the scanner's cell numbers,
 * and check that each returned cell overlaps an expected area. Each test builds its own objects
 * and moves time forward with EngineHost.Frame.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ComponentTests : GameTest
{
	/// <summary>
	/// The collider's extent is size times scale, centred on the local position, so a parent at the
	/// origin with no scale gives world extents that can be read straight from the arguments.
	/// </summary>
	static GameObject _Child( GameObject parent, string name, Vector3 pos, Vector3 scale, Vector3 size )
	{
		GameObject go = new GameObject( name );
		go.transform.parent = parent.transform;
		go.transform.localPosition = pos;
		go.transform.localScale = scale;
		go.AddComponent<BoxCollider>().size = size;
		return go;
	}

	/// <summary>
	/// Numbers cells downward from the end of the 14400-cell (120 by 120) grid. For example, (0, 0)
	/// gives 14400 - 1 = 14399, and (56, 56) gives 14400 - (6720 + 56 + 1) = 7623.
	/// </summary>
	static int _Cell( int x, int y )
	{
		return 14400 - ( y * 120 + x + 1 );
	}

	/// <summary>
	/// The rectangle's y axis stands for world z. The comparisons are strict, so a cell that only
	/// touches the range at an edge fails with its number in the message.
	/// </summary>
	static void _AssertOver( PathFindGridScanner scanner, List<int> cells, float xMin, float xMax, float zMin, float zMax )
	{
		foreach( int cell in cells )
		{
			Rect r = scanner.Index( cell );
			Assert.True( r.xMax > xMin && r.x < xMax && r.yMax > zMin && r.y < zMax, "cell " + cell );
		}
	}

	[Fact]
	public void GridScannerFindsTheCellsTheBoxesCoverAndTheSphere()
	{
		GameObject colliders = new GameObject( "Collider" );
		GameObject box = _Child( colliders, "Box", Vector3.zero, Vector3.one, new Vector3( 1.1f, 1.1f, 1.1f ) );
		// The rock's unit box is scaled by (2, 1, 1) about (3, 0, -2), so it covers x from 2 to 4
		// and z from -2.5 to -1.5.
		GameObject rock = _Child( colliders, "Rock", new Vector3( 3, 0, -2 ), new Vector3( 2, 1, 1 ), Vector3.one );
		// Adding a sphere is what gives the rock an entry in the scanner's sphere list. That entry
		// is expected at (3, 1, -2), one unit above the rock's position.
		rock.AddComponent<SphereCollider>().radius = 0.5f;

		GameObject map = new GameObject( "Map" );
		GameObject obstacles = new GameObject( "Obstacles" );
		obstacles.transform.parent = map.transform;
		// The Marker child has no collider, and the Single check below expects only the Wall to
		// count as an obstacle.
		new GameObject( "Marker" ).transform.parent = obstacles.transform;
		_Child( obstacles, "Wall", new Vector3( 5, 0, 5 ), Vector3.one, Vector3.one );

		PathFindGridScanner scanner = new PathFindGridScanner();
		scanner.Init( map, "" );
		Assert.Single( scanner.m_arObstacleList );

		Assert.Equal( 14400, scanner.Size );
		// the box spans x and z from -0.55 to 0.55: cells 56 to 63 both ways, but the corner cell
		// (63, 63), whose probes all lie outside it
		List<int> boxCells = scanner.CalObstacleGrid( box );
		// The span holds 8 by 8 = 64 cells, and leaving out the one corner gives 63.
		Assert.Equal( 63, boxCells.Count );
		Assert.Contains( _Cell( 56, 56 ), boxCells );
		Assert.Contains( _Cell( 63, 56 ), boxCells );
		Assert.DoesNotContain( _Cell( 63, 63 ), boxCells );
		_AssertOver( scanner, boxCells, -0.55f, 0.55f, -0.55f, 0.55f );
		List<int> all = new List<int>( boxCells );
		all.AddRange( scanner.CalObstacleGrid( rock ) );
		// The comparison depends on order: the scanner's obstacle index must hold the box's cells
		// first, then the rock's.
		Assert.Equal( all, scanner.m_arObstacleIndex );
		Assert.Equal( new List<Vector3> { new Vector3( 3, 1, -2 ) }, scanner.m_arSphereObstacleList );

		// a box over the grid's corner gives only the cells inside the grid
		GameObject edge = new GameObject( "Edge" );
		// Part of this box's 1.1 extent lies outside the grid. Every cell that comes back must
		// still overlap the box's own range.
		edge.transform.position = new Vector3( -10, 0, -10 );
		edge.AddComponent<BoxCollider>().size = new Vector3( 1.1f, 1.1f, 1.1f );
		List<int> edgeCells = scanner.CalObstacleGrid( edge );
		Assert.NotEmpty( edgeCells );
		_AssertOver( scanner, edgeCells, -10.55f, -9.45f, -10.55f, -9.45f );

		// A null object returns null, but an object with no BoxCollider returns an empty list, so
		// callers must handle both results.
		Assert.Null( scanner.CalObstacleGrid( null ) );
		Assert.Empty( scanner.CalObstacleGrid( new GameObject( "NoBox" ) ) );
	}

	[Fact]
	public void TextureSizesComeFromTextureInfoScaledTo1024()
	{
		// A known path gives its stored size, and an unknown path gives 0 rather than failing.
		Assert.Equal( 1024, Texture2DExt.WidthOrg( "ScenePageData/LoadingPage/ENG/001" ) );
		Assert.Equal( 768, Texture2DExt.HeightOrg( "ScenePageData/LoadingPage/ENG/001" ) );
		Assert.Equal( 0, Texture2DExt.WidthOrg( "ScenePageData/Nothing/here" ) );
	}

	[Fact]
	public void CameraLinesAreDrawnInTheNextFrameOnly()
	{
		GameObject cam = new GameObject( "Camera" );
		cam.AddComponent<Camera>();
		CameraLineMaker lines = cam.AddComponent<CameraLineMaker>();
		// This frame runs before any line is queued, so the GL output checked next comes only from
		// the line added below.
		EngineHost.Frame();

		lines.AddLine( new Vector3( 0, 0, 0 ), new Vector3( 1, 2, 3 ), Color.red );
		// A queued line is drawn once, in the next frame, as two vertices that each carry the
		// line's colour.
		EngineHost.Frame();
		Assert.Equal( new List<Vector3> { new Vector3( 0, 0, 0 ), new Vector3( 1, 2, 3 ) }, EngineHost.GLVertices );
		Assert.Equal( new List<Color> { Color.red, Color.red }, EngineHost.GLColors );

		// Nothing is drawn a frame later, so a line must be added again every frame to stay
		// visible.
		EngineHost.Frame();
		Assert.Empty( EngineHost.GLVertices );
	}

	[Fact]
	public void WeaponTrailMovesBetweenTheDummies()
	{
		// The dummies are found by their tags. After one frame, the prefab's clone is expected
		// under trail_dummy.
		GameObject trail = new GameObject( "Trail" ) { tag = "trail_dummy" };
		GameObject mixed = new GameObject( "Mixed" ) { tag = "mixed_trail_dummy" };
		GameObject prefab = EngineHost.CreateTemplate( "DragAtk", null );
		MWeaponSFX sfx = new GameObject( "Knight" ).AddComponent<MWeaponSFX>();
		sfx.dragAtkPrefab = prefab;
		EngineHost.Frame();

		Assert.Equal( 1, trail.transform.childCount );
		GameObject first = trail.transform.GetChild( 0 ).gameObject;
		Assert.Equal( "DragAtk(Clone)", first.name );

		// Attach(true) moves the trail. The old clone is destroyed, and a new one appears under
		// the mixed dummy.
		sfx.Attach( true );
		EngineHost.Frame();
		// Unity's overloaded bool conversion is false for a destroyed object, which is what this
		// check relies on.
		Assert.False( first );
		Assert.Equal( 0, trail.transform.childCount );
		Assert.Equal( 1, mixed.transform.childCount );

		// SetActive(false) must deactivate the clone under the mixed dummy at once, with no frame
		// in between.
		sfx.SetActive( false );
		Assert.False( mixed.transform.GetChild( 0 ).gameObject.active );
	}

	class Holder : MonoBehaviour
	{
		public GameObject m_Base;
	}

	/// <summary>
	/// Viewer derives from Holder, so the release test covers an inherited field as well as the
	/// class's own fields.
	/// </summary>
	class Viewer : Holder
	{
		public Texture m_Tex;
		public string m_sName = "x";
	}

	[Fact]
	public void ReleaseNullsThePublicReferencesOfTheWholeHierarchy()
	{
		Viewer v = new GameObject( "V" ).AddComponent<Viewer>();
		v.m_Base = new GameObject( "B" );
		v.m_Tex = new Texture2D( 1, 1 );

		// Every public reference field must end up null. That includes the inherited m_Base and
		// the string, whose initial value was "x".
		MRelease.ClearAllObjectPoint( v );

		Assert.Null( v.m_Base );
		Assert.Null( v.m_Tex );
		Assert.Null( v.m_sName );
	}
}
