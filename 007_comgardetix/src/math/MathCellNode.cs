using com.gardetix.engine;
using com.gardetix.impl.math;

namespace com.gardetix.math
{
	/// <summary>
	/// A cell of a recognized table or columnar operation; Data holds its layout.
	/// </summary>
	public sealed class MathCellNode : MathRuleNode
	{
		private static readonly IMathCellNodeInvoker iMathCellNodeInvoker = new IMathCellNodeInvoker();

		public MathCellData Data
		{
			get { return iMathCellNodeInvoker.GetData(this); }
		}

		public new MathCellNode Acquire()
		{
			return (MathCellNode)base.Acquire();
		}

		internal unsafe MathCellNode(Engine engine, void* reference) : base(engine, reference)
		{
		}
	}
}
