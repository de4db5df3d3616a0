using UnityEngine;
using System.Collections.Generic;
using System;

using SoundComm;

namespace Utilities
{
	/*
	 * @brief 声音播放器有且只有一个实例
     * 
     * 所有的sound clip 都有一个唯一的短ID
     * 不要随便释放clip
	 */ 
	public class SoundPlayer : MonoBehaviour, ISoundListener
	{
        protected static SoundPlayer g_pPlayer = null;

		/*
		 * @brief 获取Player实例
		 */ 
		public static SoundPlayer sharedInst()
        {
            if (g_pPlayer == null)
            {
                GameObject objPlayer = new GameObject("SoundPlayer");
                DontDestroyOnLoad(objPlayer);

                g_pPlayer = objPlayer.AddComponent<SoundPlayer>();

                GameObject objBackground = new GameObject("Background");
                objBackground.transform.parent = g_pPlayer.transform;
                g_pPlayer.m_pBackground = objBackground.AddComponent<SoundMonitor>();

                g_pPlayer.m_pBackground.AddListener(g_pPlayer);
                DontDestroyOnLoad(objBackground);

                SoundOff(m_bSoundOff);
            }

            return g_pPlayer;
        }

		protected SoundMonitor m_pBackground;
		protected List<AudioClip> m_pBackClips = new List<AudioClip>();
		protected PlayLoopMode	m_ePlayMode;

        protected static Dictionary<int, AudioClip> g_mapClips = new Dictionary<int, AudioClip>();

        /// <summary>
        /// 获取后台音乐播放器
        /// </summary>
        /// <returns></returns>
		public SoundMonitor GetBackground()
		{
			return m_pBackground;
		}

		/*
		 * @brief 静音控制
		 * @param bOff 是否开启静音
         * @note 该函数不直接调用， 用于设置选项
		 */ 
		public static void SoundOff(bool bOff)
		{
			AudioListener.pause = bOff;
			m_bSoundOff = bOff;
		}

		protected static bool m_bSoundOff = false;

		/*
		 * @brief 判断是否处于静音状态
		 * @return 是否静音
		 */
		public static bool IsSoundOff()
		{
			return m_bSoundOff;
		}

		/*
		 * @brief 设置音乐和音效的总体音量
		 * @param fZeroToOne 音量， 位于0到1之间
		 */ 
		public static void SetVolume( float fZeroToOne )
		{
			AudioListener.volume = fZeroToOne;
		}

		/*
		 * @brief 获取当前总体音量
		 * @return 总体音量
		 */ 
		public static float GetVolume()
		{
			return AudioListener.volume;
		}


		/*
		 * @brief 预先添加AudioClip
         * 
         * 所有的sound clip 都有一个唯一的短ID， 不要随便释放clip
		 * @param clip 被添加的音效
		 * @return 添加的音效短ID
		 */ 
		public static int AddAudioClip( AudioClip clip )
		{
			if( !g_mapClips.ContainsKey(clip.GetHashCode()) )
			{
				g_mapClips.Add(clip.GetHashCode(), clip);
			}
			return clip.GetHashCode();
		}


		/*
		 * @brief 根据id获取AudioClip
		 * @param iID id
		 * @return 获取到的AudioClip
		 */ 
		public static AudioClip GetAudioClip( int iID )
		{
			if( g_mapClips.ContainsKey(iID) )
			{
				return g_mapClips[iID];
			}
			return null;
		}

		/// <summary>
		/// 播放或直接切换背景音乐
		/// </summary>
		/// <param name="clip">背景音乐</param>
		public static void PlayBackground(AudioClip clip )
		{
			PlayBackground( clip, true );
		}

		/*
		 * @brief 立刻播放背景音乐，或者立刻切换背景音乐
		 * @param clip 背景音乐
		 * @param bLoop 是否循环
		 */ 
		public static void PlayBackground(AudioClip clip, bool bLoop )
		{
			sharedInst().m_pBackClips.Clear();
			sharedInst().m_pBackClips.Add(clip);
			
			sharedInst().GetBackground().Play(clip, bLoop);

			if( bLoop )
			{
				sharedInst().m_ePlayMode = PlayLoopMode.SEQUENCE;
			}
			else
			{
				sharedInst().m_ePlayMode = PlayLoopMode.NOLOOP;
			}
		}

		/*
		 * @brief 播放一系列背景音乐
		 * @param clips 要播放的背景音乐列表
		 * @param mode 播放的模式
		 */ 
		public static void PlayBackground(AudioClip[] clips, PlayLoopMode mode )
		{
			sharedInst().m_pBackClips.Clear();
			for( int i = 0; i < clips.Length; i ++ )
			{
				sharedInst().m_pBackClips.Add(clips[i]);
			}

			sharedInst().m_ePlayMode = mode;

			AudioClip clip = sharedInst()._getNextBackMusic(null);
			sharedInst().GetBackground().Play(clip, false);
		}

		/*
		 * @brief 渐进切换背景音乐
		 * @param clip 要切换的背景音乐
		 */ 
		public static void FadeBackground( AudioClip clip )
		{
			FadeBackground( clip, true );
		}

		/*
		 * @brief 渐进切换背景音乐
		 * @param clip 要切换的背景音乐
		 * @param bLoop 是否循环播放
		 */ 
		public static void FadeBackground( AudioClip clip, bool bLoop )
		{
			FadeBackground( clip, bLoop, 2.5f );
		}

		/*
		 * @brief 渐进切换背景音乐
		 * @param clip 要切换的背景音乐
		 * @param bLoop 是否循环播放
		 * @param fFadeTime 渐远与渐近的时间
		 */ 
		public static void FadeBackground( AudioClip clip, bool bLoop, float fFadeTime )
		{
			sharedInst().m_pBackClips.Clear();
			sharedInst().m_pBackClips.Add(clip);

			sharedInst().GetBackground().CrossFade(clip, bLoop, fFadeTime);

			if( bLoop )
			{
				sharedInst().m_ePlayMode = PlayLoopMode.SEQUENCE;
			}
			else
			{
				sharedInst().m_ePlayMode = PlayLoopMode.NOLOOP;
			}
		}

		/*
		 * @brief 渐进切换一系列的背景音乐
		 * @param clips 要切换的背景音乐
		 * @param mode 顺序播放还是随机播放
		 */ 
		public static void FadeBackground( AudioClip[] clips, PlayLoopMode mode )
		{
			FadeBackground( clips, mode, 2.5f );
		}

		/*
		 * @brief 渐进切换一系列的背景音乐
		 * @param clips 要切换的背景音乐
		 * @param mode 顺序播放还是随机播放
		 * @param fFadeTime 渐近渐远的时间
		 */ 
		public static void FadeBackground( AudioClip[] clips, PlayLoopMode mode, float fFadeTime )
		{
			sharedInst().m_pBackClips.Clear();
			for( int i = 0; i < clips.Length; i ++ )
			{
				sharedInst().m_pBackClips.Add(clips[i]);
			}
					
			sharedInst().m_ePlayMode = mode;
					
			AudioClip clip = sharedInst()._getNextBackMusic( null );
			sharedInst().GetBackground().CrossFade(clip, false, fFadeTime);
		}

		/*
		 * @brief 播放状态发生改变时，或背景音乐播放完毕时的回调
		 * @param clip 播放完毕的音乐
		 * @param bStopManually 是否手动停止
		 */ 
		public void OnPlayStop(AudioClip clip, bool bStopManually)
		{
			if( !bStopManually && m_ePlayMode != PlayLoopMode.NOLOOP )
			{
				AudioClip nextClip = sharedInst()._getNextBackMusic(clip);
				sharedInst().GetBackground().Play(nextClip, false);
			}
		}

		/*
		 * @brief 播放音效
		 * @param clip 音效
		 */ 
		public static void PlayEffect(AudioClip clip)
		{
			PlayEffect(clip, Vector3.zero);
		}

		/*
		 * @brief 在某个位置播放音效
		 * @param clip 音效
		 * @param pos 播放位置
		 */ 
		public static void PlayEffect(AudioClip clip, Vector3 pos)
		{
			PlayEffect(clip, pos, 1);
		}

		/*
		 * @brief 在指定位置播放，指定音量的音效
		 * @param clip 音效
		 * @param pos 播放位置
         * @param fVolume 音量
		 */ 
		public static void PlayEffect(AudioClip clip, Vector3 pos, float fVolume)
		{
			if( clip == null )
			{
				return ;
			}

			AudioSource.PlayClipAtPoint(clip, pos, fVolume);
		}

		/* 下一个背景音乐 */
		public AudioClip _getNextBackMusic(AudioClip clip)
		{
            if (m_pBackClips == null || m_pBackClips.Count == 0)
			{
				return clip;
			}

			if (m_pBackClips.Count == 1)
			{
				return m_pBackClips[0];
			}

			int idx = 0;
			if (m_ePlayMode == PlayLoopMode.SEQUENCE)
			{
				idx = 0;
				for (; idx < m_pBackClips.Count; idx++)
				{
					if (m_pBackClips[idx] == clip)
					{
						break;
					}
				}

				idx = idx < m_pBackClips.Count ? (idx + 1) % m_pBackClips.Count : 0;
			}
			else
			{
				idx = UnityEngine.Random.Range(0, m_pBackClips.Count);
				if (m_pBackClips[idx] == clip)
				{
					idx = (idx + 1) % m_pBackClips.Count;
				}
			}

			return m_pBackClips[idx];
		}
	}
}
