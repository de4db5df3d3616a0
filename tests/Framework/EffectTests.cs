/*
 * Drives UI and effect components frame by frame on EngineHost. SpriteAnim steps sprite names and
 * calls an end action, UVScroller, LookAtCamera and FPS follow the engine clock, ButtonLock
 * disables a UIButton for a time, ButtonEffect reacts to hover messages on its target, and
 * Countdown ticks a label. Components whose fields are set by hand are added to inactive objects,
 * so they only wake once those fields are in place.
 */
using System;
using System.IO;
using UnityEngine;
using Utilities;
using Xunit;

public class EffectTests
{
    [Fact]
    public void SpritesAnimateTexturesScrollObjectsFaceTheCameraAndTheFrameRateShowsOnTheEnginesClock()
    {
        EngineHost.Reset();
        GameObject head = new GameObject("head");
        UISprite sprite = head.AddComponent<UISprite>();
        SpriteAnim anim = head.AddComponent<SpriteAnim>();
        bool ended = false;
        anim.RegesitActionEnd(delegate { ended = true; });
        // Non-looping PAT_WIN shows frame 0 at once and frame 1 after 0.05 seconds, and the end
        // action fires after another 0.05 seconds.
        anim.Play((int)PlayerAnimType.PAT_WIN, false);
        Assert.Equal("player_win_0", sprite.spriteName);
        EngineHost.Run(0.05f, 0.05f);
        Assert.Equal("player_win_1", sprite.spriteName);
        EngineHost.Run(0.05f, 0.05f);
        Assert.True(ended);
        ended = false;
        // A looping action never reaches its end here, so the action is not called.
        anim.Play((int)PlayerAnimType.PAT_IDLE, true);
        EngineHost.Run(0.5f, 0.05f);
        Assert.False(ended);

        //a head with no frames for the action ends it at once and goes on quietly
        GameObject stranger = new GameObject("stranger");
        stranger.SetActive(false);
        stranger.AddComponent<UISprite>();
        SpriteAnim none = stranger.AddComponent<SpriteAnim>();
        // Head 9 is set before the object wakes; it has no frames, just as the player_ani config
        // has no Player_9 idle entry in PrefsTests.
        none.mPlayerHead = 9;
        stranger.SetActive(true);
        none.RegesitActionEnd(delegate { ended = true; });
        none.Play((int)PlayerAnimType.PAT_WIN, false);
        Assert.True(ended);
        // Console output is captured because an exception in a frame would only be printed, not
        // fail the test.
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            EngineHost.Run(0.2f, 0.05f);
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.DoesNotContain("Exception", output.ToString());

        GameObject water = new GameObject("water");
        MeshRenderer mesh = water.AddComponent<MeshRenderer>();
        water.AddComponent<UVScroller>();
        GameObject camera = new GameObject("Main Camera");
        camera.AddComponent<Camera>();
        camera.transform.position = new Vector3(0, 0, -10);
        GameObject face = new GameObject("face");
        face.AddComponent<LookAtCamera>();
        face.AddComponent<FPS>();
        EngineHost.Run(1.05f, 0.1f);
        // The texture offset x moves 0.5 per second of Time.time.
        Assert.Equal(Time.time * 0.5f, mesh.material.mainTextureOffset.x, 3);
        Vector3 forward = face.transform.rotation * new Vector3(0, 0, 1);
        // The camera is at z -10 and the face is at the origin, so facing it turns the forward
        // axis to -z.
        Assert.Equal(-1f, forward.z, 3);
        // Eleven steps of 0.1 seconds cover about one second, and the label reads FPS:10.
        Assert.Equal("FPS:10", GUI.lastLabel);
    }

    [Fact]
    public void ALockedButtonWakesAfterItsTimeAndAHoverPlaysTheButtonEffect()
    {
        EngineHost.Reset();
        GameObject go = new GameObject("hurryBtn");
        UIButton button = go.AddComponent<UIButton>();
        ButtonLock lockScript = go.AddComponent<ButtonLock>();
        // Locked for 2 seconds: still disabled at 1.9 seconds, enabled again by 2.1 seconds.
        lockScript.Lock(2f);
        Assert.False(button.isEnabled);
        EngineHost.Run(1.9f, 0.1f);
        Assert.False(button.isEnabled);
        EngineHost.Run(0.2f, 0.1f);
        Assert.True(button.isEnabled);

        //the scene sets the effect's objects before it wakes
        GameObject effectRoot = new GameObject("effect");
        effectRoot.SetActive(false);
        ButtonEffect effect = effectRoot.AddComponent<ButtonEffect>();
        effect.objTarget = new GameObject("target");
        effect.objEffect = new GameObject("glow");
        effect.anim = effectRoot.AddComponent<Animation>();
        effect.anim["shine"].speed = 1f;
        effectRoot.SetActive(true);
        // Hover messages go to the target object, not to the object holding the effect.
        effect.objTarget.SendMessage("OnHover", true);
        Assert.True(effect.objEffect.activeSelf);
        Assert.True(effect.anim["shine"].enabled);
        effect.objTarget.SendMessage("OnHover", false);
        Assert.False(effect.objEffect.activeSelf);

        //a countdown set again after it started ticks once a second
        Countdown countdown = new GameObject("countdown").AddComponent<Countdown>();
        countdown.countdownLabel = countdown.gameObject.AddComponent<UILabel>();
        // One frame runs before Init so the countdown has already started; it then counts from 10
        // and shows 7 after about 3 seconds.
        EngineHost.Step(0.1f);
        countdown.Init(0, 10);
        EngineHost.Run(3.05f, 0.1f);
        Assert.Equal("7", countdown.countdownLabel.text);
    }
}
