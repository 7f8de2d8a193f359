/*
 * Reads an input method result from native code: a prefix label, the candidates under a filter
 * index, and the filter labels. Each static function gets one native slot of the
 * VO_IInputMethodResult interface and calls it. Labels are fetched in two passes: a length query,
 * then a fill into a pinned char array. GetCandidates asks native code for a candidate array and a
 * byte buffer whose size native code reports. The private map helpers then turn the native structs
 * into managed InputMethodCandidate objects by reading the strings, item ranges and flags the
 * structs point at.
 */
using com.gardetix.engine;
using com.gardetix.impl.engine;
using com.gardetix.text;
using System;
using System.Runtime.InteropServices;

namespace com.gardetix.impl.text {
	public sealed class IInputMethodResultInvoker {
		public IInputMethodResultInvoker() {
		}

		private const System.Int32 IFACE             = (int)VO_TEXT_I.VO_IInputMethodResult; // 0x0000019A

		private const System.Int32 GET_PREFIX_LABEL  = 0;
		private const System.Int32 GET_CANDIDATE_COUNT = 1;
		private const System.Int32 GET_CANDIDATES = 2;
		private const System.Int32 GET_FILTER_COUNT = 3;
		private const System.Int32 GET_FILTER_AT     = 4;

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		[return: MarshalAs(UnmanagedType.U1)]
		private unsafe delegate System.Boolean GetPrefixLabelD(void* engine, void* target, voString* label);

		internal static unsafe System.String GetPrefixLabel(EngineObject target) {
			var engine = target.Engine.NativeReference;
			var ntarget = target.NativeReference;

			var del = Library.GetDelegateForInterfaceFunction<GetPrefixLabelD>(engine, ntarget, IFACE, GET_PREFIX_LABEL);

			voString str_;
			// Null bytes and a zero byteCount make the first call a length query only.
			str_.bytes = null;
			str_.byteCount = System.UIntPtr.Zero;
			var result = del.Invoke(engine, ntarget, &str_);
			if (!result)
				Library.GetError(engine);

			// A zero length returns an empty string without a second native call.
			if (str_.byteCount == System.UIntPtr.Zero)
				return "";

			// byteCount is in bytes and is divided by FormatHelpers.SizeofChar to get the char
			// count; for example, with a size of 2, a byteCount of 10 gives 5 chars.
			var cs = new System.Char[(System.UInt32)str_.byteCount / FormatHelpers.SizeofChar];
			fixed (System.Char* cs_ = cs) {
				// The char array is passed as a byte pointer so native code can fill it, and new
				// String then reads the chars as UTF-16 code units.
				str_.bytes = (System.Byte*)cs_;
				result = del.Invoke(engine, ntarget, &str_);
				if (!result)
					Library.GetError(engine);

				return new System.String(cs);
			}
		}

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		private unsafe delegate System.Int32 GetCandidateCountD(void* engine, void* target, System.Int32 filter);

		internal static unsafe System.Int32 GetCandidateCount(EngineObject target, System.Int32 filter) {
			var engine = target.Engine.NativeReference;
			var ntarget = target.NativeReference;

			var del = Library.GetDelegateForInterfaceFunction<GetCandidateCountD>(engine, ntarget, IFACE, GET_CANDIDATE_COUNT);

			// The count is returned as native code gives it, with no error check.
			return del.Invoke(engine, ntarget, filter);
		}

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		[return: MarshalAs(UnmanagedType.U1)]
		private unsafe delegate System.Boolean GetCandidatesD(void* engine, void* target, System.Int32 filter, voInputMethodCandidate* candidates, System.Int32 offset, System.Int32 count, System.Byte* buffer, System.Int32* bufferSize);

		/// <summary>
		/// Copies byteCount / SizeofChar chars from the native pointer into a new string, so the
		/// memory behind str_.bytes must still be alive; in GetCandidates that is the pinned
		/// buffer.
		/// </summary>
		private static unsafe System.String mapString(voString str_) {
			var cs = new System.Char[(System.UInt32)str_.byteCount / FormatHelpers.SizeofChar];
			Marshal.Copy((System.IntPtr)str_.bytes, cs, 0, cs.Length);

			return new System.String(cs);
		}

		/// <summary>
		/// Copies count native start/end pairs into managed ranges; count comes from the label's
		/// itemCount.
		/// </summary>
		private static unsafe InputMethodStringRange[] mapInputMethodStringRange(voInputMethodStringRange* ranges_, System.Int32 count) {
			var ranges = new InputMethodStringRange[count];
			for (var k = 0; k < count; k++) {
				ranges[k] = new InputMethodStringRange(ranges_[k].start, ranges_[k].end);
			}

			return ranges;
		}

		private static unsafe InputLabelItemFlags[] mapInputLabelItemFlags(System.Int32* flags_, System.Int32 count) {
			var flags = new InputLabelItemFlags[count];
			for (var k = 0; k < count; k++) {
				flags[k] = (InputLabelItemFlags)flags_[k];
			}

			return flags;
		}

		private static unsafe TransliterationLabelItemFlags[] mapTransliterationLabelItemFlags(System.Int32* flags_, System.Int32 count) {
			var flags = new TransliterationLabelItemFlags[count];
			for (var k = 0; k < count; k++) {
				flags[k] = (TransliterationLabelItemFlags)flags_[k];
			}

			return flags;
		}

		/// <summary>
		/// The ranges and the flags are both sized by itemCount, so range k and flag k describe the
		/// same item of the string.
		/// </summary>
		private static unsafe InputLabel mapInputLabel(voInputLabel label_) {
			var str = mapString(label_.str);
			var ranges = mapInputMethodStringRange(label_.itemRanges, label_.itemCount);
			var flags = mapInputLabelItemFlags(label_.flags, label_.itemCount);

			return new InputLabel(str, ranges, flags);
		}

		/// <summary>
		/// The input ranges, output ranges and flags all share one itemCount, which pairs item k
		/// across input and output strings.
		/// </summary>
		private static unsafe TransliterationLabel mapTransliterationLabel(voTransliterationLabel label_) {
			var ins = mapString(label_.inputString);
			var outs = mapString(label_.outputString);
			var inputRanges = mapInputMethodStringRange(label_.inputItemRanges, label_.itemCount);
			var outputRanges = mapInputMethodStringRange(label_.outputItemRanges, label_.itemCount);
			var flags = mapTransliterationLabelItemFlags(label_.flags, label_.itemCount);

			return new TransliterationLabel(ins, outs, inputRanges, outputRanges, flags);
		}

		/// <summary>
		/// Each element holds a first and a last locator, each made of unit, component and item
		/// indices copied from the native elements array.
		/// </summary>
		private static unsafe InputRange mapInputRange(voInputRange range_) {
			var elements = new InputRangeElement[range_.count];
			for (var k = 0; k < elements.Length; k++) {
				var first = new InputItemLocator(range_.elements[k].first.unitIndex, range_.elements[k].first.componentIndex, range_.elements[k].first.itemIndex);
				var last = new InputItemLocator(range_.elements[k].last.unitIndex, range_.elements[k].last.componentIndex, range_.elements[k].last.itemIndex);
				elements[k] = new InputRangeElement(first, last);
			}

			return new InputRange(elements);
		}

		internal static unsafe InputMethodCandidate[] GetCandidates(EngineObject target, System.Int32 filter, System.Int32 offset, System.Int32 count) {
			var engine = target.Engine.NativeReference;
			var ntarget = target.NativeReference;

			var del = Library.GetDelegateForInterfaceFunction<GetCandidatesD>(engine, ntarget, IFACE, GET_CANDIDATES);

			// The caller's count sets both the length of the native array and how many candidates
			// are requested, starting at offset.
			var nativeCandidates = new voInputMethodCandidate[count];
			fixed (voInputMethodCandidate* nativeCandidates_ = nativeCandidates) {
				var bufferSize_ = 0;
				// The first call passes a null buffer so that native code reports in bufferSize_
				// how many bytes the candidate data needs.
				var result = del.Invoke(engine, ntarget, filter, nativeCandidates_, offset, count, null, &bufferSize_);
				if (!result)
					Library.GetError(engine);

				var buffer = new System.Byte[bufferSize_];
				fixed (System.Byte* buffer_ = buffer) {
					// The second call fills the buffer; bufferSize_ is passed again by pointer,
					// now holding the size just reported.
					result = del.Invoke(engine, ntarget, filter, nativeCandidates_, offset, count, buffer_, &bufferSize_);
					if (!result)
						Library.GetError(engine);

					// Mapping happens inside the buffer's fixed block, as the candidates' string
					// pointers point into the byte array.
					var candidates = new InputMethodCandidate[count];
					for (var k = 0; k < count; k++) {
						// Reading nativeCandidates by index sees what native code wrote through
						// nativeCandidates_, since both refer to the same pinned array.
						var rawLabel = mapInputLabel(nativeCandidates[k].rawLabel);
						var label = mapInputLabel(nativeCandidates[k].label);
						var transliterationLabel = mapTransliterationLabel(nativeCandidates[k].transliterationLabel);
						var inputRange = mapInputRange(nativeCandidates[k].inputRange);
						candidates[k] = new InputMethodCandidate(rawLabel, label, transliterationLabel, inputRange);
					}

					return candidates;
				}
			}
		}

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		private unsafe delegate System.Int32 GetFilterCountD(void* engine, void* target);

		internal static unsafe System.Int32 GetFilterCount(EngineObject target) {
			var engine = target.Engine.NativeReference;
			var ntarget = target.NativeReference;

			var del = Library.GetDelegateForInterfaceFunction<GetFilterCountD>(engine, ntarget, IFACE, GET_FILTER_COUNT);

			// The count is returned as native code gives it, with no error check.
			return del.Invoke(engine, ntarget);
		}

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		[return: MarshalAs(UnmanagedType.U1)]
		private unsafe delegate System.Boolean GetFilterAtD(void* engine, void* target, System.Int32 index, voString* label);

		internal static unsafe System.String GetFilterAt(EngineObject target, System.Int32 index) {
			var engine = target.Engine.NativeReference;
			var ntarget = target.NativeReference;

			var del = Library.GetDelegateForInterfaceFunction<GetFilterAtD>(engine, ntarget, IFACE, GET_FILTER_AT);

			// Same two-pass read as GetPrefixLabel, with the filter index as an extra argument to
			// both calls.
			voString str_;
			str_.bytes = null;
			str_.byteCount = System.UIntPtr.Zero;
			var result = del.Invoke(engine, ntarget, index, &str_);
			if (!result)
				Library.GetError(engine);

			if (str_.byteCount == System.UIntPtr.Zero)
				return "";

			var cs = new System.Char[(System.UInt32)str_.byteCount / FormatHelpers.SizeofChar];
			fixed (System.Char* cs_ = cs) {
				str_.bytes = (System.Byte*)cs_;
				result = del.Invoke(engine, ntarget, index, &str_);
				if (!result)
					Library.GetError(engine);

				return new System.String(cs);
			}
		}
	}
} // namespace com.gardetix.impl.text
