/*
 * Queues coloured line segments and draws them as GL lines after the camera it sits on renders,
 * then empties the queue, so each segment shows for one frame and must be re-added to persist.
 * Start builds one static material with an inline blended shader, shared by every instance;
 * AddLine and the draw pass take the same lock on the list.
 */
using UnityEngine;
using System.Collections.Generic;

public class CameraLineMaker : MonoBehaviour {

	private List<LineInfo> m_LineList = new List<LineInfo>();
	
	public struct LineInfo
	{
		public Vector3	m_Start;
		public Vector3	m_End;
		public Color	m_Color;
	}

	static Material s_comMaterial = null;
    static void _CreateMaterial()
    {
        if (s_comMaterial == null)
        {
            s_comMaterial = new Material("Shader \"Lines/Colored Blended\" {SubShader { Pass {  Blend SrcAlpha OneMinusSrcAlpha  ZWrite Off Cull Off Fog { Mode Off }  BindChannels { Bind \"vertex\", vertex Bind \"color\", color }} } }");
            s_comMaterial.hideFlags = HideFlags.HideAndDontSave;
            s_comMaterial.shader.hideFlags = HideFlags.HideAndDontSave;
        }
    }

	void Start () {
        _CreateMaterial();
	}
	
	void Update () {
		
	}
	
	public void AddLine(Vector3 st, Vector3 ed, Color color)
	{
		LineInfo comLine = new LineInfo();
		comLine.m_Start 	= st;
		comLine.m_End	= ed;
		comLine.m_Color	= color;
		lock(m_LineList)
		{
			m_LineList.Add(comLine);
		}
	}
	
	void _ProcessGL()
	{
		// Needs Start to have built the material, and SetPass must come before GL.Begin so the
		// lines use it.
		s_comMaterial.SetPass(0);
		GL.PushMatrix();
		GL.Begin(GL.LINES);
		lock(m_LineList)
		{
			foreach(LineInfo line in m_LineList)
			{
				GL.Color(line.m_Color);
				GL.Vertex3(line.m_Start.x, line.m_Start.y, line.m_Start.z);
				GL.Vertex3(line.m_End.x, line.m_End.y, line.m_End.z);
			}
			m_LineList.Clear();
		}
		GL.End();
		GL.PopMatrix();
	}
	
	void OnPostRender()
	{
		_ProcessGL();
	}
}
