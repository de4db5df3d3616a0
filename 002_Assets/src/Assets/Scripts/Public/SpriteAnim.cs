/*
 * Frame-by-frame sprite animation for a character head: on wake it reads up to seven named actions
 * from config section Player_<mPlayerHead> of player_ani, each a comma-separated list of sprite
 * names. Play selects an action by index and shows its first frame, Update advances one frame per
 * 1/mFPS seconds, and a non-looping action stops on wrap and calls the registered end callback.
 */
using UnityEngine;
using System.Collections.Generic;
using Utilities;

///<summary>
/// Sprite动画 图集上的使用 begin
// idle 待机
// normal 普通
// nictation 眨眼
// surprise 惊讶
// lose 输
// win 赢
// enabled 飞牌
///<summary> 
public class SpriteAnim : MonoBehaviour 
{
    public int mFPS = 30;
    public bool mLoop = true;
    public int mPlayerHead;

    private UISprite mSprite;
    private float mDelta = 0f;
    private int mIndex = 0;
    private bool mActive = true;
    private List<string> mSpriteNames = new List<string>();

    /// <summary>
    /// One list per mKeyName entry at the same index; an entry stays null when the config lacks
    /// that action.
    /// </summary>
    private List<string>[] mActions = new List<string>[7];

    private string[] mKeyName = new string[] {
        "idle",
        "normal",
        "nictation",
        "surprise",
        "lose",
        "win",
        "enabled"
    };

    public int frames
    {
        get { return mSpriteNames.Count; }
    }

    public int framesPerSecond
    {
        get { return mFPS; }
        set { mFPS = value; }
    }

    public bool loop
    {
        get { return mLoop; }
        set { mLoop = value; }
    }

    public bool isPlaying
    {
        get { return mActive; }
    }

    DelegateType.VoidDelegate m_funActionEnd;


    void Awake()
    {
        if (mSprite == null) 
            mSprite = GetComponent<UISprite>(); 
	    
        ConfFileReader cfr = new ConfFileReader();
	    
        TextAsset ta = Resources.Load("Configs/player_ani") as TextAsset;
        if (ta != null)
        {
            cfr.Load(ta.bytes);
        }

        string strData = string.Empty;
        string[] strList;

        for (int i = 0; i < mKeyName.Length; i++)
        {
            strData = cfr.GetString("Player_" + mPlayerHead, mKeyName[i], string.Empty);
            if (string.IsNullOrEmpty(strData))
                continue;
            
            strList = strData.Split(',');
            mActions[i] = new List<string>();
            mActions[i].AddRange(strList);
        }
    }

    public bool IsHasNormalAction()
    {
        if (mActions[1] == null) return false;
        return mActions[1].Count > 0;
    }

    public void Play(int iActionID, bool bLoop = false)
    {
        // A missing action becomes an empty list and ends at once through the end callback,
        // without changing the sprite.
        mSpriteNames = mActions[iActionID] ?? new List<string>();

        if (mSpriteNames == null 
            || mSpriteNames.Count <= 0)
        {
            if (m_funActionEnd != null)
            {
                m_funActionEnd();    
            }
            return;
        }

        mActive = true;
        mLoop = bLoop;
        // Start from the beginning.
        mIndex = 0;

        // Assign the sprite.
        mSprite.spriteName = mSpriteNames[mIndex];
    }

    public void RegesitActionEnd(DelegateType.VoidDelegate fun)
    {
        m_funActionEnd = fun;
    }

    void Update()
    {
        // mDelta accumulates unscaled frame time from RealTime; at the default 30 fps a frame
        // lasts about 0.033 s.
        if (mActive && mSpriteNames.Count > 0 && Application.isPlaying && mFPS > 0f)
        {
            mDelta += RealTime.deltaTime;
            float rate = 1f / mFPS;
			
            if (rate < mDelta)
            {
                // Subtracts one frame period instead of zeroing so leftover time keeps the rate;
                // only one frame advances per Update even if more time has passed.
                mDelta = (rate > 0f) ? mDelta - rate : 0f;
				
                if (++mIndex >= mSpriteNames.Count)
                {
                    mIndex = 0;
                    // Wrapping a non-looping action deactivates it and leaves its last frame on
                    // screen, since the sprite is not reset to index 0.
                    mActive = loop;

                    if (!mActive && m_funActionEnd != null)
                    {
                        m_funActionEnd();  
                    }
                }
				
                if (mActive)
                {
                    mSprite.spriteName = mSpriteNames[mIndex];
                    mSprite.MakePixelPerfect();
                }
            }
        }
    }
}
