/*
 * Adds, lists and removes words in a native lexicon through three slots of the lexicon interface.
 * Add and remove each come in two overloads. The string overload encodes to UTF-8 and passes a
 * null charset. The byte-array overload passes the caller's bytes with a charset that is checked
 * with the target by Library.CheckEngine. Every native call is resolved anew through
 * Library.GetDelegateForInterfaceFunction. A failure signal, which is false or a null pointer for
 * GetWords, is handed to Library.GetError.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using com.gardetix.engine;
using com.gardetix.impl.engine;
using com.gardetix.text;

namespace com.gardetix.impl.text
{
public sealed class ILexiconInvoker
{
  /// <summary>
  /// The bool result is marshalled as one byte; a false result routes to Library.GetError.
  /// </summary>
  [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
  [return: MarshalAs(UnmanagedType.U1)]
  unsafe delegate bool AddWordD(void* engine, void* target, void* charset, voString* str);

  /// <summary>
  /// Returns a native word-iterator pointer, which is null on failure.
  /// </summary>
  [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
  unsafe delegate void* GetWordsD(void* engine, void* target);

  /// <summary>
  /// Two outputs: the return value says whether the call ran, while removed receives the flag that
  /// RemoveWord returns to its caller.
  /// </summary>
  [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
  [return: MarshalAs(UnmanagedType.U1)]
  unsafe delegate bool RemoveWordD(void* engine, void* target, void* charset, voString* str,
    bool* removed);

  /// <summary>
  /// Interface id passed to GetDelegateForInterfaceFunction.
  /// </summary>
  const int IFACE = (int)VO_TEXT_I.VO_ILexicon;

  const int ADD_WORD = 0;
  const int GET_WORDS = 1;
  const int REMOVE_WORD = 2;

  public ILexiconInvoker()
  {
  }

  /// <summary>
  /// An empty word is rejected before any native work; the byte count passed on is the UTF-8
  /// length.
  /// </summary>
  public unsafe void AddWord(EngineObject target, string word)
  {
    if (target == null)
      throw new NullReferenceException("invalid target: null is not allowed");
    if (word == null)
      throw new NullReferenceException("invalid word: null is not allowed");
    if (word.Length == 0)
      throw new ArgumentException("invalid word: empty string is not allowed");
    void* engine = target.Engine.NativeReference;
    void* targetRef = target.NativeReference;
    var delegateForInterfaceFunction = Library.GetDelegateForInterfaceFunction<AddWordD>(engine, targetRef, IFACE, ADD_WORD);
    voString voString = new voString();
    byte[] bytes = Encoding.UTF8.GetBytes(word);
    fixed (byte* bytes1 = bytes)
    {
      voString.bytes = bytes1;
      voString.byteCount = new UIntPtr((ulong) bytes.Length);
      if (delegateForInterfaceFunction(engine, targetRef, (void*) null, &voString))
        return;
      Library.GetError(engine);
    }
  }

  public unsafe void AddWord(EngineObject target, Charset charset, byte[] word)
  {
    if (target == null)
      throw new NullReferenceException("invalid target: null is not allowed");
    if (charset == null)
      throw new NullReferenceException("invalid charset: null is not allowed");
    if (word == null)
      throw new NullReferenceException("invalid word: null is not allowed");
    if (word.Length == 0)
      throw new ArgumentException("invalid word: empty string is not allowed");
    Library.CheckEngine((IEngineObject) target, (IEngineObject) charset);
    void* engine = target.Engine.NativeReference;
    void* targetRef = target.NativeReference;
    void* charsetRef = charset.NativeReference;
    var delegateForInterfaceFunction = Library.GetDelegateForInterfaceFunction<AddWordD>(engine, targetRef, IFACE, ADD_WORD);
    voString voString = new voString();
    fixed (byte* bytes = word)
    {
      voString.bytes = bytes;
      voString.byteCount = new UIntPtr((ulong) word.Length);
      if (delegateForInterfaceFunction(engine, targetRef, charsetRef, &voString))
        return;
      Library.GetError(engine);
    }
  }

  /// <summary>
  /// The native iterator is wrapped with the target's engine by EngineObjectFactory and cast. An
  /// object of another type would make the cast throw InvalidCastException.
  /// </summary>
  public unsafe WordIterator GetWords(EngineObject target)
  {
    if (target == null)
      throw new NullReferenceException("invalid target: null is not allowed");
    Engine targetEngine = target.Engine;
    void* engine = targetEngine.NativeReference;
    void* targetRef = target.NativeReference;
    void* result = Library.GetDelegateForInterfaceFunction<GetWordsD>(engine, targetRef, IFACE, GET_WORDS)(engine, targetRef);
    // A null pointer is the failure marker; GetError is consulted before wrapping.
    if ((IntPtr) result == IntPtr.Zero)
      Library.GetError(engine);
    return (WordIterator) EngineObjectFactory.Create(targetEngine, result);
  }

  /// <summary>
  /// Returns the removed flag written by the native call; the call's own success value only decides
  /// whether GetError runs.
  /// </summary>
  public unsafe bool RemoveWord(EngineObject target, string word)
  {
    if (target == null)
      throw new NullReferenceException("invalid target: null is not allowed");
    if (word == null)
      throw new NullReferenceException("invalid word: null is not allowed");
    if (word.Length == 0)
      throw new ArgumentException("invalid word: empty string is not allowed");
    void* engine = target.Engine.NativeReference;
    void* targetRef = target.NativeReference;
    var delegateForInterfaceFunction = Library.GetDelegateForInterfaceFunction<RemoveWordD>(engine, targetRef, IFACE, REMOVE_WORD);
    voString voString = new voString();
    byte[] bytes = Encoding.UTF8.GetBytes(word);
    // Written by the native side through its address during the call; it is a stack local, so it
    // needs no pinning and can be read after the fixed block.
    bool removed;
    fixed (byte* bytes1 = bytes)
    {
      voString.bytes = bytes1;
      voString.byteCount = new UIntPtr((ulong) bytes.Length);
      if (!delegateForInterfaceFunction(engine, targetRef, (void*) null, &voString, &removed))
        Library.GetError(engine);
    }
    return removed;
  }

  /// <summary>
  /// Byte-array variant of RemoveWord; the word must already be encoded in the given charset.
  /// </summary>
  public unsafe bool RemoveWord(EngineObject target, Charset charset, byte[] word)
  {
    if (target == null)
      throw new NullReferenceException("invalid target: null is not allowed");
    if (charset == null)
      throw new NullReferenceException("invalid charset: null is not allowed");
    if (word == null)
      throw new NullReferenceException("invalid word: null is not allowed");
    if (word.Length == 0)
      throw new ArgumentException("invalid word: empty string is not allowed");
    Library.CheckEngine((IEngineObject) target, (IEngineObject) charset);
    void* engine = target.Engine.NativeReference;
    void* targetRef = target.NativeReference;
    void* charsetRef = charset.NativeReference;
    var delegateForInterfaceFunction = Library.GetDelegateForInterfaceFunction<RemoveWordD>(engine, targetRef, IFACE, REMOVE_WORD);
    voString voString = new voString();
    bool removed;
    fixed (byte* bytes = word)
    {
      voString.bytes = bytes;
      voString.byteCount = new UIntPtr((ulong) word.Length);
      if (!delegateForInterfaceFunction(engine, targetRef, charsetRef, &voString, &removed))
        Library.GetError(engine);
    }
    return removed;
  }
}
}
