// Stands in for I2 Localization's language source: the CSV Resources/I2Languages (header "Key,<language>,...", then one row per term).
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace I2.Loc
{
	internal static class LanguageSourceFile
	{
		public const string ResourceName = "I2Languages";

		private static List<string> languages;
		private static Dictionary<string, string[]> terms;

		public static List<string> Languages
		{
			get
			{
				Load();
				return languages ?? new List<string>();
			}
		}

		public static string Translate(string term, string language)
		{
			Load();
			if (terms == null || term == null || !terms.TryGetValue(term, out string[] row))
			{
				return null;
			}
			int column = languages.IndexOf(language);
			return column >= 0 && column < row.Length ? row[column] : null;
		}

		// Reads the file once it can be found; a missing file leaves every term untranslated.
		private static void Load()
		{
			if (terms != null)
			{
				return;
			}
			TextAsset asset = Resources.Load<TextAsset>(ResourceName);
			if (asset == null)
			{
				return;
			}
			List<List<string>> rows = ParseCsv(asset.text);
			if (rows.Count == 0)
			{
				return;
			}
			languages = rows[0].GetRange(1, rows[0].Count - 1);
			terms = new Dictionary<string, string[]>();
			for (int i = 1; i < rows.Count; i++)
			{
				if (rows[i].Count > 0 && rows[i][0].Length > 0)
				{
					terms[rows[i][0]] = rows[i].GetRange(1, rows[i].Count - 1).ToArray();
				}
			}
		}

		// RFC 4180: fields separated by commas, quoted fields may hold commas, line breaks and doubled quotes.
		private static List<List<string>> ParseCsv(string text)
		{
			var rows = new List<List<string>>();
			var row = new List<string>();
			var field = new StringBuilder();
			bool quoted = false;
			for (int i = 0; i < text.Length; i++)
			{
				char c = text[i];
				if (quoted)
				{
					if (c == '"' && i + 1 < text.Length && text[i + 1] == '"')
					{
						field.Append('"');
						i++;
					}
					else if (c == '"')
					{
						quoted = false;
					}
					else
					{
						field.Append(c);
					}
				}
				else if (c == '"')
				{
					quoted = true;
				}
				else if (c == ',')
				{
					row.Add(field.ToString());
					field.Clear();
				}
				else if (c == '\n' || c == '\r')
				{
					if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n')
					{
						i++;
					}
					row.Add(field.ToString());
					field.Clear();
					rows.Add(row);
					row = new List<string>();
				}
				else if (c != '\uFEFF' || i > 0)
				{
					field.Append(c);
				}
			}
			if (field.Length > 0 || row.Count > 0)
			{
				row.Add(field.ToString());
				rows.Add(row);
			}
			return rows;
		}
	}
}
