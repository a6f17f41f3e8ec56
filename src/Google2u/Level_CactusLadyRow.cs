/*
 * Holds one row of a localized text table as thirteen public language columns, each stored as a
 * trimmed string. A column can be read by position, through the indexer or GetStringDataByIndex,
 * or by column code, through GetStringData. Both routes use one column order, EN at 0 through MY
 * at 12, and return an empty string for any index or code outside it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Google2u
{
/// <summary>
/// Marked serializable so Unity can store the public column fields.
/// </summary>
[System.Serializable]
public class Level_CactusLadyRow : IGoogle2uRow
{
    public string _EN;
    public string _SP;
    public string _FR;
    public string _pt_BR;
    public string _RU;
    public string _CN_Simplified;
    public string _CN_Taiwan;
    public string _JPN;
    public string _GER;
    public string _ITA;
    public string _KOR;
    public string _THAI;
    public string _MY;

    /// <summary>
    /// The row key __ID is accepted but not stored. Every other argument is trimmed, so leading and
    /// trailing spaces and newlines are dropped, and each argument must be non-null because Trim is
    /// called on it.
    /// </summary>
    public Level_CactusLadyRow(string __ID, string __EN, string __SP, string __FR, string __pt_BR, string __RU, string __CN_Simplified, string __CN_Taiwan, string __JPN, string __GER, string __ITA, string __KOR, string __THAI, string __MY){
        _EN = __EN.Trim();
        _SP = __SP.Trim();
        _FR = __FR.Trim();
        _pt_BR = __pt_BR.Trim();
        _RU = __RU.Trim();
        _CN_Simplified = __CN_Simplified.Trim();
        _CN_Taiwan = __CN_Taiwan.Trim();
        _JPN = __JPN.Trim();
        _GER = __GER.Trim();
        _ITA = __ITA.Trim();
        _KOR = __KOR.Trim();
        _THAI = __THAI.Trim();
        _MY = __MY.Trim();

    }
    /// <summary>
    /// Fixed column count that matches the valid indices 0 to 12 of GetStringDataByIndex.
    /// </summary>
    public int Length { get { return 13; } }

    public string this[int i] { get { return GetStringDataByIndex(i);} }

    /// <summary>
    /// Maps a position to its field; for example, 4 returns _RU. A negative value, or any value of
    /// 13 or above, matches no case and returns string.Empty instead of throwing.
    /// </summary>
    public string GetStringDataByIndex(int index) {
        string __s = string.Empty;
        switch(index) {
            case 0 /*"EN"*/: __s = ((string)(_EN)).ToString(); break;
            case 1 /*"SP"*/: __s = ((string)(_SP)).ToString(); break;
            case 2 /*"FR"*/: __s = ((string)(_FR)).ToString(); break;
            case 3 /*"pt_BR"*/: __s = ((string)(_pt_BR)).ToString(); break;
            case 4 /*"RU"*/: __s = ((string)(_RU)).ToString(); break;
            case 5 /*"CN_Simplified"*/: __s = ((string)(_CN_Simplified)).ToString(); break;
            case 6 /*"CN_Taiwan"*/: __s = ((string)(_CN_Taiwan)).ToString(); break;
            case 7 /*"JPN"*/: __s = ((string)(_JPN)).ToString(); break;
            case 8 /*"GER"*/: __s = ((string)(_GER)).ToString(); break;
            case 9 /*"ITA"*/: __s = ((string)(_ITA)).ToString(); break;
            case 10 /*"KOR"*/: __s = ((string)(_KOR)).ToString(); break;
            case 11 /*"THAI"*/: __s = ((string)(_THAI)).ToString(); break;
            case 12 /*"MY"*/: __s = ((string)(_MY)).ToString(); break;
        }
        return __s;
    }

    /// <summary>
    /// Matches the column code exactly and case-sensitively: "pt_BR" returns _pt_BR, while "PT_BR"
    /// or "en" returns string.Empty.
    /// </summary>
    public string GetStringData(string colID) {
        string __s = string.Empty;
        switch(colID) {
            case "EN": __s = ((string)(_EN)).ToString(); break;
            case "SP": __s = ((string)(_SP)).ToString(); break;
            case "FR": __s = ((string)(_FR)).ToString(); break;
            case "pt_BR": __s = ((string)(_pt_BR)).ToString(); break;
            case "RU": __s = ((string)(_RU)).ToString(); break;
            case "CN_Simplified": __s = ((string)(_CN_Simplified)).ToString(); break;
            case "CN_Taiwan": __s = ((string)(_CN_Taiwan)).ToString(); break;
            case "JPN": __s = ((string)(_JPN)).ToString(); break;
            case "GER": __s = ((string)(_GER)).ToString(); break;
            case "ITA": __s = ((string)(_ITA)).ToString(); break;
            case "KOR": __s = ((string)(_KOR)).ToString(); break;
            case "THAI": __s = ((string)(_THAI)).ToString(); break;
            case "MY": __s = ((string)(_MY)).ToString(); break;
        }
        return __s;
    }

    /// <summary>
    /// Lists every column as "{code : value} " in column order. For example, a row whose EN is
    /// "Play!" starts with "{EN : Play!} {SP : ", and the whole result ends with a trailing space.
    /// </summary>
    public override string ToString()
    {
        string s = string.Empty;

        s += "{EN : " + ((string)(_EN)).ToString() +"} ";
        s += "{SP : " + ((string)(_SP)).ToString() +"} ";
        s += "{FR : " + ((string)(_FR)).ToString() +"} ";
        s += "{pt_BR : " + ((string)(_pt_BR)).ToString() +"} ";
        s += "{RU : " + ((string)(_RU)).ToString() +"} ";
        s += "{CN_Simplified : " + ((string)(_CN_Simplified)).ToString() +"} ";
        s += "{CN_Taiwan : " + ((string)(_CN_Taiwan)).ToString() +"} ";
        s += "{JPN : " + ((string)(_JPN)).ToString() +"} ";
        s += "{GER : " + ((string)(_GER)).ToString() +"} ";
        s += "{ITA : " + ((string)(_ITA)).ToString() +"} ";
        s += "{KOR : " + ((string)(_KOR)).ToString() +"} ";
        s += "{THAI : " + ((string)(_THAI)).ToString() +"} ";
        s += "{MY : " + ((string)(_MY)).ToString() +"} ";
        return s;
    }
}
}
