using com.gardetix.engine;
using com.gardetix.impl.math;

namespace com.gardetix.math
{
	/// <summary>
	/// A grammar rule applied to child nodes; its name ("fraction", "sqrt", "table", ...) tells
	/// how the children combine. Tables, their cells and borders are rule nodes with data of
	/// their own.
	/// </summary>
	public class MathRuleNode : MathNode
	{
		private static readonly IMathRuleNodeInvoker iMathRuleNodeInvoker = new IMathRuleNodeInvoker();

		public string GetName()
		{
			return iMathRuleNodeInvoker.GetName(this);
		}

		public byte[] GetName(Charset charset)
		{
			return iMathRuleNodeInvoker.GetName(this, charset);
		}

		public uint ChildCount
		{
			get { return iMathRuleNodeInvoker.GetChildCount(this); }
		}

		public MathNode GetChildAt(uint index)
		{
			return iMathRuleNodeInvoker.GetChildAt(this, index);
		}

		public new MathRuleNode Acquire()
		{
			return (MathRuleNode)base.Acquire();
		}

		internal unsafe MathRuleNode(Engine engine, void* reference) : base(engine, reference)
		{
		}
	}
}
