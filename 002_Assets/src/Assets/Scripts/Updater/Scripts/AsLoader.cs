/*
 * Supplies one loader for the whole process. SetLoadType chooses asset-bundle or resource loading,
 * and the first GetLoader call builds a persistent GameObject with the matching loader component,
 * which later calls return.
 */
using UnityEngine;
using AssetComm;

public class AsLoader
{
    private static bool g_bLoadTypeSet = false;

    /// <summary>
    /// Repeating the same type is allowed, but a different type after the first call throws. It
    /// must run before the first GetLoader, because the loader is fixed once created.
    /// </summary>
    public static void SetLoadType(ResourceLoadType type)
    {
        if (g_bLoadTypeSet && type != g_pLoaderType)
        {
            throw new System.Exception("this function can be called only once.");
        }

        g_bLoadTypeSet = true;
        g_pLoaderType = type;
    }

    public static IAssetSyncLoader GetLoader()
    {
        if (g_pLoader == null && g_pObject == null)
        {
            g_pObject = new GameObject("ResourceLoader");
            Object.DontDestroyOnLoad(g_pObject);

            if( g_pLoaderType == ResourceLoadType.RLT_ASSETBUNDLE )
            {
                g_pLoader = g_pObject.AddComponent<AssetBundleSyncLoader>();
            }
            else
            {
                g_pLoader = g_pObject.AddComponent<ResourceLoader>();
            }
        }
        return g_pLoader;
    }

    static ResourceLoadType g_pLoaderType;
    static IAssetSyncLoader g_pLoader;
    static GameObject g_pObject;
}
