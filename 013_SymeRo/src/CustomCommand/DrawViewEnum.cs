/*
 * Declares the command, element, message-box and style enumerations the drawing view switches on;
 * none of them holds logic. A member without an explicit value takes the previous value plus one,
 * starting at zero, so member order is the stored number, and reordering or inserting members
 * changes what saved or cast values mean. Some types share member names, such as the two element
 * lists or the two action lists. They are still distinct types whose numbers do not line up, so
 * convert between them by name, not by cast.
 */
using System.Runtime.InteropServices;

namespace SymeRo.CustomCommand
{
	public enum EnumMessageBoxType
	{
		Cozy,
		error,
		Defeated
	}

	public enum EnumMenuCmdType
	{
		UndoCommand,
		RedoCommand,
		ShotCommand,
		SaveFileCommond,
		SaveFileToLoaclCommond,
		OpenFileCommand,
		NewFileCommond,
		CustomCommand,
		CopyCommand,
		CutCommand,
		PasteCommand,
		DeleteCommand,
		DeleteElementCommand,
		SelectAllCommand,
		CancelSelectAllCommand,
		CloseCommand,
		MinCommand,
		MaxCommand
	}

	public enum EnumCustomCmdType
	{
		LayoutCommand,
		MoveFowardCommand,
		MoveBackWardCommand
	}

	public enum EnumCommonCmdType
	{
		CourseManaCommand,
		UploadingCommand,
		StartCourserCommand,
		LoginCloudCommand,
		TextCommand,
		ShapeCommand,
		MediaCommand,
		MindMapCommand,
		TableCommand,
		CourseToolCommand,
		CourseResourceCommand,
		ArrangeCommand
	}

	/// <summary>
	/// ImageNode through VideoNode are 0 to 3 both here and in EnumSelectElements, but the two
	/// lists part after that: TextBoxNode is 5 here and 4 there. None comes last, at 20, so
	/// default(EnumElements) is ImageNode, not None.
	/// </summary>
	public enum EnumElements
	{
		ImageNode,
		OfficefileNode,
		AudioNode,
		VideoNode,
		FlashNode,
		TextBoxNode,
		LineNode,
		ArrowNode,
		DiamondNode,
		EllipseNode,
		ParallelogramNode,
		RectangleNode,
		TrapezoidNode,
		TriangleNode,
		ConeNode,
		CubeNode,
		CuboidNode,
		CylinderNode,
		TextTableNode,
		ShapeBase,
		None
	}

	public enum EnumPageCommand
	{
		None,
		Select,
		HTextElement,
		VTextElement,
		MediaElement,
		ShapeElement,
		TableElement
	}

	public enum EnumPageManaCmdType
	{
		NewPageCommand,
		CopyPageCommand
	}

	public enum EnumPageMode
	{
		Edit,
		FullScreen,
		None
	}

	public enum EnumPageStyleCmd
	{
		ChangeLayoutCommand,
		MoreBackgroundCommand,
		LocalImageCommand,
		ApplyAllCommand,
		RatioSmallCommand,
		RatioBigCommand,
		BackgroundColorCommand
	}

	public enum EnumShapeStyleCmd
	{
		Shape1Command
	}

	public enum EnumAttribuateCmdType
	{
		StyleCommand,
		AnimationCommand,
		LayoutCommand
	}

	public enum EnumTextCmdType
	{
		HorizontalTextCommand,
		VerticalTextCommand
	}

	public enum EnumShapeCmdType
	{
		LineCommand,
		RectangleCommand,
		EllipseCommand,
		ArrowCommand,
		TriangleCommand,
		CuboidCommand,
		CubeCommand,
		CylinderCommand,
		ConeCommand,
		ParallelogramCommand,
		DiamondCommand,
		TrapezoidCommand
	}

	public enum EnumMediaActionType
	{
		QuickStyle,
		Opacity,
		Fill,
		Stroke,
		StrokeType,
		ReplaceImage
	}

	public enum EnumActionShapeType
	{
		QuickStyle,
		ShadowStyle,
		InvertedStyle,
		ShineStyle,
		Mirror,
		Opacity,
		Effect,
		Reflection,
		Fill,
		Stroke,
		StrokeType
	}

	public enum EnumLayoutCmdType
	{
		LeftStopCommand,
		RightStopCommand,
		ArrangeCommand
	}

	[ComVisible(true)]
	public enum MsgBoxType
	{
		normal,
		back,
		anew
	}

	[ComVisible(true)]
	public enum MsgBoxIcon
	{
		/// <summary>
		/// The values are Error 1, Question 2, Warning 4 and Information 5; no member has the value
		/// 0 or 3.
		/// </summary>
		Error = 1,
		Question,
		Warning = 4,
		Information
	}

	[ComVisible(true)]
	public enum MsgBoxButtons
	{
		/// <summary>
		/// OK is 0, OKCancel 1, YesNoCancel 3 and YesNo 4, so the value 2 has no name.
		/// </summary>
		OK,
		OKCancel,
		YesNoCancel = 3,
		YesNo
	}

	public enum EnumMessageBoxTwoType
	{
		Save,
		Loading,
		Enter
	}

	public enum EnumSelectElements
	{
		ImageNode,
		OfficefileNode,
		AudioNode,
		VideoNode,
		TextBoxNode,
		Path,
		PageNode,
		FlashNode,
		TextTableNode,
		FormulasNode
	}
}
