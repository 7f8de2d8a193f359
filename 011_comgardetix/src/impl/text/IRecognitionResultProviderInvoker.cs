/*
 * Obtains results from a native provider object through three slots of the result-provider
 * interface. These give a plain result, a result with partial matches switched on or off, and an
 * input-method result built with an optional separator. Each native call returns a pointer that is
 * null on failure. A non-null pointer is wrapped by EngineObjectFactory under the target's engine.
 */
using System;
using System.Runtime.InteropServices;
using com.gardetix.engine;
using com.gardetix.impl.engine;
using com.gardetix.text;

namespace com.gardetix.impl.text
{
public sealed class IRecognitionResultProviderInvoker
{
  [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
  unsafe delegate void* GetInputMethodResultD(void* engine, void* target, void* charset,
    voString* separator);

  [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
  unsafe delegate void* GetResultD(void* engine, void* target);

  /// <summary>
  /// The flag is marshalled as a single byte to match the native bool parameter.
  /// </summary>
  [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
  unsafe delegate void* GetResultExD(void* engine, void* target,
    [MarshalAs(UnmanagedType.U1)] bool enablePartialMatches);

  const int IFACE = (int)VO_TEXT_I.VO_IRecognitionResultProvider;

  const int GET_RESULT = 0;
  const int GET_RESULT_EX = 1;
  const int GET_INPUT_METHOD_RESULT = 2;

  public IRecognitionResultProviderInvoker()
  {
  }

  public unsafe RecognitionResult GetResult(EngineObject target)
  {
    if (target == null)
      throw new NullReferenceException("invalid target: null is not allowed");
    Engine targetEngine = target.Engine;
    void* engine = targetEngine.NativeReference;
    void* targetRef = target.NativeReference;
    void* result = Library.GetDelegateForInterfaceFunction<GetResultD>(engine, targetRef, IFACE, GET_RESULT)(engine, targetRef);
    if ((IntPtr) result == IntPtr.Zero)
      Library.GetError(engine);
    return (RecognitionResult) EngineObjectFactory.Create(targetEngine, result);
  }

  public unsafe RecognitionResult GetResultEx(EngineObject target, bool enablePartialMatches)
  {
    if (target == null)
      throw new NullReferenceException("invalid target: null is not allowed");
    Engine targetEngine = target.Engine;
    void* engine = targetEngine.NativeReference;
    void* targetRef = target.NativeReference;
    void* result = Library.GetDelegateForInterfaceFunction<GetResultExD>(engine, targetRef, IFACE, GET_RESULT_EX)(engine, targetRef, enablePartialMatches);
    if ((IntPtr) result == IntPtr.Zero)
      Library.GetError(engine);
    return (RecognitionResult) EngineObjectFactory.Create(targetEngine, result);
  }

  /// <summary>
  /// Pairs the separator's chars with a UTF-16LE charset created on the target's engine, so no
  /// re-encoding happens in managed code.
  /// </summary>
  public unsafe InputMethodResult GetInputMethodResult(EngineObject target, string separator)
  {
    Engine targetEngine = target.Engine;
    Charset charset = Charset.Create(targetEngine, "UTF-16LE");
    void* engine = targetEngine.NativeReference;
    void* targetRef = target.NativeReference;
    void* charsetRef = charset.NativeReference;
    var delegateForInterfaceFunction = Library.GetDelegateForInterfaceFunction<GetInputMethodResultD>(engine, targetRef, IFACE, GET_INPUT_METHOD_RESULT);
    void* result;
    // Only a non-null separator is packed. A null one reaches the native call as a null voString
    // pointer. An empty string instead yields a voString with a null bytes pointer and zero
    // byteCount, because fixed on an empty array gives null.
    if (separator != null)
    {
      voString voString = new voString();
      char[] chArray = separator.ToCharArray();
      fixed (char* chPtr = chArray)
      {
        voString.bytes = (byte*) chPtr;
        // byteCount is chars times two: a separator ", " of 2 chars gives 4 bytes.
        voString.byteCount = new UIntPtr((ulong) (chArray.Length * 2));
        result = delegateForInterfaceFunction(engine, targetRef, charsetRef, &voString);
      }
    }
    else
      result = delegateForInterfaceFunction(engine, targetRef, charsetRef, (voString*) null);
    if ((IntPtr) result == IntPtr.Zero)
      Library.GetError(engine);
    return (InputMethodResult) EngineObjectFactory.Create(targetEngine, result);
  }
}
}
