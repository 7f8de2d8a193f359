/*
 * Reads a key signature from the native engine: its summary data as a MusicKeySignatureData
 * struct, and its individual accidentals through a count plus indexed access. GetSignature fills a
 * struct passed by reference and signals failure by returning false. GetAccidentalCount signals
 * failure with -1 and GetAccidentalAt with a null pointer. Each accidental comes back as a new
 * managed wrapper built by EngineObjectFactory.
 */
using com.gardetix.music;
using com.gardetix.engine;
using System;
using System.Runtime.InteropServices;
using com.gardetix.impl.engine;

namespace com.gardetix.impl.music
{
    public sealed class IMusicKeySignatureInvoker
    {
        private const int IFACE = (int)VO_MUSIC_I.VO_IMusicKeySignature;
        private const int GET_SIGNATURE = 0;
        private const int GET_ACCIDENTAL_COUNT = 1;
        private const int GET_ACCIDENTAL_AT = 2;

        public IMusicKeySignatureInvoker() { }

        public MusicKeySignatureData GetSignature(EngineObject target)
        {
            if (target == null)
            {
                throw new NullReferenceException("invalid target: null is not allowed");
            }
            unsafe
            {
                void* engine__ = target.Engine.NativeReference;
                void* target__ = target.NativeReference;
                GetSignatureD f = Library.GetDelegateForInterfaceFunction<GetSignatureD>(engine__, target__, IFACE, GET_SIGNATURE);
                // ref requires a definitely assigned variable, which is why the struct starts from
                // its default; the native function writes the signature fields into it.
                MusicKeySignatureData data = default(MusicKeySignatureData);
                // ref marshals the struct's address, so its managed layout must match the native
                // structure field for field.
                bool result = f(engine__, target__, ref data);
                if (!result)
                {
                    Library.GetError(engine__);
                }
                return data;
            }
        }

        public Int32 GetAccidentalCount(EngineObject target)
        {
            if (target == null)
            {
                throw new NullReferenceException("invalid target: null is not allowed");
            }
            unsafe
            {
                void* engine__ = target.Engine.NativeReference;
                void* target__ = target.NativeReference;
                GetAccidentalCountD f = Library.GetDelegateForInterfaceFunction<GetAccidentalCountD>(engine__, target__, IFACE, GET_ACCIDENTAL_COUNT);
                int result = f(engine__, target__);
                if (result == -1)
                {
                    Library.GetError(engine__);
                }
                // 0 means no accidentals; only -1 is the failure value.
                return result;
            }
        }

        public MusicAccidental GetAccidentalAt(EngineObject target, Int32 index)
        {
            if (target == null)
            {
                throw new NullReferenceException("invalid target: null is not allowed");
            }
            // Held in a local because it supplies both the native handle and the factory argument.
            Engine engine = target.Engine;
            unsafe
            {
                void* engine__ = engine.NativeReference;
                void* target__ = target.NativeReference;
                GetAccidentalAtD f = Library.GetDelegateForInterfaceFunction<GetAccidentalAtD>(engine__, target__, IFACE, GET_ACCIDENTAL_AT);
                void* result = f(engine__, target__, index);
                if (result == null)
                {
                    Library.GetError(engine__);
                }
                // The wrapper is cast to MusicAccidental; a non-null object of another type makes
                // the cast throw InvalidCastException.
                return (MusicAccidental)EngineObjectFactory.Create(engine, result);
            }
        }

        /// <summary>
        /// U1 marks the native return as a one-byte boolean.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private unsafe delegate bool GetSignatureD(void* engine, void* target, ref MusicKeySignatureData data);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private unsafe delegate Int32 GetAccidentalCountD(void* engine, void* target);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private unsafe delegate void* GetAccidentalAtD(void* engine, void* target, Int32 index);
    }
}
