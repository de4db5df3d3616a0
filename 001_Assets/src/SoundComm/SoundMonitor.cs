/*
 * Plays one clip at a time on an AudioSource it adds to its own object, and tells registered
 * listeners when a clip stops. Play switches at once. CrossFade runs a coroutine that lowers the
 * volume to 0 over half the fade time, switches clips, then raises it back over the other half.
 * Update catches a clip that ended by itself in PLAY and reports it as not stopped manually, which
 * lets a listener chain the next clip. Stop, Play and CrossFade cancel any running fade.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace SoundComm
{
	public class SoundMonitor : MonoBehaviour 
	{
		protected AudioSource m_pSource;
		/// <summary>
		/// The stored values are the listeners' hash codes; only the keys are notified.
		/// </summary>
		protected Dictionary<ISoundListener, int> m_pAllListeners;
		/// <summary>
		/// Target volume from SetVolume; fades move the source volume between 0 and this value.
		/// </summary>
		protected float m_fVolume;

		public enum PlayStatus
		{
			STOP = 0,
			PLAY,
			CROSS
		};

		protected PlayStatus m_ePlayStatus;

		void Awake()
		{
			m_ePlayStatus = PlayStatus.STOP;
			m_pSource = gameObject.AddComponent<AudioSource>();
			m_pAllListeners = new Dictionary<ISoundListener, int>();
			// Takes the new source's default volume so m_fVolume starts in step with it.
			SetVolume(m_pSource.volume);
		}

		/*
		 * @brief 添加播放状态监听者
		 */ 
		public void AddListener( ISoundListener listener )
		{
			// Adding the same listener twice has no effect.
			if( !m_pAllListeners.ContainsKey(listener) )
			{
				m_pAllListeners.Add(listener, listener.GetHashCode());
			}
		}

		/*
		 * @brief 移除播放状态监听者
		 */ 
		public void RemoveListener( ISoundListener listener )
		{
			m_pAllListeners.Remove(listener);
		}


		/*
		 * @brief 设置音量
		 */ 
		public void SetVolume( float fVolume )
		{
			m_pSource.volume = fVolume;
			m_fVolume = fVolume;
		}

		/* 立即切换， 但不改变状态 */
		protected void _playIgnoreStatus(AudioClip clip, bool bLoop)
		{
			m_pSource.Stop();
			m_pSource.clip = clip;
			m_pSource.loop = bLoop;
			m_pSource.Play();
		}

		/* 设置播放状态 */
		protected void _setStatus( PlayStatus status )
		{
			m_ePlayStatus = status;
		}

		/* 通知停止播放 */
		protected void _notifyPlayStop(bool bStopManually)
		{
			if( m_pSource == null )
			{
				return ;
			}

			Dictionary<ISoundListener, int>.KeyCollection keys = m_pAllListeners.Keys;
			foreach( ISoundListener listener in keys )
			{
				if( listener != null )
				{
					listener.OnPlayStop(m_pSource.clip, bStopManually);
				}
			}
		}

		/*
		 * @brief 停止播放
		 */ 
		public void Stop()
		{
			// Listeners are told only when the state was not already STOP; the source is stopped
			// either way, and the stored volume is restored in case a fade was interrupted.
			if( m_ePlayStatus != PlayStatus.STOP )
			{
				StopAllCoroutines();
				m_pSource.volume = m_fVolume;
				_setStatus(PlayStatus.STOP);
				_notifyPlayStop(true);
			}
			m_pSource.Stop();
		}

		/*
		 * @brief 播放音乐
		 * @param clip 音乐
		 * @param bLoop 是否循环播放
		 */ 
		public void Play(AudioClip clip, bool bLoop)
		{
			if( clip == null )
			{
				return ;
			}

			// Interrupting a playing clip is reported as a manual stop, so listeners do not
			// advance to another clip.
			if( m_pSource.isPlaying )
			{
				_notifyPlayStop(true);
			}

			StopAllCoroutines();
			m_pSource.volume = m_fVolume;
			_playIgnoreStatus(clip, bLoop);
			_setStatus(PlayStatus.PLAY);
		}

		/* 渐远渐近淡出 */
		private IEnumerator FadeAudio(AudioClip clip, bool bLoop, float fFadeTime)
		{
			// Half the time goes to fading out and half to fading in, e.g. 2.5 s gives 1.25 s each
			// way.
			fFadeTime /= 2;

			// With a zero target volume, or a total fade under about 0.02 s, the switch happens at
			// once through Play.
			if( m_fVolume > 0 && fFadeTime > 0.01f )
			{
				_setStatus(PlayStatus.CROSS);
					float start, end; 
					float i, step;

                    if (m_pSource.isPlaying)
                    {

                        {
                            start = m_fVolume;
                            end = 0.0f;
                            i = 0.0f;
                            // i runs from 0 down to -m_fVolume, and i / (end - start) maps that to
                            // 0..1 for Lerp; e.g. volume 0.8 over 1.25 s gives a step of -0.64 per
                            // second.
                            step = (end - start) / fFadeTime;
                            while (i >= end - start)
                            {
                                i += step * Time.deltaTime;
                                m_pSource.volume = Mathf.Lerp(start, end, i / (end - start));
                                Debug.Log("volume down: " + m_pSource.volume);
                                yield return i;
                            }

                            // Reported as manual, so listeners do not start a clip of their own.
                            _notifyPlayStop(true);
                        }
                    }

					{
						_playIgnoreStatus( clip, bLoop );
						// Status becomes PLAY before the fade-in, so Update can report the new
						// clip's natural end even during the fade.
						_setStatus(PlayStatus.PLAY);
					}

					{
						start = 0.0f;
						end = m_fVolume;
						i = 0.0f;
						step = (end - start) / fFadeTime;
						// Rises once per frame until i passes m_fVolume; Lerp clamps, so the
						// source ends at the full target volume.
						while( i <= end - start )
						{
							i += step * Time.deltaTime;
							m_pSource.volume = Mathf.Lerp(start, end, i / (end - start));
							Debug.Log("volume up: " + m_pSource.volume);
							
							yield return i;
						}
					}
			}
            else
            {
                Play(clip, bLoop);
            }
		}

		/*
		 * @brief 渐进切换音乐
		 * @param clip 音乐
		 * @param bLoop 是否循环
		 * @param fFadeTime 渐近渐远过程
		 */ 
		public void CrossFade(AudioClip clip, bool bLoop, float fFadeTime)
		{
			if( clip == null )
			{
				return ;
			}
			
			StopAllCoroutines();
			StartCoroutine(FadeAudio(clip, bLoop, fFadeTime));
		}

		void Update()
		{
			if( m_ePlayStatus == PlayStatus.PLAY )
			{ 
				// Only a clip that ends by itself in PLAY is reported, with manual set to false;
				// CROSS and STOP are skipped.
				if( !m_pSource.isPlaying )
				{
					_setStatus(PlayStatus.STOP);
					_notifyPlayStop(false);
				}
			}
		}
	}
}
