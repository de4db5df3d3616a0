/*
 * Lazily created singleton component that plays sound effects and one background track, loading
 * clips by file name through StreamingAssets. Effects go to a pool of up to ten AudioSources on
 * the same object, and a play call moves on to the next slot when one is busy. Background music
 * uses a single source and skips reloading a track that is already set. Volumes and the mute flag
 * are read from PlayerPrefs when the instance is created and saved whenever they change; mute
 * drives every source to volume 0 while the stored levels are kept.
 */
using System;
using System.Collections;
using UnityEngine;


/// <summary>
/// 声音工厂
/// </summary>
public class SoundFactory : MonoBehaviour {

    /// <summary>
    /// Clip file names, resolved under Sounds/BackSound or Sounds/Effect depending on which play
    /// method receives them.
    /// </summary>
    public static string BACK_MUSIC = "bgmusic.asset";
    public static string MENU_BUTTON = "menubutton.asset";
    public static string STAR_FLY = "star_fly.asset";
    public static string DEALER_SURE = "dealer_sure.asset";
    public static string RAND_LAMP = "rand_lamp.asset";
    public static string SELECT_CHIPS = "chips.asset";
    public static string SEND_CHIPS = "send_chips.asset";
    public static string FLOP_CARD = "soundflopcard3.asset";
    public static string PUBLUO_CARD = "pubcardLuo.asset";
    public static string BET = "addchips.asset";
    public static string JACK_POT = "jackpot.asset";
    public static string SMALL_CAIJIN = "lucky_wheel_applause.asset";
    public static string BIG_CAIJIN = "Promotion2.asset";
    public static string PASS = "Pass.asset";
    public static string SLOT_ERROR = "SlotError.asset";
    public static string ROUNDOVER = "soundroundover.asset";
    public static string ITEMCAMERA = "ItemCamera.asset";
    public static string BASE_CARD = "jjpk_sound_base_card.asset";
    public static string WAITING = "NoiseInTheHall.asset";
    public static string RESULT_WIN = "Promotion1.asset";
    public static string SEE_CARD = "see_card.asset";
    public static string YOU_WIN = "you_win.asset";
    public static string ALLIN = "allin.asset";
    public static string POCHAN = "pochan.asset";

    private static SoundFactory soundFactory;

    /// <summary>
    /// 背景音乐播放器
    /// </summary>
    private AudioSource backAudio;


    /// <summary>
    /// 效果音乐播放器
    /// </summary>
    private AudioSource[] effectAudios = new AudioSource[10];

    /// <summary>
    /// 音乐片段
    /// </summary>
    private AudioClip audioClip;

    /// <summary>
    /// 背景音量[0~1]
    /// </summary>
    private float backVolume = 0.2f;

    /// <summary>
    /// 音乐音量[0~1]
    /// </summary>
    private float effectVolume = 0.5f;

    /// <summary>
    /// 是否静音
    /// </summary>
    private bool isNoMusic;

    /// <summary>
    /// Attaches the component to the object named Main Camera, creating an empty object of that
    /// name if none exists, then loads the saved settings; later calls return the cached instance.
    /// </summary>
    public static SoundFactory GetInstance() {
        if (soundFactory == null) {
            GameObject main = GameObject.Find("Main Camera");
            if (main == null) {
                main = new GameObject("Main Camera");
            }
            soundFactory = main.AddComponent<SoundFactory>();
            soundFactory.Setting();
        }
        return soundFactory;
    }

    /// <summary>
    /// 设置
    /// </summary>
    void Setting() {

        // Keys that were never saved leave the defaults 0.2, 0.5 and not muted. The mute flag is
        // stored as a string and read back with bool.Parse.
        if (PlayerPrefs.HasKey("3ddzpk_back_volume")) {
            backVolume = PlayerPrefs.GetFloat("3ddzpk_back_volume");
        }
        if (PlayerPrefs.HasKey("3ddzpk_effect_volume")) {
            effectVolume = PlayerPrefs.GetFloat("3ddzpk_effect_volume");
        }
        if (PlayerPrefs.HasKey("3ddzpk_no_music")) {
            isNoMusic = bool.Parse(PlayerPrefs.GetString("3ddzpk_no_music"));
        }
    }

    #region 播放音效相关方法

    /// <summary>
    /// 播放牌型
    /// </summary>
    /// <param name="cardType"></param>
    public void PlayCardType(int cardType)
    {
        // Builds names such as women_Cardtype_3.asset; card type sounds use only the women_ set.
        Play("women_" + "Cardtype_" + cardType + ".asset");
    }

    /// <summary>
    /// 播放喊话
    /// </summary>
    /// <param name="charterID"></param>
    /// <param name="wordID"></param>
    public void PlayHurry(int charterID, int wordID) {
        // Character IDs 2, 4 and 7 use the women_ clips and all others use the man_ clips;
        // PlayRandomHurry and PlayBet use the same split.
        if (charterID == 2 || charterID == 4 || charterID == 7) {
            Play("women_" + "urcard_0_" + wordID + ".asset");
        }
        else {
            Play("man_" + "urcard_0_" + wordID + ".asset");
        }
    }

    /// <summary>
    /// 播放广播喊话声音
    /// </summary>
    /// <param name="charterID"></param>
    /// <param name="wordID"></param>
    public void PlayRandomHurry(int charterID, int wordID) {
        if (charterID == 2 || charterID == 4 || charterID == 7) {
            // Same word IDs as PlayHurry, but taken from the urcard_s_ set.
            Play("women_" + "urcard_s_" + wordID + ".asset");
        }
        else {
            Play("man_" + "urcard_s_" + wordID + ".asset");
        }
    }

    /// <summary>
    /// 播放下注音效
    /// </summary>
    /// <param name="charterID"></param>
    /// <param name="betType"></param>
    public void PlayBet(int charterID, int betType) {
        if (charterID == 2 || charterID == 4 || charterID == 7) {
            Play("women_" + "demand_type_0_" + betType + ".asset");
        }
        else {
            Play("man_" + "demand_type_0_" + betType + ".asset");
        }
    }

    /// <summary>
    /// 延迟播放得到筹码的声音
    /// </summary>
    /// <param name="delay"></param>
    public void DelayPlayGetChip(float delay) {
        // The integer Range(0, 3) yields 0, 1 or 2, selecting get_chips_0 to get_chips_2.
        DelayPlay("get_chips_" + UnityEngine.Random.Range(0, 3) + ".asset", delay);
    }

    /// <summary>
    /// 播放方法
    /// </summary>
    /// <param name="soundName"></param>
    public void Play(string soundName) {
        Play(soundName, false);
    }

    /// <summary>
    /// 播放效果
    /// </summary>
    /// <param name="soundName"></param>
    /// <param name="isLoop"></param>
    public void Play(string soundName, bool isLoop) {
        Play(soundName, isLoop, this.effectVolume);
    }

    /// <summary>
    /// Searches for a free slot recursively, starting at index: a busy slot hands the call to the
    /// next one. The last slot (index 9) is never skipped, so when all ten are playing it is
    /// stopped and reused. Example: slots 0 and 1 are playing and slot 2 is null, so slot 2 gets a
    /// new AudioSource and plays the clip.
    /// </summary>
    public void Play(string soundName, bool isLoop, float volume, int index = 0) {
        if (effectAudios[index] == null) {
            effectAudios[index] = this.gameObject.AddComponent<AudioSource>();
        }
        if (effectAudios[index].isPlaying && (index + 1) < effectAudios.Length) {
            Play(soundName, isLoop, volume, index + 1);
            return;
        }
        effectAudios[index].Stop();
        effectAudios[index].loop = isLoop;
        // When muted, the clip still plays at volume 0 instead of being skipped, so turning mute
        // off later raises these sources in place.
        if (isNoMusic) {
            effectAudios[index].volume = 0;
        }
        else {
            effectAudios[index].volume = volume;
        }
        // The as cast gives null if the loaded object is not an AudioClip.
        audioClip = StreamingAssets.GetInstance().Load("Sounds/Effect/" + soundName) as AudioClip;
        effectAudios[index].clip = audioClip;
        effectAudios[index].Play();
    }

    /// <summary>
    /// 延迟播方法
    /// </summary>
    /// <param name="soundName"></param>
    public void DelayPlay(string soundName, float delay) {
        DelayPlay(soundName, delay, false);
    }


    /// <summary>
    /// 延迟播放
    /// </summary>
    /// <param name="soundName"></param>
    /// <param name="isLoop"></param>
    public void DelayPlay(string soundName, float delay, bool isLoop) {
        DelayPlay(soundName, delay, isLoop, this.effectVolume);
    }

    /// <summary>
    /// 延迟播放
    /// </summary>
    /// <param name="soundName"></param>
    /// <param name="delay"></param>
    /// <param name="isLoop"></param>
    public void DelayPlay(string soundName, float delay, bool isLoop, float volume) {
        StartCoroutine(DelayPlay2(soundName, delay, isLoop, volume));
    }
    /// <summary>
    /// Runs as a coroutine on this component, so the sound is dropped if the object is deactivated
    /// or destroyed during the wait. The volume is the one captured when DelayPlay was called, so a
    /// volume change during the wait does not affect it.
    /// </summary>
    IEnumerator DelayPlay2(string soundName, float delay = 0, bool isLoop = false, float volume = 1f) {
        yield return new WaitForSeconds(delay);
        Play(soundName, isLoop, volume);
    }

    #endregion

    #region 播放背景音乐相关方法

    /// <summary>
    /// 播放背景音
    /// </summary>
    /// <param name="soundName"></param>
    public void PlayBackSound(string soundName) {
        PlayBackSound(soundName, true);
    }

    /// <summary>
    /// 播放背景音
    /// </summary>
    /// <param name="soundName"></param>
    /// <param name="isLoop"></param>
    public void PlayBackSound(string soundName, bool isLoop) {
        PlayBackSound(soundName, isLoop, this.backVolume);
    }

    /// <summary>
    /// 播放背景音
    /// </summary>
    /// <param name="soundName"></param>
    /// <param name="isLoop"></param>
    public void PlayBackSound(string soundName, bool isLoop, float volume) {
        if (backAudio == null) {
            backAudio = this.gameObject.AddComponent<AudioSource>();
        }
        // Compares the current clip's name with soundName up to its first dot. For example,
        // bgmusic.asset matches a clip named bgmusic, so asking for the current track again
        // returns without restarting it.
        if (backAudio.clip != null && backAudio.clip.name == (soundName.Split('.'))[0]) {
            return;
        }
        backAudio.Stop();
        backAudio.loop = isLoop;
        if (isNoMusic) {
            backAudio.volume = 0;
        }
        else {
            backAudio.volume = volume;
        }
        audioClip = StreamingAssets.GetInstance().Load("Sounds/BackSound/" + soundName) as AudioClip;
        backAudio.clip = audioClip;
        backAudio.Play();
    }


    /// <summary>
    /// 取得当前背景音乐大小
    /// </summary>
    /// <returns></returns>
    public float GetBackVolume() {
        return backVolume;
    }

    /// <summary>
    /// 设置当前背景音乐大小
    /// </summary>
    /// <returns></returns>
    public void SetBackVolume(float volume) {
        // The level is saved even while muted; the live source stays at 0 until mute is turned
        // off.
        backVolume = volume;
        PlayerPrefs.SetFloat("3ddzpk_back_volume", backVolume);

        if (isNoMusic) {
            ResetBackVolume(0f);
        }
        else {
            ResetBackVolume(volume);
        }
    }

    #endregion

    #region 播放音效相关方法

    /// <summary>
    /// 取得当前音乐大小
    /// </summary>
    /// <returns></returns>
    public float GetEffectVolume() {
        return effectVolume;
    }

    /// <summary>
    /// 设置当前音乐大小
    /// </summary>
    /// <returns></returns>
    public void SetEffectVolume(float volume) {
        effectVolume = volume;
        PlayerPrefs.SetFloat("3ddzpk_effect_volume", effectVolume);

        if (isNoMusic) {
            ResetEffectVolume(0f);
        }
        else {
            ResetEffectVolume(volume);
        }
    }

    #endregion

    #region 静音设置

    /// <summary>
    /// 返回是否静音
    /// </summary>
    /// <returns></returns>
    public bool GetIsNoMusic() {
        return isNoMusic;
    }

    /// <summary>
    /// 设置是否静音
    /// </summary>
    /// <param name="flag"></param>
    public void SetIsNoMusic(bool flag) {
        // Turning mute off restores backVolume and effectVolume to every source that already
        // exists.
        isNoMusic = flag;
        PlayerPrefs.SetString("3ddzpk_no_music", isNoMusic.ToString());

        if (isNoMusic) {
            ResetBackVolume(0);
            ResetEffectVolume(0);
        }
        else {
            ResetBackVolume(backVolume);
            ResetEffectVolume(effectVolume);
        }
    }

    #endregion

    #region 需要的操作方法

    /// <summary>
    /// 重设背景音量
    /// </summary>
    /// <param name="volume"></param>
    void ResetBackVolume(float volume) {
        if (backAudio != null) {
            backAudio.volume = volume;
        }
    }

    /// <summary>
    /// 重设效果音量
    /// </summary>
    /// <param name="volume"></param>
    void ResetEffectVolume(float volume) {
        // Only slots that Play has filled are touched.
        for (int i = 0; i < effectAudios.Length; i++) {
            if (effectAudios[i] != null) {
                effectAudios[i].volume = volume;
            }
        }
    }

    /// <summary>
    /// 停止播放所有音效
    /// </summary>
    public void Stop() {
        for (int i = 0; i < effectAudios.Length; i++) {
            if (effectAudios[i] != null) {
                effectAudios[i].Stop();
                effectAudios[i].clip = null;
            }
        }
    }

    /// <summary>
    /// 停止播放背景音乐
    /// </summary>
    public void StopBackSound() {
        if (backAudio != null) {
            backAudio.Stop();
            // Clearing the clip makes the next PlayBackSound reload even the same track, because
            // the same-track check needs a clip.
            backAudio.clip = null;
        }
    }

    #endregion
}
