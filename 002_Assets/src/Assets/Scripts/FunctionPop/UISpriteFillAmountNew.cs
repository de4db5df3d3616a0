/*
 * Animates a UISprite's fill: UpdateFillAmount sets the start value and time, and each Update
 * moves fillAmount linearly toward the target until the duration has passed.
 */
using UnityEngine;

/// <summary>
/// 进度条: 在 duration 秒内把 UISprite 的 fillAmount 从 from 变到 to
/// </summary>
public class UISpriteFillAmountNew : MonoBehaviour {

	public float duration = 0.5f;
	public float from;
	public float to;

	private UISprite sprite;
	private float startTime;
	private bool playing;

	public void UpdateFillAmount(float from, float to)
	{
		this.from = from;
		this.to = to;
		if (sprite == null)
		{
			sprite = GetComponent<UISprite>();
		}
		sprite.fillAmount = from;
		startTime = Time.time;
		playing = true;
	}

	void Update()
	{
		if (!playing)
		{
			return;
		}
		// A duration of zero or less jumps straight to the target; e.g. 0.25 s into 0.5 s gives t
		// = 0.5, halfway.
		float t = duration <= 0 ? 1f : Mathf.Clamp01((Time.time - startTime) / duration);
		sprite.fillAmount = Mathf.Lerp(from, to, t);
		playing = t < 1f;
	}
}
