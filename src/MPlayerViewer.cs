/*
 * Shows a player model inside a GUI panel and lets the user spin it by dragging. Start can point
 * the camera at a RenderTexture sized by screen layout and device tier. OnRenderImage passes each
 * frame through an effect material, and OnGUI draws the texture at m_rScreenRect. Update turns a
 * touch that starts inside AreaRect into a drag. Without a drag, it turns the model back toward a
 * rest facing. Both paths keep FaceDegree.y out of the band between 20 and 205 degrees, and
 * m_bDragDir picks which edge to stop at.
 */
using UnityEngine;


public class MPlayerViewer : MonoBehaviour {
	
	public Rect AreaRect = new Rect();
	
	public CMainPlayer m_PC = null;
	
	public bool m_bUseRenderTexture = false; // 是否使用纹理渲染
	public bool m_bSFX = true; // 是否显示特效
	
	public Material m_mRenderTexture = null; // 特效专用材质
    public Material m_mRTDefault = null; // 正常材质
    private RenderTexture m_pRT; // 渲染纹理
	
	public int guiDepth = 1;
	
	public Rect m_rScreenRect = new Rect( 0, 0, 800, 600 );

	void OnDestroy()
	{
		Destroy( m_pRT );
		MRelease.ClearAllObjectPoint( this );
	}
	
	void Awake(){}
	void Start()
	{
		Debug.Log( "Start()" );
		if( m_bUseRenderTexture )
		{
            m_rScreenRect.x = 282;
            m_rScreenRect.y = 64;
            
            // Only the 960x640 and 1136x640 layouts get a fixed size. Any other layout keeps
            // 800x600 at (282, 64) and is rescaled later in OnGUI.
            if (CUICommon.Is960x640)
            {
                m_rScreenRect.width = 816;
                m_rScreenRect.height = 544;
            }
            else if (CUICommon.Is1136x640)
            {
                m_rScreenRect.x -= Mathf.Abs(CUICommon.OffsetX)*4.0f;
                m_rScreenRect.width = 1136;
                m_rScreenRect.height = 544;
            }
            m_rScreenRect = CUICommon.NearScreen( m_rScreenRect );
			
            
            // Lite devices get 480x320 on the two listed layouts and 640x480 otherwise. Other
            // devices get 768x512 and 800x600. Each texture has a 16-bit depth buffer.
            if (CommonData.Lite) // 低端机器贴图
            {
                if (CUICommon.Is960x640 || CUICommon.Is1136x640)
                {
                    m_pRT = new RenderTexture(480, 320, 16, RenderTextureFormat.ARGB32);
                }
                else
                {
                    m_pRT = new RenderTexture(640, 480, 16, RenderTextureFormat.ARGB32);
                }
            }
            else // 高端机器贴图
            {
                if (CUICommon.Is960x640 || CUICommon.Is1136x640)
                {
                    m_pRT = new RenderTexture(768, 512, 16, RenderTextureFormat.ARGB32);
                }
                else
                {
                    m_pRT = new RenderTexture(800, 600, 16, RenderTextureFormat.ARGB32);
                }
            }

            GetComponent<Camera>().targetTexture = m_pRT;
		}
	}
	
	public void SetPlayer( CMainPlayer pc )
	{
		m_PC = pc;
		m_PC.Rotate( 20f );
	}

	// 设置特效材质
	public void SetSFXMaterial( string name )
	{		
        m_mRenderTexture = (Material)Resources.Load("ScenePageData/ShopPage/SFXMaterial/" + name, typeof(Material));
        // When no material exists under the given name, the default material is used, so
        // OnRenderImage still has one to draw with.
        if (!m_mRenderTexture)
        {
            m_mRenderTexture = m_mRTDefault;
        }
	}
	
	bool m_bDrag = false;
	Vector2 m_MousePos = new Vector2();
	bool m_bDragDir = true; // 鼠标拖动方向
	void Update()
	{
		if( m_PC == null )
		{
			return;
		}
		if( m_PC.ReadyUse )
		{
			if( MGameInput.IsTouch() )
			{
				_MouseLeftDown();
			}
			else if( MGameInput.IsTouchEnd() )
			{
				_MouseLeftUp();
			}
			if( m_bDrag )
			{
				_DragPlayer();
			}
			else
			{
				_RotateToDefault();
			}
		}
	}
	
	void OnGUI()
	{
		GUI.matrix = CUICommon.GUIMatrix;
		
		if( m_bUseRenderTexture )
		{
			GUI.depth = guiDepth;
            
            if (CUICommon.Is960x640 || CUICommon.Is1136x640)
            {
                GUI.DrawTexture(m_rScreenRect, GetComponent<Camera>().targetTexture);
            }
			else
            {
                Rect RectTemp = m_rScreenRect;
                // ScaleX调整过XY方向的比例，现在要调整回来
                float scaleX = Screen.width / (CUICommon.BaseX * CUICommon.ScaleX);
                float scaleY = Screen.height / (CUICommon.BaseY * CUICommon.ScaleY);
                // Example: a width of 800 with scaleX 1.25 becomes 1000, and x moves left by 100
                // so the rect stays horizontally centred. y moves up by the full height growth, so
                // the bottom edge stays put.
                RectTemp.x -= (RectTemp.width * scaleX - RectTemp.width) * 0.5f; // 横向是居中缩放
                RectTemp.y -= RectTemp.height * scaleY - RectTemp.height;
                RectTemp.width *= scaleX;
                RectTemp.height *= scaleY;
                GUI.DrawTexture(RectTemp, GetComponent<Camera>().targetTexture);
            }
		}
	}
	
	// 渲染纹理
	void OnRenderImage( RenderTexture source, RenderTexture dest )
	{
		// With a render texture, the camera image is drawn through m_mRenderTexture as one quad
		// covering the 0..1 orthographic viewport. That material must be assigned in the inspector
		// or by SetSFXMaterial. Without a render texture, the image is copied unchanged.
		if( m_bUseRenderTexture )
		{
			RenderTexture.active = dest;
			GL.PushMatrix();
        	GL.LoadOrtho(); // Note: z value of vertices don't make any difference in normalized viewport.
			m_mRenderTexture.SetTexture( "_MainTex", source );
			m_mRenderTexture.SetPass( 0 );
			GL.Begin( GL.QUADS);
			GL.TexCoord2( 0f, 0f); GL.Vertex3( 0f, 0f, 0.1f);
			GL.TexCoord2( 1f, 0f); GL.Vertex3( 1f, 0f, 0.1f);
			GL.TexCoord2( 1f, 1f); GL.Vertex3( 1f, 1f, 0.1f);
			GL.TexCoord2( 0f, 1f); GL.Vertex3( 0f, 1f, 0.1f);
			GL.End();
			GL.PopMatrix();
		}
		else
		{
			Graphics.Blit( source, dest );
		}
	}
			
	private void _MouseLeftDown()
	{
		m_MousePos = MGameInput.Position;
		if( CUICommon.Scale( AreaRect ).Contains( m_MousePos ) )
		{
			m_bDrag = true;
		}
	}
	
	private void _MouseLeftUp()
	{
		m_bDrag = false;
	}
			
	private void _DragPlayer()
	{
		float deltax = MGameInput.DeltaPosition.x;
		// Dragging across the full AreaRect width turns 180 degrees, and the sign is flipped.
		// Example: width 400 and deltax -100 give 45 degrees.
		float deg = Mathf.Clamp( -deltax * 180f / AreaRect.width, -360f, 360f );
		if( deg != 0f )
		{
			m_PC.Rotate( deg );
			// If the turn landed strictly between 20 and 205, it is rotated back by the
			// difference. A positive turn stops at 20 and a negative turn stops at 205.
			if( m_PC.FaceDegree.y > 20f )
			{
				if( m_PC.FaceDegree.y < 205f )
				{
					if( deg > 0f )
					{
						m_PC.Rotate( 20f - m_PC.FaceDegree.y );
					}
					else if( deg < 0f )
					{
						m_PC.Rotate( 205f - m_PC.FaceDegree.y );
					}
				}
			}
			if( deg > 0f ) // 右转
			{
				m_bDragDir = true;
			}
			else // 左转
			{
				m_bDragDir = false;
			}
		}
		m_MousePos = MGameInput.Position;
	}
			
	// 自动转回正方位
	private void _RotateToDefault()
	{
		// This runs only while y is below 20 or above 205. It turns 100 degrees per second in the
		// last drag direction, and the band check then stops it at 20 or 205.
		if( m_PC.FaceDegree.y < 20f || m_PC.FaceDegree.y > 205f )
		{
			float deg = 0f;
			if( m_bDragDir ) // 右转
			{
				deg = Time.deltaTime * 100f;
				m_PC.Rotate( deg );
			}
			else // 左转
			{
				deg = Time.deltaTime * -100f;
				m_PC.Rotate( deg );
			}
			if( m_PC.FaceDegree.y > 20f )
			{
				if( m_PC.FaceDegree.y < 205f )
				{
					if( deg > 0 )
					{
						m_PC.Rotate( 20f - m_PC.FaceDegree.y );
					}
					else if( deg < 0 )
					{
						m_PC.Rotate( 205f - m_PC.FaceDegree.y );
					}
				}
			}
		}
	}
    
}
