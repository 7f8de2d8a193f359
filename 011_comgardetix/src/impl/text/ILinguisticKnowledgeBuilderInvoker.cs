/*
 * Feeds word sequences and word removals to a native linguistic knowledge builder, then builds a
 * resource from it. Each sequence is sent as one concatenated UTF-8 byte string plus an array of
 * cumulative end offsets, one per element, so native code can split the words back out. The
 * transliteration variant builds a second pair of this kind the same way. PruneWord sends one
 * UTF-8 word and returns the flag that native code writes back. Build asks native code for a new
 * object and wraps it through EngineObjectFactory as a Resource.
 */
using com.gardetix.engine;
using com.gardetix.impl.engine;
using com.gardetix.text;
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace com.gardetix.impl.text {
	public class ILinguisticKnowledgeBuilderInvoker {
		private const System.Int32 IFACE             = (int)VO_TEXT_I.VO_ILinguisticKnowledgeBuilder; // 0x00000187

		private const System.Int32 ADD_SEQUENCE      = 0;
		private const System.Int32 ADD_SEQUENCE_WITH_TRANSLITERATION = 1;
		private const System.Int32 PRUNE_WORD        = 2;
		private const System.Int32 BUILD             = 3;

		/// <summary>
		/// The charset argument is passed as null by every caller in this class, so the text sent
		/// is UTF-8.
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		[return: MarshalAs(UnmanagedType.U1)]
		private unsafe delegate System.Boolean AddSequenceD(void* engine, void* target, void* charset, voString* sequence, System.UInt32* ends, System.Int32 capacity);

		public unsafe void AddSequence(EngineObject target, System.String[] sequence) {
			if (target == null)
				throw new System.NullReferenceException("invalid target: null is not allowed");

			if (sequence == null)
				throw new System.NullReferenceException("invalid sequence: null is not allowed");

			if (sequence.Length == 0)
				throw new System.ArgumentException("invalid sequence: empty sequence is not allowed");

			var engine = target.Engine.NativeReference;
			var ntarget = target.NativeReference;

			var del = Library.GetDelegateForInterfaceFunction<AddSequenceD>(engine, ntarget, IFACE, ADD_SEQUENCE);

			// Each string is encoded on its own first, so its byte length is known before the
			// total buffer is sized.
			System.Byte[][] bytess = new System.Byte[sequence.Length][];
			System.Int32 size = 0;
			for (int index = 0; index < sequence.Length; ++index) {
				bytess[index] = UTF8Encoding.UTF8.GetBytes(sequence[index]);
				size += bytess[index].Length;
			}

			// If every element encodes to zero bytes, the total is zero and the call is rejected
			// with no message.
			if (size == 0)
				throw new System.ArgumentException();

			System.Byte[] bytes = new System.Byte[size];
			// endss[k] is the byte offset just past element k; for example, {"ab", "c"} gives
			// bytes "abc" and ends {2, 3}, and an empty element repeats the previous end.
			System.UInt32[] endss = new System.UInt32[sequence.Length];
			{
				int at = 0;
				int end = 0;
				for (; at < sequence.Length; ++at) {
					for (int index = 0; index < bytess[at].Length; ++index) {
						bytes[end] = bytess[at][index];
						++end;
					}

					endss[at] = (System.UInt32)end;
				}
			}

			fixed (System.Byte* bytes_ = bytes) {
				voString str_;
				str_.bytes = bytes_;
				// byteCount is the full concatenated length, which equals the last entry in endss.
				str_.byteCount = (System.UIntPtr)(System.UInt64)size;
				fixed (System.UInt32* endss_ = endss) {
					// The capacity is the element count, which is also the length of endss.
					var result = del.Invoke(engine, ntarget, null, &str_, endss_, sequence.Length);
					if (!result)
						Library.GetError(engine);
				}
			}
		}

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		[return: MarshalAs(UnmanagedType.U1)]
		private unsafe delegate System.Boolean AddSequenceWithTransliterationD(void* engine, void* target, void* charset, voString* sequence, System.UInt32* ends, voString* transliteration, System.UInt32* transliterationEnds, System.Int32 capacity);

		public unsafe void AddSequenceWithTransliteration(EngineObject target, System.String[] sequence, System.String[] transliteration) {
			if (target == null)
				throw new System.NullReferenceException("invalid target: null is not allowed");

			if (sequence == null)
				throw new System.NullReferenceException("invalid sequence: null is not allowed");

			if (sequence.Length == 0)
				throw new System.ArgumentException("invalid sequence: empty sequence is not allowed");

			if (transliteration == null)
				throw new System.NullReferenceException("invalid transliteration: null is not allowed");

			if (transliteration.Length == 0)
				throw new System.ArgumentException("invalid transliteration: empty sequence is not allowed");

			var engine = target.Engine.NativeReference;
			var ntarget = target.NativeReference;

			var del = Library.GetDelegateForInterfaceFunction<AddSequenceWithTransliterationD>(engine, ntarget, IFACE, ADD_SEQUENCE_WITH_TRANSLITERATION);

			System.Byte[][] bytess = new System.Byte[sequence.Length][];
			System.Int32 size = 0;
			for (int index = 0; index < sequence.Length; ++index) {
				bytess[index] = UTF8Encoding.UTF8.GetBytes(sequence[index]);
				size += bytess[index].Length;
			}

			if (size == 0)
				throw new System.ArgumentException();

			System.Byte[] bytes = new System.Byte[size];
			System.UInt32[] endss = new System.UInt32[sequence.Length];
			{
				int at = 0;
				int end = 0;
				for (; at < sequence.Length; ++at) {
					for (int index = 0; index < bytess[at].Length; ++index) {
						bytes[end] = bytess[at][index];
						++end;
					}

					endss[at] = (System.UInt32)end;
				}
			}

			// bytess is reused for the transliteration strings, since the sequence bytes were
			// already copied into bytes above.
			bytess = new System.Byte[transliteration.Length][];
			System.Int32 tSize = 0;
			for (int index = 0; index < transliteration.Length; ++index) {
				bytess[index] = UTF8Encoding.UTF8.GetBytes(transliteration[index]);
				tSize += bytess[index].Length;
			}

			// As with the sequence, a transliteration whose elements are all empty is rejected.
			if (tSize == 0)
				throw new System.ArgumentException();

			System.Byte[] tBytes = new System.Byte[tSize];
			System.UInt32[] endss2 = new System.UInt32[transliteration.Length];
			{
				int at = 0;
				int end = 0;
				for (; at < transliteration.Length; ++at) {
					for (int index = 0; index < bytess[at].Length; ++index) {
						tBytes[end] = bytess[at][index];
						++end;
					}

					endss2[at] = (System.UInt32)end;
				}
			}

			// Both byte buffers and, below, both end arrays are pinned so that all four pointers
			// stay valid through the single native call.
			fixed (System.Byte* bytes_ = bytes, tBytes_ = tBytes) {
				voString str_;
				str_.bytes = bytes_;
				str_.byteCount = (System.UIntPtr)(System.UInt64)size;
				voString tstr_;
				tstr_.bytes = tBytes_;
				tstr_.byteCount = (System.UIntPtr)(System.UInt64)tSize;
				fixed (System.UInt32* endss_ = endss, endss2_ = endss2) {
					var result = del.Invoke(engine, ntarget, null, &str_, endss_, &tstr_, endss2_, sequence.Length);
					if (!result)
						Library.GetError(engine);
				}
			}
		}

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		[return: MarshalAs(UnmanagedType.U1)]
		private unsafe delegate System.Boolean PruneWordD(void* engine, void* target, void* charset, voString* str, System.Boolean* pruned);

		public unsafe System.Boolean PruneWord(EngineObject target, System.String word) {
			if (target == null)
				throw new System.NullReferenceException("invalid target: null is not allowed");

			if (word == null)
				throw new System.NullReferenceException("invalid word: null is not allowed");

			// Length is checked in chars before encoding; a non-empty word always encodes to at
			// least one UTF-8 byte.
			if (word.Length == 0)
				throw new System.ArgumentException("invalid word: empty string is not allowed");

			var engine = target.Engine.NativeReference;
			var ntarget = target.NativeReference;

			var del = Library.GetDelegateForInterfaceFunction<PruneWordD>(engine, ntarget, IFACE, PRUNE_WORD);

			voString str_;
			var bytes = UTF8Encoding.UTF8.GetBytes(word);
			// pruned is set by the native call and returned as reported.
			System.Boolean pruned;
			fixed (System.Byte* bytes_ = bytes) {
				str_.bytes = bytes_;
				str_.byteCount = (System.UIntPtr)(System.UInt64)bytes.Length;
				var result = del.Invoke(engine, ntarget, null, &str_, &pruned);
				if (!result)
					Library.GetError(engine);
			}

			return pruned;
		}

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		private unsafe delegate void* BuildD(void* engine, void* target);

		public unsafe Resource Build(EngineObject target) {
			// Keeps the managed Engine as well as its native reference, because
			// EngineObjectFactory.Create needs the managed one to wrap the result.
			var engine = target.Engine;
			var nengine = engine.NativeReference;
			var ntarget = target.NativeReference;

			var del = Library.GetDelegateForInterfaceFunction<BuildD>(nengine, ntarget, IFACE, BUILD);

			var nresult = del.Invoke(nengine, ntarget);
			// A null pointer from native code marks failure.
			if (nresult == null)
				Library.GetError(nengine);

			// The cast throws InvalidCastException if the created object is not a Resource.
			return (Resource)EngineObjectFactory.Create(engine, nresult);
		}
	}
} // namespace com.gardetix.impl.text
