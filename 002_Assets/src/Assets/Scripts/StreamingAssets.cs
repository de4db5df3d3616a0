/*
 * Loads asset bundles from the StreamingAssets folder and caches each bundle's main asset in
 * AssetsManage under its relative path. The single instance is a component added to the active
 * "Main Camera" object, which is created if none is found. LoadAll reads the "update" text
 * resource, strips spaces from each line and loads every line that contains ".asset".
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;


public class StreamingAssets : MonoBehaviour 
{
    private static StreamingAssets streamingAssets;

    public static StreamingAssets GetInstance()
    {
        if (streamingAssets == null)
        {
            GameObject streamingAssetsObj = GameObject.Find("Main Camera");
            if (streamingAssetsObj == null)
            {
                streamingAssetsObj = new GameObject("Main Camera");
            }

            streamingAssets = streamingAssetsObj.AddComponent<StreamingAssets>();
        }
        return streamingAssets;
    }
    
    public void LoadAll()
    {
        TextAsset asset = (TextAsset)Resources.Load ("update");
        string[] lines = asset.text.Split('\n');
        
        for(int i=0,len=lines.Length;i<len;++i)
        {
            lines[i] = lines[i].Replace('\r',' ').Replace (" ",string.Empty);
            if(lines[i].IndexOf(".asset") != -1)
            {
                Load (lines[i]);
            }
        }
    }

    public UnityEngine.Object Load(string path)
    {
        if (!AssetsManage.ContainsKey(path))
        {
            // StartCoroutine runs LoadAsset up to its first yield immediately, and the bundle is
            // read synchronously. The asset is therefore cached before the GetAssets call below.
            StartCoroutine(LoadAsset(path));
        }
        return AssetsManage.GetAssets(path);
    }

    IEnumerator LoadAsset(string path)
    {
        var assetBundle = AssetBundle.CreateFromFile(Application.dataPath + "/StreamingAssets/" + path);
        AssetsManage.SetAssets(path, assetBundle.mainAsset);

        yield return assetBundle;
    }

}
