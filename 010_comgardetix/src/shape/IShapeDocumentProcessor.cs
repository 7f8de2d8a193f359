/*
 * A disposable engine object that processes a ShapeDocument, with an overload that also takes a
 * Progress.
 */
using com.gardetix.engine;

namespace com.gardetix.shape
{
	using Library = impl.engine.Library;

	public interface IShapeDocumentProcessor : IEngineObject, System.IDisposable
	{
		void Process(ShapeDocument document);
		void Process(ShapeDocument document, Progress progress);
	}
}
