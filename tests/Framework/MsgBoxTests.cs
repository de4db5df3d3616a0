/*
 * Checks CMsgBox queuing on a PromptPanel. Messages shown while one is up wait in order, each
 * counts its seconds down in tipsLabel and then fires its default action, and the cancel button
 * shows only when a cancel action is given. The panel hides once the queue is empty. A plain
 * MsgBox fires once when its time runs out.
 */
using System.Collections.Generic;
using UIComm;
using UnityEngine;
using Xunit;

public class MsgBoxTests
{
    [Fact]
    public void QueuedMessagesCountDownAndFireTheirDefaultButton()
    {
        EngineHost.Reset();
        EngineHost.RegisterScene("Prompt", typeof(PromptPanel));
        EngineHost.LoadScene("Prompt");
        PromptPanel box = GameObject.Find("PromptPanel").GetComponent<PromptPanel>();
        box.Initialise();
        // The box must be initialised and handed to CMsgBox before any Show call.
        CMsgBox.sharedInst().ImpMsgBox(box);
        List<string> clicked = new List<string>();
        CMsgBox.sharedInst().Show("first", delegate { clicked.Add("ok1"); }, null, false, 2);
        // This message has a cancel action, and when its time runs out cancel2 fires, not ok2.
        CMsgBox.sharedInst().Show("second", delegate { clicked.Add("ok2"); }, delegate { clicked.Add("cancel2"); }, false, 1);
        Assert.Equal("first", box.msgLabel.text);
        Assert.False(box.cancelBtn.gameObject.activeSelf);
        EngineHost.Run(1.05f, 0.1f);
        // About 1 of the 2 seconds has passed, so 1 is left.
        Assert.Equal("1", box.tipsLabel.text);
        EngineHost.Run(1.5f, 0.1f);
        Assert.Equal(new[] { "ok1" }, clicked.ToArray());
        Assert.Equal("second", box.msgLabel.text);
        Assert.True(box.cancelBtn.gameObject.activeSelf);
        EngineHost.Run(1.5f, 0.1f);
        Assert.Equal(new[] { "ok1", "cancel2" }, clicked.ToArray());
        Assert.False(box.IsVisible());
        Assert.False(box.gameObject.activeSelf);

        //a box whose clock ran out with nothing queued is not clicked again
        MsgBox plain = new GameObject("MsgBox").AddComponent<MsgBox>();
        plain.Show("third", delegate { clicked.Add("ok3"); }, null, false, 1);
        // Three seconds for a one-second box: ok3 must appear only once.
        EngineHost.Run(3f, 0.1f);
        Assert.Equal(new[] { "ok1", "cancel2", "ok3" }, clicked.ToArray());
    }
}
