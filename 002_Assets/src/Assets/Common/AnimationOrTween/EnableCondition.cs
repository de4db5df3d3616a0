namespace AnimationOrTween
{
	/// <summary>
	/// Enable conditions.
	/// </summary>

	public enum EnableCondition
	{
		/// <summary>
		/// DoNothing is zero, so an unset field defaults to it.
		/// </summary>
		DoNothing = 0,
		EnableThenPlay,
	}
}
