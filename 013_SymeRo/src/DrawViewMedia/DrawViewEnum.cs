/*
 * Enumerates media file types, display groupings, replace targets, and image effect and border
 * styles. MediaFileType names match file extensions without the dot. Its values run images 0 to 9,
 * audio 10 and 11, video 12 to 19, then Office formats and pdf 20 to 26.
 */
namespace SymeRo.DrawViewMedia
{
	public enum MediaFileType
	{
		jpg,
		jpeg,
		png,
		bmp,
		gif,
		svg,
		dib,
		tif,
		tiff,
		webp,
		mp3,
		wav,
		mp4,
		avi,
		wmv,
		mpg,
		mpeg,
		m1v,
		mov,
		asf,
		ppt,
		pptx,
		doc,
		docx,
		xls,
		xlsx,
		pdf
	}

	public enum MediaShowType
	{
		multiMedia,
		image,
		audioAndVideo,
		audio,
		video
	}

	public enum EnumMediaReplaceType
	{
		None,
		Image,
		Audio,
		Video,
		Flash,
		Office
	}

	public enum EnumSpecialEffects
	{
		ShadowStyle,
		LuminousStyle,
		NoneStyle
	}

	public enum EnumMirrorStyle
	{
		LeftStyle,
		RightStyle,
		TopStyle,
		BottomStyle
	}

	public enum EnumOpenStyle
	{
		InsertMedia,
		localImage,
		ReplaceSource,
		TextImage,
		TeachingInsertMedia
	}

	public enum EnumBorderStyle
	{
		SolidLine,
		DottedLine
	}

	public enum EnumImageNodeType
	{
		ShotImageNode,
		DriverImageNode
	}
}
