namespace SymeRo.SaveOpen
{
    /// <summary>
    /// What a document element is read as: "draw" for an element placed straight on a page (3D
    /// shapes are only read there), empty for one inside a group.
    /// </summary>
    public static class open_pagetype
    {
        public const string draw = "draw";
    }
}
