/*
 * Computes a SHA-1 digest of a whole file's bytes and returns it as a lowercase hex string, or an
 * empty string when the file is absent or any step throws.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using update.Log;

namespace update
{
	#region //============ Class FileHelper ===============================
	/// <summary>
	/// ファイルを扱うユーティリティクラス
	/// </summary>
	public class FileHelper
	{
		private const string ERROR_INFO1 = "GetFileMD5 error";

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetFileMD5(string filePath)
		{
			try
			{
				//ハッシュ計算アルゴリズムを作成する
				SHA1 sha1 = SHA1.Create();

				//ファイルの存在チェック
				if (!File.Exists(filePath))
				{
					return "";
				}

				//ファイルを読み取る
				byte[] bytes = File.ReadAllBytes(filePath);
				//ハッシュ値を計算する
				byte[] bsHash = sha1.ComputeHash(bytes);

				//読み取りやすい形に変換する
				string result = "";
				for (int i = 0; i < bsHash.Length; i++)
				{
					// Each byte is written without zero padding, so 0x0A adds "a" and 0xFF adds
					// "ff".
					result += bsHash[i].ToString("x");
				}

				return result;

			}
			catch (Exception ex)
			{
				LogFile.WriteLog(ERROR_INFO1 ,ex);
				return "";
			}
		}
	}
	#endregion
}
