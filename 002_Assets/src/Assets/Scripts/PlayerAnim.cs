/*
 * Runs a character's sprite actions through the child SpriteAnim: each one-shot action ends by
 * returning to looping idle, and while idle a coroutine may start a random action every three
 * seconds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerAnim : MonoBehaviour
{
    protected PlayerAnimType m_ePlayerAniType;
    protected PlayerType m_ePlayerType;

    protected UISprite m_spBg;
    protected UISprite m_spIcon;
    
    protected SpriteAnim m_sAnimation;

    void Awake()
    {
        m_sAnimation = GetComponentInChildren<SpriteAnim>();

        // When a non-looping action finishes, or an action has no frames, SpriteAnim calls back
        // here and idle resumes.
        m_sAnimation.RegesitActionEnd(ActionChange);

        transform.localScale = Vector3.one;
        
        // Only direct children named bg and icon are taken; either field stays null if no such
        // child exists.
        foreach (Transform kChild in transform)
        {
            UISprite kSp = kChild.GetComponent<UISprite>();
            if (kChild.name == "bg")
            {
                m_spBg = kSp;
            }
            else if (kChild.name == "icon")
            {
                m_spIcon = kSp;
            }
        }
    }

    void Start()
    {
        if (m_sAnimation.IsHasNormalAction())
        {
            StartCoroutine("RandAction");
        }
    }

    IEnumerator RandAction()
    {
        while (true)
        {
            yield return new WaitForSeconds(3);
            if (m_ePlayerAniType == PlayerAnimType.PAT_IDLE)
            {
                // Range(0,100) gives 0–99: below 30 plays normal, 30–59 blinks, 60–99 stays idle,
                // a 30/30/40 split.
                int iRand = UnityEngine.Random.Range(0, 100);
                if (iRand < 30)
                {
                    Play(PlayerAnimType.PAT_NORMAL, false);
                }
                else if (iRand < 60)
                {
                    Play(PlayerAnimType.PAT_NICTATION, false);
                }
            }
        }
    }

    void ActionChange()
    {
        Play(PlayerAnimType.PAT_IDLE, true);
    }

    public void Play(PlayerAnimType eType, bool bLoop)
    {
        // Fetched here too in case Play runs before this object's Awake, as it can from another
        // component's Awake.
        if (m_sAnimation == null)
        {
            m_sAnimation = GetComponentInChildren<SpriteAnim>();
        }

        m_ePlayerAniType = eType;

        m_sAnimation.Play((int)eType, bLoop);
    }

    public PlayerAnimType GetPlayerAnimType() 
    { 
        return m_ePlayerAniType; 
    }

    public PlayerType GetPlayerType()
    {
        return m_ePlayerType;
    }

}
