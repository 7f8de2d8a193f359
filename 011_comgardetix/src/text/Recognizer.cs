/*
 * Exposes a handwriting recognizer's settings and results to managed code by forwarding each call
 * to a native library. Each tuning property reads or writes one native property, named by a
 * VO_RECOGNIZER_PROP code, through Library.GetProperty or Library.SetProperty. Each call passes
 * the engine's native reference, this object's native reference, a pointer to a local buffer and
 * that buffer's size in bytes. Each Reset method sends the same property code with a null value
 * pointer. Results and running go through two static invoker objects shared by all instances,
 * which receive this recognizer as their first argument.
 */
using System.Runtime.CompilerServices;
using com.gardetix.engine;
using com.gardetix.impl.engine;
using com.gardetix.impl.text;

namespace com.gardetix.text
{
	/// <summary>
	/// Abstract, so instances come from subclasses such as StructuredInputRecognizer, which pass a
	/// library-created native reference into the internal constructor below.
	/// </summary>
	public abstract class Recognizer : HandwritingContext, IRunnable, IRecognitionResultProvider
	{

		/// <summary>
		/// Set to 2, which lies inside the 0 to 20 range that the CharacterCandidateListSize setter
		/// accepts.
		/// </summary>
		public const int DEFAULT_CHARACTER_LIST_SIZE = 2;

		/// <summary>
		/// Also 2, inside the range the WordCandidateListSize setter accepts.
		/// </summary>
		public const int DEFAULT_WORD_LIST_SIZE = 2;

		/// <summary>
		/// Also 2, inside the range the TextCandidateListSize setter accepts.
		/// </summary>
		public const int DEFAULT_TEXT_LIST_SIZE = 2;

		/// <summary>Get result</summary>
		public RecognitionResult GetResult() 
		{
			// Goes through the shared invoker with this instance; this overload calls the
			// invoker's GetResult, while the obsolete overload below calls GetResultEx.
			return iRecognitionResultProviderInvoker.GetResult(this);
		}

		/// <summary>Get result</summary>
		[System.Obsolete("Obsoleted as of 8.2.0.0."+ 
		                 "")]
		public RecognitionResult GetResult(bool enablePartialMatches) 
		{
			// Forwards the flag unchanged to GetResultEx, so the two GetResult overloads reach the
			// invoker by different methods rather than one calling the other with a default flag.
			return iRecognitionResultProviderInvoker.GetResultEx(this, enablePartialMatches);
		}

		/// <summary>Maximum number of candidates that will be inserted in [RecognitionResult] while walking down a [CharacterIterator].</summary>
		/// <remarks>Possible values: [[0, 20]].</remarks>
		public uint CharacterCandidateListSize
		{
			get
			{
				// new uint() starts the buffer at 0, so 0 is what comes back if the library leaves
				// it untouched.
				var property = new uint();
				// Size 4 is the byte size of the uint buffer; the library writes the current value
				// through its address.
				unsafe { Library.GetProperty(Engine.NativeReference, NativeReference, (int)VO_RECOGNIZER_PROP.VO_CHAR_CANDIDATE_LIST_SIZE, &property, 4); }
				return property;
			}
			set
			{
				// The check runs before the native call, so an out-of-range value never reaches
				// the library: 20 is accepted and 21 throws. Because the type is uint, no negative
				// value can arrive, which gives the 0 to 20 range.
				if (value > 20)
					throw new System.ArgumentException("invalid value: must be <= 20");
				// &value is the address of the setter's own parameter, valid for the duration of
				// this call.
				unsafe { Library.SetProperty(Engine.NativeReference, NativeReference, (int)VO_RECOGNIZER_PROP.VO_CHAR_CANDIDATE_LIST_SIZE, &value, 4); }
			}
		}

		/// <summary>Reset the [CharacterCandidateListSize] to default value.</summary>
		public void ResetCharacterCandidateListSize()
		{
			// Sends a null pointer in place of a value, with the same property code and size as
			// the setter; every Reset method in this class uses this form.
			unsafe { Library.SetProperty(Engine.NativeReference, NativeReference, (int)VO_RECOGNIZER_PROP.VO_CHAR_CANDIDATE_LIST_SIZE, null, 4); }
		}

		/// <summary>Maximum number of candidates that will be inserted in [RecognitionResult] while walking down a [WordIterator].</summary>
		/// <remarks>Possible values: [[0, 20]].</remarks>
		public uint WordCandidateListSize
		{
			get
			{
				var property = new uint();
				// Same read as CharacterCandidateListSize, using the word list property code.
				unsafe { Library.GetProperty(Engine.NativeReference, NativeReference, (int)VO_RECOGNIZER_PROP.VO_WORD_CANDIDATE_LIST_SIZE, &property, 4); }
				return property;
			}
			set
			{
				// Same bound as the character list: 20 passes, 21 throws ArgumentException before
				// any native call.
				if (value > 20)
					throw new System.ArgumentException("invalid value: must be <= 20");
				unsafe { Library.SetProperty(Engine.NativeReference, NativeReference, (int)VO_RECOGNIZER_PROP.VO_WORD_CANDIDATE_LIST_SIZE, &value, 4); }
			}
		}

		/// <summary>Reset the [WordCandidateListSize] to default value.</summary>
		public void ResetWordCandidateListSize()
		{
			unsafe { Library.SetProperty(Engine.NativeReference, NativeReference, (int)VO_RECOGNIZER_PROP.VO_WORD_CANDIDATE_LIST_SIZE, null, 4); }
		}

		/// <summary>Maximum number of candidates that will be inserted in [RecognitionResult] while walking down a [TextIterator].</summary>
		/// <remarks>Possible values: [[0, 20]].</remarks>
		public uint TextCandidateListSize
		{
			get
			{
				var property = new uint();
				unsafe { Library.GetProperty(Engine.NativeReference, NativeReference, (int)VO_RECOGNIZER_PROP.VO_TEXT_CANDIDATE_LIST_SIZE, &property, 4); }
				return property;
			}
			set
			{
				// Same bound again: 20 passes, 21 throws before the library is called.
				if (value > 20)
					throw new System.ArgumentException("invalid value: must be <= 20");
				unsafe { Library.SetProperty(Engine.NativeReference, NativeReference, (int)VO_RECOGNIZER_PROP.VO_TEXT_CANDIDATE_LIST_SIZE, &value, 4); }
			}
		}

		/// <summary>Reset the [TextCandidateListSize] to default value.</summary>
		public void ResetTextCandidateListSize()
		{
			unsafe { Library.SetProperty(Engine.NativeReference, NativeReference, (int)VO_RECOGNIZER_PROP.VO_TEXT_CANDIDATE_LIST_SIZE, null, 4); }
		}

		/// <summary>Enables or disables emitting case variations.</summary>
		public bool DiscardCaseVariations
		{
			get
			{
				byte property;
				// Reads a single byte, which matches the size argument of 1.
				unsafe { Library.GetProperty(Engine.NativeReference, NativeReference, (int)VO_RECOGNIZER_PROP.VO_DISCARD_CASE_VARIATIONS, &property, 1); }
				// Any nonzero byte reads as true, not only 1.
				return property != 0;
			}
			set
			{
				// Booleans are sent as one byte, 1 for true and 0 for false, so writing true and
				// reading back gives true.
				byte property = value ? (byte)1 : (byte)0;
				unsafe { Library.SetProperty(Engine.NativeReference, NativeReference, (int)VO_RECOGNIZER_PROP.VO_DISCARD_CASE_VARIATIONS, &property, 1); }
			}
		}

		/// <summary>Reset the [DiscardCaseVariations] to default value.</summary>
		public void ResetDiscardCaseVariations()
		{
			unsafe { Library.SetProperty(Engine.NativeReference, NativeReference, (int)VO_RECOGNIZER_PROP.VO_DISCARD_CASE_VARIATIONS, null, 1); }
		}

		/// <summary>Casing scheme used for global casing overriding.</summary>
		public CasingScheme OverrideCasingScheme
		{
			get
			{
				uint property;
				// Read into a uint, then converted through int to the enum. A native value with no
				// matching CasingScheme member still converts, giving an unnamed enum value.
				unsafe { Library.GetProperty(Engine.NativeReference, NativeReference, (int)VO_RECOGNIZER_PROP.VO_OVERRIDE_CASING_SCHEME, &property, 4); }
				return (CasingScheme)(int)property;
			}
			set
			{
				// The enum is converted to uint so that a full 4-byte buffer is passed, which
				// matches the size argument.
				uint property = (uint)value;
				unsafe { Library.SetProperty(Engine.NativeReference, NativeReference, (int)VO_RECOGNIZER_PROP.VO_OVERRIDE_CASING_SCHEME, &property, 4); }
			}
		}

		/// <summary>Reset the [Recognizer.OverrideCasingScheme] to default value.</summary>
		public void ResetOverrideCasingScheme()
		{
			unsafe { Library.SetProperty(Engine.NativeReference, NativeReference, (int)VO_RECOGNIZER_PROP.VO_OVERRIDE_CASING_SCHEME, null, 4); }
		}

		/// <summary>Accentuation scheme used for global accentuation overriding.</summary>
		public AccentuationScheme OverrideAccentuationScheme
		{
			get
			{
				uint property;
				unsafe { Library.GetProperty(Engine.NativeReference, NativeReference, (int)VO_RECOGNIZER_PROP.VO_OVERRIDE_ACCENTUATION_SCHEME, &property, 4); }
				// Same conversion as OverrideCasingScheme; unmatched native values become unnamed
				// AccentuationScheme values.
				return (AccentuationScheme)(int)property;
			}
			set
			{
				uint property = (uint)value;
				unsafe { Library.SetProperty(Engine.NativeReference, NativeReference, (int)VO_RECOGNIZER_PROP.VO_OVERRIDE_ACCENTUATION_SCHEME, &property, 4); }
			}
		}

		/// <summary>Reset the [OverrideAccentuationScheme] to default value.</summary>
		public void ResetOverrideAccentuationScheme()
		{
			unsafe { Library.SetProperty(Engine.NativeReference, NativeReference, (int)VO_RECOGNIZER_PROP.VO_OVERRIDE_ACCENTUATION_SCHEME, null, 4); }
		}

		/// <summary>Tolerated glyph distortion.</summary>
		public byte GlyphDistortion
		{
			get
			{
				byte property;
				unsafe { Library.GetProperty(Engine.NativeReference, NativeReference, (int)VO_RECOGNIZER_PROP.VO_GLYPH_DISTORTION, &property, 1); }
				return property;
			}
			set
			{
				// No range check here, so every byte value from 0 to 255 is passed to the library
				// as given.
				unsafe { Library.SetProperty(Engine.NativeReference, NativeReference, (int)VO_RECOGNIZER_PROP.VO_GLYPH_DISTORTION, &value, 1); }
			}
		}

		/// <summary>Reset the [GlyphDistortion] to default value.</summary>
		public void ResetGlyphDistortion()
		{
			unsafe { Library.SetProperty(Engine.NativeReference, NativeReference, (int)VO_RECOGNIZER_PROP.VO_GLYPH_DISTORTION, null, 1); }
		}

		/// <summary>Tolerated spelling distortion.</summary>
		public byte SpellingDistortion
		{
			get
			{
				byte property;
				unsafe { Library.GetProperty(Engine.NativeReference, NativeReference, (int)VO_RECOGNIZER_PROP.VO_SPELLING_DISTORTION, &property, 1); }
				return property;
			}
			set
			{
				// Like GlyphDistortion, any byte value is sent unchecked.
				unsafe { Library.SetProperty(Engine.NativeReference, NativeReference, (int)VO_RECOGNIZER_PROP.VO_SPELLING_DISTORTION, &value, 1); }
			}
		}

		/// <summary>Reset the [SpellingDistortion] to default value.</summary>
		public void ResetSpellingDistortion()
		{
			unsafe { Library.SetProperty(Engine.NativeReference, NativeReference, (int)VO_RECOGNIZER_PROP.VO_SPELLING_DISTORTION, null, 1); }
		}

		/// <summary>Activates the recognition of out-of-lexicon words.</summary>
		public bool EnableOutOfLexicon
		{
			get
			{
				byte property;
				unsafe { Library.GetProperty(Engine.NativeReference, NativeReference, (int)VO_RECOGNIZER_PROP.VO_ENABLE_OUT_OF_LEXICON, &property, 1); }
				return property != 0;
			}
			set
			{
				byte property = value ? (byte)1 : (byte)0;
				unsafe { Library.SetProperty(Engine.NativeReference, NativeReference, (int)VO_RECOGNIZER_PROP.VO_ENABLE_OUT_OF_LEXICON, &property, 1); }
			}
		}

		/// <summary>Reset the [EnableOutOfLexicon] to default value.</summary>
		public void ResetEnableOutOfLexicon()
		{
			unsafe { Library.SetProperty(Engine.NativeReference, NativeReference, (int)VO_RECOGNIZER_PROP.VO_ENABLE_OUT_OF_LEXICON, null, 1); }
		}

		/// <summary>Enables or disables emitting accentuation variations.</summary>
		public bool DiscardAccentuationVariations
		{
			get
			{
				byte property;
				unsafe { Library.GetProperty(Engine.NativeReference, NativeReference, (int)VO_RECOGNIZER_PROP.VO_DISCARD_ACCENTUATION_VARIATIONS, &property, 1); }
				return property != 0;
			}
			set
			{
				byte property = value ? (byte)1 : (byte)0;
				unsafe { Library.SetProperty(Engine.NativeReference, NativeReference, (int)VO_RECOGNIZER_PROP.VO_DISCARD_ACCENTUATION_VARIATIONS, &property, 1); }
			}
		}

		/// <summary>Reset the [DiscardAccentuationVariations] to default value.</summary>
		public void ResetDiscardAccentuationVariations()
		{
			unsafe { Library.SetProperty(Engine.NativeReference, NativeReference, (int)VO_RECOGNIZER_PROP.VO_DISCARD_ACCENTUATION_VARIATIONS, null, 1); }
		}

		/// <summary>Enables or disables rotated text recognition.</summary>
		public bool EnableRotatedText
		{
			get
			{
				byte property;
				unsafe { Library.GetProperty(Engine.NativeReference, NativeReference, (int)VO_RECOGNIZER_PROP.VO_ENABLE_ROTATED_TEXT, &property, 1); }
				return property != 0;
			}
			set
			{
				byte property = value ? (byte)1 : (byte)0;
				unsafe { Library.SetProperty(Engine.NativeReference, NativeReference, (int)VO_RECOGNIZER_PROP.VO_ENABLE_ROTATED_TEXT, &property, 1); }
			}
		}

		/// <summary>Reset the [EnableRotatedText] to default value.</summary>
		public void ResetEnableRotatedText()
		{
			unsafe { Library.SetProperty(Engine.NativeReference, NativeReference, (int)VO_RECOGNIZER_PROP.VO_ENABLE_ROTATED_TEXT, null, 1); }
		}

		/// <summary>Enables or disables transliteration.</summary>
		public bool EnableTransliteration
		{
			get
			{
				byte property;
				unsafe { Library.GetProperty(Engine.NativeReference, NativeReference, (int)VO_RECOGNIZER_PROP.VO_ENABLE_TRANSLITERATION, &property, 1); }
				return property != 0;
			}
			set
			{
				byte property = value ? (byte)1 : (byte)0;
				unsafe { Library.SetProperty(Engine.NativeReference, NativeReference, (int)VO_RECOGNIZER_PROP.VO_ENABLE_TRANSLITERATION, &property, 1); }
			}
		}

		/// <summary>Reset the [EnableTransliteration] to default value.</summary>
		public void ResetEnableTransliteration()
		{
			unsafe { Library.SetProperty(Engine.NativeReference, NativeReference, (int)VO_RECOGNIZER_PROP.VO_ENABLE_TRANSLITERATION, null, 1); }
		}

		/// <summary>Half-width / full-width recognition scheme.</summary>
		public HalfWidthFullWidthScheme HalfWidthFullWidthScheme
		{
			get
			{
				uint property;
				unsafe { Library.GetProperty(Engine.NativeReference, NativeReference, (int)VO_RECOGNIZER_PROP.VO_HALF_WIDTH_FULL_WIDTH_SCHEME, &property, 4); }
				// Converted through int, like the other scheme getters.
				return (HalfWidthFullWidthScheme)(int)property;
			}
			set
			{
				// Converted to uint so the 4-byte buffer matches the size argument.
				uint property = (uint)value;
				unsafe { Library.SetProperty(Engine.NativeReference, NativeReference, (int)VO_RECOGNIZER_PROP.VO_HALF_WIDTH_FULL_WIDTH_SCHEME, &property, 4); }
			}
		}

		/// <summary>Reset the [HalfWidthFullWidthScheme] to default value.</summary>
		public void ResetHalfWidthFullWidthScheme()
		{
			unsafe { Library.SetProperty(Engine.NativeReference, NativeReference, (int)VO_RECOGNIZER_PROP.VO_HALF_WIDTH_FULL_WIDTH_SCHEME, null, 4); }
		}

		/// <summary>Enables or disables recognition of alien characters.</summary>
		public bool EnableAlienCharacters
		{
			get
			{
				byte property;
				unsafe { Library.GetProperty(Engine.NativeReference, NativeReference, (int)VO_RECOGNIZER_PROP.VO_ENABLE_ALIEN_CHARACTERS, &property, 1); }
				return property != 0;
			}
			set
			{
				byte property = value ? (byte)1 : (byte)0;
				unsafe { Library.SetProperty(Engine.NativeReference, NativeReference, (int)VO_RECOGNIZER_PROP.VO_ENABLE_ALIEN_CHARACTERS, &property, 1); }
			}
		}

		/// <summary>Reset the [EnableAlienCharacters] to default value.</summary>
		public void ResetEnableAlienCharacters()
		{
			unsafe { Library.SetProperty(Engine.NativeReference, NativeReference, (int)VO_RECOGNIZER_PROP.VO_ENABLE_ALIEN_CHARACTERS, null, 1); }
		}

		/// <summary>Fuzzy pinyin flags used for pinyin recognition.</summary>
		public FuzzyPinyinFlags FuzzyPinyinFlags
		{
			get
			{
				var property = new int();
				// Read into an int to match the 4-byte size, then cast to the flags enum.
				unsafe { Library.GetProperty(Engine.NativeReference, NativeReference, (int)VO_RECOGNIZER_PROP.VO_FUZZY_PINYIN_FLAGS, &property, 4); }
				return (FuzzyPinyinFlags)property;
			}
			set
			{
				// The enum value itself is passed by address with size 4, unlike
				// OverrideCasingScheme, which copies into a uint first.
				unsafe { Library.SetProperty(Engine.NativeReference, NativeReference, (int)VO_RECOGNIZER_PROP.VO_FUZZY_PINYIN_FLAGS, &value, 4); }
			}
		}

		/// <summary>Reset the [FuzzyPinyinFlags] to default value.</summary>
		public void ResetFuzzyPinyinFlags()
		{
			unsafe { Library.SetProperty(Engine.NativeReference, NativeReference, (int)VO_RECOGNIZER_PROP.VO_FUZZY_PINYIN_FLAGS, null, 4); }
		}

		/// <summary>Select the superimposed recognition scheme.</summary>
		public SuperimposedScheme SuperimposedScheme
		{
			get
			{
				var property = new int();
				unsafe { Library.GetProperty(Engine.NativeReference, NativeReference, (int)VO_RECOGNIZER_PROP.VO_SUPERIMPOSED_SCHEME, &property, 4); }
				// Same int-then-cast read as FuzzyPinyinFlags.
				return (SuperimposedScheme)property;
			}
			set
			{
				// The enum parameter is passed by address directly, with size 4.
				unsafe { Library.SetProperty(Engine.NativeReference, NativeReference, (int)VO_RECOGNIZER_PROP.VO_SUPERIMPOSED_SCHEME, &value, 4); }
			}
		}

		/// <summary>Reset the [SuperimposedScheme] to default value.</summary>
		public void ResetSuperimposedScheme()
		{
			unsafe { Library.SetProperty(Engine.NativeReference, NativeReference, (int)VO_RECOGNIZER_PROP.VO_SUPERIMPOSED_SCHEME, null, 4); }
		}

		/// <summary>Enables or disables the automatic space insertion between units.</summary>
		public bool EnableAutoSpaceBetweenUnits
		{
			get
			{
				byte property;
				unsafe { Library.GetProperty(Engine.NativeReference, NativeReference, (int)VO_RECOGNIZER_PROP.VO_ENABLE_AUTO_SPACE_BETWEEN_UNITS, &property, 1); }
				return property != 0;
			}
			set
			{
				byte property = value ? (byte)1 : (byte)0;
				unsafe { Library.SetProperty(Engine.NativeReference, NativeReference, (int)VO_RECOGNIZER_PROP.VO_ENABLE_AUTO_SPACE_BETWEEN_UNITS, &property, 1); }
			}
		}

		/// <summary>Reset the [EnableAutoSpaceBetweenUnits] to default value.</summary>
		public void ResetEnableAutoSpaceBetweenUnits()
		{
			unsafe { Library.SetProperty(Engine.NativeReference, NativeReference, (int)VO_RECOGNIZER_PROP.VO_ENABLE_AUTO_SPACE_BETWEEN_UNITS, null, 1); }
		}

		/// <summary>Enables or disables spaces in labels.</summary>
		public bool DisableSpaceInLabel
		{
			get
			{
				byte property;
				unsafe { Library.GetProperty(Engine.NativeReference, NativeReference, (int)VO_RECOGNIZER_PROP.VO_DISABLE_SPACE_IN_LABEL, &property, 1); }
				return property != 0;
			}
			set
			{
				byte property = value ? (byte)1 : (byte)0;
				unsafe { Library.SetProperty(Engine.NativeReference, NativeReference, (int)VO_RECOGNIZER_PROP.VO_DISABLE_SPACE_IN_LABEL, &property, 1); }
			}
		}

		/// <summary>Reset the [DisableSpaceInLabel] to default value.</summary>
		public void ResetDisableSpaceInLabel()
		{
			unsafe { Library.SetProperty(Engine.NativeReference, NativeReference, (int)VO_RECOGNIZER_PROP.VO_DISABLE_SPACE_IN_LABEL, null, 1); }
		}

		/// <summary>Select the transliteration scheme.</summary>
		public TransliterationScheme TransliterationScheme
		{
			get
			{
				var property = new int();
				unsafe { Library.GetProperty(Engine.NativeReference, NativeReference, (int)VO_RECOGNIZER_PROP.VO_TRANSLITERATION_SCHEME, &property, 4); }
				// Same int-then-cast read as FuzzyPinyinFlags.
				return (TransliterationScheme)property;
			}
			set
			{
				// The enum parameter is passed by address directly, with size 4.
				unsafe { Library.SetProperty(Engine.NativeReference, NativeReference, (int)VO_RECOGNIZER_PROP.VO_TRANSLITERATION_SCHEME, &value, 4); }
			}
		}

		/// <summary>Reset the [TransliterationScheme] to default value.</summary>
		public void ResetTransliterationScheme()
		{
			unsafe { Library.SetProperty(Engine.NativeReference, NativeReference, (int)VO_RECOGNIZER_PROP.VO_TRANSLITERATION_SCHEME, null, 4); }
		}

		/// <summary>Start running asynchronously.</summary>
		public void Run()
		{
			// Passes null as the progress argument; the overload below forwards the caller's
			// object instead.
			iRunnableInvoker.Run(this, null);
		}

		/// <summary>Start running asynchronously.</summary>
		public void Run(com.gardetix.engine.Progress progress)
		{
			// The progress object goes straight to the invoker, with no null check here.
			iRunnableInvoker.Run(this, progress);
		}

		/// <summary>See [System::Acquire].</summary>
		public new Recognizer Acquire()
		{ return (Recognizer)base.Acquire(); }

		/// <summary>Enables or disables recognition in input method mode.</summary>
		public bool EnableInputMethodMode
		{
			get
			{
				byte property;
				unsafe { Library.GetProperty(Engine.NativeReference, NativeReference, (int)VO_RECOGNIZER_PROP.VO_ENABLE_INPUT_METHOD_MODE, &property, 1); }
				// Nonzero means enabled, as with the other boolean properties.
				return property != 0;
			}
			set
			{
				byte property = value ? (byte)1 : (byte)0;
				unsafe { Library.SetProperty(Engine.NativeReference, NativeReference, (int)VO_RECOGNIZER_PROP.VO_ENABLE_INPUT_METHOD_MODE, &property, 1); }
			}
		}

		/// <summary>Reset the [EnableInputMethodMode] to default value.</summary>
		public void ResetEnableInputMethodMode()
		{
			unsafe { Library.SetProperty(Engine.NativeReference, NativeReference, (int)VO_RECOGNIZER_PROP.VO_ENABLE_INPUT_METHOD_MODE, null, 1); }
		}

		/// <summary>Get result with input method result object</summary>
		public InputMethodResult GetInputMethodResult() 
		{
			// Passes a null separator; the overload below sends the caller's string instead.
			return iRecognitionResultProviderInvoker.GetInputMethodResult(this, null);
		}

		/// <summary>Get result with input method result object with custom separator</summary>
		public InputMethodResult GetInputMethodResult(string separator) 
		{
			// The separator is forwarded unchecked, so null here behaves like the parameterless
			// overload.
			return iRecognitionResultProviderInvoker.GetInputMethodResult(this, separator);
		}

		/// <summary>
		/// Internal, so only this assembly can wrap a native reference; the engine and reference go
		/// unchanged to HandwritingContext.
		/// </summary>
		internal unsafe Recognizer(com.gardetix.engine.Engine engine, void* reference) : base(engine, reference)
		{ }

		/// <summary>
		/// Static, so one instance is created for the type and used by every recognizer; each Run
		/// call passes the recognizer explicitly.
		/// </summary>
		private static readonly IRunnableInvoker iRunnableInvoker = new IRunnableInvoker();

		/// <summary>
		/// Shared the same way; every GetResult and GetInputMethodResult call passes this
		/// recognizer as its first argument.
		/// </summary>
		private static readonly IRecognitionResultProviderInvoker iRecognitionResultProviderInvoker = new IRecognitionResultProviderInvoker();

	// Class members ends here.
	}

}
