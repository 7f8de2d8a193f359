/*
 * Reads an annotation's label from the native engine with two calls to the same function. The
 * first call, with no buffer attached, reports the byte length in a voString. The second call
 * writes into a pinned managed array of that length. One overload passes a null charset and
 * decodes the bytes as UTF-8 into a string; the other passes a caller-supplied Charset and returns
 * the raw bytes unchanged.
 */
using com.gardetix.music;
using com.gardetix.engine;
using System;
using System.Runtime.InteropServices;
using System.Text;
using com.gardetix.impl.engine;

namespace com.gardetix.impl.music
{
    public sealed class IMusicAnnotationInvoker
    {
        private const int IFACE = (int)VO_MUSIC_I.VO_IMusicAnnotation;
        private const int GET_LABEL = 0;

        public IMusicAnnotationInvoker() { }

        /// <summary>
        /// Returns the label as text; an empty label returns "" without making the second native
        /// call.
        /// </summary>
        public string GetLabel(EngineObject target)
        {
            if (target == null)
            {
                throw new NullReferenceException("invalid target: null is not allowed");
            }
            unsafe
            {
                void* engine__ = target.Engine.NativeReference;
                void* target__ = target.NativeReference;
                GetLabelD f = Library.GetDelegateForInterfaceFunction<GetLabelD>(engine__, target__, IFACE, GET_LABEL);
                // With bytes left null by the default value, this first call is used only to learn
                // byteCount.
                voString label = default(voString);
                label.byteCount = UIntPtr.Zero;
                bool result = f(engine__, target__, null, &label);
                if (!result)
                {
                    Library.GetError(engine__);
                }
                if (label.byteCount == UIntPtr.Zero)
                {
                    return "";
                }
                // Example: a reported byteCount of 5 allocates a 5-byte array, and fixed pins it
                // so the native side can write through bytes__ without the garbage collector
                // moving it.
                byte[] bytes = new byte[(UInt32)label.byteCount];
                fixed (byte* bytes__ = bytes)
                {
                    label.bytes = bytes__;
                    // Same call again, now with the buffer attached, so the native function fills
                    // the bytes.
                    result = f(engine__, target__, null, &label);
                    if (!result)
                    {
                        Library.GetError(engine__);
                    }
                    return Encoding.UTF8.GetString(bytes, 0, bytes.Length);
                }
            }
        }

        public byte[] GetLabel(EngineObject target, Charset charset)
        {
            if (target == null)
            {
                throw new NullReferenceException("invalid target: null is not allowed");
            }
            if (charset == null)
            {
                throw new NullReferenceException("invalid charset: null is not allowed");
            }
            // Both objects go through Library.CheckEngine before their native handles are read.
            Library.CheckEngine(target, charset);
            unsafe
            {
                void* engine__ = target.Engine.NativeReference;
                void* target__ = target.NativeReference;
                void* charset__ = ((EngineObject)charset).NativeReference;
                GetLabelD f = Library.GetDelegateForInterfaceFunction<GetLabelD>(engine__, target__, IFACE, GET_LABEL);
                voString label = default(voString);
                label.byteCount = UIntPtr.Zero;
                bool result = f(engine__, target__, charset__, &label);
                if (!result)
                {
                    Library.GetError(engine__);
                }
                if (label.byteCount == UIntPtr.Zero)
                {
                    // An empty label returns a zero-length array rather than null.
                    return new byte[0];
                }
                byte[] bytes = new byte[(UInt32)label.byteCount];
                fixed (byte* bytes__ = bytes)
                {
                    label.bytes = bytes__;
                    result = f(engine__, target__, charset__, &label);
                    if (!result)
                    {
                        Library.GetError(engine__);
                    }
                    return bytes;
                }
            }
        }

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private unsafe delegate bool GetLabelD(void* engine, void* target, void* charset, voString* label);
    }
}
