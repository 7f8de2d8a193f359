namespace DrawView6_CommonLib
{
    /// <summary>
    /// Files the pens read beside the program: the brush pen's stamp, whose alpha masks each
    /// dab of ink (ChinesebrushStroke).
    /// </summary>
    public static class LRResource
    {
        public const string ChinesebrushAA = @"Images/Chinesebrush/ChinesebrushAA.png";
    }
}
