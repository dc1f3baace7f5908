// Stand-in for the Unity engine's immediate-mode GUI (GUI, GUILayout, GUIStyle, GUISkin...): no layout and no drawing.
// The player loop runs one OnGUI pass a frame; each control records what it showed, in order (GUI.StandInControls holds
// the last pass), and takes the host's input on the next pass (GUI.StandInInput): a button pressed by its text, text
// typed into a field, a grid entry picked by its text; the first such control after the one whose text is "after".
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

		static List<(string kind, string text)> pass = new List<(string kind, string text)>();
		static (string kind, string text, string after)? input;

		/// <summary>The controls the last pass drew, in order: window, label, button, field (its text), grid (an entry).</summary>
		public static IReadOnlyList<(string kind, string text)> StandInControls { get; private set; } = new List<(string kind, string text)>();
		/// <summary>Whether the last pass drew no control the host's input was meant for (the input is dropped).</summary>
		public static bool StandInInputMissed { get; private set; }

		/// <summary>The host's input for the next pass: kind "button" or "grid" with the control's text, "field" with the text typed.</summary>
		public static void StandInInput(string kind, string text, string after)
		{
			input = (kind, text, after);
		}

		internal static void BeginPass()
		{
			pass = new List<(string kind, string text)>();
		}

		internal static void EndPass()
		{
			StandInControls = pass;
			StandInInputMissed = input != null;
			input = null;
		}

		// Records a control of the pass; gives the host's input when it is meant for this control, else null.
		internal static string Draw(string kind, string text)
		{
			bool anchored = input == null || input.Value.after == null || pass.Exists(c => c.text == input.Value.after);
			pass.Add((kind, text));
			if (input == null || input.Value.kind != kind || !anchored || (kind != "field" && input.Value.text != text))
				return null;
			string given = input.Value.text;
			input = null;
			return given;
		}

		public static bool Button(Rect position, string text) { return Draw("button", text) != null; }

		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
		{
			Draw("window", text);
			func(id);
			return clientRect;
		}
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

		public static void Label(string text, params GUILayoutOption[] options) { GUI.Draw("label", text); }
		public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { GUI.Draw("label", text); }

		public static bool Button(string text, params GUILayoutOption[] options) { return GUI.Draw("button", text) != null; }

		public static string TextField(string text, params GUILayoutOption[] options) { return GUI.Draw("field", text) ?? text; }

		public static float HorizontalSlider(float value, float leftValue, float rightValue, params GUILayoutOption[] options)
		{
			return value;
		}

		public static int SelectionGrid(int selected, string[] texts, int xCount, params GUILayoutOption[] options)
		{
			for (int i = 0; i < texts.Length; i++)
				if (GUI.Draw("grid", texts[i]) != null)
					selected = i;
			return selected;
		}
	}
}
