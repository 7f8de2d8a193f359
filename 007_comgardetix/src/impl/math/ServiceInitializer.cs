/*
 * Registers the math service with the engine's factories. The static constructor maps every
 * VO_MATH_T type id to a managed wrapper class through EngineObjectFactory, and both VO_MATH_ERR
 * codes to exception classes through ExceptionFactory. Initialize has an empty body; calling it
 * forces the static constructor to finish first, so the registrations are in place when it
 * returns.
 */
namespace com.gardetix.impl.math
{
	public sealed class ServiceInitializer
	{
		/// <summary>
		/// Runs at most once, before the class is first used, and registers 13 object types and 2
		/// error codes.
		/// </summary>
		static ServiceInitializer()
		{
			com.gardetix.impl.engine.EngineObjectFactory.Register((int)com.gardetix.impl.math.VO_MATH_T.VO_MathDocument, typeof(com.gardetix.math.MathDocument));
			com.gardetix.impl.engine.EngineObjectFactory.Register((int)com.gardetix.impl.math.VO_MATH_T.VO_MathAlphabetKnowledge, typeof(com.gardetix.math.MathAlphabetKnowledge));
			com.gardetix.impl.engine.EngineObjectFactory.Register((int)com.gardetix.impl.math.VO_MATH_T.VO_MathGrammar, typeof(com.gardetix.math.MathGrammar));
			com.gardetix.impl.engine.EngineObjectFactory.Register((int)com.gardetix.impl.math.VO_MATH_T.VO_MathRecognizer, typeof(com.gardetix.math.MathRecognizer));
			// VO_MathNode, the id of the nodes' abstract base, is in sequence with the other type
			// ids, as the other services' abstract bases are.
			com.gardetix.impl.engine.EngineObjectFactory.Register((int)com.gardetix.impl.math.VO_MATH_T.VO_MathNode, typeof(com.gardetix.math.MathNode));
			com.gardetix.impl.engine.EngineObjectFactory.Register((int)com.gardetix.impl.math.VO_MATH_T.VO_MathTerminalNode, typeof(com.gardetix.math.MathTerminalNode));
			com.gardetix.impl.engine.EngineObjectFactory.Register((int)com.gardetix.impl.math.VO_MATH_T.VO_MathNonTerminalNode, typeof(com.gardetix.math.MathNonTerminalNode));
			com.gardetix.impl.engine.EngineObjectFactory.Register((int)com.gardetix.impl.math.VO_MATH_T.VO_MathRuleNode, typeof(com.gardetix.math.MathRuleNode));
			com.gardetix.impl.engine.EngineObjectFactory.Register((int)com.gardetix.impl.math.VO_MATH_T.VO_MathScratchOut, typeof(com.gardetix.math.MathScratchOut));
			com.gardetix.impl.engine.EngineObjectFactory.Register((int)com.gardetix.impl.math.VO_MATH_T.VO_MathCellNode, typeof(com.gardetix.math.MathCellNode));
			com.gardetix.impl.engine.EngineObjectFactory.Register((int)com.gardetix.impl.math.VO_MATH_T.VO_MathBorderNode, typeof(com.gardetix.math.MathBorderNode));
			com.gardetix.impl.engine.EngineObjectFactory.Register((int)com.gardetix.impl.math.VO_MATH_T.VO_MathTableNode, typeof(com.gardetix.math.MathTableNode));
			com.gardetix.impl.engine.EngineObjectFactory.Register((int)com.gardetix.impl.math.VO_MATH_T.VO_MathCandidateCharacter, typeof(com.gardetix.math.MathCandidateCharacter));
			// Error codes are registered with a separate factory and keyed by VO_MATH_ERR values.
			com.gardetix.impl.engine.ExceptionFactory.Register((int)com.gardetix.impl.math.VO_MATH_ERR.VO_MISSING_MATH_ALPHABET_KNOWLEDGE, typeof(com.gardetix.math.MissingMathAlphabetKnowledgeException));
			com.gardetix.impl.engine.ExceptionFactory.Register((int)com.gardetix.impl.math.VO_MATH_ERR.VO_MISSING_MATH_GRAMMAR, typeof(com.gardetix.math.MissingMathGrammarException));
		}

		/// <summary>
		/// Private, so outside code cannot create an instance; the class exists for its static
		/// constructor.
		/// </summary>
		private ServiceInitializer()
		{
		}

		public static void Initialize()
		{
		}

	}
}
