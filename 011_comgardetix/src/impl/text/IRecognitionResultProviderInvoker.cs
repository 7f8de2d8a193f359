using System;
using System.Runtime.InteropServices;
using com.gardetix.engine;
using com.gardetix.impl.engine;
using com.gardetix.text;

namespace com.gardetix.impl.text
{
/// <summary>
/// Obtains results from a recognizer through interface 401.
/// </summary>
public sealed class IRecognitionResultProviderInvoker
{
  [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
  unsafe delegate void* GetInputMethodResultD(void* engine, void* target, void* charset,
    voString* separator);

  [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
  unsafe delegate void* GetResultD(void* engine, void* target);

  /// <summary>
  /// The bool is marshalled as one byte to match the native signature.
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
    if ((object) target == null)
      throw new NullReferenceException("invalid target: null is not allowed");
    Engine engine1 = target.Engine;
    void* engine2 = engine1.NativeReference;
    void* target1 = target.NativeReference;
    void* num = Library.GetDelegateForInterfaceFunction<GetResultD>(engine2, target1, IFACE, GET_RESULT)(engine2, target1);
    if ((IntPtr) num == IntPtr.Zero)
      Library.GetError(engine2);
    return (RecognitionResult) EngineObjectFactory.Create(engine1, num);
  }

  /// <summary>
  /// Same as GetResult, but passes the partial-match flag through to slot 1.
  /// </summary>
  public unsafe RecognitionResult GetResultEx(EngineObject target, bool enablePartialMatches)
  {
    if ((object) target == null)
      throw new NullReferenceException("invalid target: null is not allowed");
    Engine engine1 = target.Engine;
    void* engine2 = engine1.NativeReference;
    void* target1 = target.NativeReference;
    void* num = Library.GetDelegateForInterfaceFunction<GetResultExD>(engine2, target1, IFACE, GET_RESULT_EX)(engine2, target1, enablePartialMatches);
    if ((IntPtr) num == IntPtr.Zero)
      Library.GetError(engine2);
    return (RecognitionResult) EngineObjectFactory.Create(engine1, num);
  }

  /// <summary>
  /// Creates a UTF-16LE charset so the separator can be passed as the string's own chars without
  /// re-encoding.
  /// </summary>
  public unsafe InputMethodResult GetInputMethodResult(EngineObject target, string separator)
  {
    Engine engine1 = target.Engine;
    Charset charset = Charset.Create(engine1, "UTF-16LE");
    void* engine2 = engine1.NativeReference;
    void* target1 = target.NativeReference;
    void* nativeReference = charset.NativeReference;
    var delegateForInterfaceFunction = Library.GetDelegateForInterfaceFunction<GetInputMethodResultD>(engine2, target1, IFACE, GET_INPUT_METHOD_RESULT);
    void* voidPtr;
    if (separator != null)
    {
      voString voString = new voString();
      char[] chArray = separator.ToCharArray();
      fixed (char* chPtr = chArray)
      {
        voString.bytes = (byte*) chPtr;
        // Two bytes per UTF-16 code unit. For example, a separator of length 3 gives a byteCount
        // of 6.
        voString.byteCount = new UIntPtr((ulong) (chArray.Length * 2));
        voidPtr = delegateForInterfaceFunction(engine2, target1, nativeReference, &voString);
      }
    }
    else
      voidPtr = delegateForInterfaceFunction(engine2, target1, nativeReference, (voString*) null);
    if ((IntPtr) voidPtr == IntPtr.Zero)
      Library.GetError(engine2);
    return (InputMethodResult) EngineObjectFactory.Create(engine1, voidPtr);
  }
}
}
