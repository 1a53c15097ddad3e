/*
 * Holds one product's category, id and default unlock flag, and keeps any later unlock in a
 * SerializedPrefsBool made on first use. Reading IsUnlocked is true if either the default flag or
 * the stored value is set. Writing it only changes the stored value, so setting false cannot lock
 * a product that is unlocked by default.
 */
using System;
using Shopping.Categories;
using UnityEngine;

namespace Shopping.Config
{
    /// <summary>
    /// A product that is either unlocked from the start or unlocked later; the later unlock is kept
    /// in prefs.
    /// </summary>
    [Serializable]
    public class ProductConfig
    {
        [SerializeField]
        private CategoryIDs _category;
        [SerializeField]
        private int _productID;
        [SerializeField]
        private bool _unlockedByDefault;

        private SerializedPrefsBool _unlocked;

        public CategoryIDs Category { get { return _category; } }
        public int ProductID { get { return _productID; } }

        public bool IsUnlocked
        {
            get { return _unlockedByDefault || UnlockedPrefs.Value; }
            set { UnlockedPrefs.Value = value; }
        }

        private SerializedPrefsBool UnlockedPrefs
        {
            get
            {
                // The key comes from the category and id, Base64-encoded, so each category and id
                // pair has its own stored flag, and two configs with the same pair share one.
                if (_unlocked == null)
                    _unlocked = new SerializedPrefsBool(("Products.Unlocked." + _category + "." + _productID).EncryptToBase64(), false);
                return _unlocked;
            }
        }
    }
}
