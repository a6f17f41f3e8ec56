/*
 * Turns a level name into five localized strings (title, description, and start, lose and win
 * dialogue) and keeps them in public fields on this component for other scripts to read. A caller
 * passes the name to Init, which forwards it to GetLocalizedTexts. There a string switch picks one
 * Google2u table class (such as Level_CactusLady, Level_Pop or Tutorial) and a numbered row
 * suffix, then fills each field through LocalizeText.GetTextOnRow. The fields are the only state
 * the methods share, so one of the two methods must run before the fields are read, and again
 * whenever they should change. A name with no matching case leaves every field as it was.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// A MonoBehaviour, so it lives on a GameObject and other scripts reach it through a component
/// reference. Its public instance fields are per-object: two TextsManager components loaded with
/// different names hold separate texts.
/// </summary>
public class TextsManager : MonoBehaviour
{
    /// <summary>
    /// Static, so one value is shared by every TextsManager instance and every scene and outlives
    /// scene loads. Nothing in this class reads or writes it; whatever value it holds was assigned
    /// elsewhere.
    /// </summary>
    public static SystemLanguage CurrentLenguage;
    /// <summary>
    /// HideInInspector hides the field from the Unity Inspector only: it stays public and
    /// serialized, and other scripts can still read it. The string.Empty initializer means a read
    /// before any successful match gives an empty string rather than null. It also means string
    /// methods called on it won't throw a null reference.
    /// </summary>
    [HideInInspector]
    public string levelName = string.Empty;
    /// <summary>
    /// Filled in the same case as levelName and from the same table, so the description always
    /// belongs to the level named in levelName after a successful match. Like the other fields, it
    /// is hidden from the Inspector but still public.
    /// </summary>
    [HideInInspector]
    public string levelDescription = string.Empty;
    /// <summary>
    /// Text for the start of the level, read by whatever code shows the opening dialogue. It is a
    /// stored string, not a lookup, so its language is fixed at the moment GetLocalizedTexts last
    /// matched a name.
    /// </summary>
    [HideInInspector]
    public string levelStartDialogue = string.Empty;
    /// <summary>
    /// Lose-dialogue text. Like the other fields it keeps the string from the last matched level
    /// until another match overwrites it, so a stale value can survive a call with an unknown name.
    /// </summary>
    [HideInInspector]
    public string levelLoseDialogue = string.Empty;
    /// <summary>
    /// Win-dialogue text, assigned last in every case. If an earlier lookup in a case threw, this
    /// field would still hold the previous level's text.
    /// </summary>
    [HideInInspector]
    public string levelWinDialogue = string.Empty;

    /// <summary>
    /// Entry point for callers and the public way to load texts. It adds no checks or state of its
    /// own, so calling Init and calling GetLocalizedTexts directly have the same effect.
    /// </summary>
    public void Init(string name)
    {
        // Delegates straight to the lookup. Because the lookup reads texts at call time, Init must
        // run after the localization data and the current language are ready, or the stored
        // strings reflect whatever state they had then.
        GetLocalizedTexts(name);
    }

    /// <summary>
    /// Sets all five fields from the table row set that matches name. Calling it again with the
    /// same name re-reads the rows, which is how the texts can be refreshed after a language
    /// change. The strings are copied into fields, not bound live.
    /// </summary>
    public void GetLocalizedTexts(string name)
    {
        // A C# switch on a string compares with ordinal, case-sensitive equality: "skulls.easy"
        // matches but "Skulls.easy" does not. Spaces, dots, plus signs and parentheses in the
        // labels must match character for character. A null name matches none of these cases and
        // does not throw. With no default branch, an unmatched name returns without touching any
        // field.
        switch (name)
        {
            // First of five Level_CactusLady cases. Here the leading digit of the name matches the
            // row suffix: "1_intro-booze" reads the _01 rows. Note that "1_intro-booze" and
            // "1_intro-feelings" differ after the digit, so each picks a different table.
            case "1_intro-booze":
                // Every case assigns the fields in the same order: name, description, start, lose,
                // win. Each call passes a row id enum member from the chosen table, so a
                // misspelled or removed row id fails at compile time rather than at run time.
                levelName = LocalizeText.GetTextOnRow(Google2u.Level_CactusLady.rowIds.LevelName_01);
                levelDescription = LocalizeText.GetTextOnRow(Google2u.Level_CactusLady.rowIds.LevelDescription_01);
                levelStartDialogue = LocalizeText.GetTextOnRow(Google2u.Level_CactusLady.rowIds.LevelStartDialogue_01);
                levelLoseDialogue = LocalizeText.GetTextOnRow(Google2u.Level_CactusLady.rowIds.LevelLoseDialogue_01);
                levelWinDialogue = LocalizeText.GetTextOnRow(Google2u.Level_CactusLady.rowIds.LevelWinDialogue_01);
                // C# forbids falling through from one non-empty case to the next, so each break is
                // required. Removing one is a compile error rather than a silent merge of two
                // levels.
                break;
            // "2_pills-booze" reads the CactusLady _02 rows; the leading 2 again lines up with the
            // suffix.
            case "2_pills-booze":
                levelName = LocalizeText.GetTextOnRow(Google2u.Level_CactusLady.rowIds.LevelName_02);
                levelDescription = LocalizeText.GetTextOnRow(Google2u.Level_CactusLady.rowIds.LevelDescription_02);
                levelStartDialogue = LocalizeText.GetTextOnRow(Google2u.Level_CactusLady.rowIds.LevelStartDialogue_02);
                levelLoseDialogue = LocalizeText.GetTextOnRow(Google2u.Level_CactusLady.rowIds.LevelLoseDialogue_02);
                levelWinDialogue = LocalizeText.GetTextOnRow(Google2u.Level_CactusLady.rowIds.LevelWinDialogue_02);
                break;
            // This label uses underscores where the first two CactusLady labels use hyphens. A
            // caller passing "3_forest-fun" would match nothing and keep the old texts.
            case "3_forest_fun":
                levelName = LocalizeText.GetTextOnRow(Google2u.Level_CactusLady.rowIds.LevelName_03);
                levelDescription = LocalizeText.GetTextOnRow(Google2u.Level_CactusLady.rowIds.LevelDescription_03);
                levelStartDialogue = LocalizeText.GetTextOnRow(Google2u.Level_CactusLady.rowIds.LevelStartDialogue_03);
                levelLoseDialogue = LocalizeText.GetTextOnRow(Google2u.Level_CactusLady.rowIds.LevelLoseDialogue_03);
                levelWinDialogue = LocalizeText.GetTextOnRow(Google2u.Level_CactusLady.rowIds.LevelWinDialogue_03);
                break;
            // "4_dark_times" reads the CactusLady _04 rows.
            case "4_dark_times":
                levelName = LocalizeText.GetTextOnRow(Google2u.Level_CactusLady.rowIds.LevelName_04);
                levelDescription = LocalizeText.GetTextOnRow(Google2u.Level_CactusLady.rowIds.LevelDescription_04);
                levelStartDialogue = LocalizeText.GetTextOnRow(Google2u.Level_CactusLady.rowIds.LevelStartDialogue_04);
                levelLoseDialogue = LocalizeText.GetTextOnRow(Google2u.Level_CactusLady.rowIds.LevelLoseDialogue_04);
                levelWinDialogue = LocalizeText.GetTextOnRow(Google2u.Level_CactusLady.rowIds.LevelWinDialogue_04);
                break;
            // Last CactusLady case: "5_drugs_review" maps to the _05 rows. Adding a sixth level
            // for this table needs both a new case here and a matching row id in Level_CactusLady.
            case "5_drugs_review":
                levelName = LocalizeText.GetTextOnRow(Google2u.Level_CactusLady.rowIds.LevelName_05);
                levelDescription = LocalizeText.GetTextOnRow(Google2u.Level_CactusLady.rowIds.LevelDescription_05);
                levelStartDialogue = LocalizeText.GetTextOnRow(Google2u.Level_CactusLady.rowIds.LevelStartDialogue_05);
                levelLoseDialogue = LocalizeText.GetTextOnRow(Google2u.Level_CactusLady.rowIds.LevelLoseDialogue_05);
                levelWinDialogue = LocalizeText.GetTextOnRow(Google2u.Level_CactusLady.rowIds.LevelWinDialogue_05);
                break;

            // Start of the Level_MrMuffers group. Its _01 to _05 suffixes restart at 1, so the row
            // number alone never identifies a level; the table class and the suffix together do.
            case "1_intro-feelings":
                levelName = LocalizeText.GetTextOnRow(Google2u.Level_MrMuffers.rowIds.LevelName_01);
                levelDescription = LocalizeText.GetTextOnRow(Google2u.Level_MrMuffers.rowIds.LevelDescription_01);
                levelStartDialogue = LocalizeText.GetTextOnRow(Google2u.Level_MrMuffers.rowIds.LevelStartDialogue_01);
                levelLoseDialogue = LocalizeText.GetTextOnRow(Google2u.Level_MrMuffers.rowIds.LevelLoseDialogue_01);
                levelWinDialogue = LocalizeText.GetTextOnRow(Google2u.Level_MrMuffers.rowIds.LevelWinDialogue_01);
                break;
            // "2_more-feelings" reads MrMuffers _02.
            case "2_more-feelings":
                levelName = LocalizeText.GetTextOnRow(Google2u.Level_MrMuffers.rowIds.LevelName_02);
                levelDescription = LocalizeText.GetTextOnRow(Google2u.Level_MrMuffers.rowIds.LevelDescription_02);
                levelStartDialogue = LocalizeText.GetTextOnRow(Google2u.Level_MrMuffers.rowIds.LevelStartDialogue_02);
                levelLoseDialogue = LocalizeText.GetTextOnRow(Google2u.Level_MrMuffers.rowIds.LevelLoseDialogue_02);
                levelWinDialogue = LocalizeText.GetTextOnRow(Google2u.Level_MrMuffers.rowIds.LevelWinDialogue_02);
                break;
            // The label contains a dot and a capital R, both significant to the case-sensitive
            // match. It reads the MrMuffers _03 rows.
            case "3_Repressed.easy":
                levelName = LocalizeText.GetTextOnRow(Google2u.Level_MrMuffers.rowIds.LevelName_03);
                levelDescription = LocalizeText.GetTextOnRow(Google2u.Level_MrMuffers.rowIds.LevelDescription_03);
                levelStartDialogue = LocalizeText.GetTextOnRow(Google2u.Level_MrMuffers.rowIds.LevelStartDialogue_03);
                levelLoseDialogue = LocalizeText.GetTextOnRow(Google2u.Level_MrMuffers.rowIds.LevelLoseDialogue_03);
                levelWinDialogue = LocalizeText.GetTextOnRow(Google2u.Level_MrMuffers.rowIds.LevelWinDialogue_03);
                break;
            // "4_Gifts" with a capital G reads MrMuffers _04; "4_gifts" would not match.
            case "4_Gifts":
                levelName = LocalizeText.GetTextOnRow(Google2u.Level_MrMuffers.rowIds.LevelName_04);
                levelDescription = LocalizeText.GetTextOnRow(Google2u.Level_MrMuffers.rowIds.LevelDescription_04);
                levelStartDialogue = LocalizeText.GetTextOnRow(Google2u.Level_MrMuffers.rowIds.LevelStartDialogue_04);
                levelLoseDialogue = LocalizeText.GetTextOnRow(Google2u.Level_MrMuffers.rowIds.LevelLoseDialogue_04);
                levelWinDialogue = LocalizeText.GetTextOnRow(Google2u.Level_MrMuffers.rowIds.LevelWinDialogue_04);
                break;
            // "5_Clowntime" reads MrMuffers _05, the last row this switch uses from that table.
            case "5_Clowntime":
                levelName = LocalizeText.GetTextOnRow(Google2u.Level_MrMuffers.rowIds.LevelName_05);
                levelDescription = LocalizeText.GetTextOnRow(Google2u.Level_MrMuffers.rowIds.LevelDescription_05);
                levelStartDialogue = LocalizeText.GetTextOnRow(Google2u.Level_MrMuffers.rowIds.LevelStartDialogue_05);
                levelLoseDialogue = LocalizeText.GetTextOnRow(Google2u.Level_MrMuffers.rowIds.LevelLoseDialogue_05);
                levelWinDialogue = LocalizeText.GetTextOnRow(Google2u.Level_MrMuffers.rowIds.LevelWinDialogue_05);
                break;
            // Level_Pop group, rows _01 to _05. The dot in "1_fastdrops.intro" is a literal
            // character of the label, not a separator the code interprets.
            case "1_fastdrops.intro":
                levelName = LocalizeText.GetTextOnRow(Google2u.Level_Pop.rowIds.LevelName_01);
                levelDescription = LocalizeText.GetTextOnRow(Google2u.Level_Pop.rowIds.LevelDescription_01);
                levelStartDialogue = LocalizeText.GetTextOnRow(Google2u.Level_Pop.rowIds.LevelStartDialogue_01);
                levelLoseDialogue = LocalizeText.GetTextOnRow(Google2u.Level_Pop.rowIds.LevelLoseDialogue_01);
                levelWinDialogue = LocalizeText.GetTextOnRow(Google2u.Level_Pop.rowIds.LevelWinDialogue_01);
                break;
            // "2_fastdrops.harder" reads Pop _02.
            case "2_fastdrops.harder":
                levelName = LocalizeText.GetTextOnRow(Google2u.Level_Pop.rowIds.LevelName_02);
                levelDescription = LocalizeText.GetTextOnRow(Google2u.Level_Pop.rowIds.LevelDescription_02);
                levelStartDialogue = LocalizeText.GetTextOnRow(Google2u.Level_Pop.rowIds.LevelStartDialogue_02);
                levelLoseDialogue = LocalizeText.GetTextOnRow(Google2u.Level_Pop.rowIds.LevelLoseDialogue_02);
                levelWinDialogue = LocalizeText.GetTextOnRow(Google2u.Level_Pop.rowIds.LevelWinDialogue_02);
                break;
            // "3_clocks.intro" reads Pop _03.
            case "3_clocks.intro":
                levelName = LocalizeText.GetTextOnRow(Google2u.Level_Pop.rowIds.LevelName_03);
                levelDescription = LocalizeText.GetTextOnRow(Google2u.Level_Pop.rowIds.LevelDescription_03);
                levelStartDialogue = LocalizeText.GetTextOnRow(Google2u.Level_Pop.rowIds.LevelStartDialogue_03);
                levelLoseDialogue = LocalizeText.GetTextOnRow(Google2u.Level_Pop.rowIds.LevelLoseDialogue_03);
                levelWinDialogue = LocalizeText.GetTextOnRow(Google2u.Level_Pop.rowIds.LevelWinDialogue_03);
                break;
            // "4_clocks.hard" reads Pop _04.
            case "4_clocks.hard":
                levelName = LocalizeText.GetTextOnRow(Google2u.Level_Pop.rowIds.LevelName_04);
                levelDescription = LocalizeText.GetTextOnRow(Google2u.Level_Pop.rowIds.LevelDescription_04);
                levelStartDialogue = LocalizeText.GetTextOnRow(Google2u.Level_Pop.rowIds.LevelStartDialogue_04);
                levelLoseDialogue = LocalizeText.GetTextOnRow(Google2u.Level_Pop.rowIds.LevelLoseDialogue_04);
                levelWinDialogue = LocalizeText.GetTextOnRow(Google2u.Level_Pop.rowIds.LevelWinDialogue_04);
                break;
            // "5_final_pop" reads Pop _05.
            case "5_final_pop":
                levelName = LocalizeText.GetTextOnRow(Google2u.Level_Pop.rowIds.LevelName_05);
                levelDescription = LocalizeText.GetTextOnRow(Google2u.Level_Pop.rowIds.LevelDescription_05);
                levelStartDialogue = LocalizeText.GetTextOnRow(Google2u.Level_Pop.rowIds.LevelStartDialogue_05);
                levelLoseDialogue = LocalizeText.GetTextOnRow(Google2u.Level_Pop.rowIds.LevelLoseDialogue_05);
                levelWinDialogue = LocalizeText.GetTextOnRow(Google2u.Level_Pop.rowIds.LevelWinDialogue_05);
                break;
            // Level_Ronk group. This table is read through suffix _06, one more row than the
            // CactusLady, MrMuffers and Pop groups.
            case "1_bone.intro":
                levelName = LocalizeText.GetTextOnRow(Google2u.Level_Ronk.rowIds.LevelName_01);
                levelDescription = LocalizeText.GetTextOnRow(Google2u.Level_Ronk.rowIds.LevelDescription_01);
                levelStartDialogue = LocalizeText.GetTextOnRow(Google2u.Level_Ronk.rowIds.LevelStartDialogue_01);
                levelLoseDialogue = LocalizeText.GetTextOnRow(Google2u.Level_Ronk.rowIds.LevelLoseDialogue_01);
                levelWinDialogue = LocalizeText.GetTextOnRow(Google2u.Level_Ronk.rowIds.LevelWinDialogue_01);
                break;
            // The label includes a space before the 1: "2_ronktest 1" matches, but "2_ronktest1"
            // does not. It reads Ronk _02, so the trailing 1 in the label is not the row number.
            case "2_ronktest 1":
                levelName = LocalizeText.GetTextOnRow(Google2u.Level_Ronk.rowIds.LevelName_02);
                levelDescription = LocalizeText.GetTextOnRow(Google2u.Level_Ronk.rowIds.LevelDescription_02);
                levelStartDialogue = LocalizeText.GetTextOnRow(Google2u.Level_Ronk.rowIds.LevelStartDialogue_02);
                levelLoseDialogue = LocalizeText.GetTextOnRow(Google2u.Level_Ronk.rowIds.LevelLoseDialogue_02);
                levelWinDialogue = LocalizeText.GetTextOnRow(Google2u.Level_Ronk.rowIds.LevelWinDialogue_02);
                break;
            // "3_ronktest 2" reads Ronk _03: the suffix follows the leading digit, not the
            // trailing one. For example, trailing 2 plus one gives _03 here.
            case "3_ronktest 2":
                levelName = LocalizeText.GetTextOnRow(Google2u.Level_Ronk.rowIds.LevelName_03);
                levelDescription = LocalizeText.GetTextOnRow(Google2u.Level_Ronk.rowIds.LevelDescription_03);
                levelStartDialogue = LocalizeText.GetTextOnRow(Google2u.Level_Ronk.rowIds.LevelStartDialogue_03);
                levelLoseDialogue = LocalizeText.GetTextOnRow(Google2u.Level_Ronk.rowIds.LevelLoseDialogue_03);
                levelWinDialogue = LocalizeText.GetTextOnRow(Google2u.Level_Ronk.rowIds.LevelWinDialogue_03);
                break;
            // "4_ronktest 3" reads Ronk _04, keeping the same offset of one between the trailing
            // number and the suffix.
            case "4_ronktest 3":
                levelName = LocalizeText.GetTextOnRow(Google2u.Level_Ronk.rowIds.LevelName_04);
                levelDescription = LocalizeText.GetTextOnRow(Google2u.Level_Ronk.rowIds.LevelDescription_04);
                levelStartDialogue = LocalizeText.GetTextOnRow(Google2u.Level_Ronk.rowIds.LevelStartDialogue_04);
                levelLoseDialogue = LocalizeText.GetTextOnRow(Google2u.Level_Ronk.rowIds.LevelLoseDialogue_04);
                levelWinDialogue = LocalizeText.GetTextOnRow(Google2u.Level_Ronk.rowIds.LevelWinDialogue_04);
                break;
            // "5_final_ronk" reads Ronk _05.
            case "5_final_ronk":
                levelName = LocalizeText.GetTextOnRow(Google2u.Level_Ronk.rowIds.LevelName_05);
                levelDescription = LocalizeText.GetTextOnRow(Google2u.Level_Ronk.rowIds.LevelDescription_05);
                levelStartDialogue = LocalizeText.GetTextOnRow(Google2u.Level_Ronk.rowIds.LevelStartDialogue_05);
                levelLoseDialogue = LocalizeText.GetTextOnRow(Google2u.Level_Ronk.rowIds.LevelLoseDialogue_05);
                levelWinDialogue = LocalizeText.GetTextOnRow(Google2u.Level_Ronk.rowIds.LevelWinDialogue_05);
                break;
            // This label has no leading digit, yet it reads the Ronk _06 rows. The row suffix
            // cannot be derived from the name, so a renamed level here must have its label changed
            // by hand.
            case "ronky_test_zone":
                levelName = LocalizeText.GetTextOnRow(Google2u.Level_Ronk.rowIds.LevelName_06);
                levelDescription = LocalizeText.GetTextOnRow(Google2u.Level_Ronk.rowIds.LevelDescription_06);
                levelStartDialogue = LocalizeText.GetTextOnRow(Google2u.Level_Ronk.rowIds.LevelStartDialogue_06);
                levelLoseDialogue = LocalizeText.GetTextOnRow(Google2u.Level_Ronk.rowIds.LevelLoseDialogue_06);
                levelWinDialogue = LocalizeText.GetTextOnRow(Google2u.Level_Ronk.rowIds.LevelWinDialogue_06);
                break;
            // Level_Sheepy group, which runs to suffix _07, the highest in this switch.
            case "1_pizza.easy":
                levelName = LocalizeText.GetTextOnRow(Google2u.Level_Sheepy.rowIds.LevelName_01);
                levelDescription = LocalizeText.GetTextOnRow(Google2u.Level_Sheepy.rowIds.LevelDescription_01);
                levelStartDialogue = LocalizeText.GetTextOnRow(Google2u.Level_Sheepy.rowIds.LevelStartDialogue_01);
                levelLoseDialogue = LocalizeText.GetTextOnRow(Google2u.Level_Sheepy.rowIds.LevelLoseDialogue_01);
                levelWinDialogue = LocalizeText.GetTextOnRow(Google2u.Level_Sheepy.rowIds.LevelWinDialogue_01);
                break;
            // The plus sign is part of the exact label; "2_cheese+crackers" reads Sheepy _02.
            case "2_cheese+crackers":
                levelName = LocalizeText.GetTextOnRow(Google2u.Level_Sheepy.rowIds.LevelName_02);
                levelDescription = LocalizeText.GetTextOnRow(Google2u.Level_Sheepy.rowIds.LevelDescription_02);
                levelStartDialogue = LocalizeText.GetTextOnRow(Google2u.Level_Sheepy.rowIds.LevelStartDialogue_02);
                levelLoseDialogue = LocalizeText.GetTextOnRow(Google2u.Level_Sheepy.rowIds.LevelLoseDialogue_02);
                levelWinDialogue = LocalizeText.GetTextOnRow(Google2u.Level_Sheepy.rowIds.LevelWinDialogue_02);
                break;
            // "3_bread" reads Sheepy _03.
            case "3_bread":
                levelName = LocalizeText.GetTextOnRow(Google2u.Level_Sheepy.rowIds.LevelName_03);
                levelDescription = LocalizeText.GetTextOnRow(Google2u.Level_Sheepy.rowIds.LevelDescription_03);
                levelStartDialogue = LocalizeText.GetTextOnRow(Google2u.Level_Sheepy.rowIds.LevelStartDialogue_03);
                levelLoseDialogue = LocalizeText.GetTextOnRow(Google2u.Level_Sheepy.rowIds.LevelLoseDialogue_03);
                levelWinDialogue = LocalizeText.GetTextOnRow(Google2u.Level_Sheepy.rowIds.LevelWinDialogue_03);
                break;
            // "4_all_carbs" reads Sheepy _04. It differs from the next label only by a trailing
            // plus, so both must be typed exactly to reach the intended rows.
            case "4_all_carbs":
                levelName = LocalizeText.GetTextOnRow(Google2u.Level_Sheepy.rowIds.LevelName_04);
                levelDescription = LocalizeText.GetTextOnRow(Google2u.Level_Sheepy.rowIds.LevelDescription_04);
                levelStartDialogue = LocalizeText.GetTextOnRow(Google2u.Level_Sheepy.rowIds.LevelStartDialogue_04);
                levelLoseDialogue = LocalizeText.GetTextOnRow(Google2u.Level_Sheepy.rowIds.LevelLoseDialogue_04);
                levelWinDialogue = LocalizeText.GetTextOnRow(Google2u.Level_Sheepy.rowIds.LevelWinDialogue_04);
                break;
            // "5_all_carbs+" reads Sheepy _05.
            case "5_all_carbs+":
                levelName = LocalizeText.GetTextOnRow(Google2u.Level_Sheepy.rowIds.LevelName_05);
                levelDescription = LocalizeText.GetTextOnRow(Google2u.Level_Sheepy.rowIds.LevelDescription_05);
                levelStartDialogue = LocalizeText.GetTextOnRow(Google2u.Level_Sheepy.rowIds.LevelStartDialogue_05);
                levelLoseDialogue = LocalizeText.GetTextOnRow(Google2u.Level_Sheepy.rowIds.LevelLoseDialogue_05);
                levelWinDialogue = LocalizeText.GetTextOnRow(Google2u.Level_Sheepy.rowIds.LevelWinDialogue_05);
                break;
            // No leading digit; "eat_food" is mapped to Sheepy _06 purely by this case.
            case "eat_food":
                levelName = LocalizeText.GetTextOnRow(Google2u.Level_Sheepy.rowIds.LevelName_06);
                levelDescription = LocalizeText.GetTextOnRow(Google2u.Level_Sheepy.rowIds.LevelDescription_06);
                levelStartDialogue = LocalizeText.GetTextOnRow(Google2u.Level_Sheepy.rowIds.LevelStartDialogue_06);
                levelLoseDialogue = LocalizeText.GetTextOnRow(Google2u.Level_Sheepy.rowIds.LevelLoseDialogue_06);
                levelWinDialogue = LocalizeText.GetTextOnRow(Google2u.Level_Sheepy.rowIds.LevelWinDialogue_06);
                break;
            // Also undigited; "pizza+cheese+crackers" reads Sheepy _07. The similar
            // "2_cheese+crackers" reads _02, so these two must not be confused when labels are
            // edited.
            case "pizza+cheese+crackers":
                levelName = LocalizeText.GetTextOnRow(Google2u.Level_Sheepy.rowIds.LevelName_07);
                levelDescription = LocalizeText.GetTextOnRow(Google2u.Level_Sheepy.rowIds.LevelDescription_07);
                levelStartDialogue = LocalizeText.GetTextOnRow(Google2u.Level_Sheepy.rowIds.LevelStartDialogue_07);
                levelLoseDialogue = LocalizeText.GetTextOnRow(Google2u.Level_Sheepy.rowIds.LevelLoseDialogue_07);
                levelWinDialogue = LocalizeText.GetTextOnRow(Google2u.Level_Sheepy.rowIds.LevelWinDialogue_07);
                break;
            // Level_Toasty group, which also runs to suffix _07.
            case "1_skulls.intro":
                levelName = LocalizeText.GetTextOnRow(Google2u.Level_Toasty.rowIds.LevelName_01);
                levelDescription = LocalizeText.GetTextOnRow(Google2u.Level_Toasty.rowIds.LevelDescription_01);
                levelStartDialogue = LocalizeText.GetTextOnRow(Google2u.Level_Toasty.rowIds.LevelStartDialogue_01);
                levelLoseDialogue = LocalizeText.GetTextOnRow(Google2u.Level_Toasty.rowIds.LevelLoseDialogue_01);
                levelWinDialogue = LocalizeText.GetTextOnRow(Google2u.Level_Toasty.rowIds.LevelWinDialogue_01);
                break;
            // "2_tombstone" reads Toasty _02.
            case "2_tombstone":
                levelName = LocalizeText.GetTextOnRow(Google2u.Level_Toasty.rowIds.LevelName_02);
                levelDescription = LocalizeText.GetTextOnRow(Google2u.Level_Toasty.rowIds.LevelDescription_02);
                levelStartDialogue = LocalizeText.GetTextOnRow(Google2u.Level_Toasty.rowIds.LevelStartDialogue_02);
                levelLoseDialogue = LocalizeText.GetTextOnRow(Google2u.Level_Toasty.rowIds.LevelLoseDialogue_02);
                levelWinDialogue = LocalizeText.GetTextOnRow(Google2u.Level_Toasty.rowIds.LevelWinDialogue_02);
                break;
            // "3_ghost" reads Toasty _03.
            case "3_ghost":
                levelName = LocalizeText.GetTextOnRow(Google2u.Level_Toasty.rowIds.LevelName_03);
                levelDescription = LocalizeText.GetTextOnRow(Google2u.Level_Toasty.rowIds.LevelDescription_03);
                levelStartDialogue = LocalizeText.GetTextOnRow(Google2u.Level_Toasty.rowIds.LevelStartDialogue_03);
                levelLoseDialogue = LocalizeText.GetTextOnRow(Google2u.Level_Toasty.rowIds.LevelLoseDialogue_03);
                levelWinDialogue = LocalizeText.GetTextOnRow(Google2u.Level_Toasty.rowIds.LevelWinDialogue_03);
                break;
            // "4_skull+ghost+tombstone" reads Toasty _04; note "skull" is singular here while
            // other Toasty labels use "skulls".
            case "4_skull+ghost+tombstone":
                levelName = LocalizeText.GetTextOnRow(Google2u.Level_Toasty.rowIds.LevelName_04);
                levelDescription = LocalizeText.GetTextOnRow(Google2u.Level_Toasty.rowIds.LevelDescription_04);
                levelStartDialogue = LocalizeText.GetTextOnRow(Google2u.Level_Toasty.rowIds.LevelStartDialogue_04);
                levelLoseDialogue = LocalizeText.GetTextOnRow(Google2u.Level_Toasty.rowIds.LevelLoseDialogue_04);
                levelWinDialogue = LocalizeText.GetTextOnRow(Google2u.Level_Toasty.rowIds.LevelWinDialogue_04);
                break;
            // "5_skulls.hard" reads Toasty _05.
            case "5_skulls.hard":
                levelName = LocalizeText.GetTextOnRow(Google2u.Level_Toasty.rowIds.LevelName_05);
                levelDescription = LocalizeText.GetTextOnRow(Google2u.Level_Toasty.rowIds.LevelDescription_05);
                levelStartDialogue = LocalizeText.GetTextOnRow(Google2u.Level_Toasty.rowIds.LevelStartDialogue_05);
                levelLoseDialogue = LocalizeText.GetTextOnRow(Google2u.Level_Toasty.rowIds.LevelLoseDialogue_05);
                levelWinDialogue = LocalizeText.GetTextOnRow(Google2u.Level_Toasty.rowIds.LevelWinDialogue_05);
                break;
            // Starts with a capital S and contains a space; it reads Toasty _06. The trailing 1 in
            // the label is not the row suffix.
            case "Skulls+everything 1":
                levelName = LocalizeText.GetTextOnRow(Google2u.Level_Toasty.rowIds.LevelName_06);
                levelDescription = LocalizeText.GetTextOnRow(Google2u.Level_Toasty.rowIds.LevelDescription_06);
                levelStartDialogue = LocalizeText.GetTextOnRow(Google2u.Level_Toasty.rowIds.LevelStartDialogue_06);
                levelLoseDialogue = LocalizeText.GetTextOnRow(Google2u.Level_Toasty.rowIds.LevelLoseDialogue_06);
                levelWinDialogue = LocalizeText.GetTextOnRow(Google2u.Level_Toasty.rowIds.LevelWinDialogue_06);
                break;
            // Lower-case "skulls.easy" with no leading digit reads Toasty _07. It sits after the
            // hard variant in the table even though the name suggests an easier level, so order in
            // the table tells nothing about difficulty.
            case "skulls.easy":
                levelName = LocalizeText.GetTextOnRow(Google2u.Level_Toasty.rowIds.LevelName_07);
                levelDescription = LocalizeText.GetTextOnRow(Google2u.Level_Toasty.rowIds.LevelDescription_07);
                levelStartDialogue = LocalizeText.GetTextOnRow(Google2u.Level_Toasty.rowIds.LevelStartDialogue_07);
                levelLoseDialogue = LocalizeText.GetTextOnRow(Google2u.Level_Toasty.rowIds.LevelLoseDialogue_07);
                levelWinDialogue = LocalizeText.GetTextOnRow(Google2u.Level_Toasty.rowIds.LevelWinDialogue_07);
                break;
            // Level_Sampson group, rows _01 to _05, each reached by a label whose leading digit
            // equals the suffix.
            case "1_mono-feelings":
                levelName = LocalizeText.GetTextOnRow(Google2u.Level_Sampson.rowIds.LevelName_01);
                levelDescription = LocalizeText.GetTextOnRow(Google2u.Level_Sampson.rowIds.LevelDescription_01);
                levelStartDialogue = LocalizeText.GetTextOnRow(Google2u.Level_Sampson.rowIds.LevelStartDialogue_01);
                levelLoseDialogue = LocalizeText.GetTextOnRow(Google2u.Level_Sampson.rowIds.LevelLoseDialogue_01);
                levelWinDialogue = LocalizeText.GetTextOnRow(Google2u.Level_Sampson.rowIds.LevelWinDialogue_01);
                break;
            // "2_mono-happy" reads Sampson _02.
            case "2_mono-happy":
                levelName = LocalizeText.GetTextOnRow(Google2u.Level_Sampson.rowIds.LevelName_02);
                levelDescription = LocalizeText.GetTextOnRow(Google2u.Level_Sampson.rowIds.LevelDescription_02);
                levelStartDialogue = LocalizeText.GetTextOnRow(Google2u.Level_Sampson.rowIds.LevelStartDialogue_02);
                levelLoseDialogue = LocalizeText.GetTextOnRow(Google2u.Level_Sampson.rowIds.LevelLoseDialogue_02);
                levelWinDialogue = LocalizeText.GetTextOnRow(Google2u.Level_Sampson.rowIds.LevelWinDialogue_02);
                break;
            // "3_tears" reads Sampson _03.
            case "3_tears":
                levelName = LocalizeText.GetTextOnRow(Google2u.Level_Sampson.rowIds.LevelName_03);
                levelDescription = LocalizeText.GetTextOnRow(Google2u.Level_Sampson.rowIds.LevelDescription_03);
                levelStartDialogue = LocalizeText.GetTextOnRow(Google2u.Level_Sampson.rowIds.LevelStartDialogue_03);
                levelLoseDialogue = LocalizeText.GetTextOnRow(Google2u.Level_Sampson.rowIds.LevelLoseDialogue_03);
                levelWinDialogue = LocalizeText.GetTextOnRow(Google2u.Level_Sampson.rowIds.LevelWinDialogue_03);
                break;
            // "4_happy-crying" reads Sampson _04.
            case "4_happy-crying":
                levelName = LocalizeText.GetTextOnRow(Google2u.Level_Sampson.rowIds.LevelName_04);
                levelDescription = LocalizeText.GetTextOnRow(Google2u.Level_Sampson.rowIds.LevelDescription_04);
                levelStartDialogue = LocalizeText.GetTextOnRow(Google2u.Level_Sampson.rowIds.LevelStartDialogue_04);
                levelLoseDialogue = LocalizeText.GetTextOnRow(Google2u.Level_Sampson.rowIds.LevelLoseDialogue_04);
                levelWinDialogue = LocalizeText.GetTextOnRow(Google2u.Level_Sampson.rowIds.LevelWinDialogue_04);
                break;
            // "5_meditation" reads Sampson _05.
            case "5_meditation":
                levelName = LocalizeText.GetTextOnRow(Google2u.Level_Sampson.rowIds.LevelName_05);
                levelDescription = LocalizeText.GetTextOnRow(Google2u.Level_Sampson.rowIds.LevelDescription_05);
                levelStartDialogue = LocalizeText.GetTextOnRow(Google2u.Level_Sampson.rowIds.LevelStartDialogue_05);
                levelLoseDialogue = LocalizeText.GetTextOnRow(Google2u.Level_Sampson.rowIds.LevelLoseDialogue_05);
                levelWinDialogue = LocalizeText.GetTextOnRow(Google2u.Level_Sampson.rowIds.LevelWinDialogue_05);
                break;
            // Level_Dimbo group, rows _01 to _05 with underscores throughout the labels.
            case "1_farm_life":
                levelName = LocalizeText.GetTextOnRow(Google2u.Level_Dimbo.rowIds.LevelName_01);
                levelDescription = LocalizeText.GetTextOnRow(Google2u.Level_Dimbo.rowIds.LevelDescription_01);
                levelStartDialogue = LocalizeText.GetTextOnRow(Google2u.Level_Dimbo.rowIds.LevelStartDialogue_01);
                levelLoseDialogue = LocalizeText.GetTextOnRow(Google2u.Level_Dimbo.rowIds.LevelLoseDialogue_01);
                levelWinDialogue = LocalizeText.GetTextOnRow(Google2u.Level_Dimbo.rowIds.LevelWinDialogue_01);
                break;
            // "2_chicken_love" reads Dimbo _02.
            case "2_chicken_love":
                levelName = LocalizeText.GetTextOnRow(Google2u.Level_Dimbo.rowIds.LevelName_02);
                levelDescription = LocalizeText.GetTextOnRow(Google2u.Level_Dimbo.rowIds.LevelDescription_02);
                levelStartDialogue = LocalizeText.GetTextOnRow(Google2u.Level_Dimbo.rowIds.LevelStartDialogue_02);
                levelLoseDialogue = LocalizeText.GetTextOnRow(Google2u.Level_Dimbo.rowIds.LevelLoseDialogue_02);
                levelWinDialogue = LocalizeText.GetTextOnRow(Google2u.Level_Dimbo.rowIds.LevelWinDialogue_02);
                break;
            // "3_unrequited_love" reads Dimbo _03.
            case "3_unrequited_love":
                levelName = LocalizeText.GetTextOnRow(Google2u.Level_Dimbo.rowIds.LevelName_03);
                levelDescription = LocalizeText.GetTextOnRow(Google2u.Level_Dimbo.rowIds.LevelDescription_03);
                levelStartDialogue = LocalizeText.GetTextOnRow(Google2u.Level_Dimbo.rowIds.LevelStartDialogue_03);
                levelLoseDialogue = LocalizeText.GetTextOnRow(Google2u.Level_Dimbo.rowIds.LevelLoseDialogue_03);
                levelWinDialogue = LocalizeText.GetTextOnRow(Google2u.Level_Dimbo.rowIds.LevelWinDialogue_03);
                break;
            // "4_hot_date" reads Dimbo _04.
            case "4_hot_date":
                levelName = LocalizeText.GetTextOnRow(Google2u.Level_Dimbo.rowIds.LevelName_04);
                levelDescription = LocalizeText.GetTextOnRow(Google2u.Level_Dimbo.rowIds.LevelDescription_04);
                levelStartDialogue = LocalizeText.GetTextOnRow(Google2u.Level_Dimbo.rowIds.LevelStartDialogue_04);
                levelLoseDialogue = LocalizeText.GetTextOnRow(Google2u.Level_Dimbo.rowIds.LevelLoseDialogue_04);
                levelWinDialogue = LocalizeText.GetTextOnRow(Google2u.Level_Dimbo.rowIds.LevelWinDialogue_04);
                break;
            // "5_clowny_burger" reads Dimbo _05.
            case "5_clowny_burger":
                levelName = LocalizeText.GetTextOnRow(Google2u.Level_Dimbo.rowIds.LevelName_05);
                levelDescription = LocalizeText.GetTextOnRow(Google2u.Level_Dimbo.rowIds.LevelDescription_05);
                levelStartDialogue = LocalizeText.GetTextOnRow(Google2u.Level_Dimbo.rowIds.LevelStartDialogue_05);
                levelLoseDialogue = LocalizeText.GetTextOnRow(Google2u.Level_Dimbo.rowIds.LevelLoseDialogue_05);
                levelWinDialogue = LocalizeText.GetTextOnRow(Google2u.Level_Dimbo.rowIds.LevelWinDialogue_05);
                break;
            // Level_DrMeep group. Each label embeds the "drmeep." prefix after its digit, and the
            // digit again gives the suffix: "1_drmeep.stars" reads _01.
            case "1_drmeep.stars":
                levelName = LocalizeText.GetTextOnRow(Google2u.Level_DrMeep.rowIds.LevelName_01);
                levelDescription = LocalizeText.GetTextOnRow(Google2u.Level_DrMeep.rowIds.LevelDescription_01);
                levelStartDialogue = LocalizeText.GetTextOnRow(Google2u.Level_DrMeep.rowIds.LevelStartDialogue_01);
                levelLoseDialogue = LocalizeText.GetTextOnRow(Google2u.Level_DrMeep.rowIds.LevelLoseDialogue_01);
                levelWinDialogue = LocalizeText.GetTextOnRow(Google2u.Level_DrMeep.rowIds.LevelWinDialogue_01);
                break;
            // "2_drmeep.foot" reads DrMeep _02.
            case "2_drmeep.foot":
                levelName = LocalizeText.GetTextOnRow(Google2u.Level_DrMeep.rowIds.LevelName_02);
                levelDescription = LocalizeText.GetTextOnRow(Google2u.Level_DrMeep.rowIds.LevelDescription_02);
                levelStartDialogue = LocalizeText.GetTextOnRow(Google2u.Level_DrMeep.rowIds.LevelStartDialogue_02);
                levelLoseDialogue = LocalizeText.GetTextOnRow(Google2u.Level_DrMeep.rowIds.LevelLoseDialogue_02);
                levelWinDialogue = LocalizeText.GetTextOnRow(Google2u.Level_DrMeep.rowIds.LevelWinDialogue_02);
                break;
            // "3_drmeep.hand" reads DrMeep _03.
            case "3_drmeep.hand":
                levelName = LocalizeText.GetTextOnRow(Google2u.Level_DrMeep.rowIds.LevelName_03);
                levelDescription = LocalizeText.GetTextOnRow(Google2u.Level_DrMeep.rowIds.LevelDescription_03);
                levelStartDialogue = LocalizeText.GetTextOnRow(Google2u.Level_DrMeep.rowIds.LevelStartDialogue_03);
                levelLoseDialogue = LocalizeText.GetTextOnRow(Google2u.Level_DrMeep.rowIds.LevelLoseDialogue_03);
                levelWinDialogue = LocalizeText.GetTextOnRow(Google2u.Level_DrMeep.rowIds.LevelWinDialogue_03);
                break;
            // "4_drmeep.bomb" reads DrMeep _04.
            case "4_drmeep.bomb":
                levelName = LocalizeText.GetTextOnRow(Google2u.Level_DrMeep.rowIds.LevelName_04);
                levelDescription = LocalizeText.GetTextOnRow(Google2u.Level_DrMeep.rowIds.LevelDescription_04);
                levelStartDialogue = LocalizeText.GetTextOnRow(Google2u.Level_DrMeep.rowIds.LevelStartDialogue_04);
                levelLoseDialogue = LocalizeText.GetTextOnRow(Google2u.Level_DrMeep.rowIds.LevelLoseDialogue_04);
                levelWinDialogue = LocalizeText.GetTextOnRow(Google2u.Level_DrMeep.rowIds.LevelWinDialogue_04);
                break;
            // "5_drmeep.qbox" reads DrMeep _05, the last level-table case before the tutorial
            // rows.
            case "5_drmeep.qbox":
                levelName = LocalizeText.GetTextOnRow(Google2u.Level_DrMeep.rowIds.LevelName_05);
                levelDescription = LocalizeText.GetTextOnRow(Google2u.Level_DrMeep.rowIds.LevelDescription_05);
                levelStartDialogue = LocalizeText.GetTextOnRow(Google2u.Level_DrMeep.rowIds.LevelStartDialogue_05);
                levelLoseDialogue = LocalizeText.GetTextOnRow(Google2u.Level_DrMeep.rowIds.LevelLoseDialogue_05);
                levelWinDialogue = LocalizeText.GetTextOnRow(Google2u.Level_DrMeep.rowIds.LevelWinDialogue_05);
                break;
            // Tutorial table instead of a Level_ table. The parentheses and hyphen are part of the
            // exact label "tutorial(pre-defined)", which reads Tutorial _01.
            case "tutorial(pre-defined)":
                levelName = LocalizeText.GetTextOnRow(Google2u.Tutorial.rowIds.LevelName_01);
                levelDescription = LocalizeText.GetTextOnRow(Google2u.Tutorial.rowIds.LevelDescription_01);
                levelStartDialogue = LocalizeText.GetTextOnRow(Google2u.Tutorial.rowIds.LevelStartDialogue_01);
                levelLoseDialogue = LocalizeText.GetTextOnRow(Google2u.Tutorial.rowIds.LevelLoseDialogue_01);
                levelWinDialogue = LocalizeText.GetTextOnRow(Google2u.Tutorial.rowIds.LevelWinDialogue_01);
                break;
            // Second and last tutorial case: "tutorial.starting" reads Tutorial _02. After this
            // case the switch ends with no default, so any other name, including one differing
            // only in case, leaves all five fields unchanged.
            case "tutorial.starting":
                levelName = LocalizeText.GetTextOnRow(Google2u.Tutorial.rowIds.LevelName_02);
                levelDescription = LocalizeText.GetTextOnRow(Google2u.Tutorial.rowIds.LevelDescription_02);
                levelStartDialogue = LocalizeText.GetTextOnRow(Google2u.Tutorial.rowIds.LevelStartDialogue_02);
                levelLoseDialogue = LocalizeText.GetTextOnRow(Google2u.Tutorial.rowIds.LevelLoseDialogue_02);
                levelWinDialogue = LocalizeText.GetTextOnRow(Google2u.Tutorial.rowIds.LevelWinDialogue_02);
                break;
        }
    }
}
