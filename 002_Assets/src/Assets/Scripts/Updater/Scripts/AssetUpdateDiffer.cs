/*
 * Compares two hash lists kept in one directory, a new one and the current one, and collects the
 * relative paths of files that must be fetched. ProcessDif reads the new list, which must exist,
 * then the current list, which may be missing and then counts as empty; calcDifResult then fills
 * the list that GetDifResult returns. Each line of a list is a path, possibly with spaces, then a
 * space and the file's hash. A directory walk with getMD5Value can fill the new map from files on
 * disk instead.
 */
using UnityEngine;
using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;
using System.Collections.Generic;
using AssetComm;

namespace AssetUpdate
{
    /// <summary>
    /// Path relative to the scanned root, filled only by the directory walk.
    /// </summary>
    public class UpdateMD5Info: MD5Info
    {
        public string relativePath;
    }

    public class AssetUpdateDiffer
    {
        protected string m_strDir;
        protected string m_strMD5File;
        protected string m_strNewMD5File;
        protected Dictionary<string,UpdateMD5Info> m_mapMD5Content;
        protected Dictionary<string, UpdateMD5Info> m_mapNewMD5Content;
        /// <summary>
        /// When set, a file whose hashes are equal is still listed if its metaMD5 differs.
        /// </summary>
        protected bool m_bCheckMeta;
        protected bool m_bStatusOK;

        /// <summary>
        /// Cleared at the start of each ProcessDif, so only the latest comparison is kept.
        /// </summary>
        protected List<string> m_pResult = new List<string>();

        public AssetUpdateDiffer(bool bCheckMeta)
        {
            m_bCheckMeta = bCheckMeta;
        }

        //@ return: false indicate failed
        public bool ProcessDif( string strDir, string strMD5File, string strNewMD5File )
        {
            m_pResult.Clear();
            m_bStatusOK = false;
            
            m_strDir = strDir;
            m_strMD5File = strMD5File;
            m_strNewMD5File = strNewMD5File;
            
            // true reads strNewMD5File and false reads strMD5File, both inside strDir.
            if (!readNewMD5File(true))
            {
                return false;
            }
            
            if (!readNewMD5File(false))
            {
                return false;
            }
            
            m_bStatusOK = true;
            calcDifResult();
            return true;
        }

        /// <summary>
        /// Lists each file of the new list that is missing from the current list or whose hash
        /// differs, ignoring letter case. Files found only in the current list are not reported:
        /// new {a: X, b: Y} against current {a: x, c: Z} lists only b.
        /// </summary>
        protected void calcDifResult()
        {
            if (!m_bStatusOK)
            {
                return;
            }

            foreach (string file in m_mapNewMD5Content.Keys)
            {
                if (m_mapMD5Content.ContainsKey(file))
                {
                    MD5Info newInfo = m_mapNewMD5Content[file];
                    MD5Info oldInfo = m_mapMD5Content[file];
                    if (string.Compare(newInfo.md5, oldInfo.md5, true) != 0)
                    {
                        m_pResult.Add(file);
                    }
                    else if (m_bCheckMeta)
                    {
                        if (newInfo.metaMD5 != oldInfo.metaMD5)
                        {
                            m_pResult.Add(file);
                        }
                    }
                }
                else    // don't exist yet
                {
                    m_pResult.Add(file);
                }
            }
        }

        public List<string> GetDifResult()
        {
            return m_pResult;
        }

        /// <summary>
        /// The chosen map is replaced before the file is opened, so a missing current list leaves
        /// it empty. Any exception, including a duplicate path from Dictionary.Add, is logged; it
        /// fails the new list but is accepted for the current list, which keeps the entries read so
        /// far.
        /// </summary>
        protected bool readNewMD5File( bool bNew )
        {
            FileStream fs = null;
            try
            {
                Dictionary<string, UpdateMD5Info> dict = null; 
                if( bNew )
                {
                    m_mapNewMD5Content = new Dictionary<string, UpdateMD5Info>();
                    dict = m_mapNewMD5Content;
                    fs = File.Open( Utilities.PathTool.ConcatDir(m_strDir, m_strNewMD5File), FileMode.Open, FileAccess.Read, FileShare.ReadWrite ); // file system is supposed to be UTF8 encoding.
                }
                else
                {
                    m_mapMD5Content = new Dictionary<string, UpdateMD5Info>();
                    dict = m_mapMD5Content;
                    fs = File.Open( Utilities.PathTool.ConcatDir(m_strDir, m_strMD5File), FileMode.Open, FileAccess.Read, FileShare.ReadWrite ); // file system is supposed to be UTF8 encoding.
                }
                if (fs != null)
                {
                    if (fs.Length > 0)
                    {
                        byte[] data = new byte[fs.Length];
                        fs.Read(data, 0, data.Length);
                        string content = Encoding.UTF8.GetString(data);
                        // Lines split on "\r\n" only. An empty line, such as one after a final
                        // "\r\n", gives an entry with an empty path and hash.
                        string[] lines = content.Split(new string[] { "\r\n" }, StringSplitOptions.None);
                        foreach (string line in lines)
                        {
                            string[] details = line.Split(' ');
                            UpdateMD5Info info = new UpdateMD5Info();
                            //file path may contains spaces.
                            info.path = details[0];
                            if (details.Length > 2) //4.6only, string.join
                            {
                                for (int i = 1; i < details.Length - 1; i++)
                                {
                                    info.path += " " + details[i];
                                }
                            }
                            // Collapses doubled backslashes before converting separators, so
                            // escaped paths produce the same keys as plain ones.
                            info.path = info.path.Replace("\\\\", "\\");
                            info.path = Utilities.PathTool.CorrectSeparator(info.path);
                            info.md5 = details[details.Length - 1];

                            info.metaMD5 = string.Empty;    // here don't has meta md5.

                            dict.Add(info.path, info);
                        }
                    }

                    fs.Close();
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                Debug.LogError("readMD5File: " + ex.Message + " " + ex.GetType());
                if (fs != null)
                {
                    fs.Close();
                }
                // for patch, old md5 file may not be exist.
                if (!bNew)
                {
                    return true;
                }
                return false;
            }
        }

        protected bool enumMD5Dir()
        {
            m_mapNewMD5Content = new Dictionary<string, UpdateMD5Info>();
            // Adds a trailing separator to the root, so cutting the prefix later leaves relative
            // paths without a leading separator.
            m_strDir = Utilities.PathTool.CorrectSeparator(Utilities.PathTool.ConcatDir(m_strDir, Utilities.PathTool.GetSeparaor()));
            return enumMD5Dir(m_strDir);
        }
        
        /// <summary>
        /// Hashes every file under strDir, recursing into subdirectories, and keys each one by its
        /// path after the root prefix.
        /// </summary>
        protected bool enumMD5Dir(string strDir)
        {
            string[] files = Directory.GetFiles(strDir, "*.*");
            foreach (string file in files)
            {
                UpdateMD5Info info = new UpdateMD5Info();
                info.path = Utilities.PathTool.CorrectSeparator(file);
                if (string.Compare(m_strDir, 0, info.path, 0, m_strDir.Length) == 0)
                {
                    info.relativePath = info.path.Substring(m_strDir.Length);
                }
                else
                {
                    info.md5 = info.path;
                    Debug.Log("panic file name." + info.path);
                }

                info.md5 = getMD5Value(info.path);
                info.metaMD5 = string.Empty;
                m_mapNewMD5Content.Add(info.relativePath, info);
            }

            //deal with sub directories
            string[] folders = Directory.GetDirectories(strDir);
            foreach (string dir in folders)
            {
                if (!enumMD5Dir(dir))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Reads the whole file into memory and returns its MD5 as 32 lowercase hex digits, two per
        /// byte (0x0A becomes "0a").
        /// </summary>
        protected string getMD5Value(string strPath)
        {
            FileStream fs = File.Open(strPath, FileMode.Open);
            if (fs != null)
            {
                byte[] data = new byte[fs.Length];
                MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
                fs.Read(data, 0, data.Length);

                string value = string.Empty;
                byte[] result = md5.ComputeHash(data);
                for (int i = 0; i < result.Length; i++)
                {
                    value += result[i].ToString("x2").ToLower();
                }
                fs.Close();
                return value;
            }
            else
            {
                throw new System.Exception("open file failed. -->" + strPath);
            }
        }
    }
}
