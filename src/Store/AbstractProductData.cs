/*
 * Base data for a store product: its enum value, store id, active flag, price and currency code,
 * all fixed at construction.
 */
using System.Globalization;

namespace Store
{
	public abstract class AbstractProductData
	{
		protected AbstractProductData(InAppProduct inApp, string inAppId, bool isActive, string price, string currencyCode)
		{
			InApp = inApp;
			InAppId = inAppId;
			IsActive = isActive;
			// The price must be in invariant format with a dot for decimals: "0.99" gives 0.99m. A
			// malformed string or null throws.
			Price = decimal.Parse(price, CultureInfo.InvariantCulture);
			CurrencyCode = currencyCode;
		}

		public InAppProduct InApp { get; private set; }
		public string InAppId { get; private set; }
		public bool IsActive { get; private set; }
		public decimal Price { get; private set; }
		public string CurrencyCode { get; private set; }
	}
}
