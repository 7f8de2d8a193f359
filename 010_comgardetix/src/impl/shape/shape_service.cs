/*
 * Exposes the native shape-recognition functions as managed calls that take an engine object. Each
 * invoker class pairs one native interface id with function indices. Each method follows the same
 * steps. It rejects a null target, reads the native references of the target's engine and of the
 * target, and fetches a Cdecl delegate by interface and index. It then calls that delegate and
 * calls Library.GetError with the engine reference when the result is that function's failure
 * value. Returned native object pointers are wrapped by EngineObjectFactory.Create with the same
 * engine. ServiceInitializer's static constructor fills the factory and exception registries, and
 * calling its empty Initialize method is what makes that run.
 */
using System;
using System.Runtime.InteropServices;

namespace com
{
  namespace gardetix
  {
    namespace impl
    {
      namespace shape
      {
        /// <summary>
        /// Stateless wrapper over the recognized-shape interface: its only members are constants,
        /// methods and delegate types, so one instance can serve any number of targets.
        /// </summary>
        public sealed class IShapeRecognizedInvoker
        {
          #region Constants & Defines

          /// <summary>
          /// Interface id handed to every delegate lookup in this class, together with one of the
          /// function indices below.
          /// </summary>
          private const int IFACE = (int)VO_SHAPE_I.VO_IShapeRecognized;

          /// <summary>
          /// Each index selects one function slot within IFACE; changing a value binds a different
          /// native function to the delegate signature used by the matching method.
          /// </summary>
          private const int GET_MODEL = 0;
          private const int GET_RESEMBLANCE_SCORE = 1;
          private const int GET_NORMALIZED_RECOGNITION_SCORE = 2;
          private const int GET_PRIMITIVE_COUNT = 3;
          private const int GET_PRIMITIVE_AT = 4;

          #endregion

          #region Methods

          /// <summary>
          /// The null check throws before any native reference is read, so a null target never
          /// reaches the native side.
          /// </summary>
          public com.gardetix.shape.ShapeModel GetModel(com.gardetix.engine.EngineObject target)
          {
            if (target == null)
              throw new NullReferenceException("invalid target: null is not allowed");

            // The engine is kept in a local because it is needed twice: for its native reference
            // and again for the factory call that wraps the result.
            var engine = target.Engine;
            unsafe
            {
              void* eId = engine.NativeReference;
              void* tId = target.NativeReference;
              // The lookup takes the engine and target references as well as IFACE and the index,
              // so the delegate is resolved for this particular target rather than cached per
              // class.
              var function = com.gardetix.impl.engine.Library.GetDelegateForInterfaceFunction<GetModelD>(eId, tId, IFACE, GET_MODEL);
              var ret = function(eId, tId);
              // A null pointer is this function's failure signal; any non-null pointer is treated
              // as a valid native model.
              if (ret == null)
                com.gardetix.impl.engine.Library.GetError(eId);

              // The factory receives the engine so the wrapper belongs to the same engine as the
              // target; the cast assumes the created object is a ShapeModel.
              return (com.gardetix.shape.ShapeModel)com.gardetix.impl.engine.EngineObjectFactory.Create(engine, ret);
            }
          }

          /// <summary>
          /// Returns the resemblance score; any negative result counts as failure, so 0 and every
          /// positive value are returned unchanged.
          /// </summary>
          public float GetResemblanceScore(com.gardetix.engine.EngineObject target)
          {
            if (target == null)
              throw new NullReferenceException("invalid target: null is not allowed");

            unsafe
            {
              void* eId = target.Engine.NativeReference;
              void* tId = target.NativeReference;
              var function = com.gardetix.impl.engine.Library.GetDelegateForInterfaceFunction<GetResemblanceScoreD>(eId, tId, IFACE, GET_RESEMBLANCE_SCORE);
              var ret = function(eId, tId);
              // Only the sign is checked: -0.5 goes to GetError, while 0.0 is returned as a valid
              // score.
              if (ret < 0)
                com.gardetix.impl.engine.Library.GetError(eId);

              return ret;
            }
          }

          /// <summary>
          /// Same pattern as GetResemblanceScore but bound to the normalized score slot; negative
          /// values mark failure.
          /// </summary>
          public float GetNormalizedRecognitionScore(com.gardetix.engine.EngineObject target)
          {
            if (target == null)
              throw new NullReferenceException("invalid target: null is not allowed");

            unsafe
            {
              void* eId = target.Engine.NativeReference;
              void* tId = target.NativeReference;
              var function = com.gardetix.impl.engine.Library.GetDelegateForInterfaceFunction<GetNormalizedRecognitionScoreD>(eId, tId, IFACE, GET_NORMALIZED_RECOGNITION_SCORE);
              var ret = function(eId, tId);
              if (ret < 0)
                com.gardetix.impl.engine.Library.GetError(eId);

              return ret;
            }
          }

          /// <summary>
          /// Native count comes back as a signed int so that -1 can mean failure; other results are
          /// cast to uint, for example 3 becomes 3u.
          /// </summary>
          public uint GetPrimitiveCount(com.gardetix.engine.EngineObject target)
          {
            if (target == null)
              throw new NullReferenceException("invalid target: null is not allowed");

            unsafe
            {
              void* eId = target.Engine.NativeReference;
              void* tId = target.NativeReference;
              var function = com.gardetix.impl.engine.Library.GetDelegateForInterfaceFunction<GetPrimitiveCountD>(eId, tId, IFACE, GET_PRIMITIVE_COUNT);
              var ret = function(eId, tId);
              if (ret == -1)
                com.gardetix.impl.engine.Library.GetError(eId);

              return (uint)ret;
            }
          }

          /// <summary>
          /// The index is forwarded as given, with no managed comparison against GetPrimitiveCount;
          /// range handling is left to the native function, whose failure is a null pointer.
          /// </summary>
          public com.gardetix.shape.ShapePrimitive GetPrimitiveAt(com.gardetix.engine.EngineObject target, uint index)
          {
            if (target == null)
              throw new NullReferenceException("invalid target: null is not allowed");

            var engine = target.Engine;
            unsafe
            {
              void* eId = engine.NativeReference;
              void* tId = target.NativeReference;
              var function = com.gardetix.impl.engine.Library.GetDelegateForInterfaceFunction<GetPrimitiveAtD>(eId, tId, IFACE, GET_PRIMITIVE_AT);
              var ret = function(eId, tId, index);
              if (ret == null)
                com.gardetix.impl.engine.Library.GetError(eId);

              // Wrapped like GetModel, but the cast expects a ShapePrimitive.
              return (com.gardetix.shape.ShapePrimitive)com.gardetix.impl.engine.EngineObjectFactory.Create(engine, ret);
            }
          }

          #endregion

          #region Delegates

          /// <summary>
          /// Cdecl matches the calling convention of the native function table. Pointer returns are
          /// native object handles, and float or int returns carry the sentinel values checked
          /// above.
          /// </summary>
          [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
          unsafe private delegate void* GetModelD(void* engine, void* target);
          [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
          unsafe private delegate float GetResemblanceScoreD(void* engine, void* target);
          [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
          unsafe private delegate float GetNormalizedRecognitionScoreD(void* engine, void* target);
          [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
          unsafe private delegate int GetPrimitiveCountD(void* engine, void* target);
          [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
          unsafe private delegate void* GetPrimitiveAtD(void* engine, void* target, uint index);

          #endregion
        }

        /// <summary>
        /// Stateless wrapper over the segment interface: ink ranges, recognition candidates and
        /// which candidate is selected.
        /// </summary>
        public sealed class IShapeSegmentInvoker
        {
          #region Constants & Defines

          private const int IFACE = (int)VO_SHAPE_I.VO_IShapeSegment;

          /// <summary>
          /// Slot indices within IFACE for the six segment functions, used by the methods in the
          /// same order.
          /// </summary>
          private const int GET_INK_RANGE_COUNT = 0;
          private const int GET_INK_RANGE_AT = 1;
          private const int GET_CANDIDATE_COUNT = 2;
          private const int GET_CANDIDATE_AT = 3;
          private const int GET_SELECTED_CANDIDATE_INDEX = 4;
          private const int SELECT_CANDIDATE_AT = 5;

          #endregion

          #region Methods

          /// <summary>
          /// Uses -1 as the failure value; any other result is returned as an unsigned count.
          /// </summary>
          public uint GetInkRangeCount(com.gardetix.engine.EngineObject target)
          {
            if (target == null)
              throw new NullReferenceException("invalid target: null is not allowed");

            unsafe
            {
              void* eId = target.Engine.NativeReference;
              void* tId = target.NativeReference;
              var function = com.gardetix.impl.engine.Library.GetDelegateForInterfaceFunction<GetInkRangeCountD>(eId, tId, IFACE, GET_INK_RANGE_COUNT);
              var ret = function(eId, tId);
              if (ret == -1)
                com.gardetix.impl.engine.Library.GetError(eId);

              return (uint)ret;
            }
          }

          /// <summary>
          /// Unlike the count methods, success is reported as a bool. The range itself is written
          /// by the native function into a caller-supplied struct.
          /// </summary>
          public voShapeInkRange GetInkRangeAt(com.gardetix.engine.EngineObject target, uint index)
          {
            if (target == null)
              throw new NullReferenceException("invalid target: null is not allowed");

            unsafe
            {
              // Left unassigned on purpose: taking its address with & counts as definite
              // assignment in C#, and the native function fills it.
              voShapeInkRange range;
              void* eId = target.Engine.NativeReference;
              void* tId = target.NativeReference;
              var function = com.gardetix.impl.engine.Library.GetDelegateForInterfaceFunction<GetInkRangeAtD>(eId, tId, IFACE, GET_INK_RANGE_AT);
              // Passes the address of the stack local; the struct stays on this method's stack, so
              // no pinning is needed.
              bool ret = function(eId, tId, index, &range);
              if (ret == false)
                com.gardetix.impl.engine.Library.GetError(eId);

              // Returned by value, so the caller gets its own copy of what the native side wrote.
              return range;
            }
          }

          /// <summary>
          /// Candidate count for the segment; -1 is the failure value, the same convention as
          /// GetInkRangeCount.
          /// </summary>
          public uint GetCandidateCount(com.gardetix.engine.EngineObject target)
          {
            if (target == null)
              throw new NullReferenceException("invalid target: null is not allowed");

            unsafe
            {
              void* eId = target.Engine.NativeReference;
              void* tId = target.NativeReference;
              var function = com.gardetix.impl.engine.Library.GetDelegateForInterfaceFunction<GetCandidateCountD>(eId, tId, IFACE, GET_CANDIDATE_COUNT);
              var ret = function(eId, tId);
              if (ret == -1)
                com.gardetix.impl.engine.Library.GetError(eId);

              return (uint)ret;
            }
          }

          /// <summary>
          /// Wraps the candidate at index as a ShapeCandidate through the factory; a null pointer
          /// is the failure value.
          /// </summary>
          public com.gardetix.shape.ShapeCandidate GetCandidateAt(com.gardetix.engine.EngineObject target, uint index)
          {
            if (target == null)
              throw new NullReferenceException("invalid target: null is not allowed");

            var engine = target.Engine;
            unsafe
            {
              void* eId = engine.NativeReference;
              void* tId = target.NativeReference;
              var function = com.gardetix.impl.engine.Library.GetDelegateForInterfaceFunction<GetCandidateAtD>(eId, tId, IFACE, GET_CANDIDATE_AT);
              var ret = function(eId, tId, index);
              if (ret == null)
                com.gardetix.impl.engine.Library.GetError(eId);

              return (com.gardetix.shape.ShapeCandidate)com.gardetix.impl.engine.EngineObjectFactory.Create(engine, ret);
            }
          }

          /// <summary>
          /// Returns the index of the currently selected candidate. The native int uses -1 for
          /// failure, and any other value is cast to uint.
          /// </summary>
          public uint GetSelectedCandidateIndex(com.gardetix.engine.EngineObject target)
          {
            if (target == null)
              throw new NullReferenceException("invalid target: null is not allowed");

            unsafe
            {
              void* eId = target.Engine.NativeReference;
              void* tId = target.NativeReference;
              var function = com.gardetix.impl.engine.Library.GetDelegateForInterfaceFunction<GetSelectedCandidateIndexD>(eId, tId, IFACE, GET_SELECTED_CANDIDATE_INDEX);
              var ret = function(eId, tId);
              if (ret == -1)
                com.gardetix.impl.engine.Library.GetError(eId);

              return (uint)ret;
            }
          }

          /// <summary>
          /// Changes which candidate is selected; no value is returned, and a false result from the
          /// native call leads to GetError.
          /// </summary>
          public void SelectCandidateAt(com.gardetix.engine.EngineObject target, uint index)
          {
            if (target == null)
              throw new NullReferenceException("invalid target: null is not allowed");

            unsafe
            {
              void* eId = target.Engine.NativeReference;
              void* tId = target.NativeReference;
              var function = com.gardetix.impl.engine.Library.GetDelegateForInterfaceFunction<SelectCandidateAtD>(eId, tId, IFACE, SELECT_CANDIDATE_AT);
              bool ret = function(eId, tId, index);
              if (ret == false)
                com.gardetix.impl.engine.Library.GetError(eId);
            }
          }

          #endregion

          #region Delegates

          /// <summary>
          /// Declared as int rather than uint so the -1 failure value can be recognized before
          /// conversion.
          /// </summary>
          [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
          unsafe private delegate int GetInkRangeCountD(void* engine, void* target);
          /// <summary>
          /// UnmanagedType.U1 marshals the return as a one-byte boolean instead of the default
          /// four-byte Win32 BOOL, which must match the native return width.
          /// </summary>
          [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
          [return: MarshalAs(UnmanagedType.U1)]
          unsafe private delegate bool GetInkRangeAtD(void* engine, void* target, uint index, voShapeInkRange* range);
          [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
          unsafe private delegate int GetCandidateCountD(void* engine, void* target);
          [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
          unsafe private delegate void* GetCandidateAtD(void* engine, void* target, uint index);
          [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
          unsafe private delegate int GetSelectedCandidateIndexD(void* engine, void* target);
          /// <summary>
          /// Same one-byte boolean return as GetInkRangeAtD; the index is passed as an unsigned
          /// 32-bit value.
          /// </summary>
          [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
          [return: MarshalAs(UnmanagedType.U1)]
          unsafe private delegate bool SelectCandidateAtD(void* engine, void* target, uint index);

          #endregion
        }

        /// <summary>
        /// Holds only registration logic; the private constructor below means it is never
        /// instantiated.
        /// </summary>
        public sealed class ServiceInitializer
        {
          #region Constructors

          private ServiceInitializer() { }

          /// <summary>
          /// A static constructor runs once per application domain, before the first access to
          /// Initialize, so all registrations below happen before that call returns.
          /// </summary>
          static ServiceInitializer()
          {
            // Each call maps a native shape type id to the managed class that
            // EngineObjectFactory.Create should build for it; the casts in the invokers depend on
            // these pairs.
            com.gardetix.impl.engine.EngineObjectFactory.Register((int)VO_SHAPE_T.VO_ShapeModel, typeof(com.gardetix.shape.ShapeModel));
            com.gardetix.impl.engine.EngineObjectFactory.Register((int)VO_SHAPE_T.VO_ShapeKnowledge, typeof(com.gardetix.shape.ShapeKnowledge));
            com.gardetix.impl.engine.EngineObjectFactory.Register((int)VO_SHAPE_T.VO_ShapeRecognizer, typeof(com.gardetix.shape.ShapeRecognizer));
            com.gardetix.impl.engine.EngineObjectFactory.Register((int)VO_SHAPE_T.VO_ShapeBeautifier, typeof(com.gardetix.shape.ShapeBeautifier));
            com.gardetix.impl.engine.EngineObjectFactory.Register((int)VO_SHAPE_T.VO_ShapeDocument, typeof(com.gardetix.shape.ShapeDocument));
            com.gardetix.impl.engine.EngineObjectFactory.Register((int)VO_SHAPE_T.VO_ShapePrimitive, typeof(com.gardetix.shape.ShapePrimitive));
            com.gardetix.impl.engine.EngineObjectFactory.Register((int)VO_SHAPE_T.VO_ShapeLine, typeof(com.gardetix.shape.ShapeLine));
            com.gardetix.impl.engine.EngineObjectFactory.Register((int)VO_SHAPE_T.VO_ShapeDecoratedLine, typeof(com.gardetix.shape.ShapeDecoratedLine));
            com.gardetix.impl.engine.EngineObjectFactory.Register((int)VO_SHAPE_T.VO_ShapeEllipticArc, typeof(com.gardetix.shape.ShapeEllipticArc));
            com.gardetix.impl.engine.EngineObjectFactory.Register((int)VO_SHAPE_T.VO_ShapeDecoratedEllipticArc, typeof(com.gardetix.shape.ShapeDecoratedEllipticArc));
            com.gardetix.impl.engine.EngineObjectFactory.Register((int)VO_SHAPE_T.VO_ShapeSegment, typeof(com.gardetix.shape.ShapeSegment));
            com.gardetix.impl.engine.EngineObjectFactory.Register((int)VO_SHAPE_T.VO_ShapeCandidate, typeof(com.gardetix.shape.ShapeCandidate));
            com.gardetix.impl.engine.EngineObjectFactory.Register((int)VO_SHAPE_T.VO_ShapeRecognized, typeof(com.gardetix.shape.ShapeRecognized));
            com.gardetix.impl.engine.EngineObjectFactory.Register((int)VO_SHAPE_T.VO_ShapeScratchOut, typeof(com.gardetix.shape.ShapeScratchOut));
            com.gardetix.impl.engine.EngineObjectFactory.Register((int)VO_SHAPE_T.VO_ShapeErased, typeof(com.gardetix.shape.ShapeErased));
            com.gardetix.impl.engine.EngineObjectFactory.Register((int)VO_SHAPE_T.VO_ShapeRejected, typeof(com.gardetix.shape.ShapeRejected));

            // Maps shape-specific native error codes to managed exception types in
            // ExceptionFactory.
            com.gardetix.impl.engine.ExceptionFactory.Register((int)VO_SHAPE_ERR.VO_MISSING_SHAPE_KNOWLEDGE, typeof(com.gardetix.shape.MissingShapeKnowledgeException));
            com.gardetix.impl.engine.ExceptionFactory.Register((int)VO_SHAPE_ERR.VO_UNMATCHED_SHAPE_SEGMENT, typeof(com.gardetix.shape.UnmatchedShapeSegmentException));
          }

          #endregion

          #region Methods

          /// <summary>
          /// Intentionally empty: calling it only forces the static constructor above to run, and
          /// repeated calls do nothing further.
          /// </summary>
          public static void Initialize() { }

          #endregion
        }

        /// <summary>
        /// Reads and writes the data of an elliptic arc object through a two-slot interface,
        /// passing the data structure by reference.
        /// </summary>
        public sealed class IShapeEllipticArcInvoker
        {
          #region Constants & Defines

          private const int IFACE = (int)VO_SHAPE_I.VO_IShapeEllipticArc;

          private const int GET_DATA = 0;
          private const int SET_DATA = 1;

          #endregion

          #region Methods

          public com.gardetix.shape.ShapeEllipticArcData GetData(com.gardetix.engine.EngineObject target)
          {
            if (target == null)
              throw new NullReferenceException("invalid target: null is not allowed");

            unsafe
            {
              void* eId = target.Engine.NativeReference;
              void* tId = target.NativeReference;
              var function = com.gardetix.impl.engine.Library.GetDelegateForInterfaceFunction<GetDataD>(eId, tId, IFACE, GET_DATA);
              // A fresh default value is created first because a ref argument must be definitely
              // assigned before the call; the native function overwrites it.
              com.gardetix.shape.ShapeEllipticArcData ret = new com.gardetix.shape.ShapeEllipticArcData();
              bool success = function(eId, tId, ref ret);
              // On a false result GetError is called, and whatever ret then holds is still
              // returned if that call comes back.
              if (success == false)
                com.gardetix.impl.engine.Library.GetError(eId);

              return ret;
            }
          }

          /// <summary>
          /// The data is passed by ref so the native function reads the caller's values directly.
          /// Success is reported as a one-byte bool, as with GetData.
          /// </summary>
          public void SetData(com.gardetix.engine.EngineObject target, com.gardetix.shape.ShapeEllipticArcData data)
          {
            if (target == null)
              throw new NullReferenceException("invalid target: null is not allowed");

            unsafe
            {
              void* eId = target.Engine.NativeReference;
              void* tId = target.NativeReference;
              var function = com.gardetix.impl.engine.Library.GetDelegateForInterfaceFunction<SetDataD>(eId, tId, IFACE, SET_DATA);
              bool ret = function(eId, tId, ref data);
              if (ret == false)
                com.gardetix.impl.engine.Library.GetError(eId);
            }
          }

          #endregion

          #region Delegates

          /// <summary>
          /// Both delegates share the same shape: engine, target, and the arc data by reference,
          /// returning a one-byte bool.
          /// </summary>
          [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
          [return: MarshalAs(UnmanagedType.U1)]
          unsafe private delegate bool GetDataD(void* engine, void* target, ref com.gardetix.shape.ShapeEllipticArcData data);
          [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
          [return: MarshalAs(UnmanagedType.U1)]
          unsafe private delegate bool SetDataD(void* engine, void* target, ref com.gardetix.shape.ShapeEllipticArcData data);

          #endregion
        }

        /// <summary>
        /// Same get/set pattern as IShapeEllipticArcInvoker, bound to the line interface and
        /// ShapeLineData.
        /// </summary>
        public sealed class IShapeLineInvoker
        {
          #region Constants & Defines

          private const int IFACE = (int)VO_SHAPE_I.VO_IShapeLine;

          private const int GET_DATA = 0;
          private const int SET_DATA = 1;

          #endregion

          #region Methods

          public com.gardetix.shape.ShapeLineData GetData(com.gardetix.engine.EngineObject target)
          {
            if (target == null)
              throw new NullReferenceException("invalid target: null is not allowed");

            unsafe
            {
              void* eId = target.Engine.NativeReference;
              void* tId = target.NativeReference;
              var function = com.gardetix.impl.engine.Library.GetDelegateForInterfaceFunction<GetDataD>(eId, tId, IFACE, GET_DATA);
              // Default-initialized so it can be passed by ref; the native getter fills it.
              com.gardetix.shape.ShapeLineData ret = new com.gardetix.shape.ShapeLineData();
              bool success = function(eId, tId, ref ret);
              if (success == false)
                com.gardetix.impl.engine.Library.GetError(eId);

              return ret;
            }
          }

          /// <summary>
          /// Writes line data through SET_DATA; a false result leads to GetError, and nothing is
          /// returned.
          /// </summary>
          public void SetData(com.gardetix.engine.EngineObject target, com.gardetix.shape.ShapeLineData data)
          {
            if (target == null)
              throw new NullReferenceException("invalid target: null is not allowed");

            unsafe
            {
              void* eId = target.Engine.NativeReference;
              void* tId = target.NativeReference;
              var function = com.gardetix.impl.engine.Library.GetDelegateForInterfaceFunction<SetDataD>(eId, tId, IFACE, SET_DATA);
              bool ret = function(eId, tId, ref data);
              if (ret == false)
                com.gardetix.impl.engine.Library.GetError(eId);
            }
          }

          #endregion

          #region Delegates

          /// <summary>
          /// Same one-byte bool return and by-reference data as the elliptic arc delegates, typed
          /// for ShapeLineData.
          /// </summary>
          [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
          [return: MarshalAs(UnmanagedType.U1)]
          unsafe private delegate bool GetDataD(void* engine, void* target, ref com.gardetix.shape.ShapeLineData data);
          [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
          [return: MarshalAs(UnmanagedType.U1)]
          unsafe private delegate bool SetDataD(void* engine, void* target, ref com.gardetix.shape.ShapeLineData data);

          #endregion
        }
      }
    }
  }
}
