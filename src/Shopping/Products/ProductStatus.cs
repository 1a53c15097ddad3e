namespace Shopping.Products
{
    /// <summary>
    /// Inactive: still wanted; Active: the one in the bubble; Bought: in the basket.
    /// </summary>
    public enum ProductStatus
    {
        Inactive,
        Active,
        Bought
    }
}
