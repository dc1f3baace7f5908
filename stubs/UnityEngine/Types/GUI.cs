// Stand-in for the Unity engine's immediate-mode GUI (GUI, GUILayout, GUIStyle, GUISkin...): nothing is drawn, buttons are never pressed, fields return their input.
using System.Collections.Generic;

namespace UnityEngine
{
	public class GUIContent
	{
		public string text;

		public GUIContent()
		{
		}

		public GUIContent(string text)
		{
			this.text = text;
		}
	}

	public class GUIStyleState
	{
		public Color textColor { get; set; }
	}

	public class GUIStyle
	{
		public GUIStyle()
		{
		}

		public int fontSize { get; set; }
		public float fixedWidth { get; set; }
		public float fixedHeight { get; set; }
		public bool stretchHeight { get; set; }
		public ImagePosition imagePosition { get; set; }
		public RectOffset margin { get; set; } = new RectOffset();
		public GUIStyleState normal { get; set; } = new GUIStyleState();
	}

	public sealed class GUISkin : Object
	{
		private readonly Dictionary<string, GUIStyle> styles = new Dictionary<string, GUIStyle>();

		public GUIStyle horizontalSlider { get; set; } = new GUIStyle();
		public GUIStyle horizontalSliderThumb { get; set; } = new GUIStyle();
		public GUIStyle textField { get; set; } = new GUIStyle();

		public GUIStyle GetStyle(string styleName)
		{
			GUIStyle style;
			if (!styles.TryGetValue(styleName, out style))
			{
				style = new GUIStyle();
				styles[styleName] = style;
			}
			return style;
		}
	}

	public sealed class GUILayoutOption
	{
		internal readonly float value;

		internal GUILayoutOption(float value)
		{
			this.value = value;
		}
	}

	public class GUI
	{
		public delegate void WindowFunction(int id);

		private static GUISkin s_Skin;

		public static GUISkin skin
		{
			get
			{
				if (s_Skin == null)
				{
					s_Skin = new GUISkin();
				}
				return s_Skin;
			}
			set { s_Skin = value; }
		}

		public static bool Button(Rect position, string text) { return false; }

		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text) { return clientRect; }
	}

	public class GUILayout
	{
		public static GUILayoutOption Width(float width) { return new GUILayoutOption(width); }
		public static GUILayoutOption Height(float height) { return new GUILayoutOption(height); }

		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static void BeginVertical(params GUILayoutOption[] options) { }
		public static void EndVertical() { }
		public static void FlexibleSpace() { }
		public static void Space(float pixels) { }

		public static Vector2 BeginScrollView(Vector2 scrollPosition, bool alwaysShowHorizontal, bool alwaysShowVertical, params GUILayoutOption[] options)
		{
			return scrollPosition;
		}

		public static void EndScrollView() { }

		public static void Label(string text, params GUILayoutOption[] options) { }
		public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { }

		public static bool Button(string text, params GUILayoutOption[] options) { return false; }

		public static string TextField(string text, params GUILayoutOption[] options) { return text; }

		public static float HorizontalSlider(float value, float leftValue, float rightValue, params GUILayoutOption[] options)
		{
			return value;
		}

		public static int SelectionGrid(int selected, string[] texts, int xCount, params GUILayoutOption[] options)
		{
			return selected;
		}
	}
}
