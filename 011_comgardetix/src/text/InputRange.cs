namespace com.gardetix.text
{
	/// <summary>
	/// Locates one item of the input: the unit (StartInputUnit ... EndInputUnit), the component
	/// (stroke, character or string) within it, and the item (point or character) within that.
	/// </summary>
	public sealed class InputItemLocator
	{
		private readonly short unitIndex;
		private readonly short componentIndex;
		private readonly short itemIndex;

		public short UnitIndex
		{
			get { return unitIndex; }
		}

		public short ComponentIndex
		{
			get { return componentIndex; }
		}

		public short ItemIndex
		{
			get { return itemIndex; }
		}

		internal InputItemLocator(short unitIndex, short componentIndex, short itemIndex)
		{
			this.unitIndex = unitIndex;
			this.componentIndex = componentIndex;
			this.itemIndex = itemIndex;
		}
	}

	/// <summary>A run of input items, from First to Last inclusive.</summary>
	public sealed class InputRangeElement
	{
		private readonly InputItemLocator first;
		private readonly InputItemLocator last;

		public InputItemLocator First
		{
			get { return first; }
		}

		public InputItemLocator Last
		{
			get { return last; }
		}

		internal InputRangeElement(InputItemLocator first, InputItemLocator last)
		{
			this.first = first;
			this.last = last;
		}
	}

	/// <summary>The input a segment or candidate covers, as one or more runs of items.</summary>
	public sealed class InputRange
	{
		private readonly InputRangeElement[] elements;

		public InputRangeElement[] Elements
		{
			get { return elements; }
		}

		internal InputRange(InputRangeElement[] elements)
		{
			this.elements = elements;
		}
	}
}
