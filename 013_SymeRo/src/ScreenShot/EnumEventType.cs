namespace SymeRo.ScreenShot
{
	/// <summary>
	/// This has the same members as TeachingModel.EnumEventType, but it is a separate type and
	/// needs an explicit cast.
	/// Pen is handled by the shot window but never raised by ShotRectangle.
	/// </summary>
	public enum EnumEventType
	{
		Ok,
		Cancle,
		Pen
	}
}
