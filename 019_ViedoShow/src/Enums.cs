namespace ViedoShow
{
    /// <summary>
    /// What a thumbnail click does: switch pages, add or remove a compared page, or mark a page for saving.
    /// </summary>
    public enum EnumSidebarState
    {
        State_Normal,
        State_Contrast,
        State_Save
    }

    /// <summary>
    /// The active tool. Normal (the start) lets the mouse drag a page; Page_Select lets touch move, zoom and rotate it.
    /// </summary>
    public enum EnumPageMode
    {
        Normal,
        Page_Select,
        Page_Pen,
        Page_Eraser
    }

    /// <summary>
    /// Commands of a page's own toolbar (OperationTool), named after its buttons: btnX gives XCommand.
    /// </summary>
    public enum EnumContrastMenuCommand
    {
        WindowMaxCommand,
        WindowNormalCommand,
        RotateCommand,
        ZommOutCommand,
        ZommInCommand,
        DeleteCommand
    }

    /// <summary>
    /// Commands of the teaching toolbar, its menu and the sidebar, named after their buttons: btnX gives XCommand.
    /// </summary>
    public enum EnumMenuCommand
    {
        MenuCommand,
        SelectCommand,
        PenCommand,
        EraserCommand,
        PointEraserCommand,
        ClaerEraserCommand,
        CaptureCommand,
        SealCommand,
        MenuToolCommand,
        MenuAdjustCommand,
        MenuSetCommand,
        MenuHelpCommand,
        MenuMinWindowCommand,
        MenuExitCommand,
        SpotlightCommand,
        MagnifierCommand,
        TimeCommand,
        FeedbackCommand,
        TestingCommand,
        CompareCommand,
        CompareExitCommand,
        InsertCommand,
        SaveCommand,
        SelectAllCommand,
        ShareCommand,
        SaveCancelCommand,
        DeleteCommand
    }
}
