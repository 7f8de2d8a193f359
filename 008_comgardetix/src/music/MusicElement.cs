/*
 * Abstract base for the music element wrappers: it holds static helpers that read or change
 * engine-wide type properties through the native Library, and exposes each element's input ranges,
 * converted from the native struct into MusicInputRange objects. The limit helpers and
 * GetUserCount share one type id and differ in property index and direction.
 */
using com.gardetix.impl.engine;
using com.gardetix.impl.music;
using System;
using System.Runtime.InteropServices;

namespace com.gardetix.music
{
    public abstract class MusicElement : com.gardetix.engine.EngineObject
    {
        private static readonly IMusicElementInvoker iMusicElementInvoker = new IMusicElementInvoker();
        /// <summary>
        /// Reads a uint through a pointer to a local; the size passed is that of uint, matching the
        /// local it points at.
        /// </summary>
        public static unsafe uint GetUserLimit(com.gardetix.engine.Engine engine) {
            if (engine == null) {
                throw new NullReferenceException("invald engine: null is not allowed");
            }
            uint limit;
            Library.GetTypeProperty(engine.NativeReference, 9006, 0, &limit, (uint)Marshal.SizeOf(typeof(uint)));
            return limit;
        }
        /// <summary>
        /// <para>Function used to set the limit of a specific type of Music element.</para>
        /// </summary>
        /// <seealso cref="GetUserLimit(Engine)"/>
        public static unsafe void SetUserLimit(com.gardetix.engine.Engine engine, uint limit) {
            if (engine == null) {
                throw new NullReferenceException("invald engine: null is not allowed");
            }
            uint nativelimit = limit;
            Library.SetTypeProperty(engine.NativeReference, 9006, 0, &nativelimit, (uint)Marshal.SizeOf(typeof(uint)));
        }
        /// <summary>
        /// <para>Function used to reset the limit of a specific type of Music elements.</para>
        /// </summary>
        /// <seealso cref="GetUserLimit(Engine)"/>
        public static unsafe void ResetUserLimit(com.gardetix.engine.Engine engine) {
            if (engine == null) {
                throw new NullReferenceException("invald engine: null is not allowed");
            }
            // Passes a null value pointer with a uint-sized length instead of a value; what that
            // resets to is decided natively.
            Library.SetTypeProperty(engine.NativeReference, 9006, 0, null, (uint)Marshal.SizeOf(typeof(uint)));
        }
        public int InputRangeCount {
            get {
                return iMusicElementInvoker.GetInputRangeCount(this);
            }
        }
        /// <summary>
        /// Each call builds a new MusicInputRange from the native struct's component, firstItem and
        /// lastItem, so compare results with Equals rather than by reference.
        /// </summary>
        public MusicInputRange GetInputRangeAt(int index) {
            voMusicInputRange v = iMusicElementInvoker.GetInputRangeAt(this, index);
            return new MusicInputRange(v.component, v.firstItem, v.lastItem);
        }
        public static unsafe uint GetUserCount(com.gardetix.engine.Engine engine) {
            if (engine == null) {
                throw new NullReferenceException("invald engine: null is not allowed");
            }
            uint count;
            // Same type id as the limit helpers but property index 1 instead of 0.
            Library.GetTypeProperty(engine.NativeReference, 9006, 1, &count, (uint)Marshal.SizeOf(typeof(uint)));
            return count;
        }
        public new MusicElement Acquire() {
            return (MusicElement)base.Acquire();
        }
        internal unsafe MusicElement(com.gardetix.engine.Engine engine, void* reference) : base(engine, reference) { }
    }
}
