/*
 * Small side panel that shows either the hurry content or the chat content. Each opens with an
 * iTween slide to local x 0, and Close hides the panel and parks it at x 264 for the next
 * slide-in.
 */
using UnityEngine;

public class HurryPanel : MonoBehaviour {

    public GameObject objHurry;
    public GameObject objChat;

    public UIButton closeBtn;

    void Awake() {
        UIEventListener.Get(closeBtn.gameObject).onClick = ClickCloseHandler;
    }

    /// <summary>
    /// Only one of the two content objects is active at a time.
    /// </summary>
    public void Hurry() {
        objChat.SetActive(false);
        objHurry.SetActive(true);
        gameObject.SetActive(true);
        MoveTo(0);
    }

    public void Chat() {
        objHurry.SetActive(false);
        objChat.SetActive(true);
        gameObject.SetActive(true);
        MoveTo(0);
    }

    public void Close() {
        gameObject.SetActive(false);
        // The panel is hidden before it is moved, so the jump to x 264 is never seen.
        gameObject.transform.localPosition = new Vector3(264, 0, 0);
    }

    private void ClickCloseHandler(GameObject button) {
        Close();
    }

    private void MoveTo(float x) {

        iTween.MoveTo(gameObject, iTween.Hash("x", x, "islocal", true, "time", 0.4f, "easetype", iTween.EaseType.easeInOutBack, "oncompletetarget", gameObject));
    }
}
