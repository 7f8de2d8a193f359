namespace com.gardetix.ink
{
    /// <summary>
    /// How a tag's ink must meet the intervals of an InkTagQuery to match it.
    /// </summary>
    public enum InkSegmentMatchMode
    {
        /// <summary>The tag's ink lies inside the query intervals.</summary>
        MATCH_INCLUDE = 0,
        /// <summary>The tag's ink overlaps the query intervals.</summary>
        MATCH_INTERSECT = 1,
    }
}
