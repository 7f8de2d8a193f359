/*
 * Wrapper with no properties of its own: a ledger line is exposed only as a typed element with its
 * inherited input ranges.
 */
using com.gardetix.impl.music;

namespace com.gardetix.music {
    public sealed class MusicLedgerLine : MusicElement {
        public new MusicLedgerLine Acquire() {
            return (MusicLedgerLine)base.Acquire();
        }
        internal unsafe MusicLedgerLine(com.gardetix.engine.Engine engine, void* reference) : base(engine, reference) { }
    }
}
