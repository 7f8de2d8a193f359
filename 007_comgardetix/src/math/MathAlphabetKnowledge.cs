/*
 * Exposes the characters of an alphabet resource. Every member forwards to one static invoker that
 * reads the native object, and Acquire returns the object typed as MathAlphabetKnowledge.
 */
using com.gardetix.engine;
using com.gardetix.impl.math;

namespace com.gardetix.math
{
	/// <summary>
	/// The characters a MathRecognizer can read; loaded from a resource file with EngineObject.Load.
	/// </summary>
	public class MathAlphabetKnowledge : EngineObject, IMathAlphabet
	{
		private static readonly IMathAlphabetInvoker iMathAlphabetInvoker = new IMathAlphabetInvoker();

		public uint CharacterCount
		{
			get { return iMathAlphabetInvoker.GetCharacterCount(this); }
		}

		public string GetCharacterAt(uint index)
		{
			return iMathAlphabetInvoker.GetCharacterAt(this, index);
		}

		/// <summary>
		/// Gives the same character as GetCharacterAt(uint), but as bytes in the given charset
		/// rather than as a string.
		/// </summary>
		public byte[] GetCharacterAt(uint index, Charset charset)
		{
			return iMathAlphabetInvoker.GetCharacterAt(this, index, charset);
		}

		public new MathAlphabetKnowledge Acquire()
		{
			return (MathAlphabetKnowledge)base.Acquire();
		}

		internal unsafe MathAlphabetKnowledge(Engine engine, void* reference) : base(engine, reference)
		{
		}
	}
}
