/*
 * Builds E. Toasty's table once with seven levels of five rows, thirty-five in all, and returns a
 * row by enum id. The constructor appends a row for each rowIds member in ascending value order,
 * so the row at list position i belongs to the member with value i. GetRow uses the member's
 * integer value as the list index, so adding or reordering members changes which row every later
 * id reads. Level_ToastyRow keeps thirteen texts that GetStringDataByIndex returns by a number
 * from 0 to 12.
 */
using System;
using System.Collections.Generic;

namespace Google2u
{
/// <summary>
/// Singleton table of E. Toasty's level texts; the texts are unknown, so each row shows its row name.
/// </summary>
public sealed class Level_Toasty : IGoogle2uDB
{
    public enum rowIds
    {
        /// <summary>
        /// Rows per level: name, description, start, lose, win.
        /// </summary>
        LevelName_01, LevelDescription_01, LevelStartDialogue_01, LevelLoseDialogue_01, LevelWinDialogue_01,
        LevelName_02, LevelDescription_02, LevelStartDialogue_02, LevelLoseDialogue_02, LevelWinDialogue_02,
        LevelName_03, LevelDescription_03, LevelStartDialogue_03, LevelLoseDialogue_03, LevelWinDialogue_03,
        LevelName_04, LevelDescription_04, LevelStartDialogue_04, LevelLoseDialogue_04, LevelWinDialogue_04,
        LevelName_05, LevelDescription_05, LevelStartDialogue_05, LevelLoseDialogue_05, LevelWinDialogue_05,
        LevelName_06, LevelDescription_06, LevelStartDialogue_06, LevelLoseDialogue_06, LevelWinDialogue_06,
        /// <summary>
        /// Values 30 to 34 are level 7; LevelLoseDialogue_07 is (7 − 1) × 5 + 3 = 33.
        /// </summary>
        LevelName_07, LevelDescription_07, LevelStartDialogue_07, LevelLoseDialogue_07, LevelWinDialogue_07
    };
    /// <summary>
    /// Single table created by the static initializer; the constructor is private.
    /// </summary>
    public static Level_Toasty Instance { get; } = new Level_Toasty();
    public List<Level_ToastyRow> Rows = new List<Level_ToastyRow>();

    Level_Toasty()
    {
        // GetNames returns members sorted by value, so the list order matches the enum.
        foreach (string id in Enum.GetNames(typeof(rowIds)))
            Rows.Add(new Level_ToastyRow(id, id, id, id, id, id, id, id, id, id, id, id, id, id));
    }

    public Level_ToastyRow GetRow(rowIds in_RowID)
    {
        // Values outside 0 to 34 throw from the list indexer.
        return Rows[(int)in_RowID];
    }
}

/// <summary>
/// One row of Level_Toasty in thirteen languages.
/// </summary>
[System.Serializable]
public class Level_ToastyRow : IGoogle2uRow
{
    public string _EN, _SP, _FR, _pt_BR, _RU, _CN_Simplified, _CN_Taiwan, _JPN, _GER, _ITA, _KOR, _THAI, _MY;

    /// <summary>
    /// Language arguments are copied one to one into the fields in declaration order.
    /// </summary>
    public Level_ToastyRow(string __ID, string __EN, string __SP, string __FR, string __pt_BR, string __RU, string __CN_Simplified, string __CN_Taiwan, string __JPN, string __GER, string __ITA, string __KOR, string __THAI, string __MY)
    {
        _EN = __EN; _SP = __SP; _FR = __FR; _pt_BR = __pt_BR; _RU = __RU; _CN_Simplified = __CN_Simplified; _CN_Taiwan = __CN_Taiwan;
        _JPN = __JPN; _GER = __GER; _ITA = __ITA; _KOR = __KOR; _THAI = __THAI; _MY = __MY;
    }

    /// <summary>
    /// 0 is _EN and 12 is _MY, following the field order.
    /// </summary>
    public string GetStringDataByIndex(int index)
    {
        switch (index)
        {
            case 0: return _EN;
            case 1: return _SP;
            case 2: return _FR;
            case 3: return _pt_BR;
            case 4: return _RU;
            case 5: return _CN_Simplified;
            case 6: return _CN_Taiwan;
            case 7: return _JPN;
            case 8: return _GER;
            case 9: return _ITA;
            case 10: return _KOR;
            case 11: return _THAI;
            case 12: return _MY;
        }
        // Any index outside 0 to 12 yields an empty string.
        return string.Empty;
    }
}
}
