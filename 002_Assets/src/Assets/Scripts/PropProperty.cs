/*
 * Static lookup tables keyed by prop id: descriptive text, owned counts and sprite names, each
 * built lazily on first access. Every getter indexes its dictionary directly, so an id missing
 * from that table throws KeyNotFoundException. The count and info tables hold the same six ids as
 * BAG_SHOW_PROPS, and the sprite table holds those six plus 26 and 9998.
 */
using UnityEngine;
using System.Collections.Generic;

public class PropProperty
{
    /// <summary>
    /// Each id here has an entry in all three tables, so bag code can call every getter for them.
    /// </summary>
    public static int[] BAG_SHOW_PROPS = { 9999, 1, 77, 88, 5, 3 };

    private static Dictionary<int, PropInfo> propInfos;
    private static Dictionary<int, int> propNums;
    private static Dictionary<int, string> propSpriteNames;

    /// <summary>
    /// Each PropInfo takes the name, num text, description and source, in that order.
    /// </summary>
    private static void InitPropInfo()
    {
        propInfos = new Dictionary<int, PropInfo>();
        propInfos.Add(1, new PropInfo("金元宝", "#枚 有效期:#\n#枚 有效期:#", "游戏中获得的虚拟道具;上限:500万", "所有游戏"));
        propInfos.Add(3, new PropInfo("欢乐点", string.Empty, "可用来参加平台活动;\n有效期:2014年3月19日", "在有活动标志的游戏中获得"));
        propInfos.Add(5, new PropInfo("活动币", string.Empty, "可用来参加端午节活动;\n有效期:2014年6月11日;上限:99个", "在有活动标志的游戏中获得"));
        propInfos.Add(77, new PropInfo("大宝盒", string.Empty, "在航海大冒险的背包里点击右键开启宝盒;上限:500 ", "在奖金系列和航海大冒险中获得"));
        propInfos.Add(88, new PropInfo("水晶宝盒", string.Empty, "在航海大冒险的背包里点击右键开启宝盒;上限:99", "在奖金系列和航海大冒险中获得"));
        propInfos.Add(9999, new PropInfo("波克点", string.Empty, "波克平台的一种虚拟道具;\n可以在部分游戏中使用", "所有游戏"));
    }

    private static void InitPropNum()
    {
        // Every listed id starts at 0 until AddPropNum stores a real count.
        propNums = new Dictionary<int, int>();
        propNums.Add(1, 0);
        propNums.Add(3, 0);
        propNums.Add(5, 0);
        propNums.Add(77, 0);
        propNums.Add(88, 0);
        propNums.Add(9999, 0);
    }

    /// <summary>
    /// 初始化所有物品的图片名
    /// </summary>
    private static void InitPropSpriteName()
    {
        propSpriteNames = new Dictionary<int, string>();
        propSpriteNames.Add(1, "pack01");
        propSpriteNames.Add(3, "pack08");
        propSpriteNames.Add(5, "pack05");
        propSpriteNames.Add(26, "pack03");
        propSpriteNames.Add(77, "pack06");
        propSpriteNames.Add(88, "pack07");
        propSpriteNames.Add(9999, "page02");
        propSpriteNames.Add(9998, "pack10");
    }
    /// <summary>
    /// Returns the live dictionary, so changes made through it affect what GetPropNum returns.
    /// </summary>
    public static Dictionary<int, int> PropNums
    {
        get
        {
            if (propNums == null)
            {
                InitPropNum();
            }

            return propNums;
        }
    }

    /// <summary>
    /// 添加一个道具数量
    /// </summary>
    /// <param name="propID"></param>
    /// <param name="propNum"></param>
    public static void AddPropNum(int propID, int propNum)
    {
        // Stores propNum as the new count rather than adding to it: with 30 stored, AddPropNum(1,
        // 50) leaves 50. Unknown ids are added.
        if (propNums == null)
        {
            InitPropNum();
        }
        if (propNums.ContainsKey(propID))
        {
            propNums[propID] = propNum;
        }
        else
        {
            propNums.Add(propID, propNum);
        }
    }

    /// <summary>
    /// 获取物品的资源名
    /// </summary>
    /// <param name="propID"></param>
    /// <returns></returns>
    public static string GetPropSpriteName(int propID)
    {
        if (propSpriteNames == null)
        {
            InitPropSpriteName();
        }
        // The sprite ids are a superset of the info ids: 26 and 9998 have sprites but no info or
        // count.
        return propSpriteNames[propID];
    }

    public static int GetPropNum(int propID)
    {
        if (propNums == null)
        {
            InitPropNum();
        }
        return propNums[propID];
    }
    public static PropInfo GetPropInfo(int propID)
    {
        if (propInfos == null)
        {
            InitPropInfo();
        }
        return propInfos[propID];
    }
}

/// <summary>
/// 各种物品的资料说明
/// </summary>
public class PropInfo
{
    public string propName;
    /// <summary>
    /// Holds text, not a number; only id 1 gets a non-empty value.
    /// </summary>
    public string propNum;
    public string propDescribe;
    public string propSource;

    public PropInfo(string propName, string propNum, string propDescribe, string propSource)
    {
        this.propName = propName;
        this.propNum = propNum;
        this.propDescribe = propDescribe;
        this.propSource = propSource;
    }
}
