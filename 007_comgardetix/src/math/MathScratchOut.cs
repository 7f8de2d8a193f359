/*
 * Exposes a scratch-out gesture as two indexed lists of ink ranges: the ranges its own strokes
 * cover, and the ranges it erases. Each list is read through a count property and a matching
 * Get...At method. Every member forwards to one shared static invoker, passing this object as the
 * target.
 */
using com.gardetix.engine;
using com.gardetix.impl.math;

namespace com.gardetix.math
{
	/// <summary>
	/// A scratch-out gesture found in a MathDocument: its own ink and the ink it erases.
	/// </summary>
	public sealed class MathScratchOut : EngineObject
	{
		/// <summary>
		/// One invoker serves all instances; each call hands it this object, so no per-instance
		/// state is kept here.
		/// </summary>
		private static readonly IMathScratchOutInvoker iMathScratchOutInvoker = new IMathScratchOutInvoker();

		public uint InkRangeCount
		{
			get { return iMathScratchOutInvoker.GetInkRangeCount(this); }
		}

		/// <summary>
		/// The matching count is InkRangeCount; the erased-ink list uses its own count and accessor
		/// below.
		/// </summary>
		public voMathInputRange GetInkRangeAt(uint index)
		{
			return iMathScratchOutInvoker.GetInkRangeAt(this, index);
		}

		public uint ErasedInkRangeCount
		{
			get { return iMathScratchOutInvoker.GetErasedInkRangeCount(this); }
		}

		public voMathInputRange GetErasedInkRangeAt(uint index)
		{
			return iMathScratchOutInvoker.GetErasedInkRangeAt(this, index);
		}

		/// <summary>
		/// Hides the base Acquire so callers get a MathScratchOut without a cast; the cast throws
		/// InvalidCastException if the base returns another type.
		/// </summary>
		public new MathScratchOut Acquire()
		{
			return (MathScratchOut)base.Acquire();
		}

		/// <summary>
		/// Internal, so only code in the same assembly can wrap a native reference in this type.
		/// </summary>
		internal unsafe MathScratchOut(Engine engine, void* reference) : base(engine, reference)
		{
		}
	}
}
