/*
 * An on-screen debug overlay kept as one persistent object, created on demand through Instance.
 * When cheat codes are enabled, holding an invisible 100x100 button in the top-left corner for
 * three seconds toggles it. While it is active, Update counts frames and every 1.5 seconds
 * _OnInterval rebuilds one text block. The block holds FPS, device details, object counts, memory
 * figures and the timings gathered by Begin and End, and OnGUI draws it in a draggable window.
 * Timing records live in static collections and are cleared when the overlay is turned off or a
 * level loads.
 */
using UnityEngine;

using System.Collections.Generic;
using Debug = UnityEngine.Debug;

public class MProfile : MonoBehaviour
{
	// private fields
	private float m_fUpdateInterval = 1.5f; // unit: second
	private string m_sInfo = "";
	
	private static MProfile m_Instance = null;
	private int m_iWindowID = CUICommon.iWindowID;
	private static GameObject m_ObjAttached = null;
	/// <summary>
	/// One above int.MinValue is nearly the lowest GUI depth, so this overlay draws above other
	/// OnGUI layers.
	/// </summary>
	private static int m_iGUIDepth = -2147483647;
	private static bool m_bActive = false; // Q: 是否启用
	private static GUIStyle m_GUIStyle = null; // Q: 显示样式
	private float m_fNextInterval; // Q: 间隔时间
	private float m_fTimeNow; // Q: 当前时间
	private int m_iFrames = 0; // Q: 间隔内帧数
	private float m_fFPS; // Q: 每秒帧数
	private float m_fTotalSec; // Q: 每间隔时间【 m_fTimeNow-m_fNextInterval+m_fUpdateInterval= 实际间隔时间 】
	private static GUIContent m_GUIContent = new GUIContent(); // Q: 内容
	private Rect m_rWindowRect; // Q: 窗口尺寸
	/// <summary>
	/// Each id maps to its record. recordingKeys holds the same ids as a list so they can be sorted
	/// for display, and both must always be changed together.
	/// </summary>
	private static Dictionary<string, ProfilerRecording> recordings = new Dictionary<string, ProfilerRecording>(); // Q: 记录
	private static List<string> recordingKeys = new List<string>();

	public static bool IsActive
	{
		get
		{
			return m_bActive;
		}
	}
	
	public static MProfile Instance
	{
		get
		{
			// The holder object is created once and kept across scene loads. The component is
			// added to it again whenever m_Instance is null.
			if( m_Instance == null )
			{
				if( m_ObjAttached == null )
				{
					m_ObjAttached = new GameObject( "ProfileObj" );
					DontDestroyOnLoad( m_ObjAttached );
				}
				m_Instance = m_ObjAttached.AddComponent<MProfile>();
			}
			return m_Instance;
		}
	}

	void OnLevelWasLoaded( int level )
	{
		_ClearRecordings();
	}
	
	// Event
    void Awake()
	{
		while( !CommonData.ReadyToUse )
		{}
	}
	
	void Start()
	{
		m_fNextInterval = Time.realtimeSinceStartup + m_fUpdateInterval;
		m_iFrames = 0;
	}

	void Update()
	{
		// m_bBtnPressed comes from the RepeatButton in OnGUI. Holding it for over 3 seconds
		// toggles the overlay and restarts the timer, so a longer hold toggles again every 3
		// seconds. When it is released, the timer follows the clock, so the next hold counts from
		// its own start.
		if( m_bBtnPressed )
		{
			if( Time.realtimeSinceStartup - m_fBtnPressedTime > 3f )
			{
				_Active( !m_bActive );
				m_rWindowRect.x = m_rWindowRect.y = 0;
				m_fBtnPressedTime = Time.realtimeSinceStartup;
			}
		}
		else
		{
			m_fBtnPressedTime = Time.realtimeSinceStartup;
		}

		// Interval
		++m_iFrames;
		m_fTimeNow = Time.realtimeSinceStartup;
		// The frame count is reset every interval whether or not _OnInterval produces a report.
		if( m_fTimeNow > m_fNextInterval )
		{
			_OnInterval();
			m_fNextInterval = m_fTimeNow + m_fUpdateInterval;
			m_iFrames = 0;
		}
	}
	
	void _OnInterval()
	{
		if( !CommonData.UseCheatCode )
		{
			return;
		}

		if( !m_bActive )
		{
			return;
		}

		// m_fNextInterval was the previous reset time plus the interval, so this is the real time
		// since that reset. Example: next 10.5 and now 10.52 give 1.52 s, and 91 frames give 59.87
		// FPS and 16.70 ms/frame.
		m_fTotalSec = ( m_fTimeNow - m_fNextInterval + m_fUpdateInterval );
		m_fFPS = m_iFrames / m_fTotalSec; // frame per second
		float fTotalMSec = m_fTotalSec * 1000; // millisecond of 1s
		float fMSecPerFrame = fTotalMSec / m_iFrames;
		
		// reset
		_SetInfo( m_fFPS.ToString( "f2" ) + " FPS" );
		_ConcatInfo( " (" + fMSecPerFrame.ToString( "f2" ) + " ms/frame)" );
		_AppendSeparator();
		
		// Total
		int iColumnWidth = "SystemInfo.graphicsMemorySize: ".Length;
		// Labels are padded to the length of the longest label in the group, so the values start
		// in one column.
		_AppendInfo( "SystemInfo.deviceModel: ".PadRight( iColumnWidth ) + SystemInfo.deviceModel );
		_AppendInfo( "SystemInfo.processorType: ".PadRight( iColumnWidth )+ SystemInfo.processorType );
		_AppendInfo( "SystemInfo.processorCount: ".PadRight( iColumnWidth ) + SystemInfo.processorCount );
		_AppendInfo( "SystemInfo.graphicsMemorySize: ".PadRight( iColumnWidth ) + SystemInfo.graphicsMemorySize + " MB" );
		_AppendInfo( "SystemInfo.systemMemorySize: ".PadRight( iColumnWidth ) + SystemInfo.systemMemorySize + " MB" );

		// Game Object
		_AppendSeparator();
		_AppendInfo( "All: ".PadRight( iColumnWidth ) + Resources.FindObjectsOfTypeAll( typeof( Object ) ).Length );
		_AppendInfo( "Textures: ".PadRight( iColumnWidth ) + Resources.FindObjectsOfTypeAll( typeof( Texture ) ).Length );
		_AppendInfo( "AudioClips: ".PadRight( iColumnWidth ) + Resources.FindObjectsOfTypeAll( typeof( AudioClip ) ).Length );
		_AppendInfo( "Meshes: ".PadRight( iColumnWidth ) + Resources.FindObjectsOfTypeAll( typeof( Mesh ) ).Length );
		_AppendInfo( "Materials: ".PadRight( iColumnWidth ) + Resources.FindObjectsOfTypeAll( typeof( Material ) ).Length );
		_AppendInfo( "GameObjects: ".PadRight( iColumnWidth ) + Resources.FindObjectsOfTypeAll( typeof( GameObject ) ).Length );
		_AppendInfo( "Components: ".PadRight( iColumnWidth ) + Resources.FindObjectsOfTypeAll( typeof( Component ) ).Length );
		
		// Memory
		_AppendSeparator();
		iColumnWidth = "Profiler.usedHeapSize: ".Length;
		// Three views of memory: the process's private bytes, the managed heap as the GC reports
		// it without forcing a collection, and Unity's profiler heap figure.
		System.Diagnostics.Process process = System.Diagnostics.Process.GetCurrentProcess();
		_AppendInfo( "PrivateMemorySize64: ".PadRight( iColumnWidth ) + _MemorySizeToString( process.PrivateMemorySize64 ) );
		_AppendInfo( "GC.GetTotalMemory: ".PadRight( iColumnWidth ) + _MemorySizeToString( System.GC.GetTotalMemory( false ) ) );
        _AppendInfo("Profiler.usedHeapSize: ".PadRight(iColumnWidth) + _MemorySizeToString(Profiler.usedHeapSize));

		// ProfileRecord
		if( recordings.Count > 0 )
		{
			_AppendProfilerRecords();
		}
		
		m_GUIContent.text = m_sInfo;
	}
	
	private void _AppendProfilerRecords()
	{
		_AppendSeparator();
		int iColumnWidth = 10;
		_AppendInfo( "Total".PadRight( iColumnWidth ) );
		_ConcatInfo( "MS/frame".PadRight( iColumnWidth ) );
		_ConcatInfo( "Calls/fra".PadRight( iColumnWidth ) );
		_ConcatInfo( "MS/call".PadRight( iColumnWidth ) );
		_ConcatInfo( "Label" );
		// Records are sorted by accumulated seconds, largest first, because the second key's value
		// is compared against the first's.
		recordingKeys.Sort( delegate( string firstKey, string nextKey )
		{
			return recordings[nextKey].Seconds.CompareTo( recordings[firstKey].Seconds );
		} );
		// Ids with no calls are collected and removed after the loop, because recordingKeys cannot
		// change while it is being enumerated.
		List<string> listRemove = new List<string>();
		foreach( string sKey in recordingKeys )
		{
			ProfilerRecording recording = recordings[sKey];
			if( recording.Count <= 0 )
			{
				listRemove.Add( sKey );
				continue;
			}
			float fMSec = recording.Seconds * 1000;
			// Example: 0.3 s recorded in a 1.5 s interval of 90 frames over 180 calls gives
			// 20.000%, 3.333 ms/frame, 2.000 calls/frame and 1.6667 ms/call.
			float fPercent = fMSec * 100 / ( m_fTotalSec * 1000 );
			float fMSecPerFrame = fMSec / m_iFrames;
			float fMSecPerCall = fMSec / recording.Count;
			float fCallsPerFrame = recording.Count / ( float )m_iFrames;
            _AppendInfo((fPercent.ToString("0.000") + "%").PadRight(iColumnWidth));
            _ConcatInfo((fMSecPerFrame.ToString("0.000") + "ms").PadRight(iColumnWidth));
			_ConcatInfo( fCallsPerFrame.ToString( "0.000" ).PadRight( iColumnWidth ) );
            _ConcatInfo((fMSecPerCall.ToString("0.0000") + "ms").PadRight(iColumnWidth));
			_ConcatInfo( recording.id );
			recording.Reset();
		}

		for( int i = 0; i < listRemove.Count; ++i  )
		{
			recordings.Remove( listRemove[i] );
			recordingKeys.Remove( listRemove[i] );
		}
	}

	private void _AppendGraphicSystemInfo()
	{
		_AppendSeparator();
		
		int iColumnWidth = "RenderTargetFormat ARGB1555: ".Length;
		_AppendInfo( "graphicsMemorySize:".PadRight( iColumnWidth ) + SystemInfo.graphicsMemorySize );
		_AppendInfo( "graphicsDeviceName:".PadRight( iColumnWidth ) + SystemInfo.graphicsDeviceName );
		_AppendInfo( "graphicsDeviceVendor:".PadRight( iColumnWidth ) + SystemInfo.graphicsDeviceVendor );
		_AppendInfo( "graphicsDeviceID:".PadRight( iColumnWidth ) + SystemInfo.graphicsDeviceID );
		_AppendInfo( "graphicsDeviceVendorID:".PadRight( iColumnWidth ) + SystemInfo.graphicsDeviceVendorID );
		_AppendInfo( "graphicsDeviceVersion:".PadRight( iColumnWidth ) + SystemInfo.graphicsDeviceVersion );
		_AppendInfo( "graphicsShaderLevel:".PadRight( iColumnWidth ) + SystemInfo.graphicsShaderLevel );
		_AppendInfo( "graphicsPixelFillrate:".PadRight( iColumnWidth ) + SystemInfo.graphicsPixelFillrate );
		_AppendInfo( "supportsShadows:".PadRight( iColumnWidth ) + SystemInfo.supportsShadows );
		_AppendInfo( "supportsRenderTextures:".PadRight( iColumnWidth ) + SystemInfo.supportsRenderTextures );
		_AppendInfo( "supportsImageEffects:".PadRight( iColumnWidth ) + SystemInfo.supportsImageEffects );
		_AppendInfo( "supportsVertexPrograms:".PadRight( iColumnWidth ) + SystemInfo.supportsVertexPrograms );
		_AppendInfo( "RenderTargetFormat ARGB1555:".PadRight( iColumnWidth ) + SystemInfo.SupportsRenderTextureFormat( RenderTextureFormat.ARGB1555 ) );
		_AppendInfo( "RenderTargetFormat ARGB32:".PadRight( iColumnWidth ) + SystemInfo.SupportsRenderTextureFormat( RenderTextureFormat.ARGB32 ) );
		_AppendInfo( "RenderTargetFormat ARGB4444:".PadRight( iColumnWidth ) + SystemInfo.SupportsRenderTextureFormat( RenderTextureFormat.ARGB4444 ) );
		_AppendInfo( "RenderTargetFormat ARGBHalf:".PadRight( iColumnWidth ) + SystemInfo.SupportsRenderTextureFormat( RenderTextureFormat.ARGBHalf ) );
		_AppendInfo( "RenderTargetFormat Default:".PadRight( iColumnWidth ) + SystemInfo.SupportsRenderTextureFormat( RenderTextureFormat.Default ) );
		_AppendInfo( "RenderTargetFormat Depth:".PadRight( iColumnWidth ) + SystemInfo.SupportsRenderTextureFormat( RenderTextureFormat.Depth ) );
		_AppendInfo( "RenderTargetFormat RGB565:".PadRight( iColumnWidth ) + SystemInfo.SupportsRenderTextureFormat( RenderTextureFormat.RGB565 ) );
	}

	private bool m_bBtnPressed = false;
	private float m_fBtnPressedTime = 0;

	void OnGUI()
	{
		GUI.depth = m_iGUIDepth;
		
		if( m_bActive )
		{
			// The style is built lazily here because GUI.skin can only be read inside OnGUI. It
			// reuses the box style with white, bottom-left aligned, wrapped text.
			if( m_GUIStyle == null )
			{
				m_GUIStyle = new GUIStyle( GUI.skin.GetStyle( "box" ) );
				m_GUIStyle.wordWrap = true;
				m_GUIStyle.alignment = TextAnchor.LowerLeft;
				m_GUIStyle.normal.textColor = Color.white;
				m_GUIStyle.font = CUICommon.GetFont( "CONSOLA" );
			}

			float fMin = 0;
			float fMax = 0;
			// The window is sized to the text's widest line and the height that width needs. The
			// window has no style and only handles dragging; the label drawn at the same rect
			// shows the text.
			m_GUIStyle.CalcMinMaxWidth( m_GUIContent, out fMin, out fMax );
			m_rWindowRect.width = fMax;
			m_rWindowRect.height = m_GUIStyle.CalcHeight( m_GUIContent, fMax );
			m_rWindowRect = GUI.Window( m_iWindowID, m_rWindowRect, _WindowFunc, string.Empty, GUIStyle.none );
			GUI.Label( m_rWindowRect, m_sInfo, m_GUIStyle );
		}

		// Active
		if( CommonData.UseCheatCode )
		{
			// The button has no style, so it is invisible. It reports true on every frame it is
			// held, which Update uses to time the three-second hold.
			m_bBtnPressed = GUI.RepeatButton( new Rect( 0, 0, 100, 100 ), string.Empty, GUIStyle.none );
		}
	}

	void _WindowFunc( int iWindowID )
	{
		GUI.DragWindow();
	}

	// Method
	void _ClearInfo()
	{
		m_sInfo = string.Empty;
	}
	void _SetInfo( string sInfo )
	{
		m_sInfo = sInfo;
	}
	void _ConcatInfo( string sInfo )
	{
		m_sInfo += sInfo;
	}
	void _AppendInfo( string sInfo )
	{
		m_sInfo += "\n" + sInfo;
	}
	void _AppendSeparator()
	{
		// Adds a newline followed by 49 '=' characters, since the newline counts toward the padded
		// length of 50.
		m_sInfo += "\n".PadRight( 50, '=' );
	}
	
	void _Active( bool bActive )
	{
		// Turning the overlay off also drops every recording, so timings start fresh when it is
		// turned on again.
		m_bActive = bActive;
		if( !m_bActive )
		{
			_ClearRecordings();
		}
	}
	
	void _Create()
	{}
	
	private void _ClearRecordings()
	{
		recordings.Clear();
		recordingKeys.Clear();
	}

	string _MemorySizeToString( long lBytes )
	{
		// Kilobytes use integer division. Example: 1536000 bytes shows as 1500 KB alongside the
		// exact byte count.
		return ( lBytes / 1024 ).ToString( "N0" ) + " KB (" + lBytes.ToString( "N0" ) + " Bytes)";
	}
	
	public static void Active( bool bActive )
	{
		Instance._Active( bActive );
	}
	
	public static void Create()
	{
		// Calling this makes sure the singleton object exists, through Instance.
		Instance._Create();
	}
	
	public static void Begin( string id )
	{
		// Begin and End do nothing while the overlay is inactive. The first Begin for an id
		// creates its record and adds the id to recordingKeys.
		if( !m_bActive )
		{
			return;
		}
		if( !recordings.ContainsKey( id ) )
		{
			recordings[id] = new ProfilerRecording( id );
			recordingKeys.Add( id );
		}
		recordings[id].Start();
	}

	public static void End( string id )
	{
		if( !m_bActive )
		{
			return;
		}
		// The id must already have a record from Begin, because the dictionary indexer throws
		// KeyNotFoundException for an unknown id.
		recordings[id].Stop();
	}
}
