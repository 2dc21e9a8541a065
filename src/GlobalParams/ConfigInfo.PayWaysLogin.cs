/*
 * Reads the configured pay-way entries from the config XML, writing default entries and reading
 * again when none exist. It also parses integer settings with a fallback, copies a folder tree
 * recursively, and fills the global login name and password from a comma-separated login string or
 * from settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Runtime.CompilerServices;
using System.IO;

namespace GlobalParams
{
    public partial class ConfigInfo
    {
        // 获取支付信息
        public static string[] GetPayWays
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                List<string> ds = new List<string>();

                XmlDocument doc = LoadConfigXml();

                // A missing PayFlag node leaves the list empty; otherwise each child node adds its
                // inner text.
                XmlNode plf = doc.SelectSingleNode("Configuration/PayFlag");
                if (plf != null)
                {
                    foreach (XmlNode node in plf)
                    {
                        ds.Add(node.InnerText);
                    }
                }

                // An empty result calls SetSetUpPayWay three times with fixed values. If the
                // reload still finds nothing, an empty array is returned.
                if (ds.Count <= 0)
                {
                    SetSetUpPayWay("1", "100", "100", "50");
                    SetSetUpPayWay("0", "0", "0", "50");
                    SetSetUpPayWay("0", "0", "0", "0");

                    // Reloading is needed because the earlier document was read before those
                    // writes.
                    doc = LoadConfigXml();

                    plf = doc.SelectSingleNode("Configuration/PayFlag");
                    if (plf != null)
                    {
                        foreach (XmlNode node in plf)
                        {
                            ds.Add(node.InnerText);
                        }
                    }
                }

                return ds.ToArray();
            }
        }
        
        #region 关于系统设置INI文件配置信息管理 ***********

        // 获取系统设置中的配置信息
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int GetSetUpIni(string nodeName, int _default)
        {
            string strOutPut = GetSetUpIni(nodeName);
            int ii = 0;
            // An empty string and a stored "0" both end as the default: "15" gives 15, while "0"
            // with default 5 gives 5. Non-numeric text makes int.Parse throw.
            if (strOutPut != "")
            {
                ii = int.Parse(strOutPut);
            } if (ii == 0)
            {
                ii = _default;
            } return ii;
        }
        #endregion

        #region 文件夹拷贝 ***********
        /// <summary>
        /// 备份文件夹里的文件到目标文件夹里
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void CopyFolder(string strFromPath, string strToPath)
        {
            if (!Directory.Exists(strFromPath))
                return;

            // 获取目录名称
            string dirtoryName = strFromPath.Substring(strFromPath.LastIndexOf("\\") + 1, strFromPath.Length - (strFromPath.LastIndexOf("\\") + 1));

            //构建备份目录路径
            if (!Directory.Exists(strToPath + "\\" + dirtoryName))
            {
                Directory.CreateDirectory(strToPath + "\\" + dirtoryName);
            }

            // 获得目录文件列表
            string[] fileList = Directory.GetFiles(strFromPath);

            //遍历所有的文件进行文件拷贝
            for (int i = 0; i < fileList.Length; i++)
            {
                string subPath2 = fileList[i].Substring(fileList[i].LastIndexOf("\\") + 1, fileList[i].Length - (fileList[i].LastIndexOf("\\") + 1));

                // Passing true overwrites files that already exist at the destination.
                File.Copy(fileList[i], strToPath + "\\" + dirtoryName + "\\" + subPath2, true);
            }

            DirectoryInfo dirInfo = new DirectoryInfo(strFromPath);

            //获得源文件下所有目录,递归拷贝
            foreach (DirectoryInfo dirInfo2 in dirInfo.GetDirectories())
            {
                string sourceFileName = strFromPath + "\\" + dirInfo2.ToString();
                // Each subfolder is copied into the newly created folder, which keeps the nesting:
                // "C:\a\logs\x" ends up in strToPath\logs\x.
                CopyFolder(sourceFileName, strToPath + "\\" + dirtoryName);
            }
        }
        #endregion
        
        #region 获取初始登录信息 ***********
        // 获取初始登录信息
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void InitalLogin()
        {
            if (GlobalStatic.Instance.LoginInfo != "")
            {
                string loginStr = GlobalStatic.Instance.LoginInfo.Trim();
                string[] userInfo = loginStr.Split(',');
                // Only exactly two parts are accepted: "user,pass" sets both, while "a,b,c" or
                // text without a comma changes nothing.
                if (userInfo.Length == 2)
                {
                    GlobalStatic.Instance.UserName = userInfo[0];
                    GlobalStatic.Instance.UserPwd = userInfo[1];
                }
            }

            // The settings are used only for values still empty, so values taken from the login
            // string win.
            if (string.IsNullOrEmpty(GlobalStatic.Instance.UserName))
            {
                GlobalStatic.Instance.UserName = GetSetUpIni("UserName");
            }

            if (string.IsNullOrEmpty(GlobalStatic.Instance.UserPwd))
            {
                GlobalStatic.Instance.UserPwd = GetSetUpIni("UserPwd");
            }
        }
        #endregion
    }
}
