/*
 * Product categories; None is zero and stands for no category, as when no shelf is left to unlock.
 */
namespace Shopping.Categories
{
    public enum CategoryIDs
    {
        None = 0,
        Bread,
        CannedFood,
        Fish,
        Fruit,
        Grocery,
        Milk,
        Paper,
        Pictures,
        Sausage,
        Stationery,
        Sweet,
        Tea,
        Toy
    }
}
