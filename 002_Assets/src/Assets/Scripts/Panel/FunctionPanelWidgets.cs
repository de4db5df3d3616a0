/*
 * Small display components for a game panel. Each has one update method that writes a number or
 * text into labels assigned on the component and toggles their objects; some also resize a
 * background sprite or play a sound. The components share no state and never call one another, and
 * SureTips alone hides itself on a timer.
 */
using UnityEngine;

public class ResultNum : MonoBehaviour
{
    public UILabel bigRedLabel;
    public UILabel bigYellowLabel;
    public UILabel smallRedLabel;
    public UILabel smallYellowLabel;

    /// <summary>
    /// Negative results go to a yellow label as they are, while zero and positive results get "+"
    /// on a red label. Index 1 uses the big labels and any other index the small ones: -300 at
    /// index 2 shows "-300" small and yellow, and 0 at index 1 shows "+0" big and red.
    /// </summary>
    public void Init(int iClientIndex,int iMoneyResult)
    {
        if (iMoneyResult < 0)
        {
            if (iClientIndex == 1)
            {
                bigYellowLabel.text = iMoneyResult + "";
                bigYellowLabel.gameObject.SetActive(true);

            }
            else
            {
                smallYellowLabel.text = iMoneyResult + "";
                smallYellowLabel.gameObject.SetActive(true);
            }
            
        }
        else
        {
            if (iClientIndex == 1)
            {
                bigRedLabel.text = "+" + iMoneyResult;
                bigRedLabel.gameObject.SetActive(true);
                // Only the big positive case plays the win sound.
                SoundFactory.GetInstance().Play(SoundFactory.RESULT_WIN);
            }
            else
            {
                smallRedLabel.text = "+" + iMoneyResult;
                smallRedLabel.gameObject.SetActive(true);
            }

        }
         
    }
}

public class SelectChip : MonoBehaviour
{
    public UILabel moneyLabel;
    public UISprite tempSprite;

    public void UpdateSelectMoney(int selectMoney)
    {
        moneyLabel.text = selectMoney.ToString ();
    }

}
public class SmallCardType : MonoBehaviour
{
    public UISprite[] wenzi;
    public GameObject[] effType;
    public string qianzhui = "nn_wjpx_";

    /// <summary>
    /// Type 0 uses slot 0, 1 to 8 slot 1, 9 and 10 slot 2, and anything else, negatives included,
    /// slot 3. Only that slot's effect stays active, and its sprite becomes qianzhui plus the type,
    /// so type 5 with the default prefix uses "nn_wjpx_5". Both arrays need at least four entries.
    /// </summary>
    public void init(int type)
    {
        //type:0 par 1-8 mul
        if (type == 0)
        {
            effType[0].SetActive(true);
            effType[1].SetActive(false);
            effType[2].SetActive(false);
            effType[3].SetActive(false);
            wenzi[0].spriteName = qianzhui + type;
            wenzi[0].MakePixelPerfect();
        }
        else if (type >= 1 && type <= 8)
        {
         
            effType[0].SetActive(false);
            effType[1].SetActive(true);
            effType[2].SetActive(false);
            effType[3].SetActive(false);
            wenzi[1].spriteName = qianzhui + type;
            wenzi[1].MakePixelPerfect();
          
        }
        else if (type >= 9 && type <= 10)
        {
            effType[0].SetActive(false);
            effType[1].SetActive(false);
            effType[2].SetActive(true);
            effType[3].SetActive(false);
            wenzi[2].spriteName = qianzhui + type;
            wenzi[2].MakePixelPerfect();
            
        }
        else
        {
            effType[0].SetActive(false);
            effType[1].SetActive(false);
            effType[2].SetActive(false);
            effType[3].SetActive(true);
            wenzi[3].spriteName = qianzhui + type;
            wenzi[3].MakePixelPerfect();
            
        }
    }

    void reset()
    {
        gameObject.SetActive(false);
    }
}
public class SureTips : MonoBehaviour
{
    public UILabel tips;
    public UISprite sprite;

    public void UpdateSureTips(string str)
    {
        gameObject.SetActive(true);
        // Cancels a pending hide, so a new tip gets its full 2 seconds instead of being hidden by
        // the previous timer.
        CancelInvoke();
        tips.text = str;
        tips.MakePixelPerfect();

        // The background is at least 200 wide, otherwise the text width plus 16: text 250 wide
        // gives 266.
        if (tips.width < 200)
        {
            sprite.width = 200;
        }
        else
        {
            sprite.width = tips.width + 16;
        }

        // Invoke finds reset by name, so renaming that method stops the tip from hiding.
        Invoke("reset", 2f);
    }

    void reset()
    {
        gameObject.SetActive(false);
    }
}
public class TotalBetMoney : MonoBehaviour
{
    public UILabel moneyLabel;
    public UISprite tempSprites;

    public void UpdateMoney(int iTotalBetMoney)
    {
        // Zero hides only the label, and the background keeps its last width.
        if (iTotalBetMoney != 0)
        {
            moneyLabel.gameObject.SetActive(true);
            moneyLabel.text = iTotalBetMoney.ToString();
            moneyLabel.MakePixelPerfect();
            // Below 100000 the background stays at a fixed 65 wide. Larger totals size it to the
            // text plus 22, so a label 90 wide gives 112.
            if (iTotalBetMoney < 100000)
            {
                tempSprites.width = 65;
            }
            else
            {
                tempSprites.width = moneyLabel.width + 22;
            }
            
            
        }
        else
        {
            moneyLabel.gameObject.SetActive(false);
        }

    }
}
// 更新用户信息
public class UIUserInfo : MonoBehaviour
{
    public UILabel numLabel;

    /// <summary>
    /// Negative values are shown as 0.
    /// </summary>
    public void UpdateMoney(int num)
    {
        if (num < 0)
        {
            num = 0;
        }
        numLabel.text = num.ToString();
    }
   
}
public class YouWinEff : MonoBehaviour
{
	public UILabel moneyLabel;
	public UILabel kuosanLabel;


	/// <summary>
	/// Both labels get the same text, and the win sound plays on every call.
	/// </summary>
	public void UpdateMoney( int num )
	{
		moneyLabel.text = num.ToString();
		kuosanLabel.text = num.ToString();
		SoundFactory.GetInstance().Play(SoundFactory.YOU_WIN);
	}
}
