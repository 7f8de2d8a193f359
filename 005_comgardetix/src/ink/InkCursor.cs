namespace com.gardetix.ink
{
	/// <summary>
    /// 
    /// <para>
    /// This class represents a location of interest in a given Ink. All this class does is
    /// to give access to the co-ordinates of the location it represents in terms of (stroke index,
    /// curvilinear distance).
    /// </para>
    /// 
    /// @since   : API 7.1
    /// @status  : final
    /// @category: ink
    /// 
	/// </summary>
	public class InkCursor
    {
        // ----- CONSTRUCTORS

		public InkCursor(int stroke, float point, bool included)
        {
            // Neither value is validated; the engine interprets stroke as an index and point as a
            // distance along that stroke.
            this.stroke   = stroke;
            this.point    = point;
            this.included = included;
        }

		/// <summary>
		/// Defaults included to true, so this cursor counts as part of any interval it bounds.
		/// </summary>
		public InkCursor(int stroke, float point)
        {
            this.stroke   = stroke;
            this.point    = point;
            // Omitting the flag yields an inclusive bound.
            this.included = true;
        }

        // ----- ATTRIBUTES

        /// <summary>
        /// 
        /// <para>
        /// The index of the stroke in which the curvilinear distance represented by this cursor is located.
        /// </para>
        /// 
        /// @since   : API 7.1
        /// @status  : final
        /// @category: ink
        /// 
        /// </summary>
        public int stroke;
        
        /// <summary>
        /// 
        /// <para>
        /// The curvilinear distance in the stroke this cursor is located at.
        /// </para>
        /// 
        /// @since   : API 7.1
        /// @status  : final
        /// @category: ink
        /// 
        /// </summary>
        public float point;
        
        /// <summary>
        /// 
        /// <para>
        /// A boolean value that reflects the properties of the interval defined with this cursor.
        /// </para>
        /// <para>
        /// Whenever this attribute is used to create a new interval, it will modify it to reflect the
        /// new properties of the object being built.
        /// eg: given cursors c1, c2 and c3 that all represent the end of an interval and have the same
        /// stroke and point values, only c2 returns `true` in hasLimit.
        /// Hence the two intervals [c1, c2[ and ]c2, c3[ will be created.
        /// When changing an interval's cursors, for example during a selection, the attributes of the cursors are
        /// not overwritten.
        /// </para>
        /// 
        /// @since   : API 7.1
        /// @status  : final
        /// @category: ink
        /// 
        /// </summary>
        public bool included;
    }
}
