/*
 * Offers a timed choice between showing a card and not showing it. Show opens the panel and counts
 * down from 5, once per second. A button press, or the count reaching zero, hides the panel and
 * passes the choice to GameController; reaching zero counts as not showing.
 */
using UnityEngine;

public class ShowCardPanel : MonoBehaviour
{
    public UIButton      noShowBtn;
    public UIButton      showBtn;

    public UILabel       countdownLabel;
    
    private int          countdownNum;

	// Use this for initialization
	void Awake ()
	{
	    UIEventListener.Get(noShowBtn.gameObject).onPress = NoShowHandler;
        UIEventListener.Get(showBtn.gameObject).onPress = ShowHandler;
	}

    public void Show()
    {
        gameObject.SetActive(true);

        this.countdownNum = 5;
        this.countdownLabel.text = countdownNum.ToString();
        InvokeRepeating("HandleCountdown", 1.0f, 1.0f);
    }

    private void HandleCountdown()
    {
        this.countdownNum--;
        this.countdownLabel.text = countdownNum.ToString();

        if (this.countdownNum == 0)
        {
            // The countdown ends at zero: 5 becomes 0 after five ticks, about five seconds after
            // Show.
            CancelInvoke();
            NoShowHandler(noShowBtn.gameObject, true);
        }
    }

    private void Reset()
    {
        // The repeating countdown is cancelled before the panel hides, so a closed panel cannot
        // fire the no-show choice later on its own.
        CancelInvoke();

        gameObject.SetActive(false);
    }

    private void NoShowHandler(GameObject button, bool isPressed)
    {
        // onPress fires on release as well, so only the press acts.
        if (!isPressed)
        {
            return;
        }

        Reset();
        GameController.GetInstance().NoShowCard();
    }

    private void ShowHandler(GameObject button, bool isPressed)
    {
        if (!isPressed)
        {
            return;
        }

        Reset();
        GameController.GetInstance().ShowCard();
    }
}
