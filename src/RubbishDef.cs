/*
 * Holds the rows of the rubbish table as one ScriptableObject asset.
 */
using UnityEngine;

/// <summary>
/// 垃圾数据表（Resources/data/RubbishDef）
/// </summary>
public class RubbishDef : ScriptableObject
{
    public RubbishDefData[] dataArray;
}
