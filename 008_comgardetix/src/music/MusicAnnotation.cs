/*
 * Exposes the label of a native annotation element, either as a string or as bytes encoded in a
 * caller-chosen charset, both fetched through a static invoker shared by all annotations.
 */
using com.gardetix.impl.music;

namespace com.gardetix.music {
    public sealed class MusicAnnotation : MusicElement {
        private static readonly IMusicAnnotationInvoker iMusicAnnotationInvoker = new IMusicAnnotationInvoker();
        public string GetLabel() {
			return iMusicAnnotationInvoker.GetLabel(this);
        }
        public byte[] GetLabel(com.gardetix.engine.Charset charset) {
            return iMusicAnnotationInvoker.GetLabel(this, charset);
        }
        public new MusicAnnotation Acquire() {
            return (MusicAnnotation)base.Acquire();
        }
        internal unsafe MusicAnnotation(com.gardetix.engine.Engine engine, void* reference) : base(engine, reference) { }
    }
}
