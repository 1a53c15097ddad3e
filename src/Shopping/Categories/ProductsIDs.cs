/*
 * One product enum per CategoryIDs value except None, three values each, so every enum runs from 0
 * to 2. Elsewhere products are looked up by a category and an int id.
 */
namespace Shopping.Categories
{
    public enum BreadProductsIDs { Loaf, Baguette, Croissant }
    public enum CannedFoodProductsIDs { Peas, Corn, Beans }
    public enum FishProductsIDs { Salmon, Shrimp, Crab }
    public enum FruitProductsIDs { Apple, Banana, Pear }
    public enum GroceryProductsIDs { Rice, Flour, Pasta }
    public enum MilkProductsIDs { Milk, Cheese, Yogurt }
    public enum PaperProductsIDs { Napkins, Towels, Tissues }
    public enum PicturesProductsIDs { Landscape, Portrait, StillLife }
    public enum SausageProductsIDs { Salami, Ham, Frankfurter }
    public enum StationeryProductsIDs { Pencil, Notebook, Paints }
    public enum SweetProductsIDs { Candy, Cake, Chocolate }
    public enum TeaProductsIDs { Green, Black, Herbal }
    public enum ToyProductsIDs { Ball, Bear, Car }
}
