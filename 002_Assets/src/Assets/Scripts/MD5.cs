/*
 * Returns the MD5 digest of the string's ASCII bytes as 32 lowercase hex characters. Non-ASCII
 * characters are encoded as '?' before hashing.
 */
using UnityEngine;
using System.Security.Cryptography;
using System.Text;

public class MD5 
{
	public static string Hash(string str) 
	{
        MD5CryptoServiceProvider md5Hasher = new MD5CryptoServiceProvider();
		
		byte[] data = md5Hasher.ComputeHash(Encoding.ASCII.GetBytes(str));

		string d = string.Empty;
		for (int i = 0; i < data.Length; i++)
		{
			d += data[i].ToString("x2");
		}
		return d.ToLower();			
    }
}
