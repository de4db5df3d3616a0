/*
 * Plays named clips on the card's Animation component. On Start, each of the seven known clips is
 * set to play once, and mipai01 is sped up to 1.5 times. Play records the clip name in animName
 * before starting it.
 */
using UnityEngine;

public class CardAnim : MonoBehaviour {
	public const string ANIM_NAME_MIPAI01 = "mipai01";
	public const string ANIM_NAME_MIPAI02 = "mipai02";
    public const string ANIM_NAME_MIPAI03 = "mipai03";
    public const string ANIM_NAME_MIPAI04 = "mipai04";
    
    public const string ANIM_NAME_CLOSEPAI = "closepai";

    public const string ANIM_NAME_OPENPAI02 = "openpai02";
    public const string ANIM_NAME_OPENPAI03 = "openpai03";

    public string animName = string.Empty;
    public Animation anim;

	void Awake() {
		anim = gameObject.GetComponent<Animation>();
	}

	// Use this for initialization
	void Start () {
		RestWrapMode();
	}

    // 重置动画模式
	void RestWrapMode() {
		// Clips with other names keep whatever wrap mode they already have.
		foreach (AnimationState state in animation) {
			if(state.name == ANIM_NAME_MIPAI01) {
				state.wrapMode = WrapMode.Once;
				// 洗牌动画加速比设置
				state.speed = 1.5f;
			}else if(state.name == ANIM_NAME_MIPAI02) {
				state.wrapMode = WrapMode.Once;
            }else if(state.name == ANIM_NAME_MIPAI03) {
                state.wrapMode = WrapMode.Once;
            }else if(state.name == ANIM_NAME_MIPAI04) {
                state.wrapMode = WrapMode.Once;
			}else if(state.name == ANIM_NAME_CLOSEPAI) {
				state.wrapMode = WrapMode.Once;
            }else if(state.name == ANIM_NAME_OPENPAI02) {
                state.wrapMode = WrapMode.Once;
            }
			else if(state.name == ANIM_NAME_OPENPAI03) {
				state.wrapMode = WrapMode.Once;
			}
		}
	}
	
	public void Play(string animName) {
        // animName holds the last requested clip name. anim is filled in Awake, so Play depends on
        // Awake having run.
        this.animName = animName;
        anim.Play(animName);
	}
}
