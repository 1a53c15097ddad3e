using System;
using System.Text;

public static class StringExtensions
{
	/// <summary>
	/// Base64 of the UTF8 bytes, used to make the prefs keys.
	/// </summary>
	public static string EncryptToBase64(this string value)
	{
		return Convert.ToBase64String(Encoding.UTF8.GetBytes(value));
	}
}
