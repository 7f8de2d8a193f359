/*
 * Holds the input of a native music document: callers create one from an engine, add staves and
 * then strokes or positioned symbols, and read back the resulting score and scratch-out records.
 * Every method forwards to one static invoker, passing this document; the static constructor
 * creates that invoker and runs the music service initializer before any member is used.
 */
using com.gardetix.impl.engine;
using com.gardetix.impl.music;
using System;

namespace com.gardetix.music {
    public class MusicDocument : com.gardetix.engine.EngineObject {
        /// <summary>
        /// Assigned in the static constructor rather than inline, so its creation is ordered before
        /// the service initialization there.
        /// </summary>
        private static readonly IMusicDocumentInvoker iMusicDocumentInvoker;
        public static unsafe MusicDocument Create(com.gardetix.engine.Engine engine) {
            if (engine == null) {
                // A null engine is rejected up front because its NativeReference is needed to
                // create the native object.
                throw new NullReferenceException("invalid parent engine: null is not allowed");
            } else {
                // The native pointer returned by CreateObject is wrapped directly; the new
                // document is tied to the same engine.
                return new MusicDocument(engine, Library.CreateObject(engine.NativeReference, (int)VO_MUSIC_T.VO_MusicDocument));
            }
        }
        public void Clear() {
            iMusicDocumentInvoker.Clear(this);
        }
        public void AddStaff(int count, float top, float gap) {
            iMusicDocumentInvoker.AddStaff(this, count, top, gap);
        }
        /// <summary>
        /// Stroke overloads differ only in how points are supplied: an IFloatStroke object, three
        /// callbacks for count, x and y, two parallel arrays, or arrays with offsets and optional
        /// strides.
        /// </summary>
        public void AddStroke(com.gardetix.engine.IFloatStroke stroke) {
            iMusicDocumentInvoker.AddStroke(this, stroke);
        }
        public void AddStroke(com.gardetix.engine.GetPointCount getPointCount, com.gardetix.engine.GetFloatX getFloatX, com.gardetix.engine.GetFloatY getFloatY) {
            iMusicDocumentInvoker.AddStroke(this, getPointCount, getFloatX, getFloatY);
        }
        public void AddStroke(float[] x, float[] y) {
            iMusicDocumentInvoker.AddStroke(this, x, y);
        }
        public void AddStroke(float[] x, uint xOffset, float[] y, uint yOffset, uint count) {
            iMusicDocumentInvoker.AddStroke(this, x, xOffset, y, yOffset, count);
        }
        public void AddStroke(float[] x, uint xOffset, uint xStride, float[] y, uint yOffset, uint yStride, uint count) {
            iMusicDocumentInvoker.AddStroke(this, x, xOffset, xStride, y, yOffset, yStride, count);
        }
        /// <summary>
        /// The adders from here to AddCharacter, plus AddArpeggiate and AddTupletBracket, all end
        /// with a box given as x, y, width and height; what precedes it varies, from nothing for
        /// ledger lines to placement, counts, slope and gap for beams.
        /// </summary>
        public void AddDecoration(MusicDecorationSymbol symbol, MusicPlacement placement, float x, float y, float width, float height) {
            iMusicDocumentInvoker.AddDecoration(this, symbol, placement, x, y, width, height);
        }
        public void AddBar(MusicBarStyle style, MusicBarRepeatDirection repeatDirection, float x, float y, float width, float height) {
            iMusicDocumentInvoker.AddBar(this, style, repeatDirection, x, y, width, height);
        }
        public void AddClef(MusicClefSymbol symbol, int octave, float yAnchor, float x, float y, float width, float height) {
            iMusicDocumentInvoker.AddClef(this, symbol, octave, yAnchor, x, y, width, height);
        }
        public void AddAccidental(MusicAccidentalType type, float x, float y, float width, float height) {
            iMusicDocumentInvoker.AddAccidental(this, type, x, y, width, height);
        }
        public void AddTimeSignature(MusicTimeSignatureType type, float x, float y, float width, float height) {
            iMusicDocumentInvoker.AddTimeSignature(this, type, x, y, width, height);
        }
        public void AddHead(MusicHeadType type, float x, float y, float width, float height) {
            iMusicDocumentInvoker.AddHead(this, type, x, y, width, height);
        }
        public void AddStem(MusicStemType type, float x, float y, float width, float height) {
            iMusicDocumentInvoker.AddStem(this, type, x, y, width, height);
        }
        public void AddBeam(MusicPlacement placement, int leftCount, int rightCount, MusicBeamSlope slope, float gap, float x, float y, float width, float height) {
            iMusicDocumentInvoker.AddBeam(this, placement, leftCount, rightCount, slope, gap, x, y, width, height);
        }
        public void AddDots(int count, float x, float y, float width, float height) {
            iMusicDocumentInvoker.AddDots(this, count, x, y, width, height);
        }
        /// <summary>
        /// One adder covers both; only placement and the box are given, with no argument choosing
        /// between tie and slur.
        /// </summary>
        public void AddTieOrSlur(MusicPlacement placement, float x, float y, float width, float height) {
            iMusicDocumentInvoker.AddTieOrSlur(this, placement, x, y, width, height);
        }
        public void AddLedgerLine(float x, float y, float width, float height) {
            iMusicDocumentInvoker.AddLedgerLine(this, x, y, width, height);
        }
        public void AddRest(MusicRestType type, float x, float y, float width, float height) {
            iMusicDocumentInvoker.AddRest(this, type, x, y, width, height);
        }
        public void AddCharacter(com.gardetix.engine.InputCharacter character, float x, float y, float width, float height) {
            iMusicDocumentInvoker.AddCharacter(this, character, x, y, width, height);
        }
        /// <summary>
        /// Deletion and undeletion take the same int index, so a caller reversing a delete passes
        /// the index it deleted.
        /// </summary>
        public void DeleteComponentAt(int index) {
            iMusicDocumentInvoker.DeleteComponentAt(this, index);
        }
        public void UndeleteComponentAt(int index) {
            iMusicDocumentInvoker.UndeleteComponentAt(this, index);
        }
        /// <summary>
        /// Each call asks the invoker for the score; the document itself keeps no reference to it.
        /// </summary>
        public MusicScore GetScore() {
            return iMusicDocumentInvoker.GetScore(this);
        }
        /// <summary>
        /// Scratch-outs use uint counts and indexes, unlike the int indexes of the element classes.
        /// </summary>
        public uint ScratchOutCount {
            get {
                return iMusicDocumentInvoker.GetScratchOutCount(this);
            }
        }
        public MusicScratchOut GetScratchOutAt(uint index) {
            return iMusicDocumentInvoker.GetScratchOutAt(this, index);
        }
        public void AddArpeggiate(MusicArpeggiateType type, float x, float y, float width, float height) {
            iMusicDocumentInvoker.AddArpeggiate(this, type, x, y, width, height);
        }
        public void AddTupletBracket(MusicTupletBracketType type, float x, float y, float width, float height) {
            iMusicDocumentInvoker.AddTupletBracket(this, type, x, y, width, height);
        }
        public new MusicDocument Acquire() {
            return (MusicDocument)base.Acquire();
        }
        internal unsafe MusicDocument(com.gardetix.engine.Engine engine, void* reference) : base(engine, reference) { }
        /// <summary>
        /// Runs once before first use of the type, including Create; creating the invoker and then
        /// initializing the music services means both are ready before any static or instance
        /// member runs.
        /// </summary>
        static MusicDocument() {
            iMusicDocumentInvoker = new IMusicDocumentInvoker();
            impl.music.ServiceInitializer.Initialize();
        }
    }
}
