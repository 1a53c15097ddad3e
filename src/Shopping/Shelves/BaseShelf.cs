using Shopping.Categories;
using UnityEngine;

namespace Shopping.Shelves
{
    /// <summary>
    /// Shop shelf of one category; its products are ChooseCharacter.Products components, each with
    /// a ShelfProductButton.
    /// </summary>
    public class BaseShelf : SimpleSpawnObject
    {
        [SerializeField]
        private CategoryIDs _category;
        [SerializeField]
        private Transform _changeProductPoint;

        public CategoryIDs Category { get { return _category; } }

        /// <summary>
        /// Once this world point leaves the screen, the bubble may move on to another product.
        /// </summary>
        public Vector3 ChangeProductPoint { get { return _changeProductPoint.position; } }
    }
}
