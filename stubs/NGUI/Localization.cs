// Small replacement for the NGUI UI library (Localization): own code written from the game's calls; not NGUI's code.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>Texts by key from the "Localization" text asset (CSV: header KEY,English,..., then one key per line).</summary>
public static class Localization
{
	static string[] mLanguages;
	static Dictionary<string, List<string>> mTexts;
	static int mColumn;

	public static string[] knownLanguages { get { Load(); return mLanguages; } }

	public static string language
	{
		get { Load(); return mColumn < mLanguages.Length ? mLanguages[mColumn] : null; }
		set { Load(); int i = Array.IndexOf(mLanguages, value); if (i >= 0) mColumn = i; }
	}

	/// <summary>The text for the key in the current language, or the key itself when there is none.</summary>
	public static string Get(string key)
	{
		Load();
		List<string> row;
		if (key != null && mTexts.TryGetValue(key, out row) && mColumn + 1 < row.Count && row[mColumn + 1].Length > 0)
			return row[mColumn + 1];
		return key;
	}

	static void Load()
	{
		if (mTexts != null) return;
		mTexts = new Dictionary<string, List<string>>();
		mLanguages = new string[0];
		TextAsset asset = Resources.Load("Localization") as TextAsset;
		if (asset == null) return;
		List<List<string>> rows = Parse(asset.text);
		if (rows.Count == 0) return;
		mLanguages = rows[0].GetRange(1, rows[0].Count - 1).ToArray();
		for (int i = 1; i < rows.Count; i++)
			if (rows[i][0].Length > 0) mTexts[rows[i][0]] = rows[i];
	}

	// CSV rows; quoted fields may hold commas, line breaks and doubled quotes.
	static List<List<string>> Parse(string s)
	{
		var rows = new List<List<string>>();
		var row = new List<string>();
		var field = new StringBuilder();
		bool quoted = false;
		for (int i = s.Length > 0 && s[0] == '\uFEFF' ? 1 : 0; i <= s.Length; i++)
		{
			char c = i < s.Length ? s[i] : '\n';
			if (quoted)
			{
				if (c != '"') field.Append(c);
				else if (i + 1 < s.Length && s[i + 1] == '"') { field.Append('"'); i++; }
				else quoted = false;
			}
			else if (c == '"') quoted = true;
			else if (c == ',') { row.Add(field.ToString()); field.Clear(); }
			else if (c == '\r' || c == '\n')
			{
				if (c == '\r' && i + 1 < s.Length && s[i + 1] == '\n') i++;
				row.Add(field.ToString());
				field.Clear();
				if (row.Count > 1 || row[0].Length > 0) rows.Add(row);
				row = new List<string>();
			}
			else field.Append(c);
		}
		return rows;
	}
}
