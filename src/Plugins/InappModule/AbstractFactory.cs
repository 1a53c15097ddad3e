namespace Plugins.InappModule
{
	/// <summary>
	/// Objects looked up by key, filled once by the subclass.
	/// </summary>
	public abstract class AbstractFactory<TObject, TKey>
	{
		protected abstract void Filling();

		public abstract TObject GetObject(TKey key);

		public T GetObject<T>(TKey key) where T : TObject
		{
			return (T)GetObject(key);
		}
	}
}
