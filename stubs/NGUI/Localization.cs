// Small replacement for the NGUI UI library (Localization): own code written from the game's calls; not NGUI's code.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>Texts by key from the "Localization" text asset (CSV: header KEY,English,..., then one key per line).</summary>
public static class Localization
{
	static string[] mLanguages;
	static Dictionary<string, string[]> mTexts;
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
		string[] row;
		if (key != null && mTexts.TryGetValue(key, out row) && mColumn + 1 < row.Length && row[mColumn + 1].Length > 0)
			return row[mColumn + 1];
		return key;
	}

	static void Load()
	{
		if (mTexts != null) return;
		mTexts = new Dictionary<string, string[]>();
		mLanguages = new string[0];
		TextAsset asset = Resources.Load("Localization") as TextAsset;
		if (asset == null) return;
		string[] lines = asset.text.Split('\n', StringSplitOptions.RemoveEmptyEntries);
		mLanguages = lines[0].Split(',')[1..];
		for (int i = 1; i < lines.Length; i++)
		{
			string[] row = lines[i].Split(',');
			mTexts[row[0]] = row;
		}
	}
}
