/*
 * Declares a disposable engine object that returns recognition results, optionally with partial
 * matches, or input-method results, optionally given a separator string.
 */
using com.gardetix.engine;

namespace com.gardetix.text
{
    public interface IRecognitionResultProvider : IEngineObject, System.IDisposable
    {
        RecognitionResult GetResult();
        RecognitionResult GetResult(bool enablePartialMatches);
        InputMethodResult GetInputMethodResult();
        InputMethodResult GetInputMethodResult(string separator);
    }
}
