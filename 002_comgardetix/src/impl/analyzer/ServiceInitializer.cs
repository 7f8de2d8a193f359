using com.gardetix.impl.engine;

namespace com.gardetix.impl.analyzer
{
	/// <summary>
	/// Provides initialization for managed ANALYZER library.
	/// </summary>
	public sealed class ServiceInitializer
	{
		/// <summary>
		/// Performs explicit initialization of the ANALYZER library.
		/// </summary>
		public static void Initialize()
		{
			// 
			// Dummy method to force static constructor execution.
			// 
		}
		
		private ServiceInitializer()
		{
		}

		/// <summary>
		/// The static constructor runs once before first use of the class, which is why the empty
		/// Initialize method is enough to register these types.
		/// </summary>
		static ServiceInitializer()
		{
			// Loads automatically registered managed classes 
			EngineObjectFactory.Register(2000, typeof(com.gardetix.analyzer.Analyzer));
			EngineObjectFactory.Register(2001, typeof(com.gardetix.analyzer.AnalyzerDocument));
			EngineObjectFactory.Register(2002, typeof(com.gardetix.analyzer.AnalyzerKnowledge));
			EngineObjectFactory.Register(2003, typeof(com.gardetix.analyzer.AnalyzerElement));
			EngineObjectFactory.Register(2004, typeof(com.gardetix.analyzer.AnalyzerUnderline));
			EngineObjectFactory.Register(2005, typeof(com.gardetix.analyzer.AnalyzerTextLine));
			EngineObjectFactory.Register(2006, typeof(com.gardetix.analyzer.AnalyzerLine));
			EngineObjectFactory.Register(2007, typeof(com.gardetix.analyzer.AnalyzerCell));
			EngineObjectFactory.Register(2008, typeof(com.gardetix.analyzer.AnalyzerTable));
			EngineObjectFactory.Register(2009, typeof(com.gardetix.analyzer.AnalyzerShape));
			EngineObjectFactory.Register(2010, typeof(com.gardetix.analyzer.AnalyzerGroup));			
			// Maps this native error code to a managed exception type so GetError can raise it.
			ExceptionFactory.Register(50724864, typeof(com.gardetix.analyzer.MissingAnalyzerKnowledgeException));
		}
		
	}
	
}
