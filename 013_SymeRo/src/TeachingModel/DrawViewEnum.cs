/*
 * Enums for teaching tools: path kinds, figure kinds, pens and erasers, toolbar commands, page
 * manager actions, sizes, hover actions and arrange options. Members are zero-based in declaration
 * order. AlignAtObject and ArrangeObject carry System.ComponentModel Description text, which
 * reflection can read as a display label.
 */
using System.ComponentModel;

namespace SymeRo.TeachingModel
{
	/// <summary>
	/// Null is 0, so an unset PathType reads as Null.
	/// </summary>
	public enum PathType
	{
		Null,
		pathmove,
		pathrotato,
		pathchange,
		pathScale,
		pathMeasure,
		pathUWrite,
		pathDWrite,
		pathZearo,
		closeRuler
	}

	public enum CapacityFigureType
	{
		Line,
		Triangle,
		Trapezia,
		Diamond,
		Rectangle,
		Ellipse,
		Circles,
		Arc,
		Curve,
		ConcentricHelix,
		Spiral,
		Pentacle,
		FoldLine,
		Angle,
		LineArrow,
		ArcArrow
	}

	/// <summary>
	/// PointEraser is 1 and GuestureEraser 2 here, but 12 and 14 in EnumTeachingType, so the two
	/// types do not convert by cast.
	/// </summary>
	public enum EnumBoardType
	{
		Pen,
		PointEraser,
		GuestureEraser
	}

	/// <summary>
	/// None comes last, at 19, so default(EnumTeachingType) is PencilPen, not None; test for None
	/// explicitly.
	/// </summary>
	public enum EnumTeachingType
	{
		PencilPen,
		FountainPen,
		BrushPen,
		WatercolorPen,
		MarkerPen,
		FluorPen,
		SmartPen,
		ObjectPen,
		TexturedPen,
		PressurePen,
		multiPointPencilPen,
		multiPointPen,
		PointEraser,
		ObjectEraser,
		GuestureEraser,
		MultiGuestureEraser,
		Roam,
		Select,
		SelectDrag,
		None
	}

	/// <summary>
	/// This type has the same order and values as the ScreenShot type (Ok 0, Cancle 1, Pen 2), so
	/// an explicit cast between the two keeps the member.
	/// </summary>
	public enum EnumEventType
	{
		Ok,
		Cancle,
		Pen
	}

	/// <summary>
	/// Values run from 0 to 63 in declaration order, ending with RandomCommand. Adding new commands
	/// at the end keeps the existing numbers.
	/// </summary>
	public enum EnumTeachingCommand
	{
		ProjectorLampCommand,
		PlatePlateCommand,
		ShadeCommand,
		ClockCommand,
		ScreenshotCommand,
		RulerCommand,
		SetSquareCommand,
		AmountSquareCommand,
		CompassesCommand,
		VisualPresenterCommand,
		ChemistryCommand,
		AncientCommand,
		NoteCommand,
		TwoSplitScreenCommand,
		ThreeSplitScreenCommand,
		QuickVoteCommand,
		FormulasCommand,
		MathFunctionCommand,
		BengalDictCommand,
		PhysicsCommand,
		ChemistrysCommand,
		ScreenTranscribeCommand,
		MenuCommand,
		MenuCollectionCommand,
		MenuSetCommand,
		MenuHelpCommand,
		MenuReturnPreCourseCommand,
		MenuExitCommand,
		MenuNewCourseCommand,
		MenuOpenCommand,
		MenuOpenPPTCommand,
		MenuOpenPDFCommand,
		MenuInsertCommand,
		MenuSaveCommand,
		MenuSaveAsCommand,
		MenuExportCommand,
		MenuCloudCommand,
		DeskTopCommand,
		ToolBoxCommand,
		ReferenceCommand,
		LockCommand,
		SelectCommand,
		PenCommand,
		EraserCommand,
		InsertCommand,
		ClosePPTCommand,
		UndoCommand,
		RedoCommand,
		MoreCommand,
		PageSetCommand,
		PreviousPageCommand,
		PageIndexCommand,
		NextPageCommand,
		AlcoholLampCommand,
		CircuitCommand,
		UserCommand,
		CoursewareCommand,
		CloudCoursewareCommand,
		LocalCoursewareCommand,
		ScreenCommand,
		VoteCommand,
		OthersideCommand,
		OtherWinCommand,
		RandomCommand
	}

	public enum EnumPageManager
	{
		PreviewMore,
		PreviewBackTop,
		PreviewNewPage,
		PreviewDelete,
		CopyPage,
		PastePage,
		UpPage,
		DownPage,
		TopPage,
		BottomPage
	}

	/// <summary>
	/// None is 3, so default(SizeType) is Big.
	/// </summary>
	public enum SizeType
	{
		Big,
		Mid,
		Small,
		None
	}

	public enum EnumHoverOperation
	{
		Pen,
		PenColor,
		Eraser,
		Clear,
		Select,
		Previous,
		Next,
		ReturnHomePage,
		BcakHoverUp
	}

	public enum EnumHoverState
	{
		WhiteBoard,
		DeskTop
	}

	public enum AlignAtObject
	{
		[Description("置于顶层")]
		Top,
		[Description("置于底层")]
		Bottom,
		[Description("上移一层")]
		Prev,
		[Description("下移一层")]
		Next
	}

	public enum ArrangeObject
	{
		[Description("左对齐")]
		LeftJustifying,
		[Description("右对齐")]
		FlushRight,
		[Description("水平居中")]
		Center,
		[Description("顶对齐")]
		TopAlignment,
		[Description("垂直居中")]
		VerticalCenter,
		[Description("底对齐")]
		BottomAlignment,
		[Description("水平分布")]
		TransverseDispersion,
		[Description("垂直分布")]
		LongitudinalDispersion,
		[Description("对齐幻灯片")]
		AlignSlides,
		[Description("对齐所选对象")]
		SelectedObject
	}
}
