/*
 * Reads one leaf of a math parse tree: its name, the ink ranges it covers, and its candidate
 * labels with their normalized scores and per-character detail. A character is addressed by a
 * candidate index plus a character index within that candidate. Every member forwards to one
 * static invoker with this node as the target.
 */
using com.gardetix.engine;
using com.gardetix.impl.math;

namespace com.gardetix.math
{
	/// <summary>
	/// A leaf of the parse tree: candidate labels for one piece of ink, one of them selected.
	/// </summary>
	public sealed class MathTerminalNode : MathNode
	{
		private static readonly IMathTerminalNodeInvoker iMathTerminalNodeInvoker = new IMathTerminalNodeInvoker();

		public string GetName()
		{
			return iMathTerminalNodeInvoker.GetName(this);
		}

		/// <summary>
		/// Same name as GetName(), but encoded as bytes in the given Charset rather than as a .NET
		/// string.
		/// </summary>
		public byte[] GetName(Charset charset)
		{
			return iMathTerminalNodeInvoker.GetName(this, charset);
		}

		public uint InkRangeCount
		{
			get { return iMathTerminalNodeInvoker.GetInkRangeCount(this); }
		}

		public voMathInputRange GetInkRangeAt(uint index)
		{
			return iMathTerminalNodeInvoker.GetInkRangeAt(this, index);
		}

		public uint CandidateCount
		{
			get { return iMathTerminalNodeInvoker.GetCandidateCount(this); }
		}

		/// <summary>
		/// The same index addresses GetCandidateNormalizedRecognitionScoreAt and
		/// GetCandidateCharacterCount, so a label, its score and its characters line up by
		/// position.
		/// </summary>
		public string GetCandidateLabelAt(uint index)
		{
			return iMathTerminalNodeInvoker.GetCandidateLabelAt(this, index);
		}

		/// <summary>
		/// Byte-encoded twin of the string overload above, in the requested Charset.
		/// </summary>
		public byte[] GetCandidateLabelAt(uint index, Charset charset)
		{
			return iMathTerminalNodeInvoker.GetCandidateLabelAt(this, index, charset);
		}

		public float GetCandidateNormalizedRecognitionScoreAt(uint index)
		{
			return iMathTerminalNodeInvoker.GetCandidateNormalizedRecognitionScoreAt(this, index);
		}

		/// <summary>
		/// One of the candidate indices, naming the label the recognizer chose for this leaf.
		/// </summary>
		public uint SelectedCandidateIndex
		{
			get { return iMathTerminalNodeInvoker.GetSelectedCandidateIndex(this); }
		}

		public uint GetCandidateCharacterCount(uint candidateIndex)
		{
			return iMathTerminalNodeInvoker.GetCandidateCharacterCount(this, candidateIndex);
		}

		/// <summary>
		/// characterIndex counts within the candidate given by candidateIndex, bounded by
		/// GetCandidateCharacterCount for that same candidate.
		/// </summary>
		public MathCandidateCharacter GetCandidateCharacterAt(uint candidateIndex, uint characterIndex)
		{
			return iMathTerminalNodeInvoker.GetCandidateCharacterAt(this, candidateIndex, characterIndex);
		}

		/// <summary>
		/// Hides the base Acquire to return the node typed as MathTerminalNode.
		/// </summary>
		public new MathTerminalNode Acquire()
		{
			return (MathTerminalNode)base.Acquire();
		}

		internal unsafe MathTerminalNode(Engine engine, void* reference) : base(engine, reference)
		{
		}
	}
}
