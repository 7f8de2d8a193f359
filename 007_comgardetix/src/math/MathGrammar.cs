/*
 * Builds a native grammar for math recognition or wraps an existing one. Create asks
 * Library.CreateObject for a new native grammar under the engine. The Create…Symbol methods return
 * int ids, and the rule methods take those ids as target and part symbols, so a symbol must exist
 * before a rule can name it. SetStartSymbol picks one id as the root. Every call goes through one
 * static invoker, which is set in the static constructor.
 */
using System;
using com.gardetix.engine;
using com.gardetix.impl.engine;
using com.gardetix.impl.math;

namespace com.gardetix.math
{
	/// <summary>
	/// The rules a MathRecognizer parses with: loaded from a resource file with EngineObject.Load,
	/// or created empty and built from terminal and non-terminal symbols and the rules between them.
	/// </summary>
	public class MathGrammar : EngineObject
	{
		/// <summary>
		/// Shared by all instances. It is readonly and assigned only in the static constructor, so
		/// it is set before any member uses it.
		/// </summary>
		private static readonly IMathGrammarInvoker iMathGrammarInvoker;

		/// <summary>
		/// Throws NullReferenceException on a null engine before any native call. Otherwise it
		/// wraps the native reference created for VO_MathGrammar, with the engine as parent.
		/// </summary>
		public static unsafe MathGrammar Create(Engine engine)
		{
			if (engine == null)
				throw new NullReferenceException("invalid parent engine: null is not allowed");
			return new MathGrammar(engine, Library.CreateObject(engine.NativeReference, (int)VO_MATH_T.VO_MathGrammar));
		}

		/// <summary>
		/// The int result is the new symbol's id, which the rule methods below take as arguments.
		/// </summary>
		public int CreateTerminalSymbol(string name, string str)
		{
			return iMathGrammarInvoker.CreateTerminalSymbol(this, name, str);
		}

		/// <summary>
		/// Does the same as the string form, with name and text given as bytes encoded in charset.
		/// </summary>
		public int CreateTerminalSymbol(Charset charset, byte[] name, byte[] str)
		{
			return iMathGrammarInvoker.CreateTerminalSymbol(this, charset, name, str);
		}

		public int CreateNonTerminalSymbol(string name)
		{
			return iMathGrammarInvoker.CreateNonTerminalSymbol(this, name);
		}

		public int CreateNonTerminalSymbol(Charset charset, byte[] name)
		{
			return iMathGrammarInvoker.CreateNonTerminalSymbol(this, charset, name);
		}

		/// <summary>
		/// Each Add…Rule method names the target symbol first and then the symbols it is built
		/// from, all as ids returned by the Create…Symbol methods.
		/// </summary>
		public void AddIdentityRule(int targetSymbol, int sourceSymbol)
		{
			iMathGrammarInvoker.AddIdentityRule(this, targetSymbol, sourceSymbol);
		}

		public void AddHorizontalPairRule(int targetSymbol, int leftSymbol, int rightSymbol)
		{
			iMathGrammarInvoker.AddHorizontalPairRule(this, targetSymbol, leftSymbol, rightSymbol);
		}

		/// <summary>
		/// Takes the enclosed symbol and both fence symbols; AddLeftFenceRule is the form with only
		/// a left fence.
		/// </summary>
		public void AddFenceRule(int targetSymbol, int sourceSymbol, int leftSymbol, int rightSymbol)
		{
			iMathGrammarInvoker.AddFenceRule(this, targetSymbol, sourceSymbol, leftSymbol, rightSymbol);
		}

		public void AddFractionRule(int targetSymbol, int numeratorSymbol, int denominatorSymbol)
		{
			iMathGrammarInvoker.AddFractionRule(this, targetSymbol, numeratorSymbol, denominatorSymbol);
		}

		public void AddSqrtRule(int targetSymbol, int sourceSymbol)
		{
			iMathGrammarInvoker.AddSqrtRule(this, targetSymbol, sourceSymbol);
		}

		public void AddSubscriptRule(int targetSymbol, int sourceSymbol, int indexSymbol)
		{
			iMathGrammarInvoker.AddSubscriptRule(this, targetSymbol, sourceSymbol, indexSymbol);
		}

		public void AddSuperscriptRule(int targetSymbol, int sourceSymbol, int exponentSymbol)
		{
			iMathGrammarInvoker.AddSuperscriptRule(this, targetSymbol, sourceSymbol, exponentSymbol);
		}

		public void AddSubsuperscriptRule(int targetSymbol, int sourceSymbol, int indexSymbol, int exponentSymbol)
		{
			iMathGrammarInvoker.AddSubsuperscriptRule(this, targetSymbol, sourceSymbol, indexSymbol, exponentSymbol);
		}

		public void AddUnderscriptRule(int targetSymbol, int sourceSymbol, int bottomSymbol)
		{
			iMathGrammarInvoker.AddUnderscriptRule(this, targetSymbol, sourceSymbol, bottomSymbol);
		}

		public void AddOverscriptRule(int targetSymbol, int sourceSymbol, int topSymbol)
		{
			iMathGrammarInvoker.AddOverscriptRule(this, targetSymbol, sourceSymbol, topSymbol);
		}

		public void AddUnderoverscriptRule(int targetSymbol, int sourceSymbol, int bottomSymbol, int topSymbol)
		{
			iMathGrammarInvoker.AddUnderoverscriptRule(this, targetSymbol, sourceSymbol, bottomSymbol, topSymbol);
		}

		/// <summary>
		/// Picks which symbol id the grammar's parse starts from.
		/// </summary>
		public void SetStartSymbol(int startSymbol)
		{
			iMathGrammarInvoker.SetStartSymbol(this, startSymbol);
		}

		public void AddPresuperscriptRule(int targetSymbol, int sourceSymbol, int exponentSymbol)
		{
			iMathGrammarInvoker.AddPresuperscriptRule(this, targetSymbol, sourceSymbol, exponentSymbol);
		}

		public void AddVerticalPairRule(int targetSymbol, int topSymbol, int bottomSymbol)
		{
			iMathGrammarInvoker.AddVerticalPairRule(this, targetSymbol, topSymbol, bottomSymbol);
		}

		public void AddLeftFenceRule(int targetSymbol, int sourceSymbol, int leftSymbol)
		{
			iMathGrammarInvoker.AddLeftFenceRule(this, targetSymbol, sourceSymbol, leftSymbol);
		}

		public void AddPresubscriptRule(int targetSymbol, int sourceSymbol, int indexSymbol)
		{
			iMathGrammarInvoker.AddPresubscriptRule(this, targetSymbol, sourceSymbol, indexSymbol);
		}

		/// <summary>
		/// The three flag enums are cast to int for the native call, so any combination of their
		/// bits passes through as it is.
		/// </summary>
		public void AddColumnarOperationRule(int targetSymbol, int digitSymbol, int carrySymbol, MathDecimalSeparatorFlags decimalSeparatorFlags, MathCancelFlags cancelFlags, MathOperationFlags operationFlags)
		{
			iMathGrammarInvoker.AddColumnarOperationRule(this, targetSymbol, digitSymbol, carrySymbol, (int)decimalSeparatorFlags, (int)cancelFlags, (int)operationFlags);
		}

		public void AddVerticalListRule(int targetSymbol, int sourceSymbol)
		{
			iMathGrammarInvoker.AddVerticalListRule(this, targetSymbol, sourceSymbol);
		}

		public void AddTableRule(int targetSymbol, int sourceSymbol)
		{
			iMathGrammarInvoker.AddTableRule(this, targetSymbol, sourceSymbol);
		}

		/// <summary>
		/// Partial fraction rules take only one side of a fraction: the numerator here, the
		/// denominator in the next method.
		/// </summary>
		public void AddPartialNumeratorFractionRule(int targetSymbol, int numeratorSymbol)
		{
			iMathGrammarInvoker.AddPartialNumeratorFractionRule(this, targetSymbol, numeratorSymbol);
		}

		public void AddPartialDenominatorFractionRule(int targetSymbol, int denominatorSymbol)
		{
			iMathGrammarInvoker.AddPartialDenominatorFractionRule(this, targetSymbol, denominatorSymbol);
		}

		public void AddSlantedFractionRule(int targetSymbol, int numeratorSymbol, int denominatorSymbol)
		{
			iMathGrammarInvoker.AddSlantedFractionRule(this, targetSymbol, numeratorSymbol, denominatorSymbol);
		}
		/// <summary>
		/// Hides the base Acquire only to return its result typed as MathGrammar.
		/// </summary>
		public new MathGrammar Acquire()
		{
			return (MathGrammar)base.Acquire();
		}

		/// <summary>
		/// Because the constructor is internal, callers outside the library get grammars through
		/// Create rather than new.
		/// </summary>
		internal unsafe MathGrammar(Engine engine, void* reference) : base(engine, reference)
		{
		}

		/// <summary>
		/// Runs once before the type's first use, so the invoker exists and the math types are
		/// registered before Create hands out an object.
		/// </summary>
		static MathGrammar()
		{
			iMathGrammarInvoker = new IMathGrammarInvoker();
			// MathDocument and MathRecognizer make the same call, so registration happens from
			// whichever math entry type is touched first.
			com.gardetix.impl.math.ServiceInitializer.Initialize();
		}
	}
}
