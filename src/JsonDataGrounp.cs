/*
 * Asset that holds a list of parsed JsonData question sets.
 */
using System.Collections.Generic;
using UnityEngine;

public class JsonDataGrounp : ScriptableObject
{
    [SerializeField]
    public List<JsonData> jsonDataGrounp;
}
