/*
 * Forwards lexical-unit definitions to a native engine interface: named regular expressions, a
 * main regular expression, and imported vocabularies. Each public method validates its arguments
 * and resolves a native function for one slot of the lexical-unit interface through
 * Library.GetDelegateForInterfaceFunction. It then packs text into voString structs over pinned
 * byte arrays and invokes that function with the engine, target and charset references. Overloads
 * taking string encode text to UTF-8 and pass a null charset reference. Overloads taking byte[]
 * pass the caller's bytes unchanged together with the caller's charset. A false return from any
 * native call is handed to Library.GetError.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using com.gardetix.engine;
using com.gardetix.impl.engine;
using com.gardetix.text;

namespace com.gardetix.impl.text
{
public sealed class ILexicalUnitInvoker
{
  /// <summary>
  /// Native signature for the main-regex slot, which has no name argument, unlike DefineRegexD. The
  /// bool result is marshalled as a single byte, and true means the call succeeded.
  /// </summary>
  [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
  [return: MarshalAs(UnmanagedType.U1)]
  unsafe delegate bool DefineMainRegexD(void* engine, void* target,
    void* charset, voString* regex, float frequency);

  /// <summary>
  /// Native signature for defining a named regular expression; the charset pointer may be null,
  /// which is what the string overloads pass.
  /// </summary>
  [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
  [return: MarshalAs(UnmanagedType.U1)]
  unsafe delegate bool DefineRegexD(void* engine, void* target, void* charset,
    voString* name, voString* regex, float frequency);

  /// <summary>
  /// Native signature for importing a vocabulary under a name; the vocabulary travels as a raw
  /// native reference, not as marshalled data.
  /// </summary>
  [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
  [return: MarshalAs(UnmanagedType.U1)]
  unsafe delegate bool ImportVocabularyD(void* engine, void* target,
    void* charset, voString* name, void* vocabulary, float frequency);

  /// <summary>
  /// Interface id passed to GetDelegateForInterfaceFunction.
  /// </summary>
  const int IFACE = (int)VO_TEXT_I.VO_ILexicalUnit;

  /// <summary>
  /// Slot numbers select which native function GetDelegateForInterfaceFunction resolves. Swapping
  /// them would bind a delegate to a function with a different signature, for example
  /// DefineMainRegexD to the slot that expects a name.
  /// </summary>
  const int DEFINE_REGEX = 0;
  const int DEFINE_MAIN_REGEX = 1;
  const int IMPORT_VOCABULARY = 2;

  public ILexicalUnitInvoker()
  {
  }

  /// <summary>
  /// Defines a named regular expression from .NET strings, encoding both as UTF-8 and passing a
  /// null charset reference to the native call.
  /// </summary>
  public unsafe void DefineRegex(EngineObject target, string name, string regex,
    float frequency)
  {
    if (target == null)
      throw new NullReferenceException("invalid target: null is not allowed");
    if (name == null)
      throw new NullReferenceException("invalid name: null is not allowed");
    if (name.Length == 0)
      throw new ArgumentException("invalid name: empty string is not allowed");
    if (regex == null)
      throw new NullReferenceException("invalid regular expression: null is not allowed");
    if (regex.Length == 0)
      throw new ArgumentException("invalid regular expression: empty string is not allowed");
    // NaN is rejected first because every comparison with NaN is false, so the range test further
    // down would let it through.
    if (float.IsNaN(frequency))
      throw new ArgumentException("invalid frequency: NaN is not allowed");
    // Infinity would also fail the range test, but checking it here gives it its own message.
    if (float.IsInfinity(frequency))
      throw new ArgumentException("invalid frequency: infinitely large magnitude is not allowed");
    // Accepts the closed range: -1.0f and 1.0f pass, while 1.0001f or -2.0f throw.
    if ((double) frequency < -1.0 || (double) frequency > 1.0)
      throw new ArgumentException("invalid frequency: must lie in the -1.0f ... 1.0f range");
    void* engine = target.Engine.NativeReference;
    void* targetRef = target.NativeReference;
    // The native function is looked up on every call from the engine and target references;
    // nothing is cached in this instance.
    var delegateForInterfaceFunction = Library.GetDelegateForInterfaceFunction<DefineRegexD>(engine, targetRef, IFACE, DEFINE_REGEX);
    voString voString1 = new voString();
    voString voString2 = new voString();
    // Byte counts come from the UTF-8 encoding, not the string length: a name "é" is one char but
    // two bytes, so its byteCount becomes 2.
    byte[] bytes1 = Encoding.UTF8.GetBytes(name);
    byte[] bytes2 = Encoding.UTF8.GetBytes(regex);
    // Pinning keeps both arrays at fixed addresses so the pointers stored in the voString structs
    // stay valid during the native call; they must not be used after the block ends.
    fixed (byte* bytes3 = bytes1)
    fixed (byte* bytes4 = bytes2)
    {
      voString1.bytes = bytes3;
      voString1.byteCount = new UIntPtr((ulong) bytes1.Length);
      voString2.bytes = bytes4;
      voString2.byteCount = new UIntPtr((ulong) bytes2.Length);
      // Success returns at once; on a false result the engine's error is passed to
      // Library.GetError.
      if (delegateForInterfaceFunction(engine, targetRef, (void*) null, &voString1, &voString2, frequency))
        return;
      Library.GetError(engine);
    }
  }

  /// <summary>
  /// Byte-array variant: name and regex are already encoded in the given charset and are passed
  /// unchanged, with their array lengths as byte counts.
  /// </summary>
  public unsafe void DefineRegex(EngineObject target, Charset charset, byte[] name,
    byte[] regex, float frequency)
  {
    if (target == null)
      throw new NullReferenceException("invalid target: null is not allowed");
    if (charset == null)
      throw new NullReferenceException("invalid charset: null is not allowed");
    if (name == null)
      throw new NullReferenceException("invalid name: null is not allowed");
    // An empty array is rejected with the same message as an empty string in the string overload.
    if (name.Length == 0)
      throw new ArgumentException("invalid name: empty string is not allowed");
    if (regex == null)
      throw new NullReferenceException("invalid regular expression: null is not allowed");
    if (regex.Length == 0)
      throw new ArgumentException("invalid regular expression: empty string is not allowed");
    if (float.IsNaN(frequency))
      throw new ArgumentException("invalid frequency: NaN is not allowed");
    if (float.IsInfinity(frequency))
      throw new ArgumentException("invalid frequency: infinitely large magnitude is not allowed");
    if ((double) frequency < -1.0 || (double) frequency > 1.0)
      throw new ArgumentException("invalid frequency: must lie in the -1.0f ... 1.0f range");
    // Target and charset go through Library.CheckEngine together before any native reference is
    // read.
    Library.CheckEngine((IEngineObject) target, (IEngineObject) charset);
    void* engine = target.Engine.NativeReference;
    void* targetRef = target.NativeReference;
    void* charsetRef = charset.NativeReference;
    var delegateForInterfaceFunction = Library.GetDelegateForInterfaceFunction<DefineRegexD>(engine, targetRef, IFACE, DEFINE_REGEX);
    voString voString1 = new voString();
    voString voString2 = new voString();
    fixed (byte* bytes1 = name)
    fixed (byte* bytes2 = regex)
    {
      voString1.bytes = bytes1;
      voString1.byteCount = new UIntPtr((ulong) name.Length);
      voString2.bytes = bytes2;
      voString2.byteCount = new UIntPtr((ulong) regex.Length);
      // Unlike the string overload, the caller's charset reference is passed here instead of null.
      if (delegateForInterfaceFunction(engine, targetRef, charsetRef, &voString1, &voString2, frequency))
        return;
      Library.GetError(engine);
    }
  }

  /// <summary>
  /// Sets the main regular expression from a string; there is no name, so only one voString is
  /// built.
  /// </summary>
  public unsafe void DefineMainRegex(EngineObject target, string regex, float frequency)
  {
    if (target == null)
      throw new NullReferenceException("invalid target: null is not allowed");
    if (regex == null)
      throw new NullReferenceException("invalid regular expression: null is not allowed");
    if (regex.Length == 0)
      throw new ArgumentException("invalid regular expression: empty string is not allowed");
    if (float.IsNaN(frequency))
      throw new ArgumentException("invalid frequency: NaN is not allowed");
    if (float.IsInfinity(frequency))
      throw new ArgumentException("invalid frequency: infinitely large magnitude is not allowed");
    if ((double) frequency < -1.0 || (double) frequency > 1.0)
      throw new ArgumentException("invalid frequency: must lie in the -1.0f ... 1.0f range");
    void* engine = target.Engine.NativeReference;
    void* targetRef = target.NativeReference;
    // Resolves slot 1 with its own delegate type, since this native function lacks the name
    // parameter.
    var delegateForInterfaceFunction = Library.GetDelegateForInterfaceFunction<DefineMainRegexD>(engine, targetRef, IFACE, DEFINE_MAIN_REGEX);
    voString voString = new voString();
    byte[] bytes = Encoding.UTF8.GetBytes(regex);
    fixed (byte* bytes1 = bytes)
    {
      voString.bytes = bytes1;
      voString.byteCount = new UIntPtr((ulong) bytes.Length);
      if (delegateForInterfaceFunction(engine, targetRef, (void*) null, &voString, frequency))
        return;
      Library.GetError(engine);
    }
  }

  /// <summary>
  /// Byte-array variant of DefineMainRegex; the regex bytes must already be in the given charset.
  /// </summary>
  public unsafe void DefineMainRegex(EngineObject target, Charset charset, byte[] regex,
    float frequency)
  {
    if (target == null)
      throw new NullReferenceException("invalid target: null is not allowed");
    if (charset == null)
      throw new NullReferenceException("invalid charset: null is not allowed");
    if (regex == null)
      throw new NullReferenceException("invalid regular expression: null is not allowed");
    if (regex.Length == 0)
      throw new ArgumentException("invalid regular expression: empty string is not allowed");
    if (float.IsNaN(frequency))
      throw new ArgumentException("invalid frequency: NaN is not allowed");
    if (float.IsInfinity(frequency))
      throw new ArgumentException("invalid frequency: infinitely large magnitude is not allowed");
    if ((double) frequency < -1.0 || (double) frequency > 1.0)
      throw new ArgumentException("invalid frequency: must lie in the -1.0f ... 1.0f range");
    Library.CheckEngine((IEngineObject) target, (IEngineObject) charset);
    void* engine = target.Engine.NativeReference;
    void* targetRef = target.NativeReference;
    void* charsetRef = charset.NativeReference;
    var delegateForInterfaceFunction = Library.GetDelegateForInterfaceFunction<DefineMainRegexD>(engine, targetRef, IFACE, DEFINE_MAIN_REGEX);
    voString voString = new voString();
    fixed (byte* bytes = regex)
    {
      voString.bytes = bytes;
      voString.byteCount = new UIntPtr((ulong) regex.Length);
      if (delegateForInterfaceFunction(engine, targetRef, charsetRef, &voString, frequency))
        return;
      Library.GetError(engine);
    }
  }

  /// <summary>
  /// Imports a vocabulary under a UTF-8 encoded name, passing the vocabulary by its native
  /// reference and a null charset.
  /// </summary>
  public unsafe void ImportVocabulary(EngineObject target, string name, Vocabulary vocabulary,
    float frequency)
  {
    if (target == null)
      throw new NullReferenceException("invalid target: null is not allowed");
    if (name == null)
      throw new NullReferenceException("invalid regular expression: null is not allowed");
    if (name.Length == 0)
      throw new ArgumentException("invalid regular expression: empty string is not allowed");
    if (vocabulary == null)
      throw new NullReferenceException("invalid vocabulary: null is not allowed");
    if (float.IsNaN(frequency))
      throw new ArgumentException("invalid frequency: NaN is not allowed");
    if (float.IsInfinity(frequency))
      throw new ArgumentException("invalid frequency: infinitely large magnitude is not allowed");
    if ((double) frequency < -1.0 || (double) frequency > 1.0)
      throw new ArgumentException("invalid frequency: must lie in the -1.0f ... 1.0f range");
    // Only the vocabulary is engine-checked against the target here, since this overload has no
    // charset.
    Library.CheckEngine((IEngineObject) target, (IEngineObject) vocabulary);
    void* engine = target.Engine.NativeReference;
    void* targetRef = target.NativeReference;
    void* vocabularyRef = vocabulary.NativeReference;
    var delegateForInterfaceFunction = Library.GetDelegateForInterfaceFunction<ImportVocabularyD>(engine, targetRef, IFACE, IMPORT_VOCABULARY);
    voString voString = new voString();
    byte[] bytes = Encoding.UTF8.GetBytes(name);
    fixed (byte* bytes1 = bytes)
    {
      voString.bytes = bytes1;
      voString.byteCount = new UIntPtr((ulong) bytes.Length);
      if (delegateForInterfaceFunction(engine, targetRef, (void*) null, &voString, vocabularyRef,
                                       frequency))
        return;
      Library.GetError(engine);
    }
  }

  /// <summary>
  /// Byte-array variant; the charset and then the vocabulary are each passed to Library.CheckEngine
  /// with the target.
  /// </summary>
  public unsafe void ImportVocabulary(EngineObject target, Charset charset, byte[] name,
    Vocabulary vocabulary, float frequency)
  {
    if (target == null)
      throw new NullReferenceException("invalid target: null is not allowed");
    if (charset == null)
      throw new NullReferenceException("invalid charset: null is not allowed");
    if (name == null)
      throw new NullReferenceException("invalid regular expression: null is not allowed");
    if (name.Length == 0)
      throw new ArgumentException("invalid regular expression: empty string is not allowed");
    if (vocabulary == null)
      throw new NullReferenceException("invalid vocabulary: null is not allowed");
    if (float.IsNaN(frequency))
      throw new ArgumentException("invalid frequency: NaN is not allowed");
    if (float.IsInfinity(frequency))
      throw new ArgumentException("invalid frequency: infinitely large magnitude is not allowed");
    if ((double) frequency < -1.0 || (double) frequency > 1.0)
      throw new ArgumentException("invalid frequency: must lie in the -1.0f ... 1.0f range");
    Library.CheckEngine((IEngineObject) target, (IEngineObject) charset);
    Library.CheckEngine((IEngineObject) target, (IEngineObject) vocabulary);
    void* engine = target.Engine.NativeReference;
    void* targetRef = target.NativeReference;
    void* charsetRef = charset.NativeReference;
    void* vocabularyRef = vocabulary.NativeReference;
    var delegateForInterfaceFunction = Library.GetDelegateForInterfaceFunction<ImportVocabularyD>(engine, targetRef, IFACE, IMPORT_VOCABULARY);
    voString voString = new voString();
    fixed (byte* bytes = name)
    {
      voString.bytes = bytes;
      voString.byteCount = new UIntPtr((ulong) name.Length);
      if (delegateForInterfaceFunction(engine, targetRef, charsetRef, &voString, vocabularyRef, frequency))
        return;
      Library.GetError(engine);
    }
  }
}
}
