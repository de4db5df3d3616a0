/*
 * Sorts asset paths for loading. A path is a bundle when its lowercased extension equals
 * GetBundleExt, which subclasses may override. Paths with no extension get that extension added,
 * and http or https prefixes mark a remote asset.
 */
using System;
using System.IO;
using UnityEngine;

namespace AssetComm{
	public class AssetBundleBaseLoader : MonoBehaviour
	{
		//声明能加载的资源类型 默认应该是asset
		//在manager中采用异步的方式进行加载
        public virtual bool IsAssetBundle(string strPath)
        {
            string ext = Path.GetExtension(strPath.ToLower());
            if (ext == GetBundleExt())
                return true;

            return false;
        }

		public virtual string GetBundleExt(){
			return ".asset";
		}

		public virtual string AddExtName(string strPath)
        {
            Debug.Log(strPath);
            // Only a path with no extension gets the bundle extension, e.g. "ui/main" becomes
            // "ui/main.asset"; any other extension is kept.
            if (Path.GetExtension(strPath) == "")
                return strPath + GetBundleExt();

			return strPath;
		}

		public virtual bool IsRemoteAsset(string strPath)
		{
			if(strPath.StartsWith("http://") || strPath.StartsWith("https://"))
				return true;
			return false;
		}
	}

}
