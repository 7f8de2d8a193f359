/*
 * Wraps a native time signature element: its Type plus top and bottom parts, which come back as
 * MusicAnnotation objects whose labels can then be read as text or bytes.
 */
using com.gardetix.impl.music;

namespace com.gardetix.music {
    public sealed class MusicTimeSignature : MusicElement {
        private static readonly IMusicTimeSignatureInvoker iMusicTimeSignatureInvoker = new IMusicTimeSignatureInvoker();
        public MusicTimeSignatureType Type {
            get {
                return iMusicTimeSignatureInvoker.GetType(this);
            }
        }
        /// <summary>
        /// Top and Bottom are separate invoker calls, each returning its own annotation wrapper.
        /// </summary>
        public MusicAnnotation Top {
            get {
                return iMusicTimeSignatureInvoker.GetTop(this);
            }
        }
        public MusicAnnotation Bottom {
            get {
                return iMusicTimeSignatureInvoker.GetBottom(this);
            }
        }
        public new MusicTimeSignature Acquire() {
            return (MusicTimeSignature)base.Acquire();
        }
        internal unsafe MusicTimeSignature(com.gardetix.engine.Engine engine, void* reference) : base(engine, reference) { }
    }
}
