/*
 * Checks SoundPlayer and SoundFactory on the engine clock. Background lists play in sequence or at
 * random, fades run over frames and end at the monitor's volume, and one-shot effects remove their
 * object after the clip. SoundFactory loads sounds by name as AudioSources, keeps the back volume
 * in PlayerPrefs, mutes and unmutes, and plays after a delay.
 */
using SoundComm;
using UnityEngine;
using Utilities;
using Xunit;

public class SoundTests
{
    static AudioClip Clip(string name, float length)
    {
        AudioClip clip = new AudioClip();
        clip.name = name;
        clip.length = length;
        return clip;
    }

    [Fact]
    public void BackgroundListsPlayInSequenceOrAtRandomFadeAndEffectsPlayForTheirLength()
    {
        EngineHost.Reset();
        AudioClip a = Clip("a", 1f), b = Clip("b", 1f), c = Clip("c", 1f);
        // Each clip lasts 1 second: a plays first, b after 1.05 seconds, and two seconds later c
        // has finished and the list wraps to a.
        SoundPlayer.PlayBackground(new AudioClip[] { a, b, c }, PlayLoopMode.SEQUENCE);
        AudioSource music = SoundPlayer.sharedInst().GetBackground().GetComponent<AudioSource>();
        Assert.Same(a, music.clip);
        EngineHost.Run(1.05f, 0.1f);
        Assert.Same(b, music.clip);
        EngineHost.Run(2f, 0.1f);
        Assert.Same(a, music.clip);

        SoundPlayer.PlayBackground(new AudioClip[] { a, b }, PlayLoopMode.RANDOM);
        AudioClip first = music.clip;
        EngineHost.Run(1.05f, 0.1f);
        // With two clips, the next random pick here differs from the one just played.
        Assert.NotSame(first, music.clip);

        SoundPlayer.FadeBackground(c, true, 1f);
        EngineHost.Step(0.1f);
        EngineHost.Step(0.1f);
        // Two frames into a one-second fade the volume sits between the ends.
        Assert.InRange(music.volume, 0.01f, 0.99f);
        EngineHost.Run(1f, 0.1f);
        Assert.Same(c, music.clip);
        // The fade ends at full volume, with the new clip set to loop.
        Assert.Equal(1f, music.volume);
        Assert.True(music.loop);

        //below full volume a fade ends at the monitor's volume, and a play in mid-fade is heard at it
        SoundPlayer.sharedInst().GetBackground().SetVolume(0.5f);
        SoundPlayer.FadeBackground(a, true, 1f);
        EngineHost.Run(1.3f, 0.1f);
        Assert.Same(a, music.clip);
        Assert.Equal(0.5f, music.volume);
        SoundPlayer.FadeBackground(b, true, 1f);
        EngineHost.Step(0.1f);
        EngineHost.Step(0.1f);
        SoundPlayer.PlayBackground(c, true);
        Assert.Equal(0.5f, music.volume);

        SoundPlayer.PlayEffect(b);
        Assert.NotNull(GameObject.Find("One shot audio"));
        // The one-shot object goes once the one-second clip has played.
        EngineHost.Run(1.1f, 0.1f);
        Assert.Null(GameObject.Find("One shot audio"));

        SoundPlayer.SetVolume(0.5f);
        Assert.Equal(0.5f, SoundPlayer.GetVolume());
        SoundPlayer.SoundOff(true);
        Assert.True(AudioListener.pause);
        // AudioListener.pause is static, so sound is turned back on here.
        SoundPlayer.SoundOff(false);
    }

    [Fact]
    public void TheGamesSoundsLoadByNameKeepTheirVolumesMuteAndPlayLater()
    {
        EngineHost.Reset();
        SoundFactory sounds = SoundFactory.GetInstance();
        sounds.PlayBackSound(SoundFactory.BACK_MUSIC);
        AudioSource[] sources = sounds.GetComponents<AudioSource>();
        // The looping back music is the first AudioSource on the factory.
        Assert.Equal("bgmusic", sources[0].clip.name);
        Assert.True(sources[0].loop && sources[0].isPlaying);

        sounds.SetBackVolume(0.4f);
        // The back volume is saved under this PlayerPrefs key.
        Assert.Equal(0.4f, PlayerPrefs.GetFloat("3ddzpk_back_volume"));
        sounds.SetIsNoMusic(true);
        // Muting sets the volume to 0, and unmuting restores the saved 0.4.
        Assert.Equal(0f, sources[0].volume);
        sounds.SetIsNoMusic(false);
        Assert.Equal(0.4f, sources[0].volume);

        sounds.Play(SoundFactory.SELECT_CHIPS);
        sounds.Play(SoundFactory.SEND_CHIPS);
        sources = sounds.GetComponents<AudioSource>();
        // Play adds one source per sound, in call order, after the music.
        Assert.Equal(new[] { "bgmusic", "chips", "send_chips" }, System.Array.ConvertAll(sources, s => s.clip.name));

        // Delayed by 1 second: absent at 0.5 seconds, playing by 1.1 seconds.
        sounds.DelayPlay(SoundFactory.POCHAN, 1f);
        EngineHost.Run(0.5f, 0.1f);
        Assert.DoesNotContain(sounds.GetComponents<AudioSource>(), s => s.clip.name == "pochan");
        EngineHost.Run(0.6f, 0.1f);
        Assert.Contains(sounds.GetComponents<AudioSource>(), s => s.clip.name == "pochan" && s.isPlaying);
    }
}
