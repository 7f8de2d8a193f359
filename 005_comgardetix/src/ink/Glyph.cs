/*
 * Wraps a native glyph object. The static Create overloads check their arguments and pack several
 * values into an initializer struct: the character's native handle, a shape (an Extent, or a
 * Parallelogram with optional baseline and x-height lines) and an optional UTF-8 unit. They hand
 * the struct's address to Library.CreateObject and wrap the returned reference in a new Glyph.
 * Each overload without a unit forwards to its sibling with a null unit. Afterwards the label,
 * parallelogram, lines and alternates are read back through one static invoker shared by all
 * instances, and nothing is cached on the managed side.
 */
using System;
using System.Text;

using com.gardetix.impl.engine;
using com.gardetix.impl.ink;
using com.gardetix.impl.geometry;

using com.gardetix.engine;
using com.gardetix.geometry;

namespace com.gardetix.ink
{
	/// <summary>
    /// 
    /// <para>
    /// A Glyph groups the shape data, the attributes and the alternates of a recognized character.
    /// </para>
    /// 
    /// @since   : API 7.0
    /// @status  : final
    /// @category: support
    ///
	/// </summary>
    public sealed unsafe class Glyph : InkStroke
    {
        // ----- CONSTRUCTORS

        #region CONSTRUCTORS

        public static Glyph Create(
            Engine engine,
            InputCharacter character,
            Extent extent)
        {
            // Forwards with a null unit, which leaves the unit field as a null pointer with a byte
            // count of zero.
            return Create(engine, character, extent, (string) null);
        }
        
        public static Glyph Create(
            Engine engine,
            InputCharacter character,
            Extent extent,
            string unit)
        {
            // Arguments are checked in the order engine, character, shape, so when several are
            // null the message names the first one; the exception type is NullReferenceException.
            if (engine == null)
            {
                throw new NullReferenceException("invalid parent engine: null is not allowed");
            }
            if (character == null)
            {
                throw new NullReferenceException("invalid character: null is not allowed");
            }
            if (extent == null)
            {
                throw new NullReferenceException("invalid extent: null is not allowed");
            }
            voGlyphInitializer1 voInit = new voGlyphInitializer1();
            // The initializer takes only the character's native handle, obtained by casting it to
            // EngineObject.
            voInit.character = ((EngineObject) character).NativeReference;
            voInit.extent   .FromExtent(extent);
            // No charset is ever supplied; a unit, when given, is always passed as UTF-8 bytes.
            voInit.charset   = null;
            if (unit == null)
            {
                voInit.unit.bytes     = null;
                voInit.unit.byteCount = (UIntPtr)0;
                unsafe
                {
                    // All three shape variants pass the same type code 3109; only the struct
                    // pointed to and the size passed with it differ.
                    return new Glyph(engine, Library.CreateObject(engine.NativeReference, 3109, &voInit, (UInt32)sizeof(voGlyphInitializer1)));
                }
            }
            // For example the unit "cm" encodes to 2 bytes and "µm" to 3, since µ takes two bytes
            // in UTF-8; no terminating zero is appended, so the count is the only length given.
            byte[] bytes = Encoding.UTF8.GetBytes(unit);
            unsafe
            {
                // Pinning keeps the garbage collector from moving the array while voInit holds its
                // address and CreateObject runs. An empty unit gives a zero-length array, whose
                // fixed pointer is null, so it is passed exactly like a null unit.
                fixed (byte *data_ = bytes)
                {
                    voInit.unit.bytes     = data_;
                    voInit.unit.byteCount = (UIntPtr)bytes.Length;
                    return new Glyph(engine, Library.CreateObject(engine.NativeReference, 3109, &voInit, (UInt32)sizeof(voGlyphInitializer1)));
                }
            }
        }
        
        public static Glyph Create(
            Engine engine,
            InputCharacter character,
            Parallelogram parallelogram)
        {
            return Create(engine, character, parallelogram, (string) null);
        }
        
        public static Glyph Create(
            Engine engine,
            InputCharacter character,
            Parallelogram parallelogram,
            string unit)
        {
            if (engine == null)
            {
                throw new NullReferenceException("invalid parent engine: null is not allowed");
            }
            if (character == null)
            {
                throw new NullReferenceException("invalid character: null is not allowed");
            }
            if (parallelogram == null)
            {
                throw new NullReferenceException("invalid parallelogram: null is not allowed");
            }
            voGlyphInitializer2 voInit = new voGlyphInitializer2();
            voInit.character     = ((EngineObject) character).NativeReference;
            // The parallelogram variant converts its shape with FromParallelogram instead of
            // FromExtent and otherwise follows the same steps as the extent variant.
            voInit.parallelogram.FromParallelogram(parallelogram);
            voInit.charset       = null;
            if (unit == null)
            {
                voInit.unit.bytes     = null;
                voInit.unit.byteCount = (UIntPtr)0;
                unsafe
                {
                    return new Glyph(engine, Library.CreateObject(engine.NativeReference, 3109, &voInit, (UInt32)sizeof(voGlyphInitializer2)));
                }
            }
            byte[] bytes = Encoding.UTF8.GetBytes(unit);
            unsafe
            {
                fixed (byte *data_ = bytes)
                {
                    voInit.unit.bytes     = data_;
                    voInit.unit.byteCount = (UIntPtr)bytes.Length;
                    return new Glyph(engine, Library.CreateObject(engine.NativeReference, 3109, &voInit, (UInt32)sizeof(voGlyphInitializer2)));
                }
            }
        }
        
        public static Glyph Create(
            Engine         engine,
            InputCharacter character,
            Parallelogram  parallelogram,
            Lines          lines)
        {
            return Create(engine, character, parallelogram, lines, (string) null);
        }
        
        public static Glyph Create(
            Engine         engine,
            InputCharacter character,
            Parallelogram  parallelogram,
            Lines          lines,
            string         unit)
        {
            if (engine == null)
            {
                throw new NullReferenceException("invalid parent engine: null is not allowed");
            }
            if (character == null)
            {
                throw new NullReferenceException("invalid character: null is not allowed");
            }
            if (parallelogram == null)
            {
                throw new NullReferenceException("invalid parallelogram: null is not allowed");
            }
            voGlyphInitializer3 voInit = new voGlyphInitializer3();
            voInit.character       = ((EngineObject) character).NativeReference;
            voInit.parallelogram   .FromParallelogram(parallelogram);
            // Baseline and x-height are copied into the initializer as plain floats.
            voInit.lines.baseline  = lines.Baseline;
            voInit.lines.x_height  = lines.XHeight;
            voInit.charset         = null;
            if (unit == null)
            {
                voInit.unit.bytes     = null;
                voInit.unit.byteCount = (UIntPtr)0;
                unsafe
                {
                    return new Glyph(engine, Library.CreateObject(engine.NativeReference, 3109, &voInit, (UInt32)sizeof(voGlyphInitializer3)));
                }
            }
            byte[] bytes = Encoding.UTF8.GetBytes(unit);
            unsafe
            {
                fixed (byte *data_ = bytes)
                {
                    voInit.unit.bytes     = data_;
                    voInit.unit.byteCount = (UIntPtr)bytes.Length;
                    return new Glyph(engine, Library.CreateObject(engine.NativeReference, 3109, &voInit, (UInt32)sizeof(voGlyphInitializer3)));
                }
            }
        }

        #endregion

        // ----- METHODS

        #region METHODS

        public sealed class Alternate
        {
	        private string label;
            private float  probability;

            public string Label
            {
	            get
	            {
		            return label;
	            }
            }

            public float Probability
            {
	            get
	            {
		            return probability;
                }
            }

	        /// <summary>
	        /// An Alternate is an immutable label and probability pair, set once here; nothing
	        /// checks the probability's range or a null label.
	        /// </summary>
	        public Alternate(string label, float probability)
	        {
		        this.label = label;
                this.probability = probability;
            }
        }

        public sealed class Lines
        {
	        private float baseline;
            private float x_height;

            public float Baseline
            {
	            get
	            {
		            return baseline;
	            }
            }

            public float XHeight
            {
	            get
	            {
		            return x_height;
                }
            }

	        /// <summary>
	        /// Lines is an immutable pair of floats; it is both an input of the
	        /// parallelogram-with-lines Create and the result of GetLines.
	        /// </summary>
	        public Lines(float baseline, float x_height)
	        {
		        this.baseline = baseline;
                this.x_height = x_height;
            }
        }

        public string Label
        {
	        get
	        {
		        // Every property and method below calls into the native object on each access, so
		        // repeated reads of Label or AlternateCount are not cached.
		        return iGlyphInvoker.GetLabel(this);
	        }
        }

		public Parallelogram Parallelogram
        {
	        get
	        {
		        return iGlyphInvoker.GetParallelogram(this);
            }
        }

		/// <summary>
		/// Reports whether line data is present, so callers can decide before calling GetLines.
		/// </summary>
		public bool HasLines()
        {
            return iGlyphInvoker.HasLines(this);
        }

        public Lines GetLines()
        {
            return iGlyphInvoker.GetLines(this);
        }

		public int AlternateCount
        {
	        get
	        {
		        return iGlyphInvoker.GetAlternateCount(this);
            }
        }

		/// <summary>
		/// Pairs with AlternateCount: a loop from 0 to AlternateCount - 1 visits each alternate,
		/// each fetched with a separate native call.
		/// </summary>
		public Alternate GetAlternateAt(int index)
        {
            return iGlyphInvoker.GetAlternateAt(this, index);
        }

		/// <summary>
		/// Hides the base Acquire and casts its result so callers keep the Glyph type.
		/// </summary>
		public new Glyph Acquire()
        {
            return (Glyph) base.Acquire();
        }

        #endregion

        // ----- IMPLEMENTATION

        private static readonly IGlyphInvoker iGlyphInvoker = new IGlyphInvoker();
    
    	/// <summary>
    	/// The constructor is internal, so outside the assembly a Glyph is obtained only through
    	/// Create or the library's own code.
    	/// </summary>
    	internal unsafe Glyph(Engine engine, void *reference) : base(engine, reference)
        {
        }
    }
}
