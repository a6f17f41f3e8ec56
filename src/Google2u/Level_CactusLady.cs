/*
 * Builds a table of five levels' texts once, five rows per level, and returns a row by its enum
 * id.
 */
using System;
using System.Collections.Generic;

namespace Google2u
{
/// <summary>
/// Singleton table of Cactus Joan's level texts; the texts are unknown, so each row shows its row name.
/// </summary>
public sealed class Level_CactusLady : IGoogle2uDB
{
    public enum rowIds
    {
        /// <summary>
        /// Each level holds name, description, start, lose and win in that order, so
        /// LevelStartDialogue_04 has value (4 − 1) × 5 + 2 = 17.
        /// </summary>
        LevelName_01, LevelDescription_01, LevelStartDialogue_01, LevelLoseDialogue_01, LevelWinDialogue_01,
        LevelName_02, LevelDescription_02, LevelStartDialogue_02, LevelLoseDialogue_02, LevelWinDialogue_02,
        LevelName_03, LevelDescription_03, LevelStartDialogue_03, LevelLoseDialogue_03, LevelWinDialogue_03,
        LevelName_04, LevelDescription_04, LevelStartDialogue_04, LevelLoseDialogue_04, LevelWinDialogue_04,
        LevelName_05, LevelDescription_05, LevelStartDialogue_05, LevelLoseDialogue_05, LevelWinDialogue_05
    };
    public static Level_CactusLady Instance { get; } = new Level_CactusLady();
    public List<Level_CactusLadyRow> Rows = new List<Level_CactusLadyRow>();

    Level_CactusLady()
    {
        // Enum.GetNames returns members by ascending value, here the declaration order, so Rows[i]
        // belongs to the member with value i.
        foreach (string id in Enum.GetNames(typeof(rowIds)))
            Rows.Add(new Level_CactusLadyRow(id, id, id, id, id, id, id, id, id, id, id, id, id, id));
    }

    public Level_CactusLadyRow GetRow(rowIds in_RowID)
    {
        // A rowIds value outside 0 to 24 makes the list indexer throw.
        return Rows[(int)in_RowID];
    }
}
}
