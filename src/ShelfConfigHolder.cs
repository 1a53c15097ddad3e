using System;
using System.Collections.Generic;
using Shopping.Categories;
using Store;
using UnityEngine;
using Zenject;

/// <summary>
/// Choose screen shelves: open from the start, opened at the end of a cycle (kept in prefs), or by
/// the shelves or full version purchase, which opens every locked shelf.
/// </summary>
public class ShelfConfigHolder : ScriptableObject
{
    [Inject]
    private InAppDictionary _inappDictionary;
    [SerializeField]
    private List<ShelfConfig> _shelves;

    public bool IsUnlocked(CategoryIDs category)
    {
        var shelf = _shelves.Find(obj => obj.Category == category);
        return shelf != null && IsUnlocked(shelf);
    }

    /// <summary>
    /// The first still locked shelf whose unlock cycle is this one or an earlier one.
    /// </summary>
    public CategoryIDs FindShelfForUnlock(int cycleNumber)
    {
        var shelf = _shelves.Find(obj => obj.UnlockType == ShelfUnlockType.Cycle && obj.CycleNumber <= cycleNumber && !IsUnlocked(obj));
        return shelf == null ? CategoryIDs.None : shelf.Category;
    }

    public void UnlockShelf(int cycleNumber)
    {
        var category = FindShelfForUnlock(cycleNumber);
        if (category != CategoryIDs.None)
            UnlockedPrefs(category).Value = true;
    }

    private bool IsUnlocked(ShelfConfig shelf)
    {
        if (shelf.UnlockType == ShelfUnlockType.Default)
            return true;
        if (_inappDictionary.GetObject<NonConcumableProductData>(InAppProduct.FullVersion).IsPurchased.Value
            || _inappDictionary.GetObject<NonConcumableProductData>(InAppProduct.Shelves).IsPurchased.Value)
            return true;
        return shelf.UnlockType == ShelfUnlockType.Cycle && UnlockedPrefs(shelf.Category).Value;
    }

    private SerializedPrefsBool UnlockedPrefs(CategoryIDs category)
    {
        return new SerializedPrefsBool(("Shelves.Unlocked." + category).EncryptToBase64(), false);
    }
}

public enum ShelfUnlockType
{
    Default,
    Cycle,
    Purchase
}

[Serializable]
public class ShelfConfig
{
    [SerializeField]
    private CategoryIDs _category;
    [SerializeField]
    private ShelfUnlockType _unlockType;
    [SerializeField]
    private int _cycleNumber;

    public CategoryIDs Category { get { return _category; } }
    public ShelfUnlockType UnlockType { get { return _unlockType; } }
    public int CycleNumber { get { return _cycleNumber; } }
}
