// Stand-in for TextMesh Pro (TMPro): text components and the input field hold their values; no glyphs are drawn.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
	[Flags]
	public enum FontStyles
	{
		Normal = 0,
		Bold = 1,
		Italic = 2,
	}

	public enum TextAlignmentOptions
	{
		TopLeft = 257,
		Top = 258,
		Left = 513,
		Center = 514,
		Right = 516,
	}

	public class TMP_FontAsset : ScriptableObject
	{
	}

	public abstract class TMP_Text : MaskableGraphic
	{
		[SerializeField] protected string m_text = "";
		[SerializeField] protected TMP_FontAsset m_fontAsset;
		[SerializeField] protected Material m_fontMaterial;
		[SerializeField] protected float m_fontSize = 36f;
		[SerializeField] protected float m_fontSizeMin = 18f;
		[SerializeField] protected float m_fontSizeMax = 72f;
		[SerializeField] protected FontStyles m_fontStyle = FontStyles.Normal;
		[SerializeField] protected TextAlignmentOptions m_textAlignment = TextAlignmentOptions.TopLeft;
		[SerializeField] protected Color32 m_outlineColor = Color.black;

		public virtual string text
		{
			get { return m_text; }
			set { m_text = value ?? ""; }
		}

		public TMP_FontAsset font
		{
			get { return m_fontAsset; }
			set { m_fontAsset = value; }
		}

		public virtual Material fontMaterial
		{
			get { return m_fontMaterial; }
			set { m_fontMaterial = value; }
		}

		public float fontSize
		{
			get { return m_fontSize; }
			set { m_fontSize = value; }
		}

		public float fontSizeMin
		{
			get { return m_fontSizeMin; }
			set { m_fontSizeMin = value; }
		}

		public float fontSizeMax
		{
			get { return m_fontSizeMax; }
			set { m_fontSizeMax = value; }
		}

		public FontStyles fontStyle
		{
			get { return m_fontStyle; }
			set { m_fontStyle = value; }
		}

		public TextAlignmentOptions alignment
		{
			get { return m_textAlignment; }
			set { m_textAlignment = value; }
		}

		public Color32 outlineColor
		{
			get { return m_outlineColor; }
			set { m_outlineColor = value; }
		}
	}

	public class TextMeshPro : TMP_Text
	{
	}

	public class TextMeshProUGUI : TMP_Text
	{
	}

	public class TMP_InputField : Selectable
	{
		[SerializeField] protected string m_Text = "";
		bool m_Focused;

		// What the player has typed.
		public string text
		{
			get { return m_Text; }
			set { m_Text = value ?? ""; }
		}

		public bool isFocused
		{
			get { return m_Focused; }
		}

		// Focuses the field so the player can type (opens the on-screen keyboard on a phone).
		public void ActivateInputField()
		{
			// Focus takes effect at once in this stub, and nothing shown clears it again; TextMesh
			// Pro's own field becomes focused only on a later update after ActivateInputField.
			m_Focused = true;
		}
	}
}
