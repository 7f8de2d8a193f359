/*
 * Internal wrapper over a native stroke set; its stroke count and indexed strokes are read through
 * one static invoker shared by all instances, on each call.
 */
using System;

using com.gardetix.impl.ink;

using com.gardetix.engine;

namespace com.gardetix.ink
{
	/// <summary>
    /// 
    /// @since   : API 8.0
    /// @status  : final
    /// @category: ink
    ///
	/// </summary>
    internal class InkStrokeSet : EngineObject, IInkStrokeSet, IEngineObject, IDisposable
    {
		public int StrokeCount
        {
	        get {
		        return iInkStrokeSetInvoker.GetStrokeCount(this);
            }
        }

		/// <summary>
		/// No index check is done here; the index goes straight to the invoker.
		/// </summary>
		public InkStroke GetStrokeAt(int index)
        {
            return iInkStrokeSetInvoker.GetStrokeAt(this, index);
        }

        // ----- IMPLEMENTATION

    	internal unsafe InkStrokeSet(Engine engine, void *reference) : base(engine, reference)
        {
        }

        private static readonly IInkStrokeSetInvoker iInkStrokeSetInvoker = new IInkStrokeSetInvoker();
    }
}
