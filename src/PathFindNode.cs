/*
 * Graph node for pathfinding: cell rectangle, list index, neighbour links, obstacle flag.
 */
using UnityEngine;
using System.Collections.Generic;

public class PathFindNode
{
	public Rect m_Rect = new Rect(0, 0, 0, 0);
	
	public int 						m_iIndexInList;
	public List<PathFindNode> 	m_arLinkNodeList;
	
	public bool m_bIsObstacle;
}
