namespace DrawView_UIResource
{
    /// <summary>Line style of a border or stroke (dashes), and the border-colour presets. Saved files store the names.</summary>
    public enum EnumBorderType
    {
        EnumBorderType_None,
        EnumBorderType_Dotted,
        EnumBorderType_LongDash,
        EnumBorderType_DoubleDot_LongDash,
        EnumBorderType_ShortDash,
        EnumBorderType_DashDot,
        Solid,
        Dot,
        Dot_Dash,
        All_Dot_Dash,
        All_Round_Dot,
        Large_Dot,
        Middle_Dot,
        Noun,
        Cir,
        Border_None,
        Border_Black,
        Border_SlateBlue,
        Border_White,
        Border_Green,
        Border_Purple,
    }
}
