using UnityEngine;
using System.Runtime.InteropServices;

using System.Collections.Generic;

public class EUAdPlayer {

	
	public class ZoneData {
		public string Zone;
		public string Secret;
		
		public ZoneData(string _zone, string _secret) {
			Zone = _zone;
			Secret = _secret;
		}
	}
	public enum ADZONE {
		ZONE_START_HALFPAGE = 1,
		ZONE_MAINMENU_INLINE,
		ZONE_GAME_HALFPAGE,
		ZONE_PAUSE_INLINE,
		ZONE_RESULTS_INLINE,
		
		ZONE_TOSTORE_HALFPAGE,
		ZONE_STOREHALF_HALFPAGE,
		ZONE_STOREOVERLAY_OVERLAY,
		
		ZONE_FRIENDACHIEVEHALFPAGE_HALFPAGE,
		ZONE_FRIENDACHIEVEOVERLAY_OVERLAY,
		
		ZONE_OPTIONMENU_OVERLAY,
		ZONE_OPTIONPAGE_OVERLAY,
	}
	
	public enum APPSFLYER_EVENT {
		EVENT_NONE = 0,
		
		EVENT_GEMS0050,
		EVENT_GEMS0080,
		EVENT_GEMS0140,
		EVENT_GEMS0310,
		EVENT_GEMS0700,
		EVENT_GEMS1400,
		EVENT_GEMS2700,
		EVENT_GEMS5600,
		
		EVENT_COINS0010000,
		EVENT_COINS0016000,
		EVENT_COINS0028000,
		EVENT_COINS0062000,
		EVENT_COINS0140000,
		EVENT_COINS0280000,
		EVENT_COINS0540000,
		EVENT_COINS1120000,
	}
	
	static bool m_bInit = false;
	
	static Dictionary<ADZONE, ZoneData> iPadZone = new Dictionary<ADZONE, ZoneData>();
	static Dictionary<ADZONE, ZoneData> iPhoneZone = new Dictionary<ADZONE, ZoneData>();
	static Dictionary<ADZONE, ZoneData> AndroidZone = new Dictionary<ADZONE, ZoneData>();
	
	[DllImport("__Internal")]
    private static extern void _DisplayAdInline(string ipad_zoneid, string ipad_secret, string iphone_zoneid, string iphone_secret, int x, int y);
    [DllImport("__Internal")]
    private static extern void _DisplayAdOverlay(string ipad_zoneid, string ipad_secret, string iphone_zoneid, string iphone_secret);
    [DllImport("__Internal")]
    private static extern void _CloseAds();
    [DllImport("__Internal")]
    private static extern void _ButtonRegister();
	[DllImport("__Internal")]
	private static extern void _TestAD();
	[DllImport("__Internal")]
	private static extern void _SendAppsFlyerTracking(string eventName);

	static AndroidJavaObject currentActivity;
	static void Init() {
		if (CommonData.Operator != CommonData.OPERATOR.OPERATOR_EU) return;
		
		Debug.Log("EUAdPlayer=> Init");
	
		// Initialize ZoneData
		iPadZone[ADZONE.ZONE_START_HALFPAGE] = new ZoneData("IPAD_START_HALFPAGE_ZONE_ID", "IPAD_START_HALFPAGE_SECRET");
		iPadZone[ADZONE.ZONE_MAINMENU_INLINE] = new ZoneData("IPAD_MAINMENU_INLINE_ZONE_ID", "IPAD_MAINMENU_INLINE_SECRET");
		iPadZone[ADZONE.ZONE_GAME_HALFPAGE] = new ZoneData("IPAD_GAME_HALFPAGE_ZONE_ID", "IPAD_GAME_HALFPAGE_SECRET");
		iPadZone[ADZONE.ZONE_PAUSE_INLINE] = new ZoneData("IPAD_PAUSE_INLINE_ZONE_ID", "IPAD_PAUSE_INLINE_SECRET");
		iPadZone[ADZONE.ZONE_RESULTS_INLINE] = new ZoneData("IPAD_RESULTS_INLINE_ZONE_ID", "IPAD_RESULTS_INLINE_SECRET");
		
		iPadZone[ADZONE.ZONE_TOSTORE_HALFPAGE] = new ZoneData("IPAD_TOSTORE_HALFPAGE_ZONE_ID", "IPAD_TOSTORE_HALFPAGE_SECRET");
		iPadZone[ADZONE.ZONE_STOREHALF_HALFPAGE] = new ZoneData("IPAD_STOREHALF_HALFPAGE_ZONE_ID", "IPAD_STOREHALF_HALFPAGE_SECRET");
		iPadZone[ADZONE.ZONE_STOREOVERLAY_OVERLAY] = new ZoneData("IPAD_STOREOVERLAY_OVERLAY_ZONE_ID", "IPAD_STOREOVERLAY_OVERLAY_SECRET");
		
		iPadZone[ADZONE.ZONE_FRIENDACHIEVEHALFPAGE_HALFPAGE] = new ZoneData("IPAD_FRIENDACHIEVEHALFPAGE_HALFPAGE_ZONE_ID", "IPAD_FRIENDACHIEVEHALFPAGE_HALFPAGE_SECRET");
		iPadZone[ADZONE.ZONE_FRIENDACHIEVEOVERLAY_OVERLAY] = new ZoneData("IPAD_FRIENDACHIEVEOVERLAY_OVERLAY_ZONE_ID", "IPAD_FRIENDACHIEVEOVERLAY_OVERLAY_SECRET");
		
		iPadZone[ADZONE.ZONE_OPTIONMENU_OVERLAY] = new ZoneData("IPAD_OPTIONMENU_OVERLAY_ZONE_ID", "IPAD_OPTIONMENU_OVERLAY_SECRET");
		iPadZone[ADZONE.ZONE_OPTIONPAGE_OVERLAY] = new ZoneData("IPAD_OPTIONPAGE_OVERLAY_ZONE_ID", "IPAD_OPTIONPAGE_OVERLAY_SECRET");
		
		// Initialize ZoneData
		iPhoneZone[ADZONE.ZONE_START_HALFPAGE] = new ZoneData("IPHONE_START_HALFPAGE_ZONE_ID", "IPHONE_START_HALFPAGE_SECRET");
		iPhoneZone[ADZONE.ZONE_MAINMENU_INLINE] = new ZoneData("IPHONE_MAINMENU_INLINE_ZONE_ID", "IPHONE_MAINMENU_INLINE_SECRET");
		iPhoneZone[ADZONE.ZONE_GAME_HALFPAGE] = new ZoneData("IPHONE_GAME_HALFPAGE_ZONE_ID", "IPHONE_GAME_HALFPAGE_SECRET");
		iPhoneZone[ADZONE.ZONE_PAUSE_INLINE] = new ZoneData("IPHONE_PAUSE_INLINE_ZONE_ID", "IPHONE_PAUSE_INLINE_SECRET");
		iPhoneZone[ADZONE.ZONE_RESULTS_INLINE] = new ZoneData("IPHONE_RESULTS_INLINE_ZONE_ID", "IPHONE_RESULTS_INLINE_SECRET");
		
		iPhoneZone[ADZONE.ZONE_TOSTORE_HALFPAGE] = new ZoneData("IPHONE_TOSTORE_HALFPAGE_ZONE_ID", "IPHONE_TOSTORE_HALFPAGE_SECRET");
		iPhoneZone[ADZONE.ZONE_STOREHALF_HALFPAGE] = new ZoneData("IPHONE_STOREHALF_HALFPAGE_ZONE_ID", "IPHONE_STOREHALF_HALFPAGE_SECRET");
		iPhoneZone[ADZONE.ZONE_STOREOVERLAY_OVERLAY] = new ZoneData("IPHONE_STOREOVERLAY_OVERLAY_ZONE_ID", "IPHONE_STOREOVERLAY_OVERLAY_SECRET");
		
		iPhoneZone[ADZONE.ZONE_FRIENDACHIEVEHALFPAGE_HALFPAGE] = new ZoneData("IPHONE_FRIENDACHIEVEHALFPAGE_HALFPAGE_ZONE_ID", "IPHONE_FRIENDACHIEVEHALFPAGE_HALFPAGE_SECRET");
		iPhoneZone[ADZONE.ZONE_FRIENDACHIEVEOVERLAY_OVERLAY] = new ZoneData("IPHONE_FRIENDACHIEVEOVERLAY_OVERLAY_ZONE_ID", "IPHONE_FRIENDACHIEVEOVERLAY_OVERLAY_SECRET");
		
		iPhoneZone[ADZONE.ZONE_OPTIONMENU_OVERLAY] = new ZoneData("IPHONE_OPTIONMENU_OVERLAY_ZONE_ID", "IPHONE_OPTIONMENU_OVERLAY_SECRET");
		iPhoneZone[ADZONE.ZONE_OPTIONPAGE_OVERLAY] = new ZoneData("IPHONE_OPTIONPAGE_OVERLAY_ZONE_ID", "IPHONE_OPTIONPAGE_OVERLAY_SECRET");
		
		// Initialize ZoneData
		AndroidZone[ADZONE.ZONE_START_HALFPAGE] = new ZoneData("ANDROID_START_HALFPAGE_ZONE_ID", "ANDROID_START_HALFPAGE_SECRET");
		AndroidZone[ADZONE.ZONE_MAINMENU_INLINE] = new ZoneData("ANDROID_MAINMENU_INLINE_ZONE_ID", "ANDROID_MAINMENU_INLINE_SECRET");
		AndroidZone[ADZONE.ZONE_GAME_HALFPAGE] = new ZoneData("ANDROID_GAME_HALFPAGE_ZONE_ID", "ANDROID_GAME_HALFPAGE_SECRET");
		AndroidZone[ADZONE.ZONE_PAUSE_INLINE] = new ZoneData("ANDROID_PAUSE_INLINE_ZONE_ID", "ANDROID_PAUSE_INLINE_SECRET");
		AndroidZone[ADZONE.ZONE_RESULTS_INLINE] = new ZoneData("ANDROID_RESULTS_INLINE_ZONE_ID", "ANDROID_RESULTS_INLINE_SECRET");
		
		AndroidZone[ADZONE.ZONE_TOSTORE_HALFPAGE] = new ZoneData("ANDROID_TOSTORE_HALFPAGE_ZONE_ID", "ANDROID_TOSTORE_HALFPAGE_SECRET");
		AndroidZone[ADZONE.ZONE_STOREHALF_HALFPAGE] = new ZoneData("ANDROID_STOREHALF_HALFPAGE_ZONE_ID", "ANDROID_STOREHALF_HALFPAGE_SECRET");
		AndroidZone[ADZONE.ZONE_STOREOVERLAY_OVERLAY] = new ZoneData("ANDROID_STOREOVERLAY_OVERLAY_ZONE_ID", "ANDROID_STOREOVERLAY_OVERLAY_SECRET");
		
		AndroidZone[ADZONE.ZONE_FRIENDACHIEVEHALFPAGE_HALFPAGE] = new ZoneData("ANDROID_FRIENDACHIEVEHALFPAGE_HALFPAGE_ZONE_ID", "ANDROID_FRIENDACHIEVEHALFPAGE_HALFPAGE_SECRET");
		AndroidZone[ADZONE.ZONE_FRIENDACHIEVEOVERLAY_OVERLAY] = new ZoneData("ANDROID_FRIENDACHIEVEOVERLAY_OVERLAY_ZONE_ID", "ANDROID_FRIENDACHIEVEOVERLAY_OVERLAY_SECRET");
		
		AndroidZone[ADZONE.ZONE_OPTIONMENU_OVERLAY] = new ZoneData("ANDROID_OPTIONMENU_OVERLAY_ZONE_ID", "ANDROID_OPTIONMENU_OVERLAY_SECRET");
		AndroidZone[ADZONE.ZONE_OPTIONPAGE_OVERLAY] = new ZoneData("ANDROID_OPTIONPAGE_OVERLAY_ZONE_ID", "ANDROID_OPTIONPAGE_OVERLAY_SECRET");
		
#if !UNITY_EDITOR && UNITY_ANDROID
		// android
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
#endif	// android
		
		m_bInit = true;
	}
	
	public static void DisplayAdInline(ADZONE zone, int x, int y) {
		if (CommonData.Operator != CommonData.OPERATOR.OPERATOR_EU) return;
		if (!CommonData.UseMADS) return;
		
		if (m_bInit == false) Init();
		
#if !UNITY_EDITOR && UNITY_IPHONE
		DisplayAdInlineIOS(iPadZone[zone].Zone, iPadZone[zone].Secret, iPhoneZone[zone].Zone, iPhoneZone[zone].Secret, x, y);
#else
		DisplayAdInlineAndroid(AndroidZone[zone].Zone, AndroidZone[zone].Secret, x, y, Screen.width, Screen.height);
#endif
		
	}
	
	public static void DisplayAdOverlay(ADZONE zone) {
		if (CommonData.Operator != CommonData.OPERATOR.OPERATOR_EU) return;
		if (!CommonData.UseMADS) return;
		
		if (m_bInit == false) Init();
		
#if !UNITY_EDITOR && UNITY_IPHONE
		DisplayAdOverlayIOS(iPadZone[zone].Zone, iPadZone[zone].Secret, iPhoneZone[zone].Zone, iPhoneZone[zone].Secret);
#else
		DisplayAdOverlayAndroid(AndroidZone[zone].Zone, AndroidZone[zone].Secret);
#endif
	}
	
	public static void DisplayAdInlineAndroid(string android_zoneid, string android_secret, int x, int y, int w, int h) {
		if (CommonData.Operator != CommonData.OPERATOR.OPERATOR_EU) return;
		if (!CommonData.UseMADS) return;
		if (m_bInit == false) Init();
		
#if !UNITY_EDITOR && UNITY_ANDROID
		currentActivity.Call ("DisplayAdInline", android_zoneid, android_secret, x, y, w, h);
#endif
	}
	
	public static void DisplayAdOverlayAndroid(string android_zoneid, string android_secret) {
		if (CommonData.Operator != CommonData.OPERATOR.OPERATOR_EU) return;
		if (!CommonData.UseMADS) return;
		if (m_bInit == false) Init();
		
#if !UNITY_EDITOR && UNITY_ANDROID
		currentActivity.Call ("DisplayAdOverlay", android_zoneid, android_secret);
#endif
	}
	
	public static void DisplayAdInlineIOS(string ipad_zoneid, string ipad_secret, string iphone_zoneid, 
							  string iphone_secret, int x, int y) {
		if (CommonData.Operator != CommonData.OPERATOR.OPERATOR_EU) return;
		if (!CommonData.UseMADS) return;
		if (m_bInit == false) Init();
		
		#if !UNITY_EDITOR && UNITY_IPHONE
		_DisplayAdInline(ipad_zoneid, ipad_secret, iphone_zoneid, iphone_secret, x, y);
		#endif
		
	}
	
	public static void DisplayAdOverlayIOS(string ipad_zoneid, string ipad_secret, string iphone_zoneid, 
							   string iphone_secret) {
		if (CommonData.Operator != CommonData.OPERATOR.OPERATOR_EU) return;
		if (!CommonData.UseMADS) return;
		if (m_bInit == false) Init();
		
		#if !UNITY_EDITOR && UNITY_IPHONE
		_DisplayAdOverlay(ipad_zoneid, ipad_secret, iphone_zoneid, iphone_secret);
		#endif
	}

	public static void CloseAds() {
		if (CommonData.Operator != CommonData.OPERATOR.OPERATOR_EU) return;
		if (!CommonData.UseMADS) return;
		if (m_bInit == false) Init();
		
#if !UNITY_EDITOR && UNITY_IPHONE
		_CloseAds();
#else
		CloseAdInline();
		CloseAdOverlay();
#endif
	}
	
	public static void ButtonRegister() {
		if (CommonData.Operator != CommonData.OPERATOR.OPERATOR_EU) return;
		if (!CommonData.UseMADS) return;
		if (m_bInit == false) Init();
		
#if !UNITY_EDITOR && UNITY_ANDROID
		currentActivity.Call ("ButtonRegister");
#elif !UNITY_EDITOR && UNITY_IPHONE
		_ButtonRegister();
#endif
	}
	
	public static void TestAD()
	{
		if (CommonData.Operator != CommonData.OPERATOR.OPERATOR_EU) return;
		if (!CommonData.UseMADS) return;
		if (m_bInit == false) Init();
#if !UNITY_EDITOR && UNITY_ANDROID
		currentActivity.Call("DisplayAdInlineTest");
		currentActivity.Call("DisplayAdOverlayTest");
#endif		
	}
	
	public static void CloseAdInline() {
		if (CommonData.Operator != CommonData.OPERATOR.OPERATOR_EU) return;
		if (!CommonData.UseMADS) return;
		if (m_bInit == false) Init();
		
#if !UNITY_EDITOR && UNITY_ANDROID
		currentActivity.Call ("CloseAdInline");
#endif
	}
	
	public static void CloseAdOverlay() {
		if (CommonData.Operator != CommonData.OPERATOR.OPERATOR_EU) return;
		if (!CommonData.UseMADS) return;
		if (m_bInit == false) Init();
		
#if !UNITY_EDITOR && UNITY_ANDROID
		currentActivity.Call ("CloseAdOverlay");
#endif
	}
	
	public static void AppsFlyerTracking(APPSFLYER_EVENT afEvent) {
		if (CommonData.Operator != CommonData.OPERATOR.OPERATOR_EU) return;
		if (!CommonData.UseMADS) return;
		if (m_bInit == false) Init();
		
		string eventName = string.Empty;
				
		if (afEvent == APPSFLYER_EVENT.EVENT_NONE) return;
		if (afEvent == APPSFLYER_EVENT.EVENT_GEMS0050)
			eventName = "GEMS0050";
		if (afEvent == APPSFLYER_EVENT.EVENT_GEMS0080)
			eventName = "GEMS0080";
		if (afEvent == APPSFLYER_EVENT.EVENT_GEMS0140)
			eventName = "GEMS0140";
		if (afEvent == APPSFLYER_EVENT.EVENT_GEMS0310)
			eventName = "GEMS0310";
		if (afEvent == APPSFLYER_EVENT.EVENT_GEMS0700)
			eventName = "GEMS0700";
		if (afEvent == APPSFLYER_EVENT.EVENT_GEMS1400)
			eventName = "GEMS1400";
		if (afEvent == APPSFLYER_EVENT.EVENT_GEMS2700)
			eventName = "GEMS2700";
		if (afEvent == APPSFLYER_EVENT.EVENT_GEMS5600)
			eventName = "GEMS5600";
		
		if (afEvent == APPSFLYER_EVENT.EVENT_COINS0010000)
			eventName = "COINS0010000";
		if (afEvent == APPSFLYER_EVENT.EVENT_COINS0016000)
			eventName = "COINS0016000";
		if (afEvent == APPSFLYER_EVENT.EVENT_COINS0028000)
			eventName = "COINS0028000";
		if (afEvent == APPSFLYER_EVENT.EVENT_COINS0062000)
			eventName = "COINS0062000";
		if (afEvent == APPSFLYER_EVENT.EVENT_COINS0140000)
			eventName = "COINS0140000";
		if (afEvent == APPSFLYER_EVENT.EVENT_COINS0280000)
			eventName = "COINS0280000";
		if (afEvent == APPSFLYER_EVENT.EVENT_COINS0540000)
			eventName = "COINS0540000";
		if (afEvent == APPSFLYER_EVENT.EVENT_COINS1120000)
			eventName = "COINS1120000";
		Debug.Log ("AppsFLyerSendTracking with event = " + eventName);
#if !UNITY_EDITOR && UNITY_ANDROID
		currentActivity.Call ("AppsFlyerSendTracking", eventName);
#elif !UNITY_EDITOR && UNITY_IPHONE
		_SendAppsFlyerTracking(eventName);
#endif
		
	}
	
}
