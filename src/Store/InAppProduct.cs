/*
 * The in-app products that the store code uses as keys for its product data.
 */
namespace Store
{
	public enum InAppProduct
	{
		FullVersion,
		Characters,
		Shelves
	}
}
