/*
 * Builds a fixed table of ten character names once and serves them by enum id or by language
 * index. The private constructor adds the i-th name as the row for the rowIds member whose value
 * is i. GetRow then reads Rows by that integer value, so the names array, the enum and the list
 * must keep the same order. Each CharactersRow keeps thirteen language slots, and
 * GetStringDataByIndex picks one by a number from 0 to 12.
 */
using System;
using System.Collections.Generic;

namespace Google2u
{
/// <summary>
/// Singleton table of the character (world) names; the English names stand in every language.
/// </summary>
public sealed class Characters : IGoogle2uDB
{
    public enum rowIds
    {
        /// <summary>
        /// Members take the implicit values 0 to 9, which both the constructor and GetRow depend
        /// on; an explicit value or a reorder would pair names with the wrong id.
        /// </summary>
        character_00, character_01, character_02, character_03, character_04, character_05, character_06, character_07, character_08, character_09
    };
    public static Characters Instance { get; } = new Characters();
    public List<CharactersRow> Rows = new List<CharactersRow>();

    Characters()
    {
        // Must have exactly as many entries as rowIds has members, since the loop turns each
        // position into a member.
        string[] names = { "Socky", "Mr. Muffers", "Miss Sheepy", "E. Toasty", "Cactus Joan", "Pop", "Ronk", "Sampson", "Dimbo", "Dr.Meep" };
        for (int i = 0; i < names.Length; i++)
        {
            string t = names[i];
            // The cast maps the position to its member, so i = 5 gives id "character_05" and the
            // text "Pop" in all thirteen slots.
            Rows.Add(new CharactersRow(((rowIds)i).ToString(), t, t, t, t, t, t, t, t, t, t, t, t, t));
        }
    }

    public CharactersRow GetRow(rowIds in_RowID)
    {
        // Example: character_09 returns the row built from "Dr.Meep"; an int outside 0 to 9 cast
        // to rowIds makes the list indexer throw.
        return Rows[(int)in_RowID];
    }
}

/// <summary>
/// One row of Characters in thirteen languages.
/// </summary>
[System.Serializable]
public class CharactersRow : IGoogle2uRow
{
    public string _EN, _SP, _FR, _pt_BR, _RU, _CN_Simplified, _CN_Taiwan, _JPN, _GER, _ITA, _KOR, _THAI, _MY;

    public CharactersRow(string __ID, string __EN, string __SP, string __FR, string __pt_BR, string __RU, string __CN_Simplified, string __CN_Taiwan, string __JPN, string __GER, string __ITA, string __KOR, string __THAI, string __MY)
    {
        _EN = __EN; _SP = __SP; _FR = __FR; _pt_BR = __pt_BR; _RU = __RU; _CN_Simplified = __CN_Simplified; _CN_Taiwan = __CN_Taiwan;
        _JPN = __JPN; _GER = __GER; _ITA = __ITA; _KOR = __KOR; _THAI = __THAI; _MY = __MY;
    }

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
        // Indexes outside 0 to 12, negatives included, end here with an empty string instead of an
        // exception.
        return string.Empty;
    }
}
}
