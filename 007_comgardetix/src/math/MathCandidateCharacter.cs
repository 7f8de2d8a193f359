/*
 * Reads one recognized character of a candidate: its label as a string or as bytes in a chosen
 * charset, and the input ranges it was read from. Each call goes through one static invoker over
 * the native object.
 */
using com.gardetix.engine;
using com.gardetix.impl.math;

namespace com.gardetix.math
{
	/// <summary>
	/// One character of a terminal node's candidate, with the ink it was read from.
	/// </summary>
	public sealed class MathCandidateCharacter : EngineObject
	{
		private static readonly IMathCandidateCharacterInvoker iMathCandidateCharacterInvoker = new IMathCandidateCharacterInvoker();

		public string GetLabel()
		{
			return iMathCandidateCharacterInvoker.GetLabel(this);
		}

		public byte[] GetLabel(Charset charset)
		{
			return iMathCandidateCharacterInvoker.GetLabel(this, charset);
		}

		public uint InkRangeCount
		{
			get { return iMathCandidateCharacterInvoker.GetInkRangeCount(this); }
		}

		/// <summary>
		/// Pairs with InkRangeCount: a caller reads the count, then fetches each range by its
		/// index.
		/// </summary>
		public voMathInputRange GetInkRangeAt(uint index)
		{
			return iMathCandidateCharacterInvoker.GetInkRangeAt(this, index);
		}

		public new MathCandidateCharacter Acquire()
		{
			return (MathCandidateCharacter)base.Acquire();
		}

		/// <summary>
		/// Because the constructor is internal, only the library wraps native references into this
		/// type.
		/// </summary>
		internal unsafe MathCandidateCharacter(Engine engine, void* reference) : base(engine, reference)
		{
		}
	}
}
