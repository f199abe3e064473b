/*
 * Writes text to a file encrypted with AES and reads it back. Each call rebuilds the key, so a
 * file decrypts only under the same user name. FileEncrypt writes the IV ahead of the ciphertext,
 * and FileDecrypt reads it back first. Both return false instead of throwing.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace IBM.Data.Tools.db2vcxml
{
	/// <summary>
	/// The passwords file (IBM\vsnet\passwords.txt): the text encrypted with AES under a key
	/// derived from the user's name, a random IV in front of it.
	/// </summary>
	public class EncryptionUtil
	{
		private static readonly byte[] SALT = Encoding.ASCII.GetBytes("IBM.Data.Tools.db2vcxml");

		private static Aes createAes()
		{
			Aes aes = Aes.Create();
			// 32 bytes make a 256-bit key, and the fixed name, salt and iteration count give the
			// same key on every call.
			using (Rfc2898DeriveBytes key = new Rfc2898DeriveBytes("db2vsnet:" + Environment.UserName, SALT, 1000))
				aes.Key = key.GetBytes(32);
			return aes;
		}

		public static bool FileEncrypt(string path, string text)
		{
			try
			{
				using (Aes aes = createAes())
				using (FileStream file = new FileStream(path, FileMode.Create, FileAccess.Write))
				{
					aes.GenerateIV();
					// The IV is written before the CryptoStream wraps the file, so it stays
					// readable.
					file.Write(aes.IV, 0, aes.IV.Length);
					using (CryptoStream crypto = new CryptoStream(file, aes.CreateEncryptor(), CryptoStreamMode.Write))
					{
						// Null text is stored as empty text.
						byte[] data = Encoding.UTF8.GetBytes(text == null ? "" : text);
						crypto.Write(data, 0, data.Length);
					}
				}
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		// a missing file holds no passwords: empty text, and true
		public static bool FileDecrypt(string path, out string text)
		{
			text = "";
			if (!File.Exists(path))
				return true;
			try
			{
				using (Aes aes = createAes())
				using (FileStream file = new FileStream(path, FileMode.Open, FileAccess.Read))
				{
					// A 128-bit block gives the 16-byte IV that FileEncrypt wrote; a shorter file
					// returns false.
					byte[] iv = new byte[aes.BlockSize / 8];
					if (file.Read(iv, 0, iv.Length) != iv.Length)
						return false;
					aes.IV = iv;
					using (CryptoStream crypto = new CryptoStream(file, aes.CreateDecryptor(), CryptoStreamMode.Read))
					using (StreamReader reader = new StreamReader(crypto, Encoding.UTF8))
						text = reader.ReadToEnd();
				}
				return true;
			}
			catch (Exception)
			{
				// Partly read text is dropped, so a failure never returns half the file.
				text = "";
				return false;
			}
		}
	}
}
