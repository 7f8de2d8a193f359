/*
 * End styles for a shape; None, at 0, is the default value.
 */
namespace SymeRo.DrawViewShape
{
	public enum EnumEndTopType
	{
		None,
		OneEllipse,
		TwoEllipse,
		TwoRectangle,
		TwoLine,
		TwoArrow
	}
}
