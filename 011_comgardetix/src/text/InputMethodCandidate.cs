/*
 * Immutable data classes hold one input method candidate. InputMethodCandidate groups a raw label,
 * a label, a transliteration label and the input range it covers. Each label keeps its text along
 * with arrays of item ranges and item flags. Every field is readonly and every constructor is
 * internal, so only library code builds these objects.
 */
namespace com.gardetix.text
{
	/// <summary>The characters from Start to End (exclusive) of a label that one input item gave.</summary>
	public sealed class InputMethodStringRange
	{
		/// <summary>
		/// Start is the first character of the item and end is one past its last. For an item
		/// covering characters 2 to 4, start is 2 and end is 5, so end minus start gives its length
		/// of 3.
		/// </summary>
		private readonly int start;
		private readonly int end;

		public int Start
		{
			get { return start; }
		}

		public int End
		{
			get { return end; }
		}

		internal InputMethodStringRange(int start, int end)
		{
			this.start = start;
			this.end = end;
		}
	}

	/// <summary>A candidate's text, with the range and flags of each of its items.</summary>
	public sealed class InputLabel
	{
		private readonly string label;
		/// <summary>
		/// Both arrays are stored as passed in, without a copy. The getters therefore return the
		/// instance's own arrays, and changing an element changes this label.
		/// </summary>
		private readonly InputMethodStringRange[] itemRanges;
		private readonly InputLabelItemFlags[] itemFlags;

		public string Label
		{
			get { return label; }
		}

		public InputMethodStringRange[] ItemRanges
		{
			get { return itemRanges; }
		}

		public InputLabelItemFlags[] ItemFlags
		{
			get { return itemFlags; }
		}

		internal InputLabel(string label, InputMethodStringRange[] itemRanges, InputLabelItemFlags[] itemFlags)
		{
			this.label = label;
			this.itemRanges = itemRanges;
			this.itemFlags = itemFlags;
		}
	}

	/// <summary>
	/// The input string (pinyin, for example) and the output string it was transliterated to, with
	/// the matching item ranges in each.
	/// </summary>
	public sealed class TransliterationLabel
	{
		private readonly string inputString;
		private readonly string outputString;
		/// <summary>
		/// The input ranges index into inputString and the output ranges index into outputString;
		/// all three arrays are kept as given, not copied.
		/// </summary>
		private readonly InputMethodStringRange[] inputItemRanges;
		private readonly InputMethodStringRange[] outputItemRanges;
		private readonly TransliterationLabelItemFlags[] itemFlags;

		public string InputString
		{
			get { return inputString; }
		}

		public string OutputString
		{
			get { return outputString; }
		}

		public InputMethodStringRange[] InputItemRanges
		{
			get { return inputItemRanges; }
		}

		public InputMethodStringRange[] OutputItemRanges
		{
			get { return outputItemRanges; }
		}

		public TransliterationLabelItemFlags[] ItemFlags
		{
			get { return itemFlags; }
		}

		internal TransliterationLabel(string inputString, string outputString, InputMethodStringRange[] inputItemRanges, InputMethodStringRange[] outputItemRanges, TransliterationLabelItemFlags[] itemFlags)
		{
			this.inputString = inputString;
			this.outputString = outputString;
			this.inputItemRanges = inputItemRanges;
			this.outputItemRanges = outputItemRanges;
			this.itemFlags = itemFlags;
		}
	}

	/// <summary>One candidate of an input method result.</summary>
	public sealed class InputMethodCandidate
	{
		/// <summary>
		/// Two separate InputLabel objects are stored; nothing here derives label from rawLabel.
		/// </summary>
		private readonly InputLabel rawLabel;
		private readonly InputLabel label;
		private readonly TransliterationLabel transliterationLabel;
		private readonly InputRange inputRange;

		public InputLabel RawLabel
		{
			get { return rawLabel; }
		}

		public InputLabel Label
		{
			get { return label; }
		}

		public TransliterationLabel TransliterationLabel
		{
			get { return transliterationLabel; }
		}

		public InputRange InputRange
		{
			get { return inputRange; }
		}

		internal InputMethodCandidate(InputLabel rawLabel, InputLabel label, TransliterationLabel transliterationLabel, InputRange inputRange)
		{
			// All four references are stored as passed; none is checked for null here.
			this.rawLabel = rawLabel;
			this.label = label;
			this.transliterationLabel = transliterationLabel;
			this.inputRange = inputRange;
		}
	}
}
