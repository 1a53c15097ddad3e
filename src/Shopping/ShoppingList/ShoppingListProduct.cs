using Newtonsoft.Json;
using Shopping.Categories;
using Shopping.Products;

namespace Shopping.ShoppingList
{
    /// <summary>
    /// One wanted product. Category, id and status are saved with the cycle; the icon and the
    /// basket prefab are not, GameplayConfig puts them back after a load.
    /// </summary>
    public class ShoppingListProduct
    {
        public CategoryIDs Category { get; set; }
        public int ProductID { get; set; }
        public ProductStatus Status { get; set; }

        [JsonIgnore]
        public string IconName { get; set; }
        [JsonIgnore]
        public BaseBasketProduct BasketProduct { get; set; }
    }
}
