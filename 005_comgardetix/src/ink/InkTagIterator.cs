using com.gardetix.impl.ink;

using com.gardetix.engine;

namespace com.gardetix.ink
{
	/// <summary>
    /// 
    /// <para>
    /// This class acts as a handle over a set of tags in an Ink that have a common string
    /// and presumably match the search function that generated the iterator.
    /// </para>
    /// <para>
    /// Use this class in order to stroll a set of tags. Every time you iterate over this
    /// tag set statement that while(it.hasNext()) the iterator advances to the next tag
    /// which can be accessed by calling either it.getId() or it.getName().
    /// </para>
    /// <para>
    /// May use it to retreive tags and associated data simply call getData().
    /// </para>
    /// 
    /// @since   : API 7.2
    /// @status  : final
    /// @category: ink
    /// 
	/// </summary>
    public sealed class InkTagIterator : Iterator
    {
		/// <summary>
        /// 
        /// <para>
        /// Remove the tag currently pointed at by the iterator.
        /// </para>
        /// <para>
        /// This method can only be called if a tag is currently pointed by the iterator.
        /// An illegal state exception is raised if the iterator wasn't iterated over.
        /// </para>
        /// 
        /// @since   : API 7.2
        /// @status  : final
        /// @category: ink
        /// 
        /// </summary>
        public void Remove()
        {
            // Valid only while the iterator points at a tag; the native layer raises the error
            // otherwise.
            iInkTagIteratorInvoker.Remove(this);
        }

		/// <summary>
        /// 
        /// <para>
        /// Get the id of the tag currently pointed at by the iterator.
        /// </para>
        /// 
        /// @since   : API 7.2
        /// @status  : final
        /// @category: ink
        /// 
        /// </summary>
        public long GetId()
        {
            // As with every accessor here, the iterator must have been advanced onto a tag first.
            return iInkTagIteratorInvoker.GetId(this);
        }

		/// <summary>
        /// 
        /// <para>
        /// Get the name of the tag currently pointed at by the iterator.
        /// </para>
        /// 
        /// @since   : API 7.2
        /// @status  : final
        /// @category: ink
        /// 
        /// </summary>
        public string GetName()
        {
            return iInkTagIteratorInvoker.GetName(this);
        }

		/// <summary>
        /// 
        /// <para>
        /// Get the segment of the ink pointed by the tag currently pointed at by the iterator.
        /// </para>
        /// <para>
        /// Note that the ink segment returned must be released by the client code.
        /// </para>
        /// 
        /// @since   : API 7.2
        /// @status  : final
        /// @category: ink
        /// 
        /// </summary>
        public InkSegment GetSegment()
        {
            // The returned segment belongs to the caller, who must dispose it.
            return iInkTagIteratorInvoker.GetSegment(this);
        }

		/// <summary>
        /// 
        /// <para>
        /// Get the data currently associated with the tag pointed at by the iterator.
        /// </para>
        /// 
        /// @since   : API 7.2
        /// @status  : final
        /// @category: ink
        /// 
        /// </summary>
        public EngineObject GetData()
        {
            // Returns the data attached to the current tag.
            return iInkTagIteratorInvoker.GetData(this);
        }

		/// <summary>
        /// 
        /// <para>
        /// Assign some data to the tag currently pointer at by the iterator.
        /// </para>
        /// 
        /// @since   : API 7.2
        /// @status  : final
        /// @category: ink
        /// 
        /// </summary>
        public void SetData(EngineObject data)
        {
            // Replaces the data attached to the current tag.
            iInkTagIteratorInvoker.SetData(this, data);
        }

        // ----- METHODS

		public new InkTagIterator Acquire()
        {
            // Returns the typed reference.
            return (InkTagIterator) base.Acquire();
        }

        // ----- IMPLEMENTATION

        private static readonly IInkTagIteratorInvoker iInkTagIteratorInvoker = new IInkTagIteratorInvoker();
    
    	/// <summary>
    	/// Wraps an existing native reference.
    	/// </summary>
    	internal unsafe InkTagIterator(Engine engine, void *reference) : base(engine, reference)
        {
        }
    }
}
