/*
 * Binds the native ink functions that manage listeners and strokes. These add, paste, erase, chop
 * and transform strokes, read raw strokes and stroke intervals, create, update and query tags, and
 * map strokes to ids and back. Each method rejects a null target and resolves a Cdecl delegate
 * from Library.GetDelegateForInterfaceFunction with the interface id IFACE and its function index.
 * It calls that delegate with the native engine, the target's native reference and the converted
 * arguments. A failure value (false, null or -1, depending on the function) leads to
 * Library.GetError on the native engine. Strings, tag arrays, transforms and tag queries become
 * native structs or pinned buffers that exist only for the duration of the call. Native results
 * are wrapped in managed objects.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using com.gardetix.impl.engine;
using com.gardetix.impl.geometry;
using com.gardetix.engine;
using com.gardetix.geometry;
using com.gardetix.ink;

namespace com.gardetix.impl.ink
{

	public class IInkInvoker
	{
		/// <summary>
		/// Interface id sent with every delegate lookup; the constants below are the function
		/// indices within it, numbered 0 to 15.
		/// </summary>
		const int IFACE = 3126;

		const int ADD_LISTENER = 0;
		const int REMOVE_LISTENER = 1;
		const int ADD_STROKE = 2;
		const int ADD_STROKE_EX = 3;
		const int PASTE = 4;
		const int ERASE = 5;
		const int CHOP = 6;
		const int TRANSFORM = 7;
		const int GET_RAW_STROKES = 8;
		const int GET_STROKE_INTERVAL = 9;
		const int ADD_TAG = 10;
		const int UPDATE_TAG = 11;
		const int TAG_LOOKUP_COUNT = 12;
		const int TAG_LOOKUP = 13;
		const int GET_STROKE_ID = 14;
		const int GET_STROKE_FROM_ID = 15;

		public void AddListener(EngineObject target, EngineObject listener)
		{
			if (target == null)
				throw new NullReferenceException("invalid target: null is not allowed");

			unsafe
			{
				var engine = target.Engine.NativeReference;
				var nativeTarget = target.NativeReference;
				// listener is dereferenced without a check, so a null listener raises
				// NullReferenceException here, before any native call is made.
				var nativeListener = listener.NativeReference;

				var f = Library.GetDelegateForInterfaceFunction<AddListenerD>(engine, nativeTarget, IFACE, ADD_LISTENER);
				// false is the failure value for this method and for every other bool-returning
				// native call in this class.
				var result = f(engine, nativeTarget, nativeListener);
				if (!result)
				{
					Library.GetError(engine);
				}
			}
		}

		public void RemoveListener(EngineObject target, EngineObject listener)
		{
			if (target == null)
				throw new NullReferenceException("invalid target: null is not allowed");

			unsafe
			{
				var engine = target.Engine.NativeReference;
				var nativeTarget = target.NativeReference;
				var nativeListener = listener.NativeReference;

				var f = Library.GetDelegateForInterfaceFunction<RemoveListenerD>(engine, nativeTarget, IFACE, REMOVE_LISTENER);
				var result = f(engine, nativeTarget, nativeListener);
				if (!result)
				{
					Library.GetError(engine);
				}
			}
		}

		public void AddStroke(EngineObject target, EngineObject stroke)
		{
			if (target == null)
				throw new NullReferenceException("invalid target: null is not allowed");

			unsafe
			{
				var engine = target.Engine.NativeReference;
				var nativeTarget = target.NativeReference;
				// stroke is dereferenced the same way, so it must be non-null before the native
				// call can happen.
				var nativeStroke = stroke.NativeReference;

				var f = Library.GetDelegateForInterfaceFunction<AddStrokeD>(engine, nativeTarget, IFACE, ADD_STROKE);
				var result = f(engine, nativeTarget, nativeStroke);
				if (!result)
				{
					Library.GetError(engine);
				}
			}
		}

		public void AddStrokeEx(EngineObject target, EngineObject stroke, long[] tags)
		{
			if (target == null)
				throw new NullReferenceException("invalid target: null is not allowed");

			unsafe
			{
				var engine = target.Engine.NativeReference;
				var nativeTarget = target.NativeReference;
				var nativeStroke = stroke.NativeReference;

				var f = Library.GetDelegateForInterfaceFunction<AddStrokeExD>(engine, nativeTarget, IFACE, ADD_STROKE_EX);
				// Pins tags so the GC cannot move the array while native code reads it; the
				// pointer is valid only inside this block, so the call sits here. An empty array
				// pins to a null pointer with count 0, and tags must be non-null because
				// tags.Length is read.
				fixed (long* nativeTags = tags)
				{
					var result = f(engine, nativeTarget, nativeStroke, nativeTags, tags.Length);
					if (!result)
					{
						Library.GetError(engine);
					}
				}
			}
		}

		public void Paste(EngineObject target, EngineObject strokeSet)
		{
			if (target == null)
				throw new NullReferenceException("invalid target: null is not allowed");

			unsafe
			{
				var engine = target.Engine.NativeReference;
				var nativeTarget = target.NativeReference;
				var nativeStrokeSet = strokeSet.NativeReference;

				var f = Library.GetDelegateForInterfaceFunction<PasteD>(engine, nativeTarget, IFACE, PASTE);
				var result = f(engine, nativeTarget, nativeStrokeSet);
				if (!result)
				{
					Library.GetError(engine);
				}
			}
		}

		public void Erase(EngineObject target, EngineObject intervals)
		{
			if (target == null)
				throw new NullReferenceException("invalid target: null is not allowed");

			unsafe
			{
				var engine = target.Engine.NativeReference;
				var nativeTarget = target.NativeReference;
				var nativeIntervals = intervals.NativeReference;

				// Erase and Chop take identical arguments; they differ only in the function index
				// they resolve.
				var f = Library.GetDelegateForInterfaceFunction<EraseD>(engine, nativeTarget, IFACE, ERASE);
				var result = f(engine, nativeTarget, nativeIntervals);
				if (!result)
				{
					Library.GetError(engine);
				}
			}
		}

		public void Chop(EngineObject target, EngineObject intervals)
		{
			if (target == null)
				throw new NullReferenceException("invalid target: null is not allowed");

			unsafe
			{
				var engine = target.Engine.NativeReference;
				var nativeTarget = target.NativeReference;
				var nativeIntervals = intervals.NativeReference;

				var f = Library.GetDelegateForInterfaceFunction<ChopD>(engine, nativeTarget, IFACE, CHOP);
				var result = f(engine, nativeTarget, nativeIntervals);
				if (!result)
				{
					Library.GetError(engine);
				}
			}
		}

		public void Transform(EngineObject target, EngineObject intervals, Transform transform)
		{
			if (target == null)
				throw new NullReferenceException("invalid target: null is not allowed");

			unsafe
			{
				var engine = target.Engine.NativeReference;
				var nativeTarget = target.NativeReference;
				var nativeIntervals = intervals.NativeReference;

				var f = Library.GetDelegateForInterfaceFunction<TransformD>(engine, nativeTarget, IFACE, TRANSFORM);
				// The managed Transform is written into a stack-local voTransform by
				// FromTransform, and only the struct's address crosses to native code, so no
				// pinning is required.
				voTransform tr = new voTransform();
				tr.FromTransform(transform);
				var result = f(engine, nativeTarget, nativeIntervals, &tr);
				if (!result)
				{
					Library.GetError(engine);
				}
			}
		}

		public IInkStrokeSet GetRawStrokes(EngineObject target)
		{
			if (target == null)
				throw new NullReferenceException("invalid target: null is not allowed");

			unsafe
			{
				var engine = target.Engine;
				var nativeEngine = engine.NativeReference;
				var nativeTarget = target.NativeReference;

				var f = Library.GetDelegateForInterfaceFunction<GetRawStrokesD>(nativeEngine, nativeTarget, IFACE, GET_RAW_STROKES);
				// null is the failure value; the pointer is then wrapped directly in InkStrokeSet
				// rather than through EngineObjectFactory, and returned as IInkStrokeSet.
				var result = f(nativeEngine, nativeTarget);
				if (result == null)
				{
					Library.GetError(nativeEngine);
				}
				return new InkStrokeSet(engine, result);
			}
		}

		public InkInterval GetStrokeInterval(EngineObject target, EngineObject stroke)
		{
			if (target == null)
				throw new NullReferenceException("invalid target: null is not allowed");

			unsafe
			{
				var engine = target.Engine;
				var nativeEngine = engine.NativeReference;
				var nativeTarget = target.NativeReference;
				var nativeStroke = stroke.NativeReference;

				var f = Library.GetDelegateForInterfaceFunction<GetStrokeIntervalD>(nativeEngine, nativeTarget, IFACE, GET_STROKE_INTERVAL);
				voInkInterval result = new voInkInterval();
				var r = f(nativeEngine, nativeTarget, nativeStroke, &result);
				if (!r)
				{
					Library.GetError(nativeEngine);
				}
				// Same conversion as GetIntervalAt in IInkIntervalsInvoker: from and to become the
				// begin and end cursors, and any nonzero included byte reads as true.
				var begin = new InkCursor(result.from.stroke, result.from.point, result.from.included != 0);
				var end = new InkCursor(result.to.stroke, result.to.point, result.to.included != 0);
				return new InkInterval(begin, end);
			}
		}

		public long AddTag(EngineObject target, String name, EngineObject intervals, EngineObject data)
		{
			if (target == null)
				throw new NullReferenceException("invalid target: null is not allowed");
			if (name == null)
				throw new NullReferenceException("invalid name: null is not allowed");

			unsafe
			{
				var engine = target.Engine;
				var nativeEngine = engine.NativeReference;
				var nativeTarget = target.NativeReference;
				// Optional arguments: a null intervals or data becomes a null native pointer
				// instead of being dereferenced.
				var nativeIntervals = intervals == null ? null : intervals.NativeReference;
				var nativeData = data == null ? null : data.NativeReference;

				var f = Library.GetDelegateForInterfaceFunction<AddTagD>(nativeEngine, nativeTarget, IFACE, ADD_TAG);

				voString voname = new voString();
				// The name crosses as UTF-8 bytes with a byte count, not a char count: "café" is 4
				// chars but 5 bytes, so byteCount is 5. An empty name gives a zero-length array,
				// which pins to a null pointer with count 0.
				byte[] bytes = Encoding.UTF8.GetBytes(name);
				// voname.bytes points into the pinned array, so the native call and the handling
				// of its result must stay inside this fixed block.
				fixed (byte* ptr = bytes)
				{
					voname.bytes = ptr;
					voname.byteCount = new UIntPtr((uint)bytes.Length);
					// charset is passed as null; -1 is the failure value, and any other result is
					// returned as a long, the same type UpdateTag takes as tagId.
					var result = f(nativeEngine, nativeTarget, null, &voname, nativeIntervals, nativeData);
					if (result == -1)
					{
						Library.GetError(nativeEngine);
					}
					return result;
				}
			}
		}

		public void UpdateTag(EngineObject target, long tagId, EngineObject newIntervals, EngineObject newData)
		{
			if (target == null)
				throw new NullReferenceException("invalid target: null is not allowed");

			unsafe
			{
				var engine = target.Engine;
				var nativeEngine = engine.NativeReference;
				var nativeTarget = target.NativeReference;
				// Like AddTag's optional arguments, a null newIntervals or newData is sent as a
				// null pointer.
				var nativeNewIntervals = newIntervals == null ? null : newIntervals.NativeReference;
				var nativeNewData = newData == null ? null : newData.NativeReference;

				var f = Library.GetDelegateForInterfaceFunction<UpdateTagD>(nativeEngine, nativeTarget, IFACE, UPDATE_TAG);
				var result = f(nativeEngine, nativeTarget, tagId, nativeNewIntervals, nativeNewData);
				if (!result)
				{
					Library.GetError(nativeEngine);
				}
			}
		}

		public int TagLookupCount(EngineObject target, InkTagQuery query)
		{
			if (target == null)
				throw new NullReferenceException("invalid target: null is not allowed");

			unsafe
			{
				var engine = target.Engine;
				var nativeEngine = engine.NativeReference;
				var nativeTarget = target.NativeReference;

				var f = Library.GetDelegateForInterfaceFunction<TagLookupCountD>(nativeEngine, nativeTarget, IFACE, TAG_LOOKUP_COUNT);

				// The query struct is filled field by field: charset stays null, intervals is
				// optional, and the enum mode is sent as its integer value.
				voInkTagQuery tq = new voInkTagQuery();
				tq.id = query.id;
				tq.charset = null;
				tq.intervals = query.intervals == null ? null : query.intervals.NativeReference;
				tq.mode = (int)query.mode;
				int result;
				// The call appears in both branches because the name pointer is valid only while
				// bytes is pinned; a null name is sent as a null pointer with byte count 0.
				if (query.name != null)
				{
					byte[] bytes = Encoding.UTF8.GetBytes(query.name);
					fixed (byte* ptr = bytes)
					{
						tq.name.bytes = ptr;
						tq.name.byteCount = new UIntPtr((uint)bytes.Length);
						result = f(nativeEngine, nativeTarget, &tq);
					}
				}
				else
				{
					tq.name.bytes = null;
					tq.name.byteCount = new UIntPtr(0);
					result = f(nativeEngine, nativeTarget, &tq);
				}
				// -1 is the failure value; any other result, including 0, is returned unchanged.
				if (result == -1)
				{
					Library.GetError(nativeEngine);
				}
				return result;
			}
		}

		public InkTagIterator TagLookup(EngineObject target, InkTagQuery query)
		{
			if (target == null)
				throw new NullReferenceException("invalid target: null is not allowed");

			unsafe
			{
				var engine = target.Engine;
				var nativeEngine = engine.NativeReference;
				var nativeTarget = target.NativeReference;

				var f = Library.GetDelegateForInterfaceFunction<TagLookupD>(nativeEngine, nativeTarget, IFACE, TAG_LOOKUP);

				// Builds exactly the same query as TagLookupCount, so both methods see identical
				// criteria for the same InkTagQuery.
				voInkTagQuery tq = new voInkTagQuery();
				tq.id = query.id;
				tq.charset = null;
				tq.intervals = query.intervals == null ? null : query.intervals.NativeReference;
				tq.mode = (int)query.mode;
				void* result;
				if (query.name != null)
				{
					byte[] bytes = Encoding.UTF8.GetBytes(query.name);
					fixed (byte* ptr = bytes)
					{
						tq.name.bytes = ptr;
						tq.name.byteCount = new UIntPtr((uint)bytes.Length);
						result = f(nativeEngine, nativeTarget, &tq);
					}
				}
				else
				{
					tq.name.bytes = null;
					tq.name.byteCount = new UIntPtr(0);
					result = f(nativeEngine, nativeTarget, &tq);
				}
				if (result == null)
				{
					Library.GetError(nativeEngine);
				}
				// null is the failure value; the native pointer is wrapped directly in
				// InkTagIterator together with the managed engine, without going through
				// EngineObjectFactory.
				return new InkTagIterator(engine, result);
			}
		}

		/// <summary>
		/// Returns the id that names stroke in the target's ink across edits.
		/// </summary>
		public InkStrokeId GetStrokeId(EngineObject target, EngineObject stroke)
		{
			if (target == null)
				throw new NullReferenceException("invalid target: null is not allowed");
			if (stroke == null)
				throw new NullReferenceException("invalid stroke: null is not allowed");

			unsafe
			{
				var nativeEngine = target.Engine.NativeReference;
				var nativeTarget = target.NativeReference;

				var f = Library.GetDelegateForInterfaceFunction<GetStrokeIdD>(nativeEngine, nativeTarget, IFACE, GET_STROKE_ID);
				// Stack-local struct whose address the native call receives; its bytes are then
				// copied into a fresh managed array, so the returned InkStrokeId holds no
				// reference to this stack struct.
				voInkStrokeId id = new voInkStrokeId();
				if (!f(nativeEngine, nativeTarget, stroke.NativeReference, &id))
				{
					Library.GetError(nativeEngine);
				}
				// Ten bytes are read back, which is the length an id needs to hold when passed to
				// GetStrokeFromId.
				byte[] data = new byte[10];
				for (int i = 0; i < data.Length; i++)
				{
					data[i] = id.data[i];
				}
				return new InkStrokeId(data);
			}
		}

		/// <summary>
		/// Returns the stroke of the target's ink that id names, wrapped in its own class.
		/// </summary>
		public InkStroke GetStrokeFromId(EngineObject target, InkStrokeId id)
		{
			if (target == null)
				throw new NullReferenceException("invalid target: null is not allowed");
			if (id == null)
				throw new NullReferenceException("invalid id: null is not allowed");

			unsafe
			{
				var engine = target.Engine;
				var nativeEngine = engine.NativeReference;
				var nativeTarget = target.NativeReference;

				var f = Library.GetDelegateForInterfaceFunction<GetStrokeFromIdD>(nativeEngine, nativeTarget, IFACE, GET_STROKE_FROM_ID);
				voInkStrokeId nativeId = new voInkStrokeId();
				// The copy length comes from id.data; an id produced by GetStrokeId holds 10
				// bytes, the same count read back there.
				for (int i = 0; i < id.data.Length; i++)
				{
					nativeId.data[i] = id.data[i];
				}
				var result = f(nativeEngine, nativeTarget, &nativeId);
				if (result == null)
				{
					Library.GetError(nativeEngine);
				}
				// A null result is the failure value; the factory's object is cast to InkStroke.
				return (InkStroke)EngineObjectFactory.Create(engine, result);
			}
		}
        #region Native Bindings Interaction Declarations

		/// <summary>
		/// All delegates here use Cdecl and take the native engine first and the target second;
		/// bool results are marshalled as one-byte U1 values.
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		[return:MarshalAs(UnmanagedType.U1)]
		unsafe private delegate bool AddListenerD(void* engine, void* target, void* listener);
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		[return:MarshalAs(UnmanagedType.U1)]
		unsafe private delegate bool RemoveListenerD(void* engine, void* target, void* listener);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		[return:MarshalAs(UnmanagedType.U1)]
		unsafe private delegate bool AddStrokeD(void* engine, void* target, void* stroke);
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		[return:MarshalAs(UnmanagedType.U1)]
		unsafe private delegate bool AddStrokeExD(void* engine, void* target, void* stroke, long* tags, int tagCount);
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		[return:MarshalAs(UnmanagedType.U1)]
		unsafe private delegate bool PasteD(void* engine, void* target, void* strokeSet);
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		[return:MarshalAs(UnmanagedType.U1)]
		unsafe private delegate bool EraseD(void* engine, void* target, void* intervals);
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		[return:MarshalAs(UnmanagedType.U1)]
		unsafe private delegate bool ChopD(void* engine, void* target, void* intervals);
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		[return:MarshalAs(UnmanagedType.U1)]
		unsafe private delegate bool TransformD(void* engine, void* target, void* intervals, voTransform* transform);
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		unsafe private delegate void* GetRawStrokesD(void* engine, void* target);
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		[return:MarshalAs(UnmanagedType.U1)]
		unsafe private delegate bool GetStrokeIntervalD(void* engine, void* target, void* stroke, voInkInterval* interval);
		/// <summary>
		/// Returns the tag id as a long, with -1 meaning failure; AddTag passes null for charset on
		/// its only call.
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		unsafe private delegate long AddTagD(void* engine, void* target, void* charset, voString* name, void* intervals, void* data);
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		[return:MarshalAs(UnmanagedType.U1)]
		unsafe private delegate bool UpdateTagD(void* engine, void* target, long tagId, void* newIntervals, void* newData);
		/// <summary>
		/// The count and lookup functions share one query layout, received by pointer to a
		/// stack-local voInkTagQuery.
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		unsafe private delegate int TagLookupCountD(void* engine, void* target, voInkTagQuery* query);
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		unsafe private delegate void* TagLookupD(void* engine, void* target, voInkTagQuery* query);
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		[return:MarshalAs(UnmanagedType.U1)]
		unsafe private delegate bool GetStrokeIdD(void* engine, void* target, void* stroke, voInkStrokeId* ptr_id);
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		unsafe private delegate void* GetStrokeFromIdD(void* engine, void* target, voInkStrokeId* ptr_id);

        #endregion
    }

}
