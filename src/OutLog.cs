/*
 * Runs an in-game debug overlay that captures Unity log messages into three capped per-severity
 * lists and draws them in an IMGUI window, alongside a cheat panel that edits player, unit and
 * hero values and an SDK test panel. Init must run first: it sizes the GUI from the screen and
 * registers HandleLog, which feeds Log and GetTargetList. OnGUI draws a corner toggle button every
 * frame and, while showlog is set, the window drawn by DoMyWindow. The overlay shares state
 * through statics (showlog, clickAmount, customLevel, the lists), so any instance reads the same
 * logs.
 */
using System.Collections.Generic;
using UnityEngine;

public class OutLog : MonoBehaviour {
	public static bool debug = true;
	/// <summary>
	/// Each list holds at most 401 entries: Log removes the oldest only once Count already exceeds
	/// maxAmount (400), then appends.
	/// </summary>
	private static List<string> normal = new List<string>();
	private static List<string> warning = new List<string>();
	private static List<string> error = new List<string>();
	/// <summary>
	/// Receives every message's text regardless of type, without the cap that the per-type lists
	/// get.
	/// </summary>
	private static List<string> mWriteTxt = new List<string>();
	public static string customLevel = string.Empty;
	
	private string[] selectGrid = new string[] {"Normal", "Warning", "Error", "Config", "OneSDK"};
	private string[] selectServerGrid = new string[] {"Official", "Sam Rivers", "Test", "Custom"};
	public static int selectServer = 0;
	public static int selectHero = 0;
	private static string customLoginUrl = "Login URL";
	private static string customAPIUrl = "API URL";

	private int selectType;
	private GUIContent[] selectHeroGrid;
	Rect windowRect = new Rect (20, 20, 120, 50);
	Vector2 scrollPos = Vector2.zero;

	private string outpath;
	private GUIStyle style;
	private GUIStyle contentStyle;
	private GUIStyle styleBar;
	private float height;
	private float winWidth;
	private float winHeight;
	private const int maxAmount = 400;
	public static OutLog instance;
	private GameObject m_eventSystem;
	public static bool showlog = false;
	private static int clickAmount = 0;
	private BrataRen.Bounzy.HeroUnitData[] m_UnitDatas;
	private List<string> m_unitLevels;

	/// <summary>
	/// Resets the toggle state and builds the styles, then SetSizeRef overwrites the height-based
	/// sizes, since height is still zero at this point.
	/// </summary>
	public void Init () {
		instance = this;
		showlog = false;
		clickAmount = 0;
		style = new GUIStyle();
		style.fontSize = 32;
		contentStyle = new GUIStyle();
		contentStyle.imagePosition = ImagePosition.ImageLeft;
		contentStyle.margin = new RectOffset(5, 5, 5, 5);
		contentStyle.normal.textColor = Color.white;
		contentStyle.fixedWidth = (int)(height * 5);
		contentStyle.fontSize = (int)(height * 0.5f);
		styleBar = new GUIStyle ();
		
		
		// On Android the overlay is sized from Screen.currentResolution; other platforms use
		// Screen.width and Screen.height.
		if (Application.platform == RuntimePlatform.Android) {
			
			SetSizeRef(Screen.currentResolution.width, Screen.currentResolution.height);
			
		}
		else {
			
			SetSizeRef(Screen.width, Screen.height);
			
		}		
		// From here on, every Unity log message is routed through HandleLog.
		Application.RegisterLogCallback (new Application.LogCallback (HandleLog));
		LogNormal ("Begin to collect log:" + windowRect);
	}
	
	/// <summary>
	/// Derives all GUI sizes from the width: for 1080x1920, height = 54, the window is 864x1536 at
	/// (108,192), the log font is 54, the content font is 27 and the content width is 270.
	/// </summary>
	public void SetSizeRef(int _width, int _height) {
		
		LogNormal("====>>SetSizeRef:" + _width + " - " + _height);
		
		height = _width * 0.05f;
		winWidth = _width * 0.8f;
		winHeight = _height * 0.8f;
		windowRect = new Rect(_width * 0.1f, _height * 0.1f, winWidth, winHeight);
		styleBar.fixedHeight = height;
		style.fontSize = (int)height;
		contentStyle.fontSize = (int)(height * 0.5f);
		contentStyle.fixedWidth = (int)(height * 5);
		
		
	}

	void Update () {

	}

	/// <summary>
	/// Forwards to Debug.Log only while debug is set, so the message also reaches HandleLog once
	/// Init has registered it.
	/// </summary>
	public static void LogNormal(string _log) { 
		if (OutLog.debug)
			Debug.Log (_log); 
	}

	public static void LogError(string _log) { 
		if (OutLog.debug)
			Debug.LogError (_log); 
	}

	/// <summary>
	/// Counts calls and opens the overlay on the tenth; once it is open, further calls do nothing.
	/// The Close button sets the count back to zero.
	/// </summary>
	public static void OnClickSwitch() {
		if (showlog)
			return;
			
		clickAmount++;
		if (clickAmount >= 10) {
			showlog = true;
		}
	}

	/// <summary>
	/// Each message adds two entries to its type's list: the text, then the stack trace as a
	/// separate line.
	/// </summary>
	void HandleLog (string logString, string stackTrace, LogType type) {
		mWriteTxt.Add(logString);
		Log(type, logString);
		Log (type, stackTrace);	
	}

	/// <summary>
	/// Joins the arguments with ", ". Types that GetTargetList maps to null, such as Assert, are
	/// dropped. Entries are stored only while the application is playing.
	/// </summary>
	void Log(LogType _type, params object[] objs) {
		List<string> tarList = GetTargetList(_type);
		if (tarList == null)
			return;
		string tar = string.Empty;
		for (int i = 0; i < objs.Length; i++) {
			if (i == 0)
				tar += objs[i].ToString();
			else
				tar += ", " + objs[i].ToString();
		}
		if (Application.isPlaying) {
			if (tarList.Count > maxAmount)
				tarList.RemoveAt(0);
			tarList.Add(tar);
		}
	}

	void OnGUI() {
		// The corner button shows "X" while the overlay is open and "O" while it is closed.
		// Opening reads fresh game values into the text fields and deactivates the scene's
		// EventSystem so that touches on the overlay don't reach the uGUI underneath; closing
		// reactivates it.
		if (GUI.Button(new Rect(0, 0, height * 3, height * 2), showlog ? "X" : "O")) {
			showlog = !showlog;
			if (showlog)
			{
				BrataRen.Bounzy.GameData gameData = BrataRen.Bounzy.PlayerUtils.GetGame();
				customLevel = gameData.player.stageLevel.ToString();

				// 重新刷新数值
				_reInitValue();

				m_eventSystem = GameObject.Find("EventSystem");
				if(m_eventSystem!=null)
				m_eventSystem.SetActive(false);
			}
			else
			{
				m_eventSystem = GameObject.Find("EventSystem");
				if(m_eventSystem!=null)
				m_eventSystem.SetActive(true);
			}
		}						
		if (!showlog)
			return;

		// These edits change the shared GUI.skin, so they also affect other IMGUI drawn after this
		// point.
		GUI.skin.horizontalSlider.margin = new RectOffset(0, 0, (int)(height * 0.2f), (int)(height * 0.2f));
		GUI.skin.horizontalSlider.fixedHeight = height * 0.5f;
		GUI.skin.horizontalSliderThumb.fixedWidth = height;
		GUI.skin.horizontalSliderThumb.fixedHeight = height;
		GUI.skin.horizontalSliderThumb.stretchHeight = true;
		windowRect = GUI.Window (0, windowRect, DoMyWindow, "View Log");
	}

	private string m_playerLevel = string.Empty;
	private string m_fCount = string.Empty;
	private string m_fPower = string.Empty;
	private string m_bCount = string.Empty;
	private string m_bPower = string.Empty;
	private string m_sCurrency = string.Empty;
	private string m_hCurrency = string.Empty;
	private string m_tili = string.Empty;
	private string m_magicLevel = string.Empty;
	/// <summary>
	/// Reads the current game values into the strings that the Config tab's text fields edit. Each
	/// field's callback calls it again, so the fields always show what the game accepted. It also
	/// rebuilds the hero array and one level string per hero.
	/// </summary>
	private void _reInitValue()
	{
		m_playerLevel = BrataRen.Bounzy.PlayerUtils.GetCommanderLevel().ToString();
		m_fCount = BrataRen.Bounzy.UnitUtils.GetUnitCount(BrataRen.Bounzy.UnitType.Frontline).ToString();
		m_fPower = BrataRen.Bounzy.UnitUtils.GetUnitLevel(BrataRen.Bounzy.UnitType.Frontline).ToString();
		m_bCount = BrataRen.Bounzy.UnitUtils.GetUnitCount(BrataRen.Bounzy.UnitType.Backside).ToString();
		m_bPower = BrataRen.Bounzy.UnitUtils.GetUnitLevel(BrataRen.Bounzy.UnitType.Backside).ToString();
		m_sCurrency = BrataRen.Bounzy.PlayerUtils.GetGame().player.softCurrency.ToString();
		m_hCurrency = BrataRen.Bounzy.PlayerUtils.GetGame().player.hardCurrency.ToString();
		m_tili = GameManager.Instance.GetTili().ToString();
		m_magicLevel = BrataRen.Bounzy.PlayerUtils.GetMagicWellLevel().ToString();
		m_UnitDatas = BrataRen.Bounzy.HeroUnitUtils.GetHeroUnits();
		m_unitLevels = new List<string>();
		for (int i = 0; i < m_UnitDatas.Length; ++i)
		{
			m_unitLevels.Add(m_UnitDatas[i].level.ToString());
		}
	}

	/// <summary>
	/// Tabs 0 to 2 show the Normal, Warning and Error logs, tab 3 is the cheat panel and tab 4
	/// holds the SDK test buttons; the Close button below them is drawn on every tab.
	/// </summary>
	void DoMyWindow(int windowID) {
		GUI.skin.GetStyle("Button").fontSize = (int)(height * 0.6f);
		GUI.skin.GetStyle("Label").fontSize = (int)(height * 0.6f);
		GUI.skin.GetStyle("Label").normal.textColor = new Color(1, 1, 1, 1);
		GUILayout.BeginVertical();
		selectType = GUILayout.SelectionGrid(selectType, selectGrid, selectGrid.Length, GUILayout.Height(height));
		if (selectType <= 2) {
			// GetLogType also sets the log style's text colour for the chosen tab: white, yellow
			// or red.
			List<string> tarList = GetTargetList(GetLogType(selectType));
			GUILayout.Space(height * 0.5f);
			GUILayout.BeginHorizontal();
			if (GUILayout.Button("Clear", GUILayout.Width(height * 2), GUILayout.Height(height))) {
				tarList.Clear();
			}
			GUILayout.Space(height);
			if (Application.platform == RuntimePlatform.Android) {
				if (GUILayout.Button("Resize", GUILayout.Width(height * 2), GUILayout.Height(height))) {
					SetSizeRef(Screen.currentResolution.width, Screen.currentResolution.height);
				}
				GUILayout.Space(height);
			}
			float fontSize = (float)style.fontSize;
			GUILayout.Label("Font Size:");
			// The slider lets the user choose a font size from 12 to 48. It writes straight into
			// the log style, replacing the size that SetSizeRef set.
			fontSize = GUILayout.HorizontalSlider(fontSize, 12f, 48f, GUILayout.Width(Screen.width * 0.2f), GUILayout.Height(height));
			style.fontSize = (int)fontSize;
			GUILayout.FlexibleSpace();
			GUILayout.EndHorizontal();
			GUILayout.Space(height * 0.5f);
			scrollPos = GUILayout.BeginScrollView(scrollPos, false, true);
			if (tarList != null || tarList.Count > 0) {
				for (int i = 0, count = tarList.Count; i < count; i++)
					GUILayout.Label(tarList[i], style);
			}
			GUILayout.EndScrollView();
		} else if (selectType == 3) {
			GUILayout.Space(height);
			GUILayout.BeginVertical();
			if (GUILayout.Button("Clear All Local Data", GUILayout.Height(height))) {
				// Wipes every PlayerPrefs key.
				PlayerPrefs.DeleteAll();
			}
			GUILayout.Space(height);
			// The level launcher and stat editors are drawn only when the active menu is not
			// InGame.
			if (Main.GetInstance().menuManager.activeMenu.type != MenuSystem.MenuType.InGame) {
				GUI.skin.textField.fontSize = (int)(height * 0.7);
				GUILayout.BeginHorizontal();
				customLevel = GUILayout.TextField(customLevel, GUILayout.Width(300), GUILayout.Height(height));
				GUILayout.Space(height);
				if (GUILayout.Button("Play", GUILayout.Width(120), GUILayout.Height(height))) {
					int level = 0;
					// If the text isn't an integer, the field is replaced with a message and
					// nothing starts. Otherwise the overlay closes, input is restored, the Main
					// menu is presented and the stage is set; then the cloud transition opens
					// InGame, and its callback hides the village and calls Play(false).
					if(!int.TryParse(customLevel, out level))
					{
						customLevel = "只能输入数字";
					}
					else
					{
						showlog = false;
						if(m_eventSystem!=null)
							m_eventSystem.SetActive(true);

						Main.GetInstance().menuManager.PresentMenu(MenuSystem.MenuType.Main);
						BrataRen.Bounzy.PlayerUtils.SetCurrentStage(level);
						Main.GetInstance().ShowMenuWithCloudAnimation(MenuSystem.MenuType.InGame, () => {
							Main.GetInstance().ToggleVillage(false);
							Main.GetInstance().Play(false);
						}, null);
					}
					
				}
				GUILayout.EndHorizontal();
				// Commander level and the two unit counts accept only values above zero, so "0" or
				// unparsable text is ignored. The currency, stamina, level and magic fields below
				// also accept 0.
				InputGUI("人物等级", ref m_playerLevel, () => {
					int value = 0;
					int.TryParse(m_playerLevel, out value);
					if(value > 0)
					{
						BrataRen.Bounzy.PlayerUtils.SetCommanderLevel(value);
						BrataRen.Bounzy.PlayerUtils.UpdateContext();

						// 重新刷新数值
						_reInitValue();
					}
				});
				InputGUI("金币数量", ref m_sCurrency, () => {
					int value = 0;
					if(int.TryParse(m_sCurrency, out value) && value >= 0)
					{
						BrataRen.Bounzy.PlayerUtils.SetCurrency(BrataRen.Bounzy.Currency.Soft, value, true);
						BrataRen.Bounzy.PlayerUtils.UpdateContext();

						// 重新刷新数值
						_reInitValue();
					}
				});
				InputGUI("钻石数量", ref m_hCurrency, () => {
					int value = 0;
					if(int.TryParse(m_hCurrency, out value) && value >= 0)
					{
						BrataRen.Bounzy.PlayerUtils.SetCurrency(BrataRen.Bounzy.Currency.Hard, value, true);
						BrataRen.Bounzy.PlayerUtils.UpdateContext();

						// 重新刷新数值
						_reInitValue();
					}
				});
				InputGUI("体力值", ref m_tili, () => {
					int value = 0;
					if(int.TryParse(m_tili, out value) && value >= 0)
					{
						GameManager.Instance.SetTili(value);
						BrataRen.Bounzy.PlayerUtils.UpdateContext();

						// 重新刷新数值
						_reInitValue();
					}
				});
				GUILayout.Space(height);
				InputGUI("前线数量", ref m_fCount, () => {
					int value = 0;
					int.TryParse(m_fCount, out value);
					if(value > 0)
					{
						BrataRen.Bounzy.UnitUtils.ChangeUnitCount(BrataRen.Bounzy.UnitType.Frontline, value);
						BrataRen.Bounzy.PlayerUtils.UpdateContext();

						// 重新刷新数值
						_reInitValue();
					}
				});
				InputGUI("后防数量", ref m_bCount, () => {
					int value = 0;
					int.TryParse(m_bCount, out value);
					if(value > 0)
					{
						BrataRen.Bounzy.UnitUtils.ChangeUnitCount(BrataRen.Bounzy.UnitType.Backside, value);
						BrataRen.Bounzy.PlayerUtils.UpdateContext();

						// 重新刷新数值
						_reInitValue();
					}
				});
				InputGUI("前线等级", ref m_fPower, () => {
					int value = 0;
					if(int.TryParse(m_fPower, out value) && value >= 0)
					{
						BrataRen.Bounzy.UnitUtils.ChangeUnitsLevel(BrataRen.Bounzy.UnitType.Frontline, value);
						BrataRen.Bounzy.PlayerUtils.UpdateContext();

						// 重新刷新数值
						_reInitValue();
					}
				});
				InputGUI("后防等级", ref m_bPower, () => {
					int value = 0;
					if(int.TryParse(m_bPower, out value) && value >= 0)
					{
						BrataRen.Bounzy.UnitUtils.ChangeUnitsLevel(BrataRen.Bounzy.UnitType.Backside, value);
						BrataRen.Bounzy.PlayerUtils.UpdateContext();

						// 重新刷新数值
						_reInitValue();
					}
				});
				GUILayout.Space(height);
				InputGUI("魔法学院等级", ref m_magicLevel, () => {
					int value = 0;
					if(int.TryParse(m_magicLevel, out value) && value >= 0)
					{
						BrataRen.Bounzy.PlayerUtils.SetMagicWellLevel(value);
						BrataRen.Bounzy.PlayerUtils.UpdateContext();

						// 重新刷新数值
						_reInitValue();
					}
				});
				// Each hero's level is copied into a local string, edited by reference and written
				// back at the end of the loop, so typing persists across frames. The callback runs
				// synchronously inside InputGUI, so i is still this hero's index when it fires.
				for(int i = 0; i < m_UnitDatas.Length; ++i)
				{
					string unitLevel = m_unitLevels[i];
					InputGUI(((m_UnitDatas[i].heroUnitType == BrataRen.Bounzy.HeroUnitType.Frontline) ? "前线技能:" : "后防技能") + m_UnitDatas[i].name, ref unitLevel, () => {
						int value = 0;
						if(int.TryParse(unitLevel, out value) && value >= 0)
						{
							// Sets the level on the hero data directly and then saves it through
							// PlayerUtils.Save.
							m_UnitDatas[i].level = value;
							BrataRen.Bounzy.PlayerUtils.Save();
							BrataRen.Bounzy.PlayerUtils.UpdateContext();
							
							// 重新刷新数值
							_reInitValue();
						}
					});
					m_unitLevels[i] = unitLevel;
				}
				if (GUILayout.Button("测试签到", GUILayout.Width(240), GUILayout.Height(height)))
				{
					// Zeroes GameManager's _lastSignTime.
					GameManager.Instance._lastSignTime = 0L;
				}
			}
			
			GUILayout.FlexibleSpace();
			GUILayout.EndVertical();
		}
		else if(selectType == 4)
		{
			GUILayout.Space(height);
			GUILayout.BeginVertical();
			GUILayout.Space(height);
			GUILayout.BeginHorizontal();
			if (GUILayout.Button("pay", GUILayout.Width(height * 2), GUILayout.Height(height)))
			{
				WelneViaSDKManager.instance.TestPay();
			}
			GUILayout.Space(height);
			if (GUILayout.Button("ADBanner", GUILayout.Width(height * 2), GUILayout.Height(height)))
			{
				WelneViaSDKManager.instance.ShowADBanner();
			}
			GUILayout.FlexibleSpace();
			GUILayout.EndHorizontal();
			GUILayout.Space(height);
			if (GUILayout.Button("ADVideo", GUILayout.Width(height * 5), GUILayout.Height(height)))
			{
				// The video ad is shown only when the SDK reports one ready; otherwise the click
				// does nothing.
				if (WelneViaSDKManager.instance.IsVideoReady ())
				{
					WelneViaSDKManager.instance.ShowVideoAd(null);
				}
			}
			if (GUILayout.Button("插屏广告", GUILayout.Width(height * 5), GUILayout.Height(height)))
			{
				WelneViaSDKManager.instance.ShowInterAd();
			}
			if(GUILayout.Button("MTA Report", GUILayout.Width(height * 5), GUILayout.Height(height)))
			{
				// Sends event1 with the SDK's mid and the local time as formatted by
				// DateTime.ToString.
				Dictionary<string, string> param = new Dictionary<string, string>();
				param.Add("mid", WelneViaSDKManager.instance.GetMid());
				param.Add("timestamp", System.DateTime.Now.ToString());
				WelneViaSDKManager.instance.ReportCustomKVEvent (WelneViaMTAManager.MTA_EVENT_TYPE.event1, param);
			}
			if(GUILayout.Button("MTA null", GUILayout.Width(height * 5), GUILayout.Height(height)))
			{
				// Sends the DebugTest event with a null parameter dictionary.
				WelneViaSDKManager.instance.ReportCustomKVEvent (WelneViaMTAManager.MTA_EVENT_TYPE.DebugTest, null);
			}
			GUILayout.Space(height);
			GUILayout.EndVertical();
		}
		GUILayout.FlexibleSpace();
		GUILayout.Space(height);
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		// Closing here also resets the ten-click counter used by OnClickSwitch and reactivates the
		// EventSystem found when the overlay opened.
		if (GUILayout.Button("Close", GUILayout.Height(height))) {
			showlog = false;
			clickAmount = 0;
			if (m_eventSystem != null)
				m_eventSystem.SetActive(true);
		}
		GUILayout.Space(10);
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		GUILayout.EndVertical();
	}
	
	/// <summary>
	/// The text field rewrites the caller's string by reference each frame, which keeps edits alive
	/// between frames. func runs only when the button is clicked and the text is non-empty.
	/// </summary>
	void InputGUI(string title, ref string value, System.Action func)
	{
		GUILayout.BeginHorizontal();
		GUILayout.Label(title, GUILayout.Height(height));
		value = GUILayout.TextField(value, GUILayout.Width(150), GUILayout.Height(height));
		if (GUILayout.Button("修改", GUILayout.Width(120), GUILayout.Height(height)))
		{
			if(!string.IsNullOrEmpty(value))
			{
				if(func != null)
					func();
			}
		}
		GUILayout.EndHorizontal ();
	}

	/// <summary>
	/// Here value is a copy, so the caller's string is not changed; func receives this frame's text
	/// together with obj.
	/// </summary>
	void InputGUI(string title, string value, object obj, System.Action<string, object> func)
	{
		GUILayout.BeginHorizontal();
		GUILayout.Label(title, GUILayout.Height(height));
		value = GUILayout.TextField(value, GUILayout.Width(150), GUILayout.Height(height));
		if (GUILayout.Button("修改", GUILayout.Width(120), GUILayout.Height(height)))
		{
			if(!string.IsNullOrEmpty(value))
			{
				if(func != null)
					func(value, obj);
			}
		}
		GUILayout.EndHorizontal ();
	}
	
	/// <summary>
	/// Maps a tab index to a log type and, as a side effect, sets the log style's colour. Indexes
	/// above 2 fall back to Assert, which GetTargetList maps to null.
	/// </summary>
	LogType GetLogType(int _value) {
		switch (_value) {
			case 0:
				style.normal.textColor = Color.white;
				return LogType.Log;
			case 1:
				style.normal.textColor = Color.yellow;
				return LogType.Warning;
			case 2:
				style.normal.textColor = Color.red;
				return LogType.Error;
			default:
				return LogType.Assert;
		}
	}

	/// <summary>
	/// Exception messages share the Error list. Any other type returns null, which Log treats as
	/// "discard".
	/// </summary>
	List<string> GetTargetList (LogType _type) {
		switch (_type) {
			case LogType.Log:
				return normal;
			case LogType.Warning :
				return warning;
			case LogType.Error:
			case LogType.Exception:
				return error;
			default:
				return null;
		}
	}
}
