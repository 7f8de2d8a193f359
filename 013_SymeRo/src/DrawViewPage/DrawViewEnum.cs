/*
 * Page ratio, transition, background and template choices; TemplateN has the value N, and None, at
 * 0, is the default.
 */
namespace SymeRo.DrawViewPage
{
	public enum EnumPageRatio
	{
		Ratio_43,
		Ration_169
	}

	public enum EnumPageAnimationType
	{
		None,
		FadeIn,
		FadeOut,
		HBlinds,
		VBlinds,
		BoxFold,
		BoxUnfold,
		DownWards,
		UpWadrs,
		LeftWards,
		RightWards
	}

	public enum EnumPageBackgroundType
	{
		PureColorBg,
		PreImageBg,
		LocalImageBg
	}

	public enum EnumPageTemplate
	{
		None,
		Template1,
		Template2,
		Template3,
		Template4,
		Template5,
		Template6,
		Template7
	}
}
