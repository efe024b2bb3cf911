/*
 * Asset that holds a list of parsed stage configurations.
 */
using System.Collections.Generic;
using UnityEngine;

public class StageDataGrounp : ScriptableObject
{
    [SerializeField]
    public List<StageConfigData> stageConfig;
}
