/*
 * The store connection and purchase calls; Purchase reports success or failure through the
 * callback.
 */
using System;

namespace Store
{
	public interface IInAppManager
	{
		void Connection();
		void Purchase(string inAppId, Action<bool> onComplete);
	}
}
