/*
 * Switches the loader to asset bundles and sets its base path in Awake, then loads seven
 * dependency bundles in Start.
 */
using UnityEngine;
using AssetComm;

public class TestAsset : MonoBehaviour
{
    void Awake()
    {
        // Awake runs before Start, so the load type and base path are already set when the loads
        // begin.
        AsLoader.SetLoadType(ResourceLoadType.RLT_ASSETBUNDLE);
        AsLoader.GetLoader().SetBasePath("E:/pro/garvirix/client2/DDPK/packages/win32/Resources");
    }

    void Start()
    {
        // The loads run one after another in the listed order.
        AsLoader.GetLoader().LoadAssetSync("dependency/ddpk_gameui");
        AsLoader.GetLoader().LoadAssetSync("dependency/ddpk_gongyong_szi1");
        AsLoader.GetLoader().LoadAssetSync("dependency/ddpk_lobby_ui");
        AsLoader.GetLoader().LoadAssetSync("dependency/ddpk_public_ui");
        AsLoader.GetLoader().LoadAssetSync("dependency/ddpo_zaha_tu1");
        AsLoader.GetLoader().LoadAssetSync("dependency/ddpo_zaha_tu2");
        AsLoader.GetLoader().LoadAssetSync("dependency/fullbody_texture");
    }
}
