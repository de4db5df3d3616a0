/*
 * Stores an integer amount as numLabel's text, hides the label at zero, and reads the value back
 * by parsing that text.
 */
using UnityEngine;

public class ButtonSprite : MonoBehaviour 
{
	public UISprite sprite;
	public UILabel numLabel;
	
	public float getBtnWidth()
	{
		sprite.MakePixelPerfect();
		return sprite.width;
	}

	public void updateNum(int money)
	{
		if(money == 0)
		{
			numLabel.text = money.ToString();
			numLabel.gameObject.SetActive(false);
		}
		else
		{
			numLabel.text = money.ToString();
			numLabel.gameObject.SetActive(true);
		}
		sprite.MakePixelPerfect();
	}

	public void changeNum(int money)
	{
		// numLabel.text must parse as an int; updateNum and changeNum only write integers to it.
		int temp = int.Parse(numLabel.text) + money;
		// The sum is capped at the player's iBuffB1 and floored at 0, so 300 plus 500 with a cap
		// of 600 gives 600.
		if(temp > GameInfo.GetInstance().m_SelfPlayerNode.iBuffB1)
		{
			temp = GameInfo.GetInstance().m_SelfPlayerNode.iBuffB1;
		}
		if(temp <= 0)
		{
			numLabel.text = "0";
			numLabel.gameObject.SetActive(false);
		}
		else
		{
			numLabel.text = temp.ToString();
			numLabel.gameObject.SetActive(true);
		}
		sprite.MakePixelPerfect();
	}

	public int returnMoney()
	{
		return int.Parse(numLabel.text);
	}
}
