using System.Collections.Generic;

public static class ListExtensions
{
	/// <summary>
	/// A random item, or the default value when the list is empty.
	/// </summary>
	public static T GetRandomItem<T>(this IList<T> list)
	{
		if (list.Count == 0)
			return default(T);
		return list[UnityEngine.Random.Range(0, list.Count)];
	}

	public static bool IsNullOrEmpty<T>(this ICollection<T> collection)
	{
		return collection == null || collection.Count == 0;
	}
}
