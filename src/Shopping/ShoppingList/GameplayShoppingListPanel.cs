/*
 * Fills a fixed set of icon slots from a shopping list and, every frame, keeps the bought marks in
 * step with each product's status. Init keeps the list, shows one icon per entry in list order and
 * hides the slots past its length; entries past the last slot get no icon. Update does nothing
 * until Init has run, and it reads Status live, so a mark appears as soon as a product is set to
 * Bought, with no further call.
 */
using System.Collections.Generic;
using Shopping.Products;
using UnityEngine;

namespace Shopping.ShoppingList
{
    /// <summary>
    /// Shows the icon of every wanted product, in list order, and a mark on each one bought.
    /// </summary>
    public class GameplayShoppingListPanel : MonoBehaviour
    {
        [SerializeField]
        private List<tk2dBaseSprite> _icons;
        [SerializeField]
        private List<GameObject> _boughtMarks;

        private List<ShoppingListProduct> _shoppingList;

        public void Init(List<ShoppingListProduct> shoppingList)
        {
            _shoppingList = shoppingList;
            for (var i = 0; i < _icons.Count; i++)
            {
                _icons[i].gameObject.SetActive(i < shoppingList.Count);
                if (i < shoppingList.Count)
                {
                    _icons[i].SetSprite(shoppingList[i].IconName);
                }
            }
            // Runs the first check at once, so the marks are right before the next frame.
            Update();
        }

        private void Update()
        {
            if (_shoppingList == null)
            {
                return;
            }

            for (var i = 0; i < _boughtMarks.Count; i++)
            {
                var bought = i < _shoppingList.Count && _shoppingList[i].Status == ProductStatus.Bought;
                // SetActive is called only when the state changes, so frames with no change touch
                // no objects.
                if (_boughtMarks[i].activeSelf != bought)
                {
                    _boughtMarks[i].SetActive(bought);
                }
            }
        }
    }
}
