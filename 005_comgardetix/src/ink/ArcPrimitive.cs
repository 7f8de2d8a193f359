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
    /// An ArcPrimitive is a degraded form of an InkStroke that is often created from a LinePrimitive
    /// when arc degradation is applied.
    /// </para>
    /// <para>
    /// The minimal structure of an arc (CenterEllipticArc or EndpointEllipticArc) is as follows:
    /// whenever an arc is created the initial point must be different from the final point. If
    /// you create an arc with a coincident extremity and ArcPrimitive.getData will then return a
    /// set of parameters that won't result in the same arc and may be refused when calling
    /// ArcPrimitive.create.
    /// </para>
    /// <para>
    /// This is not just an engine constraint, a display API stacked on top of the engine might
    /// have the same issue to draw the arc.
    /// </para>
    /// <para>
    /// In order to ensure that you won't be having the issue, we advise you to check before creating
    /// the arc that the two extremities are not coincident.
    /// </para>
    /// 
    /// @since   : API 7.0
    /// @status  : final
    /// @category: support
    ///
	/// </summary>
    public sealed unsafe class ArcPrimitive : InkStroke
    {
        // ----- CONSTRUCTORS

        #region CONSTRUCTORS

		public static ArcPrimitive Create(
            Engine        engine,
            CenterEllipticArc data,
            DecorationType firstDecoration,
            DecorationType lastDecoration)
        {
            // Forwards with a null unit, so the native side receives an empty unit string with a
            // zero byte count.
            return Create(engine, data, firstDecoration, lastDecoration, (string) null);
        }

		public static ArcPrimitive Create(
            Engine        engine,
            CenterEllipticArc data,
            DecorationType firstDecoration,
            DecorationType lastDecoration,
            string        unit)
        {
            // NullReferenceException is thrown deliberately here, not ArgumentNullException, so
            // callers that catch this type keep working.
            if (engine == null)
            {
                throw new NullReferenceException("invalid parent engine: null is not allowed");
            }
            if (data == null)
            {
                throw new NullReferenceException("invalid data: null is not allowed");
            }
            // The initializer is a stack value, so its address is passed to native code without
            // pinning.
            voArcPrimitiveInitializer voInit = new voArcPrimitiveInitializer();
            // The arc fields are copied into the native layout at this point; later changes to
            // data do not reach the created stroke.
            voInit.data            .CopyFrom(data);
            voInit.firstDecoration = (int)firstDecoration;
            voInit.lastDecoration  = (int)lastDecoration;
            voInit.charset         = null;
            // A null unit is sent as a null pointer with a zero count and is never encoded, so the
            // two cases stay distinct on the native side.
            if (unit == null)
            {
                voInit.unit.bytes     = null;
                voInit.unit.byteCount = (UIntPtr)0;
                unsafe
                {
                    // Type id 3110 selects the arc primitive class. The size argument tells native
                    // code which initializer layout it received.
                    return new ArcPrimitive(engine, Library.CreateObject(engine.NativeReference, 3110, &voInit, (UInt32)sizeof(voArcPrimitiveInitializer)));
                }
            }
            // The unit is sent as UTF-8 bytes with an explicit length and no terminator, so an
            // empty string gives a non-null buffer with a count of zero.
            byte[] bytes = Encoding.UTF8.GetBytes(unit);
            unsafe
            {
                // The byte array stays pinned only inside this block. CreateObject must therefore
                // run here, before the pointer can move.
                fixed (byte *data_ = bytes)
                {
                    voInit.unit.bytes     = data_;
                    voInit.unit.byteCount = (UIntPtr)bytes.Length;
                    return new ArcPrimitive(engine, Library.CreateObject(engine.NativeReference, 3110, &voInit, (UInt32)sizeof(voArcPrimitiveInitializer)));
                }
            }
        }

		public static ArcPrimitive Create(
            Engine        engine,
            EndpointEllipticArc data,
            DecorationType firstDecoration,
            DecorationType lastDecoration)
        {
            // Same as the center form, but forwarding the endpoint parameterisation.
            return Create(engine, data, firstDecoration, lastDecoration, (string) null);
        }

		public static ArcPrimitive Create(
            Engine        engine,
            EndpointEllipticArc data,
            DecorationType firstDecoration,
            DecorationType lastDecoration,
            string        unit)
        {
            if (engine == null)
            {
                throw new NullReferenceException("invalid parent engine: null is not allowed");
            }
            if (data == null)
            {
                throw new NullReferenceException("invalid data: null is not allowed");
            }
            // The second initializer layout carries endpoint data. The type id stays 3110 and only
            // the size tells the two layouts apart.
            voArcPrimitiveInitializer2 voInit = new voArcPrimitiveInitializer2();
            voInit.data            .CopyFrom(data);
            voInit.firstDecoration = (int)firstDecoration;
            voInit.lastDecoration  = (int)lastDecoration;
            voInit.charset         = null;
            if (unit == null)
            {
                voInit.unit.bytes     = null;
                voInit.unit.byteCount = (UIntPtr)0;
                unsafe
                {
                    return new ArcPrimitive(engine, Library.CreateObject(engine.NativeReference, 3110, &voInit, (UInt32)sizeof(voArcPrimitiveInitializer2)));
                }
            }
            byte[] bytes = Encoding.UTF8.GetBytes(unit);
            unsafe
            {
                // The pin must cover the native call, as in the center-arc overload.
                fixed (byte *data_ = bytes)
                {
                    voInit.unit.bytes     = data_;
                    voInit.unit.byteCount = (UIntPtr)bytes.Length;
                    return new ArcPrimitive(engine, Library.CreateObject(engine.NativeReference, 3110, &voInit, (UInt32)sizeof(voArcPrimitiveInitializer2)));
                }
            }
        }

        #endregion

        // ----- METHODS

        #region METHODS

		public void GetData(CenterEllipticArc data)
        {
            if (data == null)
            {
                throw new NullReferenceException("invalid data: null is not allowed");
            }
            // The native side fills this stack buffer. The size lets it check which arc form the
            // caller asked for.
            voCenterEllipticArc voData = new voCenterEllipticArc();
            unsafe
            {
                iPrimitiveInvoker.GetData(this, &voData, sizeof(voCenterEllipticArc));
            }
            // The result is copied into the caller's object, so data is an output parameter and
            // must be non-null.
            voData.CopyTo(data);
        }

		public void GetData(EndpointEllipticArc data)
        {
            if (data == null)
            {
                throw new NullReferenceException("invalid data: null is not allowed");
            }
            voEndpointEllipticArc voData = new voEndpointEllipticArc();
            unsafe
            {
                iPrimitiveInvoker.GetData(this, &voData, sizeof(voEndpointEllipticArc));
            }
            voData.CopyTo(data);
        }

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
		/// Hides the base Acquire only to return the typed reference, so callers avoid a cast.
		/// </summary>
		public new ArcPrimitive Acquire()
        {
            return (ArcPrimitive) base.Acquire();
        }

        #endregion

        // ----- IMPLEMENTATION

        private static readonly IPrimitiveInvoker iPrimitiveInvoker = new IPrimitiveInvoker();
    
    	/// <summary>
    	/// The wrapper is built over an existing native reference; only the static Create methods
    	/// allocate a new object.
    	/// </summary>
    	internal unsafe ArcPrimitive(Engine engine, void *reference) : base(engine, reference)
        {
        }
    }
}
