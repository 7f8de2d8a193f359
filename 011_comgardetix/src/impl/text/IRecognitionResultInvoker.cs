/*
 * Reads a recognition result's observation score and candidate list from the native engine through
 * two slots of the recognition-result interface. Each method resolves its native function, checks
 * the return value for that call's failure marker, and on failure hands off to Library.GetError.
 */
using System;
using System.Runtime.InteropServices;
using com.gardetix.engine;
using com.gardetix.impl.engine;
using com.gardetix.text;

namespace com.gardetix.impl.text
{
public sealed class IRecognitionResultInvoker
{
  [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
  unsafe delegate void* GetCandidatesD(void* engine, void* target);

  [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
  unsafe delegate float GetObservationScoreD(void* engine, void* target);

  const int IFACE = (int)VO_TEXT_I.VO_IRecognitionResult;

  const int GET_OBSERVATION_SCORE = 0;
  const int GET_CANDIDATES = 1;

  public IRecognitionResultInvoker()
  {
  }

  public unsafe float GetObservationScore(EngineObject target)
  {
    if (target == null)
      throw new NullReferenceException("invalid recognition target: null is not allowed");
    void* engine = target.Engine.NativeReference;
    void* targetRef = target.NativeReference;
    float f = Library.GetDelegateForInterfaceFunction<GetObservationScoreD>(engine, targetRef, IFACE, GET_OBSERVATION_SCORE)(engine, targetRef);
    // A negative score is the failure marker; 0.0 itself is a valid score and returns normally.
    if ((double) f < 0.0)
      Library.GetError(engine);
    return f;
  }

  public unsafe CandidateIterator GetCandidates(EngineObject target)
  {
    Engine targetEngine = target.Engine;
    void* engine = targetEngine.NativeReference;
    void* targetRef = target.NativeReference;
    void* result = Library.GetDelegateForInterfaceFunction<GetCandidatesD>(engine, targetRef, IFACE, GET_CANDIDATES)(engine, targetRef);
    if ((IntPtr) result == IntPtr.Zero)
      Library.GetError(engine);
    // The native candidate pointer is wrapped by EngineObjectFactory with the target's engine and
    // cast to CandidateIterator.
    return (CandidateIterator) EngineObjectFactory.Create(targetEngine, result);
  }
}
}
