/*
 * Prepares bundled resources at startup. When res.zip sits in the application start folder, it is
 * unpacked if either of two expected font files is absent. Then every .ttf, .ttc or .otf file
 * found in the res\font and res\font2 folders is handed to FontHelper.InstallFont2. Errors at each
 * level are caught and logged rather than thrown to the caller.
 */
using LogFileHelper;
using System;
using System.Collections.Generic;
using System.IO;

namespace GlobalResource
{
	public class ResourceHelper
	{
		/// <summary>
		/// 初始化资源
		/// </summary>
		public static void InitResources()
		{
			string appPath = GlobalParams.GlobalMemory.AppStartPath;
			try
			{
				InitResource(appPath);
			}
			catch (Exception ex)
			{
				LogHelper.Log.Fatal("初始化资源时失败", ex);
			}
		}

		/// <summary>
		/// 初始化资源
		/// </summary>
		/// <param name="path"></param>
		private static void InitResource(object path)
		{
			try
			{
				string resPath = Path.Combine((string)path, "res.zip"); //由路径参数构造文件路径

				if (File.Exists(resPath)) //判断初始化文件是否存在
				{
					bool needInstallFont = false; //是否需要安装字体
					//批量字体安装，提升启动速度
					Dictionary<string, string> fontDict = new Dictionary<string, string>();

					// Only the values are used here, as paths whose absence triggers unpacking;
					// the keys go unused in this method.
					fontDict.Add(@"res\font\MSYH.TTC", Path.Combine((string)path, @"res\font\MSYH.TTC"));
					fontDict.Add(@"res\font\sourcehansanscn-medium.otf", Path.Combine((string)path, @"res\font\sourcehansanscn-medium.otf"));

					foreach (var item in fontDict)
					{
						if (File.Exists(item.Value))
						{
							continue;
						}
						needInstallFont = true;//需要安装字体
						break;
					}
					
					if (needInstallFont)
					{
						CommonHelper.ZipFileHelper.Unzip((string)path, resPath, false);
					}

					// Fonts are installed whether or not unpacking ran, so fonts already on disk
					// are still offered to InstallFont2, which decides by its tag file.
					InstallFont4(path, new string[] { @"res\font", @"res\font2" });	
				}
				else
				{
					LogHelper.Log.Warn(resPath + " 不存在", null);
				}
			}
			catch (Exception ex)
			{
				LogHelper.Log.Warn("初始化资源时失败", ex);
			}
		}

		/// <summary>
		/// 加载内置字体
		/// </summary>
		/// <param name="path"></param>
		/// <param name="dirs"></param>
		private static void InstallFont4(object path, string[] dirs)
		{
			try
			{
				Dictionary<string, string> fontDict = new Dictionary<string, string>();
				foreach (var dir in dirs)
				{
					// Each font file inside a directory is collected, e.g. "res\font\MSYH.TTC"
					// under path, and its relative path becomes the registered font key.
					string fontDir = Path.Combine((string)path, dir); //查找字体文件
					if (!Directory.Exists(fontDir))
					{
						continue;
					}
					foreach (var fontPath in Directory.GetFiles(fontDir))
					{
						// The extension is lowercased, so MSYH.TTC matches .ttc.
						string ext = Path.GetExtension(fontPath).ToLowerInvariant();
						if (ext == ".ttf" || ext == ".ttc" || ext == ".otf")
						{
							fontDict[Path.Combine(dir, Path.GetFileName(fontPath))] = fontPath;
						}
					}
				}

				// With no matching files InstallFont2 is not called, so the tag file is neither
				// checked nor updated.
				if (fontDict.Count > 0)
				{
					FontHelper.InstallFont2(fontDict);
				}
			}
			catch (Exception ex)
			{
				LogHelper.Log.Fatal("加载内置字体错误", ex);
			}
		}
	}
}
