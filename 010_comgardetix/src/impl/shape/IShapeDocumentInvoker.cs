/*
 * Wraps the native shape-document interface. Each public method checks its managed arguments,
 * takes the native engine and object pointers from the target, and looks up one native function by
 * interface id and slot index. It then calls that function with cdecl marshaling and passes the
 * engine pointer to Library.GetError when the result signals failure. The class holds no state, so
 * calls do not depend on each other. Stroke points cross the boundary as two float pointers with
 * byte strides, so interleaved and separate x/y layouts share one native entry point, and stroke
 * reads use a size-then-fill pair of calls.
 */
using System;
using System.Runtime.InteropServices;

namespace com.gardetix.impl.shape
{

/// <summary>
/// Has no instance fields, so one instance can serve any number of targets and engines, and nothing
/// here records which calls were made before.
/// </summary>
public class IShapeDocumentInvoker
{

    /// <summary>
    /// Interface id sent with every function lookup; combined with one of the slot constants below
    /// it selects a single native function.
    /// </summary>
    private const int IFACE      = (int)VO_SHAPE_I.VO_IShapeDocument;

    /// <summary>
    /// Slot indices handed to GetDelegateForInterfaceFunction along with IFACE; each method uses
    /// exactly one of them, so renumbering a constant makes its method call a different native
    /// function with possibly different arguments.
    /// </summary>
    private const int CLEAR = 0;
    private const int ADD_STROKE = 1;
    private const int ADD_PRIMITIVE = 2;
    private const int START_SEGMENT = 3;
    private const int END_SEGMENT = 4;
    private const int GET_SEGMENT_COUNT = 5;
    private const int GET_SEGMENT_AT = 6;
    private const int REMOVE_SEGMENT_AT = 7;
    private const int INSERT_SEGMENT_AT = 8;
    private const int GET_STROKE_COUNT = 9;
    private const int GET_STROKE_AT = 10;
    private const int SET_COORDINATE_RESOLUTION = 11;
    private const int DELETE_COMPONENT_AT = 12;
    private const int UNDELETE_COMPONENT_AT = 13;
    private const int COMMIT_RESULT = 14;



    /// <summary>
    /// Every native function takes the engine pointer first and the target object pointer second;
    /// bool results are marshaled as a single byte (U1), and the callers treat false as failure.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    [return: MarshalAs(UnmanagedType.U1)]
    private unsafe delegate bool ClearD (void* engine, void* target);

    /// <summary>
    /// x and y are independent pointers, each with its own stride measured in bytes between
    /// consecutive points. Interleaved data uses an 8-byte stride with y starting one float after
    /// x, while separate arrays use a 4-byte stride.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    [return: MarshalAs(UnmanagedType.U1)]
    private unsafe delegate bool AddStrokeD (void* engine, void* target, float* x, UIntPtr xByteStride, float* y, UIntPtr yByteStride, uint pointCount);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    [return: MarshalAs(UnmanagedType.U1)]
    private unsafe delegate bool AddPrimitiveD (void* engine, void* target, void* primitive);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    [return: MarshalAs(UnmanagedType.U1)]
    private unsafe delegate bool StartSegmentD (void* engine, void* target);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    [return: MarshalAs(UnmanagedType.U1)]
    private unsafe delegate bool EndSegmentD (void* engine, void* target);

    /// <summary>
    /// Count functions return int rather than bool, and the callers treat -1 as the failure value.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    private unsafe delegate int GetSegmentCountD (void* engine, void* target);

    /// <summary>
    /// Returns a native object pointer, which the caller treats as failure when it is null.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    private unsafe delegate void* GetSegmentAtD (void* engine, void* target, uint index);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    [return: MarshalAs(UnmanagedType.U1)]
    private unsafe delegate bool RemoveSegmentAtD (void* engine, void* target, uint index);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    [return: MarshalAs(UnmanagedType.U1)]
    private unsafe delegate bool InsertSegmentAtD (void* engine, void* target, void* segment, uint index);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    private unsafe delegate int GetStrokeCountD (void* engine, void* target);

    /// <summary>
    /// Mirrors AddStrokeD in the read direction: pointCount is an out pointer, and callers first
    /// pass null buffers with zero strides to learn the count before allocating arrays.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    [return: MarshalAs(UnmanagedType.U1)]
    private unsafe delegate bool GetStrokeAtD (void* engine, void* target, uint index, float* x, UIntPtr xByteStride, float* y, UIntPtr yByteStride, uint* pointCount);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    [return: MarshalAs(UnmanagedType.U1)]
    private unsafe delegate bool SetCoordinateResolutionD(void* engine, void* target, float resolution);

    /// <summary>
    /// Component indices are signed int here, unlike the uint indices used by the segment
    /// functions.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    [return: MarshalAs(UnmanagedType.U1)]
    private unsafe delegate bool DeleteComponentAtD (void* engine, void* target, int index);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    [return: MarshalAs(UnmanagedType.U1)]
    private unsafe delegate bool UnDeleteComponentAtD (void* engine, void* target, int index);

    /// <summary>
    /// Takes a pointer to a blittable struct array plus its element count; callers may pass a null
    /// pointer together with a count of 0.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    [return: MarshalAs(UnmanagedType.U1)]
    private unsafe delegate bool CommitResultD(void* engine, void* target, voShapeInkRange* ranges, uint rangeCount);





    /// <summary>
    /// Needs no setup: function pointers are looked up on every call instead of being cached in the
    /// instance.
    /// </summary>
    public IShapeDocumentInvoker()
    {
    }

    public unsafe void Clear (com.gardetix.engine.EngineObject target)
    {
        // Checked before target.Engine is touched, so the exception message names the argument
        // instead of coming from the property access.
        if (target == null)
        {
            throw new System.NullReferenceException("invalid target: null is not allowed");
        }

        // The engine pointer is read from target.Engine instead of being passed in, so each call
        // runs against the engine that owns target.
        void* engineRef = target.Engine.NativeReference;
        void* objectRef = target.NativeReference;
        ClearD fct = impl.engine.Library.GetDelegateForInterfaceFunction<ClearD>
            (engineRef, objectRef, IFACE, CLEAR);
        bool ret = fct(engineRef, objectRef);
        if (!ret)
        {
            impl.engine.Library.GetError(engineRef);
        }
    }

    /// <summary>
    /// Pulls points through callbacks and copies them into one managed buffer before the single
    /// native call.
    /// </summary>
    public unsafe void AddStroke (com.gardetix.engine.EngineObject target, com.gardetix.engine.GetPointCount getPointCount, com.gardetix.engine.GetFloatX getFloatX, com.gardetix.engine.GetFloatY getFloatY)
    {
        if (target == null)
        {
            throw new System.NullReferenceException("invalid target: null is not allowed");
        }
        if (getPointCount == null)
        {
            throw new System.NullReferenceException("invalid getPointCount delegate: null is not allowed");
        }
        if (getFloatX == null)
        {
            throw new System.NullReferenceException("invalid getIntX delegate: null is not allowed");
        }
        if (getFloatY == null)
        {
            throw new System.NullReferenceException("invalid getIntY delegate: null is not allowed");
        }

        void* engineRef = target.Engine.NativeReference;
        void* objectRef = target.NativeReference;
        AddStrokeD fct = impl.engine.Library.GetDelegateForInterfaceFunction<AddStrokeD>
            (engineRef, objectRef, IFACE, ADD_STROKE);
        // Called exactly once; getFloatX and getFloatY are then queried only for indices 0 to
        // pointCount-1, in the order x0, y0, x1, y1 and so on.
        uint pointCount = getPointCount();
        // Interleaved layout: 3 points give 6 floats stored as x0 y0 x1 y1 x2 y2.
        float[] xy = new float[2 * (int) pointCount];
        int jj = 0;
        for (uint ii = 0; ii < pointCount; ++ii)
        {
            xy[jj++] = getFloatX(ii);
            xy[jj++] = getFloatY(ii);
        }
        // Pinned so the garbage collector cannot move the buffer while native code reads it; pXY
        // is valid only inside this block.
        fixed (float* pXY = xy)
        {
            // Both strides are 8 bytes (two floats) and y starts at pXY[1]. With the 3-point
            // example, x reads floats 0, 2 and 4 while y reads floats 1, 3 and 5.
            bool ret = fct(engineRef, objectRef, pXY, (UIntPtr) (2 * sizeof(float)), &pXY[1], (UIntPtr) (2 * sizeof(float)), pointCount);
            if (!ret)
            {
                impl.engine.Library.GetError(engineRef);
            }
        }
    }

    /// <summary>
    /// Same interleaved copy as the callback overload, but the values are read from an IFloatStroke
    /// through int indices.
    /// </summary>
    public unsafe void AddStroke (com.gardetix.engine.EngineObject target, com.gardetix.engine.IFloatStroke stroke)
    {
        if (target == null)
        {
            throw new System.NullReferenceException("invalid target: null is not allowed");
        }
        if (stroke == null)
        {
            throw new System.NullReferenceException("invalid stroke: null is not allowed");
        }

        void* engineRef = target.Engine.NativeReference;
        void* objectRef = target.NativeReference;
        AddStrokeD fct = impl.engine.Library.GetDelegateForInterfaceFunction<AddStrokeD>
            (engineRef, objectRef, IFACE, ADD_STROKE);
        // PointCount is read once, so points added to the stroke during the copy loop are not
        // sent.
        uint pointCount = (uint) stroke.PointCount;
        float[] xy = new float[2 * (int) pointCount];
        int jj = 0;
        for (uint ii = 0; ii < pointCount; ++ii)
        {
            xy[jj++] = stroke.GetX((int) ii);
            xy[jj++] = stroke.GetY((int) ii);
        }        
        fixed (float* pXY = xy)
        {
            bool ret = fct(engineRef, objectRef, pXY, (UIntPtr) (2 * sizeof(float)), &pXY[1], (UIntPtr) (2 * sizeof(float)), pointCount);
            if (!ret)
            {
                impl.engine.Library.GetError(engineRef);
            }
        }
    }

    /// <summary>
    /// Sends two separate arrays without copying them: each array is pinned and read in place.
    /// </summary>
    public unsafe void AddStroke (com.gardetix.engine.EngineObject target, float[] x, float[] y)
    {
        if (target == null)
        {
            throw new System.NullReferenceException("invalid target: null is not allowed");
        }
        if (x == null)
        {
            throw new System.NullReferenceException("invalid x coordinate array: null is not allowed");
        }
        if (y == null)
        {
            throw new System.NullReferenceException("invalid y coordinate array: null is not allowed");
        }
        // Equal lengths are required because only one point count, taken from x.Length, is sent
        // for both arrays.
        if (x.Length != y.Length)
        {
            throw new System.ArgumentException("invalid x and y coordinate arrays: must have the same length");
        }

        void* engineRef = target.Engine.NativeReference;
        void* objectRef = target.NativeReference;
        AddStrokeD fct = impl.engine.Library.GetDelegateForInterfaceFunction<AddStrokeD>
            (engineRef, objectRef, IFACE, ADD_STROKE);
        uint pointCount = (uint) x.Length;
        // The nested fixed blocks keep both arrays pinned for the whole native call.
        fixed (float* xx = x)
        {
            fixed (float* yy = y)
            {
                // A stride of sizeof(float) means contiguous elements, so point i is x[i], y[i].
                bool ret = fct(engineRef, objectRef, xx, (UIntPtr) (sizeof(float)), yy, (UIntPtr) (sizeof(float)), pointCount);
                if (!ret)
                {
                    impl.engine.Library.GetError(engineRef);
                }
            }
        }
    }

    /// <summary>
    /// Sends count points starting at x[xOffset] and y[yOffset], read contiguously in place without
    /// a copy.
    /// </summary>
    public unsafe void AddStroke (com.gardetix.engine.EngineObject target, float[] x, uint xOffset, float[] y, uint yOffset, uint count)
    {
        if (target == null)
        {
            throw new System.NullReferenceException("invalid target: null is not allowed");
        }
        if (x == null)
        {
            throw new System.NullReferenceException("invalid x coordinate array: null is not allowed");
        }
        if (y == null)
        {
            throw new System.NullReferenceException("invalid y coordinate array: null is not allowed");
        }
        // Because count is unsigned, only 0 fails this test, so an empty stroke is rejected here.
        if (count <= 0)
        {
            throw new System.ArgumentException("invalid count: must be >= 0");
        }
        if (x.Length < count)
        {
            throw new System.ArgumentException("invalid x: not enough elements");
        }
        if (y.Length < count)
        {
            throw new System.ArgumentException("invalid x: not enough elements");
        }
        // Each offset must index an existing element, which also keeps the &x[xOffset] expression
        // below inside the array.
        if (xOffset >= x.Length)
        {
            throw new System.ArgumentException("invalid xOffset: out of range");
        }
        if (yOffset >= y.Length)
        {
            throw new System.ArgumentException("invalid yOffset: out of range");
        }
        // This is the check that bounds the slice. Example: with x.Length 10 and xOffset 4, a
        // count of 6 passes (4 + 6 = 10), while a count of 7 is rejected.
        if (xOffset + count > x.Length || yOffset + count > y.Length)
        {
            throw new System.ArgumentException("invalid count: out of range");
        }

        void* engineRef = target.Engine.NativeReference;
        void* objectRef = target.NativeReference;
        AddStrokeD fct = impl.engine.Library.GetDelegateForInterfaceFunction<AddStrokeD>
            (engineRef, objectRef, IFACE, ADD_STROKE);
        // Taking an element's address pins the whole array, and the native side receives a pointer
        // to the first point of the slice.
        fixed (float* xx = &x[xOffset])
        {
            fixed (float* yy = &y[yOffset])
            {
                bool ret = fct(engineRef, objectRef, xx, (UIntPtr) (sizeof(float)), yy, (UIntPtr) (sizeof(float)), count);
                if (!ret)
                {
                    impl.engine.Library.GetError(engineRef);
                }
            }
        }
    }
    
    /// <summary>
    /// Strided variant: point i is x[xOffset + i*xStride] and y[yOffset + i*yStride]. This lets a
    /// caller send every n-th element, or one column of a packed array, without copying.
    /// </summary>
    public unsafe void AddStroke (com.gardetix.engine.EngineObject target, float[] x, uint xOffset, uint xStride, float[] y, uint yOffset, uint yStride, uint count)
    {
        if (target == null)
        {
            throw new System.NullReferenceException("invalid target: null is not allowed");
        }
        if (x == null)
        {
            throw new System.NullReferenceException("invalid x coordinate array: null is not allowed");
        }
        if (y == null)
        {
            throw new System.NullReferenceException("invalid y coordinate array: null is not allowed");
        }
        if (count <= 0)
        {
            throw new System.ArgumentException("invalid count: must be >= 0");
        }
        if (x.Length < count)
        {
            throw new System.ArgumentException("invalid x: not enough elements");
        }
        if (y.Length < count)
        {
            throw new System.ArgumentException("invalid x: not enough elements");
        }
        if (xOffset >= x.Length)
        {
            throw new System.ArgumentException("invalid xOffset: out of range");
        }
        // A stride of 0 is refused, so each point reads a distinct element.
        if (xStride < 1)
        {
            throw new System.ArgumentException("invalid xStride: out of range");
        }
        // Tests the last index that will be read. With x.Length 10, xOffset 1 and xStride 3, a
        // count of 4 reaches index 1 + 3*3 = 10 and is rejected, while a count of 3 reaches index
        // 7 and passes. The count of at least 1 checked above keeps count - 1 from wrapping.
        if (xOffset + (count - 1) * xStride >= x.Length)
        {
            throw new System.ArgumentException("invalid xOffset, xStride and count combination: out of range");
        }
        if (yOffset >= y.Length)
        {
            throw new System.ArgumentException("invalid yOffset: out of range");
        }
        if (yStride < 1)
        {
            throw new System.ArgumentException("invalid yStride: out of range");
        }
        if (yOffset + (count - 1) * yStride >= y.Length)
        {
            throw new System.ArgumentException("invalid yOffset, yStride and count combination: out of range");
        }

        void* engineRef = target.Engine.NativeReference;
        void* objectRef = target.NativeReference;
        AddStrokeD fct = impl.engine.Library.GetDelegateForInterfaceFunction<AddStrokeD>
            (engineRef, objectRef, IFACE, ADD_STROKE);
        fixed (float* xx = &x[xOffset])
        {
            fixed (float* yy = &y[yOffset])
            {
                // Element strides become byte strides here; for example, an xStride of 3 becomes
                // 12 bytes.
                bool ret = fct(engineRef, objectRef, xx, (UIntPtr) (xStride * sizeof(float)), yy, (UIntPtr) (yStride * sizeof(float)), count);
                if (!ret)
                {
                    impl.engine.Library.GetError(engineRef);
                }
            }
        }
    }

    /// <summary>
    /// Passes an existing engine-side primitive by its native pointer, so no point data is copied
    /// on the managed side.
    /// </summary>
    public unsafe void AddPrimitive (com.gardetix.engine.EngineObject target, com.gardetix.shape.ShapePrimitive primitive)
    {
        if (target == null)
        {
            throw new System.NullReferenceException("invalid target: null is not allowed");
        }
        if (primitive == null)
        {
            throw new System.NullReferenceException("invalid primitive: null is not allowed");
        }
        // Runs on both objects before any native pointer is used, since only target's engine
        // pointer accompanies the primitive's pointer into the call.
        impl.engine.Library.CheckEngine(target, primitive);

        void* engineRef = target.Engine.NativeReference;
        void* objectRef = target.NativeReference;
        void* primitiveRef = primitive.NativeReference;
        AddPrimitiveD fct = impl.engine.Library.GetDelegateForInterfaceFunction<AddPrimitiveD>
            (engineRef, objectRef, IFACE, ADD_PRIMITIVE);
        bool ret = fct(engineRef, objectRef, primitiveRef);
        if (!ret)
        {
            impl.engine.Library.GetError(engineRef);
        }
    }

    /// <summary>
    /// Nothing on the managed side tracks whether a segment is open, so pairing StartSegment with
    /// EndSegment is left to the caller and the native side.
    /// </summary>
    public unsafe void StartSegment (com.gardetix.engine.EngineObject target)
    {
        if (target == null)
        {
            throw new System.NullReferenceException("invalid target: null is not allowed");
        }

        void* engineRef = target.Engine.NativeReference;
        void* objectRef = target.NativeReference;
        StartSegmentD fct = impl.engine.Library.GetDelegateForInterfaceFunction<StartSegmentD>
            (engineRef, objectRef, IFACE, START_SEGMENT);
        bool ret = fct(engineRef, objectRef);
        if (!ret)
        {
            impl.engine.Library.GetError(engineRef);
        }
    }

    public unsafe void EndSegment (com.gardetix.engine.EngineObject target)
    {
        if (target == null)
        {
            throw new System.NullReferenceException("invalid target: null is not allowed");
        }

        void* engineRef = target.Engine.NativeReference;
        void* objectRef = target.NativeReference;
        EndSegmentD fct = impl.engine.Library.GetDelegateForInterfaceFunction<EndSegmentD>
            (engineRef, objectRef, IFACE, END_SEGMENT);
        bool ret = fct(engineRef, objectRef);
        if (!ret)
        {
            impl.engine.Library.GetError(engineRef);
        }
    }

    public unsafe uint GetSegmentCount (com.gardetix.engine.EngineObject target)
    {
        if (target == null)
        {
            throw new System.NullReferenceException("invalid target: null is not allowed");
        }

        void* engineRef = target.Engine.NativeReference;
        void* objectRef = target.NativeReference;
        GetSegmentCountD fct = impl.engine.Library.GetDelegateForInterfaceFunction<GetSegmentCountD>
            (engineRef, objectRef, IFACE, GET_SEGMENT_COUNT);
        int ret = fct(engineRef, objectRef);
        // -1 is the only return value treated as failure; any other value goes through the cast
        // below.
        if (ret == -1)
        {
            impl.engine.Library.GetError(engineRef);
        }

        return (uint) ret;
    }

    /// <summary>
    /// The index is not range-checked here; bounds are left to the native function.
    /// </summary>
    public unsafe com.gardetix.shape.ShapeSegment GetSegmentAt (com.gardetix.engine.EngineObject target, uint index)
    {
        if (target == null)
        {
            throw new System.NullReferenceException("invalid target: null is not allowed");
        }

        com.gardetix.engine.Engine engine = target.Engine;
        void* engineRef = engine.NativeReference;
        void* objectRef = target.NativeReference;
        GetSegmentAtD fct = impl.engine.Library.GetDelegateForInterfaceFunction<GetSegmentAtD>
          (engineRef, objectRef, IFACE, GET_SEGMENT_AT);
        void* objRef = fct(engineRef, objectRef, index);
        if (objRef == null)
        {
            impl.engine.Library.GetError(engineRef);
        }
        // Wraps the native pointer through EngineObjectFactory with target's engine, then casts
        // the result. The cast throws InvalidCastException if the factory returns a non-null
        // object of another type.
        return (com.gardetix.shape.ShapeSegment) impl.engine.EngineObjectFactory.Create(engine, objRef);
    }

    public unsafe void RemoveSegmentAt (com.gardetix.engine.EngineObject target, uint index)
    {
        if (target == null)
        {
            throw new System.NullReferenceException("invalid target: null is not allowed");
        }

        void* engineRef = target.Engine.NativeReference;
        void* objectRef = target.NativeReference;
        RemoveSegmentAtD fct = impl.engine.Library.GetDelegateForInterfaceFunction<RemoveSegmentAtD>
          (engineRef, objectRef, IFACE, REMOVE_SEGMENT_AT);
        bool ret = fct(engineRef, objectRef, index);
        if (!ret)
        {
            impl.engine.Library.GetError(engineRef);
        }
    }

    /// <summary>
    /// Inserts an existing engine object by pointer at the given index; as with GetSegmentAt, the
    /// index is not range-checked here.
    /// </summary>
    public unsafe void InsertSegmentAt (com.gardetix.engine.EngineObject target, com.gardetix.engine.EngineObject segment, uint index)
    {
        if (target == null)
        {
            throw new System.NullReferenceException("invalid target: null is not allowed");
        }
        if (segment == null)
        {
            throw new System.NullReferenceException("invalid segment: null is not allowed");
        }
        // Runs on both objects before their native pointers are combined in one call under
        // target's engine.
        impl.engine.Library.CheckEngine(target, segment);

        void* engineRef = target.Engine.NativeReference;
        void* objectRef = target.NativeReference;
        void* segmentRef = segment.NativeReference;
        InsertSegmentAtD fct = impl.engine.Library.GetDelegateForInterfaceFunction<InsertSegmentAtD>
          (engineRef, objectRef, IFACE, INSERT_SEGMENT_AT);
        bool ret = fct(engineRef, objectRef, segmentRef, index);
        if (!ret)
        {
            impl.engine.Library.GetError(engineRef);
        }
    }

    public unsafe uint GetStrokeCount (com.gardetix.engine.EngineObject target)
    {
        if (target == null)
        {
            throw new System.NullReferenceException("invalid target: null is not allowed");
        }

        void* engineRef = target.Engine.NativeReference;
        void* objectRef = target.NativeReference;
        GetStrokeCountD fct = impl.engine.Library.GetDelegateForInterfaceFunction<GetStrokeCountD>
          (engineRef, objectRef, IFACE, GET_STROKE_COUNT);
        // Uses the same -1 failure convention as GetSegmentCount.
        int ret = fct(engineRef, objectRef);
        if (ret == -1)
        {
            impl.engine.Library.GetError(engineRef);
        }

        return (uint) ret;
    }

    /// <summary>
    /// Returns one interleaved array of 2*pointCount floats; for example, a 4-point stroke gives
    /// {x0, y0, x1, y1, x2, y2, x3, y3}. The delegate is looked up once and used for both native
    /// calls.
    /// </summary>
    public unsafe float[] GetStrokeXYAt (com.gardetix.engine.EngineObject target, uint index)
    {
        if (target == null)
        {
            throw new System.NullReferenceException("invalid target: null is not allowed");
        }

        com.gardetix.engine.Engine engine = target.Engine;
        void* engineRef = engine.NativeReference;
        void* objectRef = target.NativeReference;
        GetStrokeAtD fct = impl.engine.Library.GetDelegateForInterfaceFunction<GetStrokeAtD>
          (engineRef, objectRef, IFACE, GET_STROKE_AT);
        uint pointCount;
        // Sizing call: the null x and y pointers with zero strides ask only for the point count.
        bool ret = fct(engineRef, objectRef, index, null, (UIntPtr) 0, null, (UIntPtr) 0, &pointCount);
        if (!ret)
        {
            impl.engine.Library.GetError(engineRef);
        }
        float[] xy = new float[2 * (int) pointCount];
        fixed (float* pXY = xy)
        {
            // Fill call with the same 8-byte interleaved strides that AddStroke uses, so the
            // result has the layout AddStroke builds from callbacks or an IFloatStroke.
            ret = fct(engineRef, objectRef, index, pXY, (UIntPtr) (2 * sizeof(float)), &pXY[1], (UIntPtr) (2 * sizeof(float)), &pointCount);
            if (!ret)
            {
                impl.engine.Library.GetError(engineRef);
            }
        }

        return xy;
    }

    /// <summary>
    /// Same two-call pattern as GetStrokeXYAt, but only x values are requested.
    /// </summary>
    public unsafe float[] GetStrokeXAt (com.gardetix.engine.EngineObject target, uint index)
    {
        if (target == null)
        {
            throw new System.NullReferenceException("invalid target: null is not allowed");
        }

        com.gardetix.engine.Engine engine = target.Engine;
        void* engineRef = engine.NativeReference;
        void* objectRef = target.NativeReference;
        GetStrokeAtD fct = impl.engine.Library.GetDelegateForInterfaceFunction<GetStrokeAtD>
          (engineRef, objectRef, IFACE, GET_STROKE_AT);
        uint pointCount;
        bool ret = fct(engineRef, objectRef, index, null, (UIntPtr) 0, null, (UIntPtr) 0, &pointCount);
        if (!ret)
        {
            impl.engine.Library.GetError(engineRef);
        }
        float[] x = new float[(int) pointCount];
        fixed (float* xx = x)
        {
            // y is passed as null with stride 0, and x is filled contiguously with a 4-byte
            // stride.
            ret = fct(engineRef, objectRef, index, xx, (UIntPtr) sizeof(float), null, (UIntPtr) 0, &pointCount);
            if (!ret)
            {
                impl.engine.Library.GetError(engineRef);
            }
        }

        return x;
    }

    /// <summary>
    /// Mirror of GetStrokeXAt that fills only the y values.
    /// </summary>
    public unsafe float[] GetStrokeYAt (com.gardetix.engine.EngineObject target, uint index)
    {
        if (target == null)
        {
            throw new System.NullReferenceException("invalid target: null is not allowed");
        }

        com.gardetix.engine.Engine engine = target.Engine;
        void* engineRef = engine.NativeReference;
        void* objectRef = target.NativeReference;
        GetStrokeAtD fct = impl.engine.Library.GetDelegateForInterfaceFunction<GetStrokeAtD>
          (engineRef, objectRef, IFACE, GET_STROKE_AT);
        uint pointCount;
        bool ret = fct(engineRef, objectRef, index, null, (UIntPtr) 0, null, (UIntPtr) 0, &pointCount);
        if (!ret)
        {
            impl.engine.Library.GetError(engineRef);
        }
        float[] y = new float[(int) pointCount];
        fixed (float* yy = y)
        {
            // Here x is the null pointer with stride 0, and y is filled contiguously.
            ret = fct(engineRef, objectRef, index, null, (UIntPtr) 0, yy, (UIntPtr) sizeof(float), &pointCount);
            if (!ret)
            {
                impl.engine.Library.GetError(engineRef);
            }
        }

        return y;
    }

    /// <summary>
    /// Accepts any finite value of 0 or more, including 0 itself.
    /// </summary>
    public unsafe void SetCoordinateResolution (com.gardetix.engine.EngineObject target, float resolution)
    {
        if (target == null)
        {
            throw new System.NullReferenceException("invalid target: null is not allowed");
        }
        // NaN must be tested on its own because every comparison with NaN is false, so the
        // resolution < 0 test below would let it through.
        if (Single.IsNaN(resolution))
        {
            throw new System.ArgumentException("invalid resolution: NaN is not allowed");
        }
        // Positive infinity would also pass the < 0 test, hence this separate check.
        if (Single.IsInfinity(resolution))
        {
            throw new System.ArgumentException("invalid resolution: infinitely large magnitude is not allowed");
        }
        if (resolution < 0)
        {
            throw new System.ArgumentException("invalid resolution: must be >= 0");
        }

        void* engineRef = target.Engine.NativeReference;
        void* objectRef = target.NativeReference;
        SetCoordinateResolutionD fct = impl.engine.Library.GetDelegateForInterfaceFunction<SetCoordinateResolutionD>
          (engineRef, objectRef, IFACE, SET_COORDINATE_RESOLUTION);
        bool ret = fct(engineRef, objectRef, resolution);
        if (!ret)
        {
            impl.engine.Library.GetError(engineRef);
        }
    }

    /// <summary>
    /// The signed index is forwarded unchanged; negative values are not rejected here.
    /// </summary>
    public unsafe void DeleteComponentAt (com.gardetix.engine.EngineObject target, int index)
    {
        if (target == null)
        {
            throw new System.NullReferenceException("invalid target: null is not allowed");
        }

        void* engineRef = target.Engine.NativeReference;
        void* objectRef = target.NativeReference;
        DeleteComponentAtD fct = impl.engine.Library.GetDelegateForInterfaceFunction<DeleteComponentAtD>
          (engineRef, objectRef, IFACE, DELETE_COMPONENT_AT);
        bool ret = fct(engineRef, objectRef, index);
        if (!ret)
        {
            impl.engine.Library.GetError(engineRef);
        }
    }

    /// <summary>
    /// Uses the next slot with the same signature as DeleteComponentAt; nothing on the managed side
    /// remembers which components were deleted.
    /// </summary>
    public unsafe void UndeleteComponentAt (com.gardetix.engine.EngineObject target, int index)
    {
        if (target == null)
        {
            throw new System.NullReferenceException("invalid target: null is not allowed");
        }

        void* engineRef = target.Engine.NativeReference;
        void* objectRef = target.NativeReference;
        UnDeleteComponentAtD fct = impl.engine.Library.GetDelegateForInterfaceFunction<UnDeleteComponentAtD>
          (engineRef, objectRef, IFACE, UNDELETE_COMPONENT_AT);
        bool ret = fct(engineRef, objectRef, index);
        if (!ret)
        {
            impl.engine.Library.GetError(engineRef);
        }
    }

    /// <summary>
    /// Converts managed ShapeInkRange objects into the blittable voShapeInkRange structs that the
    /// native function reads.
    /// </summary>
    public unsafe void CommitResult(com.gardetix.engine.EngineObject target, com.gardetix.shape.ShapeInkRange[] ranges_)
    {
        if (target == null)
        {
            throw new System.NullReferenceException("invalid target: null is not allowed");
        }

        void* engineRef = target.Engine.NativeReference;
        void* objectRef = target.NativeReference;
        voShapeInkRange[] ranges = null;
        uint rangeCount = 0;
        // A null ranges_ is allowed: ranges stays null and rangeCount stays 0, and fixed on a null
        // array yields a null pointer, so the native side receives a null pointer with count 0.
        if (ranges_ != null)
        {
            ranges = new voShapeInkRange[ranges_.Length];
            for (int ii = 0; ii < ranges_.Length; ++ii)
            {
                // ranges[ii] is an array element, so these assignments modify the stored struct
                // directly instead of a copy. Two input ranges produce a 2-element struct array
                // and a rangeCount of 2.
                ranges[ii].stroke = ranges_[ii].Stroke;
                ranges[ii].firstPoint = ranges_[ii].FirstPoint;
                ranges[ii].lastPoint = ranges_[ii].LastPoint;
            }
            rangeCount = (uint) ranges_.Length;
        }

        CommitResultD fct = impl.engine.Library.GetDelegateForInterfaceFunction<CommitResultD>
          (engineRef, objectRef, IFACE, COMMIT_RESULT);
        // Pins the struct array for the call; an empty but non-null ranges_ also yields a null
        // pointer here, again with a count of 0.
        fixed (voShapeInkRange* r = ranges)
        {
            bool ret = fct(engineRef, objectRef, r, rangeCount);
            if (!ret)
            {
                impl.engine.Library.GetError(engineRef);
            }
        }
    }



}

}
