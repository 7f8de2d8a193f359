/*
 * Reads a choice point of a math parse tree through one static invoker. It gives the node's name,
 * the input ranges it covers, its candidate subtrees and the index of the selected candidate.
 */
using com.gardetix.engine;
using com.gardetix.impl.math;

namespace com.gardetix.math
{
	/// <summary>
	/// A choice in the parse tree: candidate subtrees for the same ink, one of them selected.
	/// </summary>
	public sealed class MathNonTerminalNode : MathNode
	{
		private static readonly IMathNonTerminalNodeInvoker iMathNonTerminalNodeInvoker = new IMathNonTerminalNodeInvoker();

		public string GetName()
		{
			return iMathNonTerminalNodeInvoker.GetName(this);
		}

		public byte[] GetName(Charset charset)
		{
			return iMathNonTerminalNodeInvoker.GetName(this, charset);
		}

		public uint InkRangeCount
		{
			get { return iMathNonTerminalNodeInvoker.GetInkRangeCount(this); }
		}

		public voMathInputRange GetInkRangeAt(uint index)
		{
			return iMathNonTerminalNodeInvoker.GetInkRangeAt(this, index);
		}

		public uint CandidateCount
		{
			get { return iMathNonTerminalNodeInvoker.GetCandidateCount(this); }
		}

		/// <summary>
		/// Returns the candidate as a MathNode; callers test its runtime type to tell a terminal,
		/// non-terminal or rule node apart.
		/// </summary>
		public MathNode GetCandidateAt(uint index)
		{
			return iMathNonTerminalNodeInvoker.GetCandidateAt(this, index);
		}

		/// <summary>
		/// This is an index into the candidates: passing it to GetCandidateAt reaches the selected
		/// subtree.
		/// </summary>
		public uint SelectedCandidateIndex
		{
			get { return iMathNonTerminalNodeInvoker.GetSelectedCandidateIndex(this); }
		}

		public new MathNonTerminalNode Acquire()
		{
			return (MathNonTerminalNode)base.Acquire();
		}

		internal unsafe MathNonTerminalNode(Engine engine, void* reference) : base(engine, reference)
		{
		}
	}
}
