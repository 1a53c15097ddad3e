/*
 * Asset holding a list of tree item entries, filled in the inspector.
 */
using System.Collections.Generic;
using UnityEngine;

public class TreeToysList : ScriptableObject
{
    public List<AbstractCustomTreeItem> toys;
}
