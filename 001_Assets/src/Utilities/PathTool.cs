/*
 * Static helpers that build and normalise forward-slash paths. ConcatDir joins two parts with one
 * '/' at the seam, and ExpandDir uses it to collapse '/./' and '/../' segments. CreateDir builds
 * missing directories from the shortest missing one down. GetRuntimeDataPath picks a base folder
 * per platform, and CorrectSeparator turns backslashes into '/'.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Utilities
{
    //一个路径辅助类
    public class PathTool
    {
        //////////////////////////////////////////////////////////////////////////

        // 取得修改后的路径名 如: c:/a.txt , -128 -> c:/a-128.txt
        public static string GetModifiedPath(string path, string modifier)
        {
            // E.g. "c:/a.txt" with "-128" splits into directory "c:" and name "a-128.txt"; a path
            // with no directory part returns just the new file name.
            return ConcatDir(Path.GetDirectoryName(path),
                Path.GetFileNameWithoutExtension(path) + modifier + Path.GetExtension(path));  
        }

        //////////////////////////////////////////////////////////////////////////

        // 取得分隔符
        public static char GetSeparaor()
        {
            return '/';
        }

        //////////////////////////////////////////////////////////////////////////

        // 组合目录
        public static string ConcatDir(string strPath1, string strPath2)
        {
            // If either side is empty, the other is returned unchanged, with no separator added.
            if (string.IsNullOrEmpty(strPath1))
            {
                return strPath2;
            }

            if (string.IsNullOrEmpty(strPath2))
            {
                return strPath1;
            }

            char cSeparator = GetSeparaor();
            string strDir1 = strPath1;
            string strDir2 = strPath2;

            // Only one trailing slash on the first part and one leading slash on the second are
            // dropped: "a/" + "/b" gives "a/b", but "a//" + "b" gives "a//b".
            if (strDir1[strDir1.Length - 1] == cSeparator)
            {
                strDir1 = strDir1.Substring(0, strDir1.Length - 1);
            }

            if (strDir2[0] == cSeparator)
            {
                strDir2 = strDir2.Substring(1, strDir2.Length - 1);
            }

            return strDir1 + cSeparator + strDir2;
        }

        //////////////////////////////////////////////////////////////////////////

        // 组合目录
        public static string ConcatDir(string strPath1, char cPath2)
        {
            // ConcatDir(p, '/') adds a trailing slash, e.g. "a" becomes "a/", and "a/" stays "a/".
            string strDir2 = string.Concat(cPath2);
            return ConcatDir(strPath1, strDir2);
        }

        //////////////////////////////////////////////////////////////////////////

        // 展开目录
        public static string ExpandDir(string strPath)
        {
            if (string.IsNullOrEmpty(strPath))
            {
                return strPath;
            }

            char cSeparator = GetSeparaor();

            // A trailing '.' gets a slash so a final "/." or "/.." matches the patterns below,
            // e.g. "a/b/.." becomes "a/b/../".
            if (strPath[strPath.Length - 1] == '.')
            {
                strPath = strPath + cSeparator;
            }

            int iIndex = strPath.IndexOf("/./");
            while (iIndex != -1)
            {
                string strPrefix = strPath.Substring(0, iIndex);

                // When the match ends the string, the prefix alone is kept; otherwise the rest is
                // joined back on, e.g. "a/./b" becomes "a/b".
                if (iIndex != strPath.Length - 3)
                {
                    strPath = ConcatDir(strPrefix, strPath.Substring(iIndex + 3));
                }
                else
                {
                    strPath = strPrefix;
                }

                iIndex = strPath.IndexOf("/./");
            }

            iIndex = strPath.IndexOf("/../");
            while (iIndex != -1)
            {
                string strPrefix = strPath.Substring(0, iIndex);

                // Drops the segment before the "..": in "a/b/../c" the prefix "a/b" is trimmed to
                // "a", giving "a/c"; with no earlier slash, as in "b/../c", an exception is
                // thrown.
                int iTemp = strPrefix.LastIndexOf(cSeparator);

                if (iTemp != -1)
                {
                    strPrefix = strPrefix.Substring(0, iTemp);
                }
                else
                {
                    throw (new Exception("invalid path."));
                }

                if (iIndex != strPath.Length - 4)
                {
                    strPath = ConcatDir(strPrefix, strPath.Substring(iIndex + 4));
                }
                else
                {
                    // A trailing "/../" leaves just the trimmed prefix, e.g. "a/b/c/../" gives
                    // "a/b".
                    strPath = strPrefix;
                }

                iIndex = strPath.IndexOf("/../");
            }

            return strPath;
        }

		public static string GetRuntimeDataPath( string strFile )
		{
			// Android and iOS players use the persistent data folder; elsewhere the file goes in
			// the folder above the data path, with the ".." left in the returned string and not
			// passed through ExpandDir.
			if( Application.platform == RuntimePlatform.Android
			    || Application.platform == RuntimePlatform.IPhonePlayer)
			{
				return ConcatDir(Application.persistentDataPath, strFile);
			}
			else
			{
				return ConcatDir(ConcatDir(Application.dataPath, "../"), strFile);
			}
		}
        //////////////////////////////////////////////////////////////////////////
        // 创建目录
        public static bool CreateDir(string strPath)
        {
            try
            {
                if (string.IsNullOrEmpty(strPath))
                {
                    return false;
                }
                
                char cSeparator = GetSeparaor();
                // The trailing slash makes the full path the first candidate found by the backward
                // scan.
                strPath = ConcatDir(strPath, cSeparator);
                List<string> lList = new List<string>();
                int iIndex = strPath.Length - 1;
                iIndex = strPath.LastIndexOf(cSeparator, iIndex);

                // Walks back over slashes, collecting each prefix until one exists: with only "a"
                // present, "a/b/c" collects "a/b/c" and then "a/b". Index 0 ends the loop, so a
                // lone leading '/' is never tried.
                while (iIndex > 0)
                {
                    string strDir = strPath.Substring(0, iIndex);

                    if (Directory.Exists(strDir))
                    {
                        break;
                    }

                    lList.Add(strDir);
                    iIndex = strPath.LastIndexOf(cSeparator, iIndex - 1);
                }

                // Creates from the end of the list, so the shortest path comes first, e.g. "a/b"
                // before "a/b/c".
                for (iIndex = lList.Count - 1; iIndex >= 0; iIndex--)
                {
                    if (!Directory.Exists(lList[iIndex]))
                    {
                        Directory.CreateDirectory(lList[iIndex]);
                    }
                }

                return true;
            }
            catch (Exception excep)
            {
                Logger.Log("CreateDir: " + excep.Message);
                return false;
            }
        }

        // 修正目录的分隔符
        public static string CorrectSeparator(string strPath)
        {
            return strPath.Replace("\\", "/");
        }
    }
}
