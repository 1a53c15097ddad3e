/*
 * Asset listing product configs; answers whether a category and product id pair is unlocked and
 * lists every locked config, scanning the whole list on each query.
 */
using System.Collections.Generic;
using Shopping.Categories;
using Shopping.Config;
using UnityEngine;

public class ProductsConfigHolder : ScriptableObject
{
    [SerializeField]
    private List<ProductConfig> _products;

    /// <summary>
    /// A product that has no config counts as locked.
    /// </summary>
    public bool IsUnlocked(CategoryIDs category, int productID)
    {
        return _products.Exists(obj => obj.Category == category && obj.ProductID == productID && obj.IsUnlocked);
    }

    public List<ProductConfig> LockedProducts { get { return _products.FindAll(obj => !obj.IsUnlocked); } }
}
