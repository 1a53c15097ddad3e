/*
 * Base component for a product that can go in a basket. It holds a category and an integer product
 * ID set by Init, a basket scale, and a cached transform. Subclasses override Init to fill in the
 * category and ID, then call base.Init to mark the product initialized.
 */
using UnityEngine;
using Shopping.Categories;

namespace Shopping.Products
{
    public class BaseBasketProduct : MonoBehaviour
    {
        [SerializeField]
        private float _scaleInBasket = 1f;
        protected CategoryIDs _category;
        protected int _productIDValue;
        private Transform _transform;
        #region Get and initialization methods
        public CategoryIDs Category
        {
            get
            {
                // Reading Category or ProductIDValue before Start runs calls Init early, so
                // callers get the set values either way.
                if (!_isInitialized)
                {
                    Init();
                }

                return _category;
            }
        }

        public float ScaleInBasket {
            get
            {
                return this._scaleInBasket;
            }
        }

        public int ProductIDValue
        {
            get
            {
                if (!_isInitialized)
                {
                    Init();
                }

                return _productIDValue;
            }
        }

        public Transform CatchedTransform
        {
            get
            {
                return _transform;
            }
        }

        private bool _isInitialized;

        public virtual void Init()
        {
            _isInitialized = true;
        }

        /// <summary>
        /// Start calls Init even if a getter already did. Each subclass writes the same values
        /// every time, so repeating it gives the same result.
        /// </summary>
        private void Start()
        {
            Init();
        }

        private void Awake()
        {
            // CatchedTransform returns null until Awake has cached the transform.
            _transform = transform;
        }

        #endregion

        /// <summary>
        /// Reads the fields directly without the lazy Init. It returns true only when both the
        /// category and the ID match.
        /// </summary>
        public virtual bool Compare(CategoryIDs category, int productID)
        {
            return _category == category && _productIDValue == productID;
        }
    }
}
