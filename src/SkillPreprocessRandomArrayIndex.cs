/*
 * Preprocess entry that carries a list of indexes, empty when created.
 */
using System.Collections.Generic;

/// <summary>
/// ランダム配列で選ばれたインデックスを覚える前処理
/// </summary>
public class SkillPreprocessRandomArrayIndex : SkillPreprocessBase
{
    public List<int> RandomIndexes { get; } = new List<int>();
}
