/*
 * Holds shared enums for input state, animation, playback, shortcuts and message boxes, plus the
 * IStandard interface. Members count up from zero unless given a value, so their order is their
 * number. The types marked ComVisible(true) are exposed to COM callers, and their explicit values
 * leave gaps or repeats.
 */
using System.Runtime.InteropServices;

namespace SymeRo
{
	public enum EnumState
	{
		Down,
		Move,
		Up
	}

	public enum EnumDataType
	{
		TouchData,
		MouseData
	}

	public enum EnumCourseFileType
	{
		File,
		Group
	}

	public enum EnumAnimationType
	{
		_change,
		_in,
		_emphasis,
		_out
	}

	/// <summary>
	/// Holds four groups of eight members in EnumAnimationType order, starting with change_none at
	/// 0, in_none at 8, emphasis_none at 16 and out_none at 24. Each group's none value is
	/// therefore eight times its type's value. Only the none members lack an EnumDescription label.
	/// Labels also repeat across groups (change_zoom, in_zoom and out_zoom share one), so a label
	/// alone does not identify a member.
	/// </summary>
	public enum EnumAnimationMode
	{
		change_none,
		[EnumDescription("切出")]
		change_cutout,
		[EnumDescription("淡出")]
		change_fadeout,
		[EnumDescription("圆形")]
		change_circular,
		[EnumDescription("缩放")]
		change_zoom,
		[EnumDescription("擦除")]
		change_erase,
		[EnumDescription("推进")]
		change_advance,
		[EnumDescription("线条")]
		change_line,
		in_none,
		[EnumDescription("缩放")]
		in_zoom,
		[EnumDescription("淡入")]
		in_fade,
		[EnumDescription("擦除")]
		in_erase,
		[EnumDescription("飞入")]
		in_fly,
		[EnumDescription("百叶窗")]
		in_shutters,
		[EnumDescription("浮入")]
		in_float,
		[EnumDescription("旋转")]
		in_rotate,
		emphasis_none,
		[EnumDescription("自定义")]
		emphasis_custom,
		[EnumDescription("直线")]
		emphasis_straightline,
		[EnumDescription("抖动")]
		emphasis_jitter,
		[EnumDescription("心跳")]
		emphasis_heartbeat,
		[EnumDescription("闪烁")]
		emphasis_flash,
		[EnumDescription("弹跳")]
		emphasis_bounce,
		[EnumDescription("螺旋转")]
		emphasis_spiralturn,
		out_none,
		[EnumDescription("缩放")]
		out_zoom,
		[EnumDescription("淡出")]
		out_fade,
		[EnumDescription("擦除")]
		out_erase,
		[EnumDescription("飞出")]
		out_fly,
		[EnumDescription("百叶窗")]
		out_shutters,
		[EnumDescription("浮出")]
		out_float,
		[EnumDescription("旋转")]
		out_rotate
	}

	public enum EnumOperate
	{
		None,
		Preview,
		RePreview,
		PreviousPage,
		NextPage,
		WhitePen,
		RedPen,
		YellowPen,
		Share,
		Vote,
		Save,
		Eraser,
		NewPage
	}

	public enum EnumPlayMode
	{
		play_click,
		play_now,
		play_after
	}

	public enum EnumJsonDataType
	{
		ShortCutValue,
		PidVid,
		ShortCut,
		CustomShortCut
	}

	public enum EnumShortCutCommand
	{
		ResourceCommand,
		RoamCommand,
		UnRoamCommand,
		ZommOutCommand,
		ZommInCommand,
		WhiteBoardCommand,
		BlackBoardCommand,
		GreenBoardCommand,
		PreviousCommand,
		NextCommand,
		DeskTopCommand,
		PencileCommand,
		BrushCommand,
		FluorCommand,
		EraserCommand,
		KeyBoardCommand,
		customCommand,
		OtherToolCommand,
		RightClickCommand,
		CalibrationCommand,
		RowPenCommand,
		BlackColorCommand,
		BlueColorCommand,
		NarrowLineCommand,
		WideLineCommand
	}

	/// <summary>
	/// Matches EnumShortCutCommand by value only up to KeyBoard at 15. After that the command type
	/// adds customCommand and OtherToolCommand, so WideLine is 22 here while WideLineCommand is 24.
	/// </summary>
	public enum EnumShortCutName
	{
		Resource,
		Roam,
		UnRoam,
		ZommOut,
		ZommIn,
		WhiteBoard,
		BlackBoard,
		GreenBoard,
		Previous,
		Next,
		DeskTop,
		Pencile,
		Brush,
		Fluor,
		Eraser,
		KeyBoard,
		RightClick_Pause,
		Calibration,
		RowPen,
		BlackColor,
		BlueColor,
		NarrowLine,
		WideLine
	}

	public enum EnumDirection
	{
		none,
		up,
		down,
		left,
		right,
		horizontal,
		vertical,
		zoomout,
		zoomin,
		clockwise,
		anticlockwise
	}

	[ComVisible(true)]
	public enum CoursewareType
	{
		/// <summary>
		/// two is 1 and three is 3, so the value 2 has no member.
		/// </summary>
		one,
		two,
		three = 3,
		four,
		five
	}

	public enum DragDirection
	{
		moveThumb,
		rightBottom,
		rightTop,
		leftBottom,
		leftTop,
		roateThumb
	}

	public interface IStandard
	{
		void SetDefaultAttribuate<T>(T para);
	}

	[ComVisible(true)]
	public enum MsgBoxDialogResult
	{
		/// <summary>
		/// Return and again both equal 5, so they compare equal, and a switch cannot give them
		/// separate cases.
		/// </summary>
		OK = 1,
		Cancel,
		Yes,
		No,
		Return,
		again = 5
	}

	[ComVisible(true)]
	public enum MsgType
	{
		warn,
		error,
		defeated,
		three,
		four
	}

	public enum TouchState
	{
		Down,
		Move,
		Up
	}

	public enum Operate
	{
		ShowFlag,
		Clear,
		Goto,
		Delete,
		New
	}
}
