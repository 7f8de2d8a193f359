using com.gardetix.engine;
using com.gardetix.impl.math;

namespace com.gardetix.math
{
	/// <summary>
	/// A recognized table or columnar operation; Data holds its layout.
	/// </summary>
	public sealed class MathTableNode : MathRuleNode
	{
		private static readonly IMathTableNodeInvoker iMathTableNodeInvoker = new IMathTableNodeInvoker();

		public MathTableData Data
		{
			get { return iMathTableNodeInvoker.GetData(this); }
		}

		public new MathTableNode Acquire()
		{
			return (MathTableNode)base.Acquire();
		}

		internal unsafe MathTableNode(Engine engine, void* reference) : base(engine, reference)
		{
		}
	}
}
