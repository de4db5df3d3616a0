/*
 * Static cache of loaded Unity objects keyed by string. SetAssets throws ArgumentException on a
 * duplicate key and GetAssets throws KeyNotFoundException on a missing one, so check ContainsKey
 * first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AssetsManage 
{
    private static Dictionary<string, UnityEngine.Object> assets = new Dictionary<string, UnityEngine.Object>();

    public static bool ContainsKey(string key)
    {
        return assets.ContainsKey(key);
    }

    public static void SetAssets(string key, UnityEngine.Object value)
    {
        assets.Add(key, value);
    }

    public static UnityEngine.Object GetAssets(string key)
    {
        return assets[key];
    }
}
