/*
 * Reads localized strings from the row tables, using a column chosen from the shared static
 * CurrentLenguage. UpdateLanguageStatic sets CurrentLenguage from a saved FORCEDLANGUAGE
 * preference, or from the device language if none is saved. Column turns CurrentLenguage into a
 * column index, and every GetTextOnRow overload reads its row at that column. As a component, it
 * writes its row's text into the Text on its own GameObject at Start and again on each
 * Settings.LanguageChanged.
 */
using System;
using Google2u;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Reads the Google2u tables in the current language. As a component it keeps its Text on one
/// Game row and follows Settings.LanguageChanged.
/// </summary>
public class LocalizeText : MonoBehaviour
{
	/// <summary>
	/// Static, so one value serves every instance and every overload. It stays English until
	/// UpdateLanguageStatic runs.
	/// </summary>
	public static SystemLanguage CurrentLenguage = SystemLanguage.English;

	public Game.rowIds row;

	void Start()
	{
		UpdateLanguage();
		// Subscribes to a static event, so the removal in OnDestroy is what stops calls into a
		// destroyed component.
		Settings.LanguageChanged += UpdateLanguage;
	}

	void OnDestroy()
	{
		Settings.LanguageChanged -= UpdateLanguage;
	}

	public void UpdateLanguage()
	{
		// Needs a Text on the same GameObject, since GetComponent has nothing else to fall back
		// on.
		GetComponent<Text>().text = GetTextOnRow(row);
	}

	public static void UpdateLanguageStatic()
	{
		// The saved int is cast straight back to the enum, so it holds whatever SystemLanguage
		// value was stored.
		if (PlayerPrefs.HasKey("FORCEDLANGUAGE"))
			CurrentLenguage = (SystemLanguage)PlayerPrefs.GetInt("FORCEDLANGUAGE");
		else
			CurrentLenguage = Application.systemLanguage;
	}

	// The table columns (EN, SP, FR, pt_BR, RU, CN_Simplified, CN_Taiwan, JPN, GER, ITA, KOR, THAI, MY)
	// follow Settings.RealLanguageIDs; any language without a column reads English.
	private static int Column()
	{
		// If the language is the third entry of RealLanguageIDs, index is 2 and column 2 is read;
		// a language not in the array gives -1.
		int index = Array.IndexOf(Settings.RealLanguageIDs, CurrentLenguage);
		return index < 0 ? 0 : index;
	}

	/// <summary>
	/// Each overload does the same lookup on its own table's singleton; only the row enum type
	/// picks the table.
	/// </summary>
	public static string GetTextOnRow(Game.rowIds rowId) { return Game.Instance.GetRow(rowId).GetStringDataByIndex(Column()); }
	public static string GetTextOnRow(Tutorial.rowIds rowId) { return Tutorial.Instance.GetRow(rowId).GetStringDataByIndex(Column()); }
	public static string GetTextOnRow(Characters.rowIds rowId) { return Characters.Instance.GetRow(rowId).GetStringDataByIndex(Column()); }
	public static string GetTextOnRow(Level_CactusLady.rowIds rowId) { return Level_CactusLady.Instance.GetRow(rowId).GetStringDataByIndex(Column()); }
	public static string GetTextOnRow(Level_MrMuffers.rowIds rowId) { return Level_MrMuffers.Instance.GetRow(rowId).GetStringDataByIndex(Column()); }
	public static string GetTextOnRow(Level_Pop.rowIds rowId) { return Level_Pop.Instance.GetRow(rowId).GetStringDataByIndex(Column()); }
	public static string GetTextOnRow(Level_Ronk.rowIds rowId) { return Level_Ronk.Instance.GetRow(rowId).GetStringDataByIndex(Column()); }
	public static string GetTextOnRow(Level_Sheepy.rowIds rowId) { return Level_Sheepy.Instance.GetRow(rowId).GetStringDataByIndex(Column()); }
	public static string GetTextOnRow(Level_Toasty.rowIds rowId) { return Level_Toasty.Instance.GetRow(rowId).GetStringDataByIndex(Column()); }
	public static string GetTextOnRow(Level_Sampson.rowIds rowId) { return Level_Sampson.Instance.GetRow(rowId).GetStringDataByIndex(Column()); }
	public static string GetTextOnRow(Level_Dimbo.rowIds rowId) { return Level_Dimbo.Instance.GetRow(rowId).GetStringDataByIndex(Column()); }
	public static string GetTextOnRow(Level_DrMeep.rowIds rowId) { return Level_DrMeep.Instance.GetRow(rowId).GetStringDataByIndex(Column()); }
}
