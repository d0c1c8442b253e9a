/*
 * Static helpers for SHA-1 hashing and for string storage in Unity's PlayerPrefs.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using UnityEngine;

namespace Game.Common.KPI
{
	/// <summary>
	/// Actions.支持java编码
	/// </summary>
	public class Actions
	{
		public Actions ()
		{
		}
		
		/// <summary>
		/// Encodes the input as UTF-8, hashes it with SHA-1 and returns the 20-byte digest as 40
		/// lowercase hex characters: BitConverter yields "AB-CD-…", the dashes are removed and the
		/// result is lowercased. Null input throws from GetBytes.
		/// </summary>
		public static string CreateHash(string input)
		{
			UTF8Encoding utf8Encoding = new UTF8Encoding();
			byte[] inputBytes = utf8Encoding.GetBytes(input);
			byte[] hash = SHA1.Create().ComputeHash(inputBytes);
			string output = BitConverter.ToString(hash).Replace("-", string.Empty).ToLower();
			return output;         
		}
		public static void SetKey(string key, string value)
		{
			try
			{
				UnityEngine.PlayerPrefs.SetString(key, value);
			}
			catch (Exception)
			{
				// Any PlayerPrefs failure is rethrown as ApplicationException, so callers see that
				// type rather than the original exception.
				throw new ApplicationException("Could not save in PlayerPrefs");
			}
		}
		
		public static bool HasKey(string key)
		{
			
			return UnityEngine.PlayerPrefs.HasKey(key);
		}
		
		
		public static void DeleteKey(string key)
		{			
			try
			{
				UnityEngine.PlayerPrefs.DeleteKey(key);
				
			}
			catch (Exception)
			{
				throw new ApplicationException("Could not delete in PlayerPrefs");
			}
		}
		
		
		public static string GetValue(string key)
		{
			// PlayerPrefs.GetString returns an empty string for a missing key; call HasKey to tell
			// a missing key from an empty value.
			return UnityEngine.PlayerPrefs.GetString(key);
		}
	}
}
