using com.gardetix.engine;
using com.gardetix.impl.math;

namespace com.gardetix.math
{
	/// <summary>
	/// A border of a recognized table or columnar operation; Data holds its layout.
	/// </summary>
	public sealed class MathBorderNode : MathRuleNode
	{
		private static readonly IMathBorderNodeInvoker iMathBorderNodeInvoker = new IMathBorderNodeInvoker();

		public MathBorderData Data
		{
			get { return iMathBorderNodeInvoker.GetData(this); }
		}

		public new MathBorderNode Acquire()
		{
			return (MathBorderNode)base.Acquire();
		}

		internal unsafe MathBorderNode(Engine engine, void* reference) : base(engine, reference)
		{
		}
	}
}
