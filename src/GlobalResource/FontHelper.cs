/*
 * Copies font files into the Windows Fonts folder, loads each with AddFontResource and registers
 * it with WriteProfileString. InstallFont handles one file and does nothing if a file of that name
 * is already there. InstallFont2 handles a batch keyed by registered name, runs only when the tag
 * file in the Windows folder is missing or holds a version other than GlobalMemory.Version, and
 * then stores the current version there.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Text;
using System.IO;

namespace GlobalResource
{
	/// <summary>
	/// 字体安装辅助类
	/// </summary>
	public class FontHelper
	{
		/// <summary>
		/// 注册字体到系统
		/// </summary>
		/// <param name="lpszSection"></param>
		/// <param name="lpszKeyName"></param>
		/// <param name="lpszString"></param>
		/// <returns></returns>
		[System.Runtime.InteropServices.DllImport("kernel32.dll", EntryPoint = "WriteProfileString", SetLastError = true)]
		private static extern int WriteProfileString(string lpszSection, string lpszKeyName, string lpszString);

		/// <summary>
		/// 将ttf字体加载到内存
		/// </summary>
		/// <param name="lpFileName"></param>
		/// <returns></returns>
		[System.Runtime.InteropServices.DllImport("gdi32")]
		private static extern int AddFontResource(string lpFileName);

		/// <summary>
		/// 安装字体
		/// </summary>
		/// <param name="fontPath"></param>
		public static void InstallFont(string fontPath)
		{
			string fileName = Path.GetFileName(fontPath);
			string fontName = Path.GetFileNameWithoutExtension(fontPath);
			string destFile = Environment.GetEnvironmentVariable("windir") + @"\Fonts\" + fileName;

			if (!File.Exists(destFile))
			{
				File.Copy(fontPath, destFile);
				AddFontResource(destFile);

				// The value name is the file name without extension plus " (TrueType)" and the
				// value is the bare file name, e.g. MSYH (TrueType) = MSYH.TTC.
				WriteProfileString("windows nt current version\\fonts", fontName + @" (TrueType)", fileName);
			}
		}

		/// <summary>
		/// 安装字体
		/// </summary>
		/// <param name="fontFile"></param>
		public static void InstallFont2(Dictionary<string, string> fontFile)
		{
			bool needInstallFont = false;
			if (!File.Exists(TagFilePath))
			{
				needInstallFont = true;
			}
			else if (File.ReadAllText(TagFilePath) != GlobalParams.GlobalMemory.Version)
			{
				needInstallFont = true;
			}
			if (needInstallFont)
			{
				foreach (var item in fontFile)
				{
					string fileName = Path.GetFileName(item.Value);
					// The key, not the file name, becomes the registered name, so a key such as
					// res\font\MSYH.TTC is written as res\font\MSYH.TTC (TrueType).
					string fontName = item.Key;
					string destFile = Environment.GetEnvironmentVariable("windir") + @"\Fonts\" + fileName;
					try
					{
						// File.Copy does not overwrite, so a font already in the Fonts folder
						// makes it throw; the empty catch swallows that and any other copy error,
						// and the font is still loaded and registered from destFile.
						File.Copy(item.Value, destFile);
					}
					catch
					{
					}
					AddFontResource(destFile);
					WriteProfileString("windows nt current version\\fonts", fontName + @" (TrueType)", fileName);
				}
				try
				{
					// A failed write is only logged, so the tag stays stale and the whole batch
					// runs again on the next call.
					File.WriteAllText(TagFilePath, GlobalParams.GlobalMemory.Version);
				}
				catch (Exception ex)
				{
					LogFileHelper.LogHelper.Log.Error("写字体自定义标签文件失败", ex);
				}
			}

		}

		private static string TagFilePath;
		static FontHelper()
		{
			TagFilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Windows), ".fonttag");
		}

		/// <summary>
		/// 获取当前系统中安装的字体列表
		/// </summary>
		public static List<string> GetFontNames
		{
			get
			{
				List<string> list = new List<string>();
				//获取系统字体集合
				InstalledFontCollection fonts = new System.Drawing.Text.InstalledFontCollection();
				foreach (var font in fonts.Families)
				{
					list.Add(font.Name);
				}
				return list;
			}
		}
	}
}
