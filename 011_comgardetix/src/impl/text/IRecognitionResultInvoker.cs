using System;
using System.Runtime.InteropServices;
using com.gardetix.engine;
using com.gardetix.impl.engine;
using com.gardetix.text;

namespace com.gardetix.impl.text
{
/// <summary>
/// Reads scores and candidates from a recognition result through interface 354.
/// </summary>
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
    if ((object) target == null)
      throw new NullReferenceException("invalid recognition target: null is not allowed");
    void* engine = target.Engine.NativeReference;
    void* target1 = target.NativeReference;
    // Slot 0. A negative score is the failure signal, so valid scores are assumed non-negative.
    float f = Library.GetDelegateForInterfaceFunction<GetObservationScoreD>(engine, target1, IFACE, GET_OBSERVATION_SCORE)(engine, target1);
    if ((double) f < 0.0)
      Library.GetError(engine);
    return f;
  }

  /// <summary>
  /// Unlike the other methods, there is no null check here: a null target fails on the
  /// target.Engine access.
  /// </summary>
  public unsafe CandidateIterator GetCandidates(EngineObject target)
  {
    Engine engine1 = target.Engine;
    void* engine2 = engine1.NativeReference;
    void* target1 = target.NativeReference;
    void* num = Library.GetDelegateForInterfaceFunction<GetCandidatesD>(engine2, target1, IFACE, GET_CANDIDATES)(engine2, target1);
    if ((IntPtr) num == IntPtr.Zero)
      Library.GetError(engine2);
    return (CandidateIterator) EngineObjectFactory.Create(engine1, num);
  }
}
}
