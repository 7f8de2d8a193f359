using com.gardetix.impl.ink;

using com.gardetix.engine;
using com.gardetix.geometry;

namespace com.gardetix.ink
{
	///<summary>
	///
	/// <para>
	/// An InkSegment object represents an interval and provides access to sub regions in an Ink.
	/// Sub region are interpretations and can be of several types: StrokeRegion, TagRegion and
	/// SelectionRegion.
	/// </para>
	/// 
	/// @since   : API 7.1
	/// @status  : final
	/// @category: ink
	/// 
	///</summary>
	public sealed class InkSegment : InkIntervals
	{
        /// <summary>
        ///
        /// <para>
        /// Increments the reference count of this native object.
        /// </para>
        /// 
        /// @since   : API 7.1
        /// @status  : final
        /// @category: system
        /// 
        /// </summary>
		public new InkSegment Acquire()
        {
            // Returns the typed reference and increments the native count, so the caller must
            // release it.
            return (InkSegment) base.Acquire();
        }

        // ----- IMPLEMENTATION

        internal unsafe InkSegment(Engine engine, void *reference) : base(engine, reference)
        {
        }
	}
}
