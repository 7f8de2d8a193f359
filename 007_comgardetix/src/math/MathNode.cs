using com.gardetix.engine;

namespace com.gardetix.math
{
	/// <summary>
	/// A node of a math parse tree: a MathTerminalNode (a recognized character), a
	/// MathNonTerminalNode (alternative readings of a part) or a MathRuleNode (a grammar rule over
	/// child nodes).
	/// </summary>
	public abstract class MathNode : EngineObject
	{
		public new MathNode Acquire()
		{
			return (MathNode)base.Acquire();
		}

		internal unsafe MathNode(Engine engine, void* reference) : base(engine, reference)
		{
		}
	}
}
