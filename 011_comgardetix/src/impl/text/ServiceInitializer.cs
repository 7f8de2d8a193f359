/*
 * Registers the text service's managed types with the engine factories, and declares the
 * structures and enumerations that mirror native text definitions. The static constructor maps
 * native object type ids from VO_TEXT_T to managed classes through EngineObjectFactory, and
 * VO_TEXT_ERR codes to exception types through ExceptionFactory. Initialize has an empty body, but
 * calling it is a static member access, so the runtime runs the static constructor once
 * beforehand. The structs use sequential layout, so their field order matches the native layout.
 * Most property enumerations pack a type id above a 16-bit index.
 */
using System.Runtime.InteropServices;
using com.gardetix.impl.engine;
namespace com.gardetix.impl.text {
  /// <summary>
  /// Class that is in charge of specific initialization of TEXT service.
  /// </summary>
  public sealed class ServiceInitializer {
  	/// <summary>
  	/// The private constructor prevents instances; the class is used only through its static
  	/// Initialize.
  	/// </summary>
  	private ServiceInitializer() {
  	}
  	/// <summary>
  	/// Initializes the TEXT service.
  	/// </summary>
  	public static void Initialize() {
  	}
  	/// <summary>
  	/// The runtime runs this at most once, before the first access to a static member of the class.
  	/// It makes 21 object-type registrations followed by 13 exception registrations.
  	/// </summary>
  	static ServiceInitializer() {
  		// Each call casts a VO_TEXT_T value to int as the key; for example, VO_HandwritingContext
  		// (300) maps to com.gardetix.text.HandwritingContext.
  		EngineObjectFactory.Register((int) VO_TEXT_T.VO_HandwritingContext, typeof(com.gardetix.text.HandwritingContext));
  		EngineObjectFactory.Register((int) VO_TEXT_T.VO_Recognizer, typeof(com.gardetix.text.Recognizer));
  		EngineObjectFactory.Register((int) VO_TEXT_T.VO_StructuredInputRecognizer, typeof(com.gardetix.text.StructuredInputRecognizer));
  		EngineObjectFactory.Register((int) VO_TEXT_T.VO_DigitalTextMatcher, typeof(com.gardetix.text.DigitalTextMatcher));
  		EngineObjectFactory.Register((int) VO_TEXT_T.VO_Resource, typeof(com.gardetix.text.Resource));
  		EngineObjectFactory.Register((int) VO_TEXT_T.VO_AlphabetKnowledge, typeof(com.gardetix.text.AlphabetKnowledge));
  		EngineObjectFactory.Register((int) VO_TEXT_T.VO_CursiveAlphabetKnowledge, typeof(com.gardetix.text.CursiveAlphabetKnowledge));
  		EngineObjectFactory.Register((int) VO_TEXT_T.VO_HandPrintedAlphabetKnowledge, typeof(com.gardetix.text.HandPrintedAlphabetKnowledge));
  		EngineObjectFactory.Register((int) VO_TEXT_T.VO_IsolatedAlphabetKnowledge, typeof(com.gardetix.text.IsolatedAlphabetKnowledge));
  		EngineObjectFactory.Register((int) VO_TEXT_T.VO_LinguisticKnowledge, typeof(com.gardetix.text.LinguisticKnowledge));
  		EngineObjectFactory.Register((int) VO_TEXT_T.VO_LexicalUnit, typeof(com.gardetix.text.LexicalUnit));
  		EngineObjectFactory.Register((int) VO_TEXT_T.VO_Lexicon, typeof(com.gardetix.text.Lexicon));
  		EngineObjectFactory.Register((int) VO_TEXT_T.VO_Grammar, typeof(com.gardetix.text.Grammar));
  		EngineObjectFactory.Register((int) VO_TEXT_T.VO_SubsetKnowledge, typeof(com.gardetix.text.SubsetKnowledge));
  		EngineObjectFactory.Register((int) VO_TEXT_T.VO_Archive, typeof(com.gardetix.text.Archive));
  		EngineObjectFactory.Register((int) VO_TEXT_T.VO_WordIterator, typeof(com.gardetix.text.WordIterator));
  		EngineObjectFactory.Register((int) VO_TEXT_T.VO_RecognitionResult, typeof(com.gardetix.text.RecognitionResult));
  		EngineObjectFactory.Register((int) VO_TEXT_T.VO_CandidateIterator, typeof(com.gardetix.text.CandidateIterator));
  		EngineObjectFactory.Register((int) VO_TEXT_T.VO_SegmentIterator, typeof(com.gardetix.text.SegmentIterator));
  		EngineObjectFactory.Register((int) VO_TEXT_T.VO_TextSegmenter, typeof(com.gardetix.text.TextSegmenter));
  		EngineObjectFactory.Register((int) VO_TEXT_T.VO_InputMethodResult, typeof(com.gardetix.text.InputMethodResult));
  		// Error codes from VO_TEXT_ERR, cast to int, are keys for exception types, which are
  		// registered in the same way as the object types above.
  		ExceptionFactory.Register((int) VO_TEXT_ERR.VO_MISSING_ALPHABET_KNOWLEDGE, typeof(com.gardetix.text.MissingAlphabetKnowledgeException));
  		ExceptionFactory.Register((int) VO_TEXT_ERR.VO_MISSING_SOURCE, typeof(com.gardetix.text.MissingSourceException));
  		ExceptionFactory.Register((int) VO_TEXT_ERR.VO_CHAR_STROKE_LIMIT_EXCEEDED, typeof(com.gardetix.text.CharStrokeLimitExceededException));
  		ExceptionFactory.Register((int) VO_TEXT_ERR.VO_REGEX_SUBEXP_IMBALANCE, typeof(com.gardetix.text.RegexSubExpImbalanceException));
  		ExceptionFactory.Register((int) VO_TEXT_ERR.VO_REGEX_UNMATCHED_OPEN_SET, typeof(com.gardetix.text.RegexUnmatchedOpenSetException));
  		ExceptionFactory.Register((int) VO_TEXT_ERR.VO_REGEX_UNMATCHED_OPEN_REF, typeof(com.gardetix.text.RegexUnmatchedOpenRefException));
  		ExceptionFactory.Register((int) VO_TEXT_ERR.VO_REGEX_TRAILING_ESCAPE, typeof(com.gardetix.text.RegexTrailingEscapeException));
  		ExceptionFactory.Register((int) VO_TEXT_ERR.VO_REGEX_INVALID_CHARACTER, typeof(com.gardetix.text.RegexInvalidCharacterException));
  		ExceptionFactory.Register((int) VO_TEXT_ERR.VO_REGEX_INVALID_REFERENCE, typeof(com.gardetix.text.RegexInvalidReferenceException));
  		ExceptionFactory.Register((int) VO_TEXT_ERR.VO_REGEX_UNMATCHED_CLOSE_SET, typeof(com.gardetix.text.RegexUnmatchedCloseSetException));
  		ExceptionFactory.Register((int) VO_TEXT_ERR.VO_REGEX_UNMATCHED_CLOSE_REF, typeof(com.gardetix.text.RegexUnmatchedCloseRefException));
  		ExceptionFactory.Register((int) VO_TEXT_ERR.VO_REGEX_UNESCAPED_OPERATOR, typeof(com.gardetix.text.RegexUnescapedOperatorException));
  		ExceptionFactory.Register((int) VO_TEXT_ERR.VO_INPUT_LIMIT_EXCEEDED, typeof(com.gardetix.text.InputLimitExceededException));
  	}
  }
  /// <summary>
  /// Native structure invoker class that settles extra behaviors on native voInputItemLocator type.
  /// </summary>
  [StructLayout(LayoutKind.Sequential)]
  public struct voInputItemLocator {
  	/// <summary>
  	/// The three fields are 16-bit shorts, so under sequential layout this struct takes 6 bytes
  	/// with no padding.
  	/// </summary>
  	public short unitIndex;
  	public short componentIndex;
  	public short itemIndex;
  }
  /// <summary>
  /// Native structure invoker class that settles extra behaviors on native voInputLabel type.
  /// </summary>
  [StructLayout(LayoutKind.Sequential)]
  public unsafe struct voInputLabel {
  	/// <summary>
  	/// The voString is embedded by value rather than by pointer, so its fields are laid out inline
  	/// ahead of itemCount and the two pointers.
  	/// </summary>
  	public voString str;
  	public int itemCount;
  	public voInputMethodStringRange* itemRanges;
  	public int* flags;
  }
  /// <summary>
  /// Native structure invoker class that settles extra behaviors on native voInputMethodCandidate type.
  /// </summary>
  [StructLayout(LayoutKind.Sequential)]
  public unsafe struct voInputMethodCandidate {
  	/// <summary>
  	/// Both labels, the transliteration label and the range are held inline, so the size of this
  	/// struct is the sum of theirs plus any alignment padding.
  	/// </summary>
  	public voInputLabel rawLabel;
  	public voInputLabel label;
  	public voTransliterationLabel transliterationLabel;
  	public voInputRange inputRange;
  }
  /// <summary>
  /// Native structure invoker class that settles extra behaviors on native voInputMethodStringRange type.
  /// </summary>
  [StructLayout(LayoutKind.Sequential)]
  public struct voInputMethodStringRange {
  	/// <summary>
  	/// The range is two plain 32-bit integers, start and end.
  	/// </summary>
  	public int start;
  	public int end;
  }
  /// <summary>
  /// Native structure invoker class that settles extra behaviors on native voInputRange type.
  /// </summary>
  [StructLayout(LayoutKind.Sequential)]
  public unsafe struct voInputRange {
  	/// <summary>
  	/// The range is a pointer to a native array of elements together with its unsigned element
  	/// count.
  	/// </summary>
  	public voInputRangeElement* elements;
  	public uint count;
  }
  /// <summary>
  /// Native structure invoker class that settles extra behaviors on native voInputRangeElement type.
  /// </summary>
  [StructLayout(LayoutKind.Sequential)]
  public struct voInputRangeElement {
  	/// <summary>
  	/// Each element holds two 6-byte locators, first and last, which makes 12 bytes.
  	/// </summary>
  	public voInputItemLocator first;
  	public voInputItemLocator last;
  }
  /// <summary>
  /// Native structure invoker class that settles extra behaviors on native voLexiconInitializer type.
  /// </summary>
  [StructLayout(LayoutKind.Sequential)]
  public struct voLexiconInitializer {
  	/// <summary>
  	/// A byte is used rather than bool so that the field is exactly one byte wide on the native
  	/// side.
  	/// </summary>
  	public byte enableWordRetrieval;
  }
  /// <summary>
  /// Native structure invoker class that settles extra behaviors on native voLinguisticKnowledgeBuilderInitializer type.
  /// </summary>
  [StructLayout(LayoutKind.Sequential)]
  public unsafe struct voLinguisticKnowledgeBuilderInitializer {
  	/// <summary>
  	/// Under default sequential packing, the pointer after this one-byte field is aligned to
  	/// pointer size, so padding follows forget (7 bytes on a 64-bit process).
  	/// </summary>
  	public byte forget;
  	public void* resource;
  }
  /// <summary>
  /// Native structure invoker class that settles extra behaviors on native voTransliterationLabel type.
  /// </summary>
  [StructLayout(LayoutKind.Sequential)]
  public unsafe struct voTransliterationLabel {
  	/// <summary>
  	/// Both voString values are embedded inline. itemCount is followed by separate input and output
  	/// range pointers and a flags pointer.
  	/// </summary>
  	public voString inputString;
  	public voString outputString;
  	public int itemCount;
  	public voInputMethodStringRange* inputItemRanges;
  	public voInputMethodStringRange* outputItemRanges;
  	public int* flags;
  }
  /// <summary>
  /// Native enumeration.
  /// </summary>
  public enum VO_HANDWRITINGCONTEXT_TPROP {
  	/// <summary>
  	/// These type-level property ids are plain 0 and 1 and are not packed with a type id.
  	/// </summary>
  	VO_USER_HWCTX_LIMIT = 0,
  	VO_USER_HWCTX_COUNT = 1,
  }
  /// <summary>
  /// Native enumeration.
  /// </summary>
  public enum VO_HANDWRITINGCONTEXT_PROP {
  	/// <summary>
  	/// The shift binds tighter than the bitwise or, so the value is (300 &lt;&lt; 16) | 0 =
  	/// 19660800.
  	/// </summary>
  	VO_SPEED_QUALITY_COMPROMISE = (int)VO_TEXT_T.VO_HandwritingContext << 16 | 0,
  }
  /// <summary>
  /// Native enumeration.
  /// </summary>
  public enum VO_RECOGNIZER_PROP {
  	/// <summary>
  	/// This is the same packing with VO_Recognizer (301): 301 &lt;&lt; 16 is 19726336, so this
  	/// member is 19726337 and the next one is 19726338.
  	/// </summary>
  	VO_CHAR_CANDIDATE_LIST_SIZE = (int)VO_TEXT_T.VO_Recognizer << 16 | 1,
  	VO_WORD_CANDIDATE_LIST_SIZE = (int)VO_TEXT_T.VO_Recognizer << 16 | 2,
  	VO_TEXT_CANDIDATE_LIST_SIZE = (int)VO_TEXT_T.VO_Recognizer << 16 | 3,
  	VO_DISCARD_CASE_VARIATIONS = (int)VO_TEXT_T.VO_Recognizer << 16 | 4,
  	VO_OVERRIDE_CASING_SCHEME = (int)VO_TEXT_T.VO_Recognizer << 16 | 6,
  	VO_OVERRIDE_ACCENTUATION_SCHEME = (int)VO_TEXT_T.VO_Recognizer << 16 | 7,
  	VO_DISCARD_ACCENTUATION_VARIATIONS = (int)VO_TEXT_T.VO_Recognizer << 16 | 8,
  	VO_GLYPH_DISTORTION = (int)VO_TEXT_T.VO_Recognizer << 16 | 9,
  	VO_SPELLING_DISTORTION = (int)VO_TEXT_T.VO_Recognizer << 16 | 10,
  	VO_ENABLE_OUT_OF_LEXICON = (int)VO_TEXT_T.VO_Recognizer << 16 | 11,
  	VO_ENABLE_ROTATED_TEXT = (int)VO_TEXT_T.VO_Recognizer << 16 | 12,
  	VO_ENABLE_TRANSLITERATION = (int)VO_TEXT_T.VO_Recognizer << 16 | 13,
  	VO_HALF_WIDTH_FULL_WIDTH_SCHEME = (int)VO_TEXT_T.VO_Recognizer << 16 | 14,
  	VO_ENABLE_ALIEN_CHARACTERS = (int)VO_TEXT_T.VO_Recognizer << 16 | 15,
  	VO_FUZZY_PINYIN_FLAGS = (int)VO_TEXT_T.VO_Recognizer << 16 | 16,
  	VO_SUPERIMPOSED_SCHEME = (int)VO_TEXT_T.VO_Recognizer << 16 | 17,
  	VO_ENABLE_AUTO_SPACE_BETWEEN_UNITS = (int)VO_TEXT_T.VO_Recognizer << 16 | 18,
  	VO_DISABLE_SPACE_IN_LABEL = (int)VO_TEXT_T.VO_Recognizer << 16 | 19,
  	VO_TRANSLITERATION_SCHEME = (int)VO_TEXT_T.VO_Recognizer << 16 | 20,
  	VO_ENABLE_INPUT_METHOD_MODE = (int)VO_TEXT_T.VO_Recognizer << 16 | 21,
  }
  /// <summary>
  /// Native enumeration.
  /// </summary>
  public enum VO_RESOURCE_TPROP {
  	/// <summary>
  	/// Like the handwriting context type properties, these are the plain values 0 and 1.
  	/// </summary>
  	VO_USER_RES_LIMIT = 0,
  	VO_USER_RES_COUNT = 1,
  }
  /// <summary>
  /// Native enumeration.
  /// </summary>
  public enum VO_RESOURCE_PROP {
  	/// <summary>
  	/// With VO_Resource (307), VO_RESOURCE_NAME is 307 &lt;&lt; 16 = 20119552, and
  	/// VO_RESOURCE_VERSION is 20119553.
  	/// </summary>
  	VO_RESOURCE_NAME = (int)VO_TEXT_T.VO_Resource << 16 | 0,
  	VO_RESOURCE_VERSION = (int)VO_TEXT_T.VO_Resource << 16 | 1,
  }
  /// <summary>
  /// Native enumeration.
  /// </summary>
  public enum VO_VOCABULARY_PROP {
  	/// <summary>
  	/// These members are packed with VO_Vocabulary (313), so each one is 313 &lt;&lt; 16 plus its
  	/// index.
  	/// </summary>
  	VO_FREQUENCY_SCALE = (int)VO_TEXT_T.VO_Vocabulary << 16 | 0,
  	VO_RESERVED_RECOGNITION_PATHS = (int)VO_TEXT_T.VO_Vocabulary << 16 | 1,
  	VO_RECOGNITION_PATH_LIMIT = (int)VO_TEXT_T.VO_Vocabulary << 16 | 3,
  	VO_CASING_SCHEME = (int)VO_TEXT_T.VO_Vocabulary << 16 | 4,
  	VO_ACCENTUATION_SCHEME = (int)VO_TEXT_T.VO_Vocabulary << 16 | 5,
  }
  /// <summary>
  /// Native enumeration.
  /// </summary>
  public enum VO_LEX_PROP {
  	/// <summary>
  	/// These members are packed with VO_Lexicon (315): VO_WORD_COUNT is 315 &lt;&lt; 16 and
  	/// VO_MAX_WORD_LENGTH is one more.
  	/// </summary>
  	VO_WORD_COUNT = (int)VO_TEXT_T.VO_Lexicon << 16 | 0,
  	VO_MAX_WORD_LENGTH = (int)VO_TEXT_T.VO_Lexicon << 16 | 1,
  }
  /// <summary>
  /// Native enumeration.
  /// </summary>
  public enum VO_SPEED_QUALITY_COMPROMISE {
  	/// <summary>
  	/// Only the two named values 0 and 255 are declared.
  	/// </summary>
  	VO_MAXIMIZE_SPEED = 0,
  	VO_MAXIMIZE_QUALITY = 255,
  }
  /// <summary>
  /// Native enumeration.
  /// </summary>
  public enum VO_CASING_SCHEME {
  	/// <summary>
  	/// The values 0, 1 and 2 are the same as those of the public CasingScheme enumeration.
  	/// </summary>
  	VO_STRICT_CASE = 0,
  	VO_LEGACY_CASE = 1,
  	VO_LAX_CASE = 2,
  }
  /// <summary>
  /// Native enumeration.
  /// </summary>
  public enum VO_ACCENTUATION_SCHEME {
  	/// <summary>
  	/// The values 0 and 1 are the same as those of the public AccentuationScheme enumeration.
  	/// </summary>
  	VO_STRICT_ACCENTUATION = 0,
  	VO_LAX_ACCENTUATION = 1,
  }
  /// <summary>
  /// Native enumeration.
  /// </summary>
  [System.FlagsAttribute]
  public enum VO_CANDIDATE_FLAG {
  	/// <summary>
  	/// The bit values match CandidateFlags, so flags combine by bitwise or; for example, OMITTED |
  	/// OUT_OF_LEXICON is 1 + 64 = 65.
  	/// </summary>
  	OMITTED = 1 << 0,
  	SUPERFLUOUS = 1 << 1,
  	SUBSTITUTED = 1 << 2,
  	UNKNOWN = 1 << 3,
  	OUT_OF_LEXICON = 1 << 6,
  	PARTIAL = 1 << 7,
  }
  /// <summary>
  /// Native enumeration.
  /// </summary>
  public enum VO_TRANSLITERATION_SCHEME {
  	/// <summary>
  	/// The unassigned members continue from 0, so VO_INITIAL_AND_SMART_TRANSLITERATION is 1 and
  	/// VO_FULL_SYLLABLE_TRANSLITERATION is 3.
  	/// </summary>
  	VO_DEFAULT_TRANSLITERATION = 0,
  	VO_INITIAL_AND_SMART_TRANSLITERATION,
  	VO_INITIAL_TRANSLITERATION,
  	VO_FULL_SYLLABLE_TRANSLITERATION,
  }
  /// <summary>
  /// Native enumeration.
  /// </summary>
  public enum VO_TAG_TYPE {
  	/// <summary>
  	/// The values are implicit and count up from 0, so VO_TAG_TEXT_COLUMN is 12.
  	/// </summary>
  	VO_TAG_TEXT_LINE = 0,
  	VO_TAG_TEXT_BLOCK,
  	VO_TAG_CORRECTION_BLOCK,
  	VO_TAG_ERASURE,
  	VO_TAG_ERASED_TEXT,
  	VO_TAG_STRIKETHROUGH,
  	VO_TAG_DOUBLE_STRIKETHROUGH,
  	VO_TAG_CROSS_OUT,
  	VO_TAG_SCRATCH_OUT,
  	VO_TAG_INSERTED_TEXT,
  	VO_TAG_MISSING_PEN_LIFT,
  	VO_TAG_EMPHASIZED_CHARACTER,
  	VO_TAG_TEXT_COLUMN,
  }
  /// <summary>
  /// Native enumeration.
  /// </summary>
  public enum VO_TEXT_T {
  /* main engine objects */
  	VO_HandwritingContext = 300,
  	/// <summary>
  	/// These ids serve as the EngineObjectFactory keys in the static constructor and as the high
  	/// part of the packed property ids. The explicit values leave gaps between them.
  	/// </summary>
  	VO_Recognizer = 301,
  	VO_StructuredInputRecognizer = 303,
  	VO_TextRecognizer = 304,
  	VO_DigitalTextMatcher = 306,
  	VO_Resource = 307,
  	VO_AlphabetKnowledge = 308,
  	VO_CursiveAlphabetKnowledge = 309,
  	VO_HandPrintedAlphabetKnowledge = 310,
  	VO_IsolatedAlphabetKnowledge = 311,
  	VO_LinguisticKnowledge = 312,
  	VO_Vocabulary = 313,
  	VO_LexicalUnit = 314,
  	VO_Lexicon = 315,
  	VO_Grammar = 317,
  	VO_SubsetKnowledge = 318,
  	VO_Archive = 319,
  	VO_WordIterator = 320,
  	VO_RecognitionResult = 321,
  	VO_CandidateIterator = 322,
  	VO_SegmentIterator = 323,
  	VO_TextSegmenter = 327,
  	VO_LinguisticKnowledgeBuilder = 328,
  	VO_InputMethodResult = 333,
  }
  /// <summary>
  /// Native enumeration.
  /// </summary>
  public enum VO_TEXT_I {
  /* SubsetKnowledge */
  	VO_ISubsetKnowledge = 352,
  /* WordIterator */
  	VO_IWordIterator = 353,
  /* LexicalUnit */
  	VO_ILexicalUnit = 350,
  /* Lexicon */
  	VO_ILexicon = 351,
  /* RecognitionResult */
  	VO_IRecognitionResult = 354,
  /* CandidateIterator */
  	VO_ICandidateIterator = 355,
  /* SegmentIterator */
  	VO_ISegmentIterator = 356,
  /* DigitalTextMatcher */
  	VO_IDigitalTextMatcher = 358,
  /* Alphabet */
  	VO_IAlphabet = 400,
  /* RecognitionResultProvider */
  	VO_IRecognitionResultProvider = 401,
  /* TextSegmenter */
  	VO_ITextSegmenter = 406,
  /* LinguisticKnowledgeBuilder */
  	VO_ILinguisticKnowledgeBuilder = 407,
  	/// <summary>
  	/// The invokers take their IFACE constants from this enumeration. Members are declared out of
  	/// numeric order, but every value is explicit, so reordering them changes nothing.
  	/// </summary>
  	VO_IInputMethodResult = 410,
  };
  /// <summary>
  /// Native enumeration.
  /// </summary>
  public enum VO_TEXT_ERR {
  	/// <summary>
  	/// These codes are the keys that the static constructor passes to ExceptionFactory. They fall
  	/// into two runs of consecutive values.
  	/// </summary>
  	VO_MISSING_ALPHABET_KNOWLEDGE = 50462720,
  	VO_MISSING_SOURCE = 50462721,
  	VO_CHAR_STROKE_LIMIT_EXCEEDED = 50462722,
  	VO_REGEX_SUBEXP_IMBALANCE = 17104896,
  	VO_REGEX_UNMATCHED_OPEN_SET = 17104897,
  	VO_REGEX_UNMATCHED_OPEN_REF = 17104898,
  	VO_REGEX_TRAILING_ESCAPE = 17104899,
  	VO_REGEX_INVALID_CHARACTER = 17104900,
  	VO_REGEX_INVALID_REFERENCE = 17104901,
  	VO_REGEX_UNMATCHED_CLOSE_SET = 17104902,
  	VO_REGEX_UNMATCHED_CLOSE_REF = 17104903,
  	VO_REGEX_UNESCAPED_OPERATOR = 17104904,
  	VO_INPUT_LIMIT_EXCEEDED = 17104905,
  }
}
