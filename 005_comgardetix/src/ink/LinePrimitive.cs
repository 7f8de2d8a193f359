/*
 * Wraps a native line primitive. Create copies a LineSegment, the two end decorations and an
 * optional UTF-8 unit into an initializer struct and passes its address to Library.CreateObject
 * with type code 3111. The other members read the segment, the decorations and the end tangent
 * angles back from the native object through a static invoker shared by all instances.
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
    /// A LinePrimitive is a degraded form of an InkStroke that is often created from a general
    /// InkStroke,or an ArcPrimitive when arc degradation is disabled.
    /// </para>
    ///
    /// @since   : API 7.0
    /// @status  : final
    /// @category: support
    /// 
    /// </summary>
    public sealed unsafe class LinePrimitive : InkStroke
    {
        // ----- CONSTRUCTORS

        #region CONSTRUCTORS

        public static LinePrimitive Create(
            Engine engine,
            LineSegment data,
            DecorationType firstDecoration,
            DecorationType lastDecoration)
        {
            // Forwards with a null unit, which is sent as a null pointer and a zero byte count.
            return Create(engine, data, firstDecoration, lastDecoration, (string) null);
        }
        
        public static LinePrimitive Create(
            Engine engine,
            LineSegment data,
            DecorationType firstDecoration,
            DecorationType lastDecoration,
            string unit)
        {
            if (engine == null)
            {
                throw new NullReferenceException("invalid parent engine: null is not allowed");
            }
            if (data == null)
            {
                throw new NullReferenceException("invalid data: null is not allowed");
            }
            voLinePrimitiveInitializer voInit = new voLinePrimitiveInitializer();
            voInit.data            .CopyFrom(data);
            // Decorations are stored as their integer enum values.
            voInit.firstDecoration = (int)firstDecoration;
            voInit.lastDecoration  = (int)lastDecoration;
            voInit.charset         = null;
            if (unit == null)
            {
                voInit.unit.bytes     = null;
                voInit.unit.byteCount = (UIntPtr)0;
                unsafe
                {
                    return new LinePrimitive(engine, Library.CreateObject(engine.NativeReference, 3111, &voInit, (UInt32)sizeof(voLinePrimitiveInitializer)));
                }
            }
            // A unit such as "mm" becomes 2 UTF-8 bytes; an empty string yields an empty array
            // whose fixed pointer is null, so it is sent like a null unit.
            byte[] bytes = Encoding.UTF8.GetBytes(unit);
            unsafe
            {
                // The array stays pinned only while CreateObject runs inside this block.
                fixed (byte *data_ = bytes)
                {
                    voInit.unit.bytes     = data_;
                    voInit.unit.byteCount = (UIntPtr)bytes.Length;
                    return new LinePrimitive(engine, Library.CreateObject(engine.NativeReference, 3111, &voInit, (UInt32)sizeof(voLinePrimitiveInitializer)));
                }
            }
        }

        #endregion

        // ----- METHODS

        #region METHODS

        public void GetData(LineSegment data)
        {
            // GetData fills the caller's segment instead of returning a new one: the invoker gets
            // the address and size of a zero-initialized voLineSegment to fill, and the result is
            // then copied into data.
            voLineSegment voData = new voLineSegment();
            unsafe
            {
                iPrimitiveInvoker.GetData(this, &voData, sizeof(voLineSegment));
            }
            voData.CopyTo(data);
        }

        /// <summary>
        /// Decorations and tangent angles are queried from the native object on each read, not
        /// cached.
        /// </summary>
        public DecorationType FirstDecoration
        {
	        get
	        {
		        return iPrimitiveInvoker.GetFirstDecoration(this);
	        }
        }
        
        public float FirstTangentAngle
        {	
	        get
	        {
		        return iPrimitiveInvoker.GetFirstTangentAngle(this);
            }
        }

        public DecorationType LastDecoration
        {
	        get
            {
		        return iPrimitiveInvoker.GetLastDecoration(this);
            }
        }
        
        public float LastTangentAngle
        {
	        get
	        {
		        return iPrimitiveInvoker.GetLastTangentAngle(this);
            }
        }

		/// <summary>
		/// Hides the base Acquire and casts its result so callers keep the LinePrimitive type.
		/// </summary>
		public new LinePrimitive Acquire()
        {
            return (LinePrimitive) base.Acquire();
        }
    
        #endregion

        // ----- IMPLEMENTATION

        private static readonly IPrimitiveInvoker iPrimitiveInvoker = new IPrimitiveInvoker();

    	internal unsafe LinePrimitive(Engine engine, void *reference) : base(engine, reference)
        {
        }
    }
}
