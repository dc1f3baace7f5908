/*
 * Returns the MD5 digest of a string's UTF-8 bytes as 32 lowercase hex characters.
 */
using System.Text;
using System.Security.Cryptography;

public class MD5Tool
{
	public static string CalculateMD5Hash(string input)
	{
		UTF8Encoding utf8 = new UTF8Encoding();
		byte[] inputBytes = utf8.GetBytes(input);
		MD5CryptoServiceProvider x = new MD5CryptoServiceProvider();
		byte[] hash = x.ComputeHash(inputBytes);
		string hashString = string.Empty;
		for (int i = 0; i < hash.Length; i++)
		{
			// Each byte becomes exactly two digits; for example, 10 gives "a", which is padded to
			// "0a".
			hashString += System.Convert.ToString(hash[i], 16).PadLeft(2, '0');
		}
		return hashString.PadLeft(32, '0');
	}
}
