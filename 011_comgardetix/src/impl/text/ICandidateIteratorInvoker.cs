/*
 * Reads properties of a native recognition candidate through the engine's function tables. Each
 * public method takes the engine and target native references, asks
 * Library.GetDelegateForInterfaceFunction for the function at a fixed slot of the candidate
 * interface, and calls it. A sentinel result (false, a negative number or a null pointer) is
 * handed to Library.GetError. Label and name getters call the native function twice: once to learn
 * the byte count and once to fill a pinned buffer of that size. Methods that return objects wrap
 * the native pointer with EngineObjectFactory.Create, using the target's own engine.
 */
using System;
using System.Runtime.InteropServices;
using com.gardetix.impl.engine;
using com.gardetix.engine;
using com.gardetix.text;

namespace com.gardetix.impl.text
{
    /// <summary>
    /// Holds no instance state, only compile-time constants, so results depend only on the target
    /// and charset passed to each call.
    /// </summary>
    public sealed class ICandidateIteratorInvoker : IIteratorInvoker
    {
        /// <summary>
        /// IFACE selects the native interface, and each constant below is the slot index passed
        /// with it to GetDelegateForInterfaceFunction, so each value must match the native
        /// function's position in that interface.
        /// </summary>
        private const int IFACE = (int)VO_TEXT_I.VO_ICandidateIterator;
        private const int GET_LABEL = 3;
        private const int GET_NORMALIZED_RECOGNITION_SCORE = 4;
        private const int GET_SEGMENTS = 5;
        private const int GET_OBSERVATION_SCORE = 6;
        private const int GET_FLAGS = 7;
        private const int GET_SPELLING_DISTORTION_RATIO = 8;
        private const int GET_SOURCE_LINGUISTIC_KNOWLEDGE = 9;
        private const int GET_SOURCE_LINGUISTIC_KNOWLEDGE_NAME = 10;
        private const int GET_SELECTED_TRANSLITERATION_CANDIDATE_INDEX = 11;
        private const int GET_TRANSLITERATION_CANDIDATES = 12;
        private const int GET_SELECTED_TRANSLITERATION_CANDIDATE_LABEL = 13;

        public ICandidateIteratorInvoker()
        {
        }

        /// <summary>
        /// The native bool comes back as a single byte (U1) and is marshalled from that. The label
        /// is written through the voString pointer. The string overloads pass a null charset and
        /// decode the bytes as UTF-8, while the byte overloads pass a real charset reference.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private unsafe delegate bool GetLabelD(void* engine, void* target, void* charset, voString* label);

        /// <summary>
        /// Returns the label as a .NET string using a two-call protocol: the first call reports the
        /// length, the second fills a buffer of that length.
        /// </summary>
        public unsafe string GetLabel(EngineObject target)
        {
            if (target == null)
                throw new NullReferenceException("invalid target: null is not allowed");

            // Reading target.Engine needs a non-null target, which is why the null check above
            // comes first.
            void* engineRef = target.Engine.NativeReference;
            void* targetRef = target.NativeReference;
            GetLabelD func = Library.GetDelegateForInterfaceFunction<GetLabelD>(engineRef, targetRef, IFACE, GET_LABEL);

            // A fresh struct with byteCount 0 and no buffer asks the native side only to report
            // the size needed in byteCount.
            voString label = new voString();
            label.byteCount = (UIntPtr) 0;
            bool ret = func(engineRef, targetRef, null, &label);
            if (!ret)
                Library.GetError(engineRef);
            // A zero size ends the method early with an empty string, so no zero-length buffer is
            // pinned and no second call is made.
            if (label.byteCount == (UIntPtr) 0)
                return "";
            byte[] bytes = new byte[(int)(uint)label.byteCount];
            // Pinning keeps the garbage collector from moving the array while native code writes
            // into it. The pointer is valid only inside this block, so decoding also happens here.
            fixed (byte* pl = bytes)
            {
                label.bytes = pl;
                // The second call uses the same struct, now holding the size from the first call
                // and the pinned buffer. For a reported byteCount of 5, a 5-byte array is filled
                // and all 5 bytes are decoded.
                ret = func(engineRef, targetRef, null, &label);
                if (!ret)
                    Library.GetError(engineRef);
                return System.Text.Encoding.UTF8.GetString(bytes, 0, bytes.Length);
            }
        }

        /// <summary>
        /// Same two-call protocol as the string overload, but the label is produced in the given
        /// charset and the raw bytes are returned without decoding.
        /// </summary>
        public unsafe byte[] GetLabel(EngineObject target, Charset charset)
        {
            if (target == null)
                throw new NullReferenceException("invalid target: null is not allowed");
            if (charset == null)
                throw new NullReferenceException("invalid charset: null is not allowed");

            // Library.CheckEngine runs with both objects before any native reference is read or
            // any native call is made.
            Library.CheckEngine(target, charset);
            void* engineRef = target.Engine.NativeReference;
            void* targetRef = target.NativeReference;
            void* charsetRef = charset.NativeReference;
            GetLabelD func = Library.GetDelegateForInterfaceFunction<GetLabelD>(engineRef, targetRef, IFACE, GET_LABEL);

            voString label = new voString();
            label.byteCount = (UIntPtr) 0;
            bool ret = func(engineRef, targetRef, charsetRef, &label);
            if (!ret)
                Library.GetError(engineRef);
            // An empty label yields a new zero-length array rather than null.
            if (label.byteCount == (UIntPtr) 0)
                return new byte[0];
            byte[] bytes = new byte[(int)(uint)label.byteCount];
            fixed (byte* pl = bytes)
            {
                label.bytes = pl;
                ret = func(engineRef, targetRef, charsetRef, &label);
                if (!ret)
                    Library.GetError(engineRef);
                return bytes;
            }
        }

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private unsafe delegate float GetNormalizedRecognitionScoreD(void* engine, void* target);

        /// <summary>
        /// Only a negative value is treated as the error sentinel, so 0.0 is passed through as a
        /// valid score.
        /// </summary>
        public unsafe float GetNormalizedRecognitionScore(EngineObject target)
        {
            if (target == null)
                throw new NullReferenceException("invalid target: null is not allowed");

            void* engineRef = target.Engine.NativeReference;
            void* targetRef = target.NativeReference;
            GetNormalizedRecognitionScoreD func = Library.GetDelegateForInterfaceFunction<GetNormalizedRecognitionScoreD>(engineRef, targetRef, IFACE, GET_NORMALIZED_RECOGNITION_SCORE);

            float score = func(engineRef, targetRef);
            if (score < 0.0f)
                Library.GetError(engineRef);

            return score;
        }

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private unsafe delegate void* GetSegmentsD(void* engine, void* target);

        /// <summary>
        /// There is no explicit null check here, so a null target fails at target.Engine with the
        /// runtime's own NullReferenceException and no message.
        /// </summary>
        public unsafe SegmentIterator GetSegments(EngineObject target)
        {
            Engine engine = target.Engine;
            void* engineRef = engine.NativeReference;
            void* targetRef = target.NativeReference;
            GetSegmentsD func = Library.GetDelegateForInterfaceFunction<GetSegmentsD>(engineRef, targetRef, IFACE, GET_SEGMENTS);

            // A null pointer marks failure. Any other pointer is wrapped by the factory, and the
            // cast throws InvalidCastException if the created object is not a SegmentIterator.
            void* iteratorRef = func(engineRef, targetRef);
            if (iteratorRef == (void*) 0)
                Library.GetError(engineRef);

            return (SegmentIterator) EngineObjectFactory.Create(engine, iteratorRef);
        }

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private unsafe delegate float GetObservationScoreD(void* engine, void* target);

        /// <summary>
        /// Same negative-sentinel rule as the recognition score. Only values below 0.0 go to
        /// Library.GetError.
        /// </summary>
        public unsafe float GetObservationScore(EngineObject target)
        {
            if (target == null)
                throw new NullReferenceException("invalid target: null is not allowed");

            void* engineRef = target.Engine.NativeReference;
            void* targetRef = target.NativeReference;
            GetObservationScoreD func = Library.GetDelegateForInterfaceFunction<GetObservationScoreD>(engineRef, targetRef, IFACE, GET_OBSERVATION_SCORE);

            float score = func(engineRef, targetRef);
            if (score < 0.0f)
                Library.GetError(engineRef);

            return score;
        }

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private unsafe delegate int GetFlagsD(void* engine, void* target);

        /// <summary>
        /// A negative int signals an error. Any non-negative value is cast directly to
        /// CandidateFlags, so bits the enum does not name are kept as they are.
        /// </summary>
        public unsafe CandidateFlags GetFlags(EngineObject target)
        {
            if (target == null)
                throw new NullReferenceException("invalid target: null is not allowed");

            void* engineRef = target.Engine.NativeReference;
            void* targetRef = target.NativeReference;
            GetFlagsD func = Library.GetDelegateForInterfaceFunction<GetFlagsD>(engineRef, targetRef, IFACE, GET_FLAGS);

            int flags = func(engineRef, targetRef);
            if (flags < 0)
                Library.GetError(engineRef);

            return (CandidateFlags) flags;
        }

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private unsafe delegate float GetSpellingDistortionRatioD(void* engine, void* target);

        /// <summary>
        /// Only a ratio below 0.0 is routed to Library.GetError. Zero and positive ratios are
        /// returned unchanged.
        /// </summary>
        public unsafe float GetSpellingDistortionRatio(EngineObject target)
        {
            if (target == null)
                throw new NullReferenceException("invalid target: null is not allowed");

            void* engineRef = target.Engine.NativeReference;
            void* targetRef = target.NativeReference;
            GetSpellingDistortionRatioD func = Library.GetDelegateForInterfaceFunction<GetSpellingDistortionRatioD>(engineRef, targetRef, IFACE, GET_SPELLING_DISTORTION_RATIO);

            float ratio = func(engineRef, targetRef);
            if (ratio < 0.0f)
                Library.GetError(engineRef);

            return ratio;
        }


        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private unsafe delegate void* GetSourceLinguisticKnowledgeD(void* engine, void* target);

        /// <summary>
        /// Unlike GetSegments, this method checks the target for null before reading its engine.
        /// The returned pointer is wrapped by the factory under the same engine.
        /// </summary>
        public unsafe LinguisticKnowledge GetSourceLinguisticKnowledge(EngineObject target)
        {
            if (target == null)
                throw new NullReferenceException("invalid target: null is not allowed");

            Engine engine = target.Engine;
            void* engineRef = engine.NativeReference;
            void* targetRef = target.NativeReference;
            GetSourceLinguisticKnowledgeD func = Library.GetDelegateForInterfaceFunction<GetSourceLinguisticKnowledgeD>(engineRef, targetRef, IFACE, GET_SOURCE_LINGUISTIC_KNOWLEDGE);

            void* linguisticKnowledgeRef = func(engineRef, targetRef);
            // A null pointer is the only failure signal checked. The cast below expects the
            // factory to return a LinguisticKnowledge.
            if (linguisticKnowledgeRef == (void*) 0)
                Library.GetError(engineRef);

            return(LinguisticKnowledge) EngineObjectFactory.Create(engine, linguisticKnowledgeRef);
        }
        
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private unsafe delegate bool GetSourceLinguisticKnowledgeNameD(void* engine, void* target, void* charset, voString* label);
        
        /// <summary>
        /// Uses the same two-call length-then-fill protocol as GetLabel, decoding as UTF-8 with a
        /// null charset, through its own delegate type and slot.
        /// </summary>
        public unsafe string GetSourceLinguisticKnowledgeName(EngineObject target)

        {
            if (target == null)
                throw new NullReferenceException("invalid target: null is not allowed");

            void* engineRef = target.Engine.NativeReference;
            void* targetRef = target.NativeReference;
            GetSourceLinguisticKnowledgeNameD func = Library.GetDelegateForInterfaceFunction<GetSourceLinguisticKnowledgeNameD>(engineRef, targetRef, IFACE, GET_SOURCE_LINGUISTIC_KNOWLEDGE_NAME);

            voString label = new voString();
            label.byteCount = (UIntPtr) 0;
            bool ret = func(engineRef, targetRef, null, &label);
            if (!ret)
                Library.GetError(engineRef);
            // A zero byte count returns "" after the first call alone.
            if (label.byteCount == (UIntPtr) 0)
                return "";

            byte[] bytes = new byte[(int)(uint)label.byteCount];
            fixed (byte* pl = bytes)
            {
                label.bytes = pl;
                ret = func(engineRef, targetRef, null, &label);
                if (!ret)
                    Library.GetError(engineRef);
                return System.Text.Encoding.UTF8.GetString(bytes, 0, bytes.Length);
            }
        }

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private unsafe delegate int GetSelectedTransliterationCandidateIndexD(void* engine, void* target);

        /// <summary>
        /// No return value is treated as a sentinel here. Every result, negative values included,
        /// is returned as is.
        /// </summary>
        public unsafe int GetSelectedTransliterationCandidateIndex(EngineObject target)
        {
            if (target == null)
                throw new NullReferenceException("invalid target: null is not allowed");

            void* engineRef = target.Engine.NativeReference;
            void* targetRef = target.NativeReference;
            GetSelectedTransliterationCandidateIndexD func = Library.GetDelegateForInterfaceFunction<GetSelectedTransliterationCandidateIndexD>(engineRef, targetRef, IFACE, GET_SELECTED_TRANSLITERATION_CANDIDATE_INDEX);

            int r = func(engineRef, targetRef);
            // Unlike the other getters, Library.GetError is called after every call, not only on a
            // failure value, with false as its second argument.
            Library.GetError(engineRef, false);
            return r;
        }


        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private unsafe delegate void* GetTransliterationCandidatesD(void* engine, void* target);

        /// <summary>
        /// As in GetSegments, there is no null check, so a null target fails when reading
        /// target.Engine.
        /// </summary>
        public unsafe CandidateIterator GetTransliterationCandidates(EngineObject target)
        {
            Engine engine = target.Engine;
            void* engineRef = engine.NativeReference;
            void* targetRef = target.NativeReference;
            GetTransliterationCandidatesD func = Library.GetDelegateForInterfaceFunction<GetTransliterationCandidatesD>(engineRef, targetRef, IFACE, GET_TRANSLITERATION_CANDIDATES);

            // A null pointer is reported through Library.GetError. Otherwise the pointer is
            // wrapped with the target's engine and cast to CandidateIterator.
            void* iteratorRef = func(engineRef, targetRef);
            if (iteratorRef == (void*) 0)
                Library.GetError(engineRef);

            return (CandidateIterator) EngineObjectFactory.Create(engine, iteratorRef);
        }

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private unsafe delegate bool GetSelectedTransliterationCandidateLabelD(void* engine, void* target, void* charset, voString* label);

        /// <summary>
        /// Reads the selected transliteration candidate's label through the GetLabelD signature at
        /// its own slot, using the same size-then-fill steps and UTF-8 decoding as GetLabel.
        /// </summary>
        public unsafe string GetSelectedTransliterationCandidateLabel(EngineObject target)
        {
            if (target == null)
                throw new NullReferenceException("invalid target: null is not allowed");

            void* engineRef = target.Engine.NativeReference;
            void* targetRef = target.NativeReference;
            GetLabelD func = Library.GetDelegateForInterfaceFunction<GetLabelD>(engineRef, targetRef, IFACE, GET_SELECTED_TRANSLITERATION_CANDIDATE_LABEL);

            voString label = new voString();
            label.byteCount = (UIntPtr) 0;
            bool ret = func(engineRef, targetRef, null, &label);
            if (!ret)
                Library.GetError(engineRef);
            // An empty label skips buffer allocation and the second native call.
            if (label.byteCount == (UIntPtr) 0)
                return "";
            byte[] bytes = new byte[(int)(uint)label.byteCount];
            fixed (byte* pl = bytes)
            {
                label.bytes = pl;
                ret = func(engineRef, targetRef, null, &label);
                if (!ret)
                    Library.GetError(engineRef);
                return System.Text.Encoding.UTF8.GetString(bytes, 0, bytes.Length);
            }
        }

        /// <summary>
        /// Byte-returning counterpart of the method above. The charset is checked against the
        /// target with Library.CheckEngine, passed to both calls, and the filled buffer is returned
        /// without decoding.
        /// </summary>
        public unsafe byte[] GetSelectedTransliterationCandidateLabel(EngineObject target, Charset charset)
        {
            if (target == null)
                throw new NullReferenceException("invalid target: null is not allowed");
            if (charset == null)
                throw new NullReferenceException("invalid charset: null is not allowed");

            Library.CheckEngine(target, charset);
            void* engineRef = target.Engine.NativeReference;
            void* targetRef = target.NativeReference;
            void* charsetRef = charset.NativeReference;
            GetLabelD func = Library.GetDelegateForInterfaceFunction<GetLabelD>(engineRef, targetRef, IFACE, GET_SELECTED_TRANSLITERATION_CANDIDATE_LABEL);

            voString label = new voString();
            label.byteCount = (UIntPtr) 0;
            bool ret = func(engineRef, targetRef, charsetRef, &label);
            if (!ret)
                Library.GetError(engineRef);
            // A zero size returns a new empty array, which matches GetLabel's charset overload.
            if (label.byteCount == (UIntPtr) 0)
                return new byte[0];
            byte[] bytes = new byte[(int)(uint)label.byteCount];
            fixed (byte* pl = bytes)
            {
                label.bytes = pl;
                ret = func(engineRef, targetRef, charsetRef, &label);
                if (!ret)
                    Library.GetError(engineRef);
                return bytes;
            }
        }
    }
}
