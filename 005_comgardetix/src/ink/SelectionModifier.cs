namespace com.gardetix.ink
{
    /// <summary>
    /// How a newly selected area combines with the current selection.
    /// </summary>
    public enum SelectionModifier
    {
        /// <summary>The area replaces the selection.</summary>
        SET = 0,
        /// <summary>The area is added to the selection.</summary>
        ADD = 1,
        /// <summary>The area is removed from the selection.</summary>
        REMOVE = 2,
        /// <summary>Only what is both selected and in the area stays selected.</summary>
        INTERSECT = 3,
    }
}
