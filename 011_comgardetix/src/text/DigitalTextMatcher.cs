/*
 * Checks whether a typed string is accepted by the resources attached through HandwritingContext.
 * Either a string or a byte array with its charset is passed to one static invoker, and its yes/no
 * answer is returned.
 */
using com.gardetix.engine;
using com.gardetix.impl.engine;
using com.gardetix.impl.text;

namespace com.gardetix.text
{
	/// <summary>
	/// Tells whether a typed string matches the linguistic knowledge attached to it.
	/// </summary>
	public sealed class DigitalTextMatcher : HandwritingContext
	{
		public bool Matches(string str)
		{
			return iDigitalTextMatcherInvoker.Matches(this, str);
		}

		/// <summary>
		/// The charset says how the bytes in str are to be read.
		/// </summary>
		public bool Matches(Charset charset, byte[] str)
		{
			return iDigitalTextMatcherInvoker.Matches(this, charset, str);
		}

		/// <summary>See [System::Acquire].</summary>
		public new DigitalTextMatcher Acquire()
		{ return (DigitalTextMatcher)base.Acquire(); }

		internal unsafe DigitalTextMatcher(com.gardetix.engine.Engine engine, void* reference) : base(engine, reference)
		{ }

		private static readonly IDigitalTextMatcherInvoker iDigitalTextMatcherInvoker = new IDigitalTextMatcherInvoker();
	}
}
