namespace SymeRo.ScreenShot
{
	/// <summary>
	/// This has the same members as TeachingModel.EnumEventType, but it is a separate type and
	/// needs an explicit cast.
	/// </summary>
	public enum EnumEventType
	{
		Ok,
		Cancle,
		Pen
	}
}
