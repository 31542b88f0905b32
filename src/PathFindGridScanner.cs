/*
 * Divides a 20 by 20 square centred on the origin into 120 by 120 cells and records which cells
 * box colliders cover, plus a circle for each sphere or capsule collider. Init must run first: it
 * builds the cell list, and later lookups read the first cell's size and the list's Count. Blocked
 * cells are found by casting short downward rays at points in each candidate cell against the box
 * alone. They are stored as indices into the cell list, which runs backward from the +x/+z corner.
 */
using UnityEngine;
using System.Collections.Generic;

public class PathFindGridScanner
{
	/// <summary>
	/// Stays -1 until _MakeBaseGrid or _ScanBaseGrid builds a grid.
	/// </summary>
	int m_iGridSizeX = -1;
	int m_iGridSizeY = -1;
	
	List<Rect> 			m_arRectList = new List<Rect>();
	public List<Rect> 	m_arObstacleList = new List<Rect>();
	/// <summary>
	/// Each entry packs a circle as (world x, radius, world z), with the radius held in y.
	/// </summary>
	public List<Vector3> m_arSphereObstacleList = new List<Vector3>();
	/// <summary>
	/// Indices into m_arRectList of cells a box covers; nothing clears this list, so every scan
	/// appends.
	/// </summary>
	public List<int> 	m_arObstacleIndex = new List<int>();
	
	public int SizeX 			{ get { return m_iGridSizeX; } }
	public int SizeY 			{ get { return m_iGridSizeY; } }
	public int Size 			{ get { return m_arRectList.Count; } }
	public Rect Index(int index){ return m_arRectList[index]; }
	
	void _ScanBaseGrid(GameObject gameObj)
	{
		Transform gridTransform = gameObj.transform.Find("BaseGrid");
		if(gridTransform == null)
			return;
		
		MeshFilter mesh = gridTransform.gameObject.GetComponent("MeshFilter") as MeshFilter;
		if(mesh == null)
			return;
		
		m_iGridSizeX = -1;
		m_iGridSizeY = -1;
		m_arRectList.Clear();
		
		// scan x length
		m_iGridSizeX = mesh.mesh.vertexCount;
		// Walks the vertices until one repeats vertex 0's x, which starts the second row; a row
		// has one fewer cell than vertices. An 11 by 11 vertex mesh matches at vertex 11, giving
		// SizeX 10 and SizeY 121 / 11 - 1 = 10.
		for(int i=1; i<mesh.mesh.vertexCount; i++)
		{
			if(mesh.mesh.vertices[0].x == mesh.mesh.vertices[i].x)
			{
				m_iGridSizeX = i - 1;
				break;
			}
		}
	
		m_iGridSizeY = (mesh.mesh.vertexCount / (m_iGridSizeX+1)) - 1;

		// add base grid list
		float localScaleX = gridTransform.localScale.x;
		float localScaleY = gridTransform.localScale.z;
		
		for(int iY=0; iY<m_iGridSizeY; iY++)
		{
			for(int iX=0; iX<m_iGridSizeX; iX++)
			{
				int index = (iY * (m_iGridSizeX+1)) + iX;
				// Width is this vertex's x minus the next one's, so it is positive when x falls
				// along a row; the rect's origin is that next vertex, scaled and offset by the
				// grid's local position.
				float width = mesh.mesh.vertices[index].x - mesh.mesh.vertices[index+1].x;
				float height = mesh.mesh.vertices[index].z - mesh.mesh.vertices[index+(m_iGridSizeX+1)].z;
			
				Rect rc = new Rect(mesh.mesh.vertices[index+1].x*localScaleX + gridTransform.localPosition.x, mesh.mesh.vertices[index+(m_iGridSizeX+1)].z*localScaleY + gridTransform.localPosition.z, width * localScaleX, height*localScaleY);
				m_arRectList.Add(rc);
			}
		}
	}
	
	void _ScanObstacle(GameObject gameObj)
	{
		Transform obstacleTransform = gameObj.transform.Find("Obstacles");
		if(obstacleTransform == null)
			return;
		
		m_arObstacleList.Clear();
		for(int i=0; i<obstacleTransform.childCount; i++)
		{
			Transform obj = obstacleTransform.GetChild(i);
			if(obj == null)
				continue;
			
			BoxCollider collider = obj.gameObject.GetComponent<BoxCollider>();
			if(collider == null)
				continue;
			
			float localScaleX = obj.localScale.x;
			float localScaleY = obj.localScale.z;
			
			Rect rc = new Rect(obj.localPosition.x - (collider.size.x * localScaleX / 2) + 0.1f, 
				               obj.localPosition.z + (collider.size.z * localScaleY / 2) - 0.1f, 
							   collider.size.x * localScaleX - 0.2f, 
							   collider.size.z * localScaleY - 0.2f);
			
			m_arObstacleList.Add(rc);
		}
	}

	void _ScanObstacleInGameObject(string gameObjName)
	{
		GameObject gameObj = GameObject.Find(gameObjName);
		if(gameObj == null)
			return;
		
		// Only the rectangle list is cleared; the index and sphere lists keep earlier entries, so
		// both of Init's scans add to them.
		m_arObstacleList.Clear();
		for(int i=0; i<gameObj.transform.childCount; i++)
		{
			Transform obj = gameObj.transform.GetChild(i);
			if(obj == null)
				continue;
			
			BoxCollider collider = obj.gameObject.GetComponent<BoxCollider>();
			if(collider != null && collider.size != Vector3.zero)
			{
				// grid calc
				float objScaleX = obj.localScale.x;
				float objScaleY = obj.localScale.y;
				float objScaleZ = obj.localScale.z;
				float gridSizeX = m_arRectList[0].width;
				float gridSizeY = m_arRectList[0].height;
				
				// The largest scaled half-extent bounds a square search area around the object's
				// position.
				float maxScale = collider.extents.x*objScaleX;
				if((collider.extents.y*objScaleY) > maxScale)
					maxScale = collider.extents.y*objScaleY;
				if((collider.extents.z*objScaleZ) > maxScale)
					maxScale = collider.extents.z*objScaleZ;

				// Adding 10 moves world x/z from the grid's -10 origin, and dividing by cell size
				// gives cell units; 3 cells of margin go on each side. With 1/6-unit cells, x 0
				// and maxScale 0.5 give 9.5*6 - 3 = 54 to 10.5*6 + 3 = 66.
				int iLeftX = (int)((10 + obj.position.x - maxScale) / gridSizeX) - 3;
				int iTopY = (int)((10 + obj.position.z - maxScale) / gridSizeY) - 3;
				
				int iRightX = (int)((10 + obj.position.x + maxScale) / gridSizeX) + 3;
				int iBottomY = (int)((10 + obj.position.z + maxScale) / gridSizeY) + 3;
				
				for(int iY = iTopY; iY != iBottomY; iY++)
				{
					for(int iX=iLeftX; iX != iRightX; iX++)
					{
						if(_ObstacleRayTest(collider, iX, iY))
						{
							// The list is filled from the xMax/yMax corner downward, so this
							// counts back from Count. For example, iX 0 and iY 0 give 14400
							// - 1 = 14399.
							int index = m_arRectList.Count - (iY*m_iGridSizeX + iX + 1);
							m_arObstacleIndex.Add(index);
						}
					}	
				}
			}
			
			SphereCollider sphereCollider = obj.gameObject.GetComponent<SphereCollider>();
			if(sphereCollider)
			{
				float scale = obj.localScale.x;
				if(obj.localScale.y > scale)
					scale = obj.localScale.y;
				if(obj.localScale.z > scale)
					scale = obj.localScale.z;
				
				Vector3 hSphere = new Vector3(obj.position.x, sphereCollider.radius * scale, obj.position.z);
				m_arSphereObstacleList.Add(hSphere);
			}
			
			CapsuleCollider capsuleCollider = obj.gameObject.GetComponent<CapsuleCollider>();
			if(capsuleCollider)
			{
				float scale = obj.localScale.x;
				if(obj.localScale.y > scale)
					scale = obj.localScale.y;
				if(obj.localScale.z > scale)
					scale = obj.localScale.z;
				
				Vector3 hSphere = new Vector3(obj.position.x, capsuleCollider.radius * scale, obj.position.z);
				m_arSphereObstacleList.Add(hSphere);
			}
		}
	}
	
	bool _ObstacleRayTest(BoxCollider box, int grid_x, int grid_y)
	{
		if(box == null)
			return false;
		// Margin cells outside the grid have no index.
		if(grid_x < 0 || grid_x >= m_iGridSizeX || grid_y < 0 || grid_y >= m_iGridSizeY)
			return false;
		
		float gridSizeX = m_arRectList[0].width;
		float gridSizeY = m_arRectList[0].height;
		
		// Tests the cell centre first, then the +x, +x+z and +z corners, so the cell's own -x/-z
		// corner is never sampled; the first hit returns.
		for(int i=0; i<4; i++)
		{
		    // Converts the cell back to world units (cell * size - 10) at height 9; a ray 10 long
		    // reaches only down to y -1.
		    Vector3 originPos = new Vector3((grid_x * gridSizeX)-10, 9f, (grid_y * gridSizeY)-10);
			if(i==1)
			{
				originPos.x += gridSizeX;
			}
			else if(i==2)
			{
				originPos.x += gridSizeX;
				originPos.z += gridSizeY;
			}
			else if(i==3)
			{
				originPos.z += gridSizeY;
			}
			else
			{
				originPos.x += gridSizeX * 0.5f;
				originPos.z += gridSizeY * 0.5f;
			}
			
			RaycastHit hit;
			if(box.Raycast(new Ray(originPos, Vector3.down), out hit, 10f))
			{
				return true;
			}
		}
		return false;
	}
	
	
	/// <summary>
	/// Cells are added row by row from the rectangle's xMax/yMax corner, so index iY*rowSize+iX is
	/// the cell ending at xMax - iX*width.
	/// </summary>
	void _MakeBaseGrid(Rect rc, int rowSize /* x */, int colSize /* y */)
	{
		for(int iY=0; iY<colSize; iY++)
		{
			for(int iX=0; iX<rowSize; iX++)
			{
				float gridWidth = rc.width / rowSize;
				float gridHeight = rc.height / colSize;
				
				Rect grid = new Rect(rc.xMax - (gridWidth * (iX+1)), rc.yMax - (gridHeight * (iY+1)), gridWidth, gridHeight);
				m_arRectList.Add(grid);
			}
		}
		
		m_iGridSizeX = rowSize;
		m_iGridSizeY = colSize;
	}
	
	public void Init(GameObject gameObj, string scanGameObjName)
	{
		// 20 units over 120 cells makes each cell 1/6 unit square, 14400 cells in all.
		_MakeBaseGrid(new Rect(-10f, -10f, 20f, 20f), 120, 120);
		
		// The object named "Collider" is always scanned. A non-empty name adds a second scan,
		// while an empty name reads gameObj's "Obstacles" child instead.
		_ScanObstacleInGameObject("Collider");
		if(scanGameObjName.Length > 0)
			_ScanObstacleInGameObject(scanGameObjName);
		else
			_ScanObstacle(gameObj);
	}
	
	/// <summary>
	/// Runs the same box search for a single object into a new list that is not stored. It returns
	/// null for a missing object and an empty list when there is no box collider of non-zero size.
	/// </summary>
	public List<int> CalObstacleGrid(GameObject obj)
	{
		if(!obj)
			return null;
		
		List<int> arGridIndex = new List<int>();
		
		BoxCollider collider = obj.GetComponent<BoxCollider>();
		if(collider != null && collider.size != Vector3.zero)
		{
			// grid calc
			float objScaleX = obj.transform.localScale.x;
			float objScaleY = obj.transform.localScale.y;
			float objScaleZ = obj.transform.localScale.z;
			float gridSizeX = m_arRectList[0].width;
			float gridSizeY = m_arRectList[0].height;
			
			float maxScale = collider.extents.x*objScaleX;
			if((collider.extents.y*objScaleY) > maxScale)
				maxScale = collider.extents.y*objScaleY;
			if((collider.extents.z*objScaleZ) > maxScale)
				maxScale = collider.extents.z*objScaleZ;

			int iLeftX = (int)((10 + obj.transform.position.x - maxScale) / gridSizeX) - 3;
			int iTopY = (int)((10 + obj.transform.position.z - maxScale) / gridSizeY) - 3;
			
			int iRightX = (int)((10 + obj.transform.position.x + maxScale) / gridSizeX) + 3;
			int iBottomY = (int)((10 + obj.transform.position.z + maxScale) / gridSizeY) + 3;
			
			for(int iY = iTopY; iY != iBottomY; iY++)
			{
				for(int iX=iLeftX; iX != iRightX; iX++)
				{
					if(_ObstacleRayTest(collider, iX, iY))
					{
						int index = m_arRectList.Count - (iY*m_iGridSizeX + iX + 1);
						arGridIndex.Add(index);
					}
				}	
			}	
		}

		return arGridIndex;
	}
}
