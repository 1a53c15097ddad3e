namespace Store
{
	/// <summary>
	/// A product bought once for good; the purchase is kept in prefs.
	/// </summary>
	public class NonConcumableProductData : AbstractProductData
	{
		public NonConcumableProductData(InAppProduct inApp, string inAppId, bool isActive, string price, string currencyCode)
			: base(inApp, inAppId, isActive, price, currencyCode)
		{
			IsPurchased = new SerializedPrefsBool(inAppId.EncryptToBase64(), false);
		}

		public SerializedPrefsBool IsPurchased { get; private set; }
	}
}
