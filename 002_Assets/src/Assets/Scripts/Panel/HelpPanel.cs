/*
 * Help window with four tabs, each showing one rule page. The second tab shows either rule2 or
 * rule5qiang, chosen by GameInfo's iRoomType. A tab is marked as selected by giving its button the
 * "b02" sprite while the other buttons get "b01". Opening the panel selects the second tab and
 * slides the panel in with iTween, and closing it moves it back off to the side and hides it.
 */
using UnityEngine;

public class HelpPanel : MonoBehaviour {
    public UIImageButton helpBtn1;
    public UIImageButton helpBtn2;
    public UIImageButton helpBtn3;
    public UIImageButton helpBtn4;
    public UIButton closeBtn;

    public GameObject rule1;
    public GameObject rule2;
    public GameObject rule3;
    public GameObject rule4;

    public GameObject rule5qiang;//抢庄规则
    /// <summary>
    /// Click handlers are wired once in Awake, so the button fields must be assigned before the
    /// object first wakes.
    /// </summary>
    void Awake() {
        UIEventListener.Get(helpBtn1.gameObject).onClick = ClickHelpHandler1;
        UIEventListener.Get(helpBtn2.gameObject).onClick = ClickHelpHandler2;
        UIEventListener.Get(helpBtn3.gameObject).onClick = ClickHelpHandler3;
        UIEventListener.Get(helpBtn4.gameObject).onClick = ClickHelpHandler4;
        UIEventListener.Get(closeBtn.gameObject).onClick = ClickCloseHandler;
    }

    public void Init() {
        rule1.SetActive(false);
         // Room type 0 shows rule2; any other value shows rule5qiang in that tab instead.
         if (GameInfo.GetInstance().iRoomType == 0)
         {
             rule2.SetActive(true);
             rule5qiang.SetActive(false);
         }
         else
         {
             rule5qiang.SetActive(true);
             rule2.SetActive(false);
         }
			
        rule3.SetActive(false);
        rule4.SetActive(false);
        helpBtn1.normalSprite = "nn_bznr_b01";
        helpBtn2.normalSprite = "nn_bznr_b02";
        helpBtn3.normalSprite = "nn_bznr_b01";
        helpBtn4.normalSprite = "nn_bznr_b01";
        // The button is switched off and on again so it re-enables and takes up its new normal
        // sprite.
        helpBtn2.gameObject.SetActive(false);
        helpBtn2.gameObject.SetActive(true);
        gameObject.SetActive(true);
        // The panel slides to local x 0 from wherever Close left it.
        MoveTo(0);
    }

    public void Close() {
        // Putting the panel back at x 413 gives the next Init a start point for its slide-in.
        gameObject.transform.localPosition = new Vector3(413, 0, 0);
        gameObject.SetActive(false);
    }

    public void ClickHelpHandler1(GameObject button) {
        rule1.SetActive(true);
        rule2.SetActive(false);
        rule3.SetActive(false);
        rule4.SetActive(false);
        rule5qiang.SetActive(false);
        helpBtn1.normalSprite = "nn_bznr_b02";
        helpBtn2.normalSprite = "nn_bznr_b01";
        helpBtn3.normalSprite = "nn_bznr_b01";
        helpBtn4.normalSprite = "nn_bznr_b01";
        // Each button is switched off and on so it re-enables and shows the sprite it was just
        // given.
        helpBtn1.gameObject.SetActive(false);
        helpBtn1.gameObject.SetActive(true);
        helpBtn2.gameObject.SetActive(false);
        helpBtn2.gameObject.SetActive(true);
        helpBtn3.gameObject.SetActive(false);
        helpBtn3.gameObject.SetActive(true);
        helpBtn4.gameObject.SetActive(false);
        helpBtn4.gameObject.SetActive(true);
    }

    /// <summary>
    /// This matches the tab that Init opens, including the same room-type choice between rule2 and
    /// rule5qiang.
    /// </summary>
    public void ClickHelpHandler2(GameObject button) {
        rule1.SetActive(false);
          if (GameInfo.GetInstance().iRoomType == 0)
         {
             rule2.SetActive(true);
             rule5qiang.SetActive(false);
         }
         else
         {
             rule5qiang.SetActive(true);
             rule2.SetActive(false);
         }

        rule3.SetActive(false);
        rule4.SetActive(false);
        helpBtn1.normalSprite = "nn_bznr_b01";
        helpBtn2.normalSprite = "nn_bznr_b02";
        helpBtn3.normalSprite = "nn_bznr_b01";
        helpBtn4.normalSprite = "nn_bznr_b01";
        helpBtn1.gameObject.SetActive(false);
        helpBtn1.gameObject.SetActive(true);
        helpBtn2.gameObject.SetActive(false);
        helpBtn2.gameObject.SetActive(true);
        helpBtn3.gameObject.SetActive(false);
        helpBtn3.gameObject.SetActive(true);
        helpBtn4.gameObject.SetActive(false);
        helpBtn4.gameObject.SetActive(true);
    }

    public void ClickHelpHandler3(GameObject button) {
        rule1.SetActive(false);
        rule2.SetActive(false);
        rule3.SetActive(true);
        rule4.SetActive(false);
        rule5qiang.SetActive(false);
        helpBtn1.normalSprite = "nn_bznr_b01";
        helpBtn2.normalSprite = "nn_bznr_b01";
        helpBtn3.normalSprite = "nn_bznr_b02";
        helpBtn4.normalSprite = "nn_bznr_b01";
        helpBtn1.gameObject.SetActive(false);
        helpBtn1.gameObject.SetActive(true);
        helpBtn2.gameObject.SetActive(false);
        helpBtn2.gameObject.SetActive(true);
        helpBtn3.gameObject.SetActive(false);
        helpBtn3.gameObject.SetActive(true);
        helpBtn4.gameObject.SetActive(false);
        helpBtn4.gameObject.SetActive(true);
    }

    public void ClickHelpHandler4(GameObject button) {
        rule1.SetActive(false);
        rule2.SetActive(false);
        rule3.SetActive(false);
        rule4.SetActive(true);
        rule5qiang.SetActive(false);
        helpBtn1.normalSprite = "nn_bznr_b01";
        helpBtn2.normalSprite = "nn_bznr_b01";
        helpBtn3.normalSprite = "nn_bznr_b01";
        helpBtn4.normalSprite = "nn_bznr_b02";
        helpBtn1.gameObject.SetActive(false);
        helpBtn1.gameObject.SetActive(true);
        helpBtn2.gameObject.SetActive(false);
        helpBtn2.gameObject.SetActive(true);
        helpBtn3.gameObject.SetActive(false);
        helpBtn3.gameObject.SetActive(true);
        helpBtn4.gameObject.SetActive(false);
        helpBtn4.gameObject.SetActive(true);
    }

    private void ClickCloseHandler(GameObject button) {
        Close();
    }

    private void MoveTo(float x) {

        // The tween moves local x over 0.4 seconds with an ease-in-out-back curve, which
        // overshoots slightly before settling.
        iTween.MoveTo(gameObject, iTween.Hash("x", x, "islocal", true , "time", 0.4f, "easetype", iTween.EaseType.easeInOutBack, "oncompletetarget", gameObject));
    }
}
