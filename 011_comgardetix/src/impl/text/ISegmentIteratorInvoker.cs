/*
 * Reads per-segment data from a native segment iterator on top of the IIteratorInvoker base: the
 * input range, the selected candidate index, the observation score and the candidates. It uses
 * slots 3 to 6 of the segment-iterator interface. Each method resolves its native function, checks
 * that call's failure marker, and on failure hands off to Library.GetError.
 */
using System;
using System.Runtime.InteropServices;
using com.gardetix.engine;
using com.gardetix.impl.engine;
using com.gardetix.text;

namespace com.gardetix.impl.text
{
public sealed class ISegmentIteratorInvoker : IIteratorInvoker
{
  [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
  unsafe delegate void* GetCandidatesD(void* engine, void* target);

  [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
  [return: MarshalAs(UnmanagedType.U1)]
  unsafe delegate bool GetInputRangeD(void* engine, void* target, voInputRange* range);

  [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
  unsafe delegate float GetObservationScoreD(void* engine, void* target);

  [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
  unsafe delegate int GetSelectedCandidateIndexD(void* engine, void* target);

  const int IFACE = (int)VO_TEXT_I.VO_ISegmentIterator;

  const int GET_INPUT_RANGE = 3;
  const int GET_SELECTED_CANDIDATE_INDEX = 4;
  const int GET_OBSERVATION_SCORE = 5;
  const int GET_CANDIDATES = 6;

  public ISegmentIteratorInvoker()
  {
  }

  /// <summary>
  /// Makes two native calls. The first, with count 0 and the null elements pointer of the zeroed
  /// struct, learns the element count. The second fills a pinned array of that size, so a count of
  /// 3 yields a 3-element array written in place.
  /// </summary>
  public unsafe voInputRangeElement[] GetInputRange(EngineObject target)
  {
    if (target == null)
      throw new NullReferenceException("invalid target: null is not allowed");
    void* targetEngine = target.Engine.NativeReference;
    void* targetRef = target.NativeReference;
    var delegateForInterfaceFunction = Library.GetDelegateForInterfaceFunction<GetInputRangeD>(targetEngine, targetRef, IFACE, GET_INPUT_RANGE);
    voInputRange voInputRange = new voInputRange();
    voInputRange.count = 0U;
    if (!delegateForInterfaceFunction(targetEngine, targetRef, &voInputRange))
      Library.GetError(targetEngine);
    // A count of 0 gives an empty array, and the second call then receives a null elements pointer
    // because fixed on an empty array yields null.
    voInputRangeElement[] inputRangeElementArray = new voInputRangeElement[(int) voInputRange.count];
    fixed (voInputRangeElement* elementPtr = inputRangeElementArray)
    {
      voInputRange.elements = elementPtr;
      if (!delegateForInterfaceFunction(targetEngine, targetRef, &voInputRange))
        Library.GetError(targetEngine);
      return inputRangeElementArray;
    }
  }

  public unsafe int GetSelectedCandidateIndex(EngineObject target)
  {
    if (target == null)
      throw new NullReferenceException("invalid target: null is not allowed");
    void* engine = target.Engine.NativeReference;
    void* targetRef = target.NativeReference;
    int result = Library.GetDelegateForInterfaceFunction<GetSelectedCandidateIndexD>(engine, targetRef, IFACE, GET_SELECTED_CANDIDATE_INDEX)(engine, targetRef);
    // Only -1 is the failure marker; any other value, including other negatives, is returned as
    // is.
    if (result == -1)
      Library.GetError(engine);
    return result;
  }

  public unsafe float GetObservationScore(EngineObject target)
  {
    if (target == null)
      throw new NullReferenceException("invalid target: null is not allowed");
    void* engine = target.Engine.NativeReference;
    void* targetRef = target.NativeReference;
    float f = Library.GetDelegateForInterfaceFunction<GetObservationScoreD>(engine, targetRef, IFACE, GET_OBSERVATION_SCORE)(engine, targetRef);
    // A negative score signals failure; zero and positive scores are returned unchanged.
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
    return (CandidateIterator) EngineObjectFactory.Create(targetEngine, result);
  }
}
}
