using System;

namespace com.gardetix.ink
{
	/// <summary>
    /// 
    /// <para>
    /// Class that defines properties used to query tag in an ink.
    /// </para>
    /// 
    /// @since   : API 9.0
    /// @status  : final
    /// @category: ink
    ///
	/// </summary>
	public class InkTagQuery
    {
        /// <summary>
        /// 
        /// <para>
        /// Wildcard for matching every tag.
        /// </para>
        /// 
        /// @since   : API 9.0
        /// @status  : final
        /// @category: ink
        /// 
        /// </summary>
        public InkTagQuery()
        {
			// -1 is the wildcard id that matches any tag.
			this.id        = -1L;
			// A null name applies no name filter.
			this.name      = null;
			// Null intervals apply no area restriction.
			this.intervals = null;
			// Include is the default matching mode for segments.
			this.mode      = InkSegmentMatchMode.MATCH_INCLUDE;
        }

        // ----- ATTRIBUTES

        /// <summary>
        /// 
        /// <para>
        /// The desired tag id used for the request. If set to -1 any match for any id.
        /// </para>
        /// 
        /// @since   : API 9.0
        /// @status  : final
        /// @category: ink
        /// 
        /// </summary>
		public long id;
        
        /// <summary>
        /// 
        /// <para>
        /// The desired tag name ( could be a regexp ) used for the request.
        /// </para>
        /// 
        /// @since   : API 9.0
        /// @status  : final
        /// @category: ink
        /// 
        /// </summary>
		public String name;
        
        /// <summary>
        /// 
        /// <para>
        /// The desired tag InkIntervals as a request.
        /// </para>
        /// 
        /// @since   : API 9.0
        /// @status  : final
        /// @category: ink
        /// 
        /// </summary>
		public InkIntervals intervals;
        
        /// <summary>
        /// 
        /// <para>
        /// Matching mode used for the request.
        /// </para>
        /// 
        /// @since   : API 9.0
        /// @status  : final
        /// @category: ink
        /// 
        /// </summary>
		public InkSegmentMatchMode mode;
    }
}
