namespace com.gardetix.ink
{
	/// <summary>
    /// 
    /// <para>
    /// This class gives an interpretation of a region in an Ink. The region it represents is defined
    /// by a start InkCursor and by an end InkCursor.
    /// </para>
    /// 
    /// @since   : API 7.1
    /// @status  : final
    /// @category: ink
    /// 
    /// </summary>
	public class InkInterval
    {
        // ----- CONSTRUCTORS

		public InkInterval(InkCursor from, InkCursor to)
        {
            // Cursors are stored by reference, not copied, so changing a cursor later changes this
            // interval.
            this.from = from;
            this.to   = to;
        }

        // ----- ATTRIBUTES

        internal InkCursor from;
        /// <summary>
        /// Null is not rejected, so an interval may hold a null bound until a native call uses it.
        /// </summary>
        internal InkCursor to;
    	
        // ----- METHODS

		/// <summary>
        /// 
        /// <para>
        /// Gets or sets the start InkCursor.
        /// </para>
        /// 
        /// @since   : API 8.0
        /// @status  : final
        /// @category: ink
        /// 
        /// </summary>
        public InkCursor From
        {
	        get
	        {
		        return from;
            }
            set
            {
                from = value;
            }
        }

		/// <summary>
        /// 
        /// <para>
        /// Gets or sets the end InkCursor.
        /// </para>
        /// 
        /// @since   : API 8.0
        /// @status  : final
        /// @category: ink
        /// 
        /// </summary>
        public InkCursor To
        {
	        get
	        {
		        return to;
            }
            set
            {
                to = value;
            }
        }
    }
}
