/*
 * Forwards Initialise and CallVisible to MsgBoxLogic unchanged and overrides UpdateTimer with an
 * empty body.
 */
using UnityEngine;
using Game;
using UIComm;

public class MsgBox : MsgBoxLogic {

    public override void Initialise()
    {
        base.Initialise();
    }
    public override void UpdateTimer()
    {
    }
    protected override void CallVisible(bool bVisible)
    {
        base.CallVisible(bVisible);
    }
}
