/*
 * Wraps a native general selection interface in the same pattern as the ink-selection wrapper.
 * Each method checks arguments for null, takes the engine pointer from target, looks up one
 * function of IFACE by index, copies any geometry into native structs, calls it, and hands a
 * failure result to Library.GetError. The selection can be changed by a rectangle, a polygon or a
 * circle, set to all or none, or merged with another selection through Combine. Change listeners
 * can also be added and removed. No state is kept, and IsEmpty is the one query, using an int
 * result instead of a bool.
 */
using com.gardetix.engine;
using com.gardetix.impl.engine;
using com.gardetix.impl.geometry;
using com.gardetix.ink;
using com.gardetix.geometry;
using System;
using System.Runtime.InteropServices;

namespace com.gardetix.impl.ink
{
  public class ISelectionInvoker
  {
    /// <summary>
    /// Interface id paired with each function index below. It differs from the ink-selection
    /// interface id, so the indexes here refer to a separate native function table.
    /// </summary>
    private const int IFACE = 3121;

    /// <summary>
    /// Function indexes within IFACE; each method uses exactly one of them.
    /// </summary>
    private const int ADD_CHANGE_LISTENER = 0;
    private const int REMOVE_CHANGE_LISTENER = 1;
    private const int SELECT_RECTANGLE = 2;
    private const int SELECT_POLYGON = 3;
    private const int SELECT_CIRCLE = 4;
    private const int SELECT_ALL = 5;
    private const int SELECT_NONE = 6;
    private const int COMBINE = 7;
    private const int IS_EMPTY = 8;


    /// <summary>
    /// Registers the listener by its native reference. Only target supplies the engine pointer used
    /// for the lookup and for error reporting.
    /// </summary>
    public unsafe void AddChangeListener(EngineObject target, EngineObject listener)
    {
      if (target == null)
      {
        throw new NullReferenceException("invalid target: null is not allowed");
      }
      if (listener == null)
      {
        throw new NullReferenceException("invalid listener: null is not allowed");
      }

      void* c_engine = target.Engine.NativeReference;
      void* c_target = target.NativeReference;
      void* c_listener = listener.NativeReference;

      AddChangeListenerD addChangeListener = Library.GetDelegateForInterfaceFunction<AddChangeListenerD>(c_engine, c_target, IFACE, ADD_CHANGE_LISTENER);
      bool ret = addChangeListener(c_engine, c_target, c_listener);
      if (!ret)
      {
        Library.GetError(c_engine);
      }
    }

    /// <summary>
    /// Mirrors AddChangeListener, with the same argument checks and pointer passing, but calls
    /// REMOVE_CHANGE_LISTENER.
    /// </summary>
    public unsafe void RemoveChangeListener(EngineObject target, EngineObject listener)
    {
      if (target == null)
      {
        throw new NullReferenceException("invalid target: null is not allowed");
      }
      if (listener == null)
      {
        throw new NullReferenceException("invalid listener: null is not allowed");
      }

      void* c_engine = target.Engine.NativeReference;
      void* c_target = target.NativeReference;
      void* c_listener = listener.NativeReference;

      RemoveChangeListenerD removeChangeListener = Library.GetDelegateForInterfaceFunction<RemoveChangeListenerD>(c_engine, c_target, IFACE, REMOVE_CHANGE_LISTENER);
      bool ret = removeChangeListener(c_engine, c_target, c_listener);
      if (!ret)
      {
        Library.GetError(c_engine);
      }
    }

    /// <summary>
    /// Copies x, y, width and height into a voRectangle on the stack. There is no sign check, so a
    /// negative width reaches native code unchanged.
    /// </summary>
    public unsafe void SelectRectangle(EngineObject target, global::com.gardetix.geometry.Rectangle rectangle, global::com.gardetix.ink.SelectionModifier modifier)
    {
      if (target == null)
      {
        throw new NullReferenceException("invalid target: null is not allowed");
      }
      if (rectangle == null)
      {
        throw new NullReferenceException("invalid rectangle: null is not allowed");
      }

      void* c_engine = target.Engine.NativeReference;
      void* c_target = target.NativeReference;

      SelectRectangleD selectRectangle = Library.GetDelegateForInterfaceFunction<SelectRectangleD>(c_engine, c_target, IFACE, SELECT_RECTANGLE);
      voRectangle c_rectangle = new voRectangle();
      c_rectangle.x = rectangle.x;
      c_rectangle.y = rectangle.y;
      c_rectangle.width = rectangle.width;
      c_rectangle.height = rectangle.height;
      bool ret = selectRectangle(c_engine, c_target, &c_rectangle, (int)modifier);
      if (!ret)
      {
        Library.GetError(c_engine);
      }
    }

    /// <summary>
    /// All validation runs before the engine pointer is read or any native lookup happens, so a bad
    /// vertex array fails without touching the engine.
    /// </summary>
    public unsafe void SelectPolygon(EngineObject target, global::com.gardetix.geometry.Point[] vertices, global::com.gardetix.ink.SelectionModifier modifier)
    {
      if (target == null)
      {
        throw new NullReferenceException("invalid target: null is not allowed");
      }
      if (vertices == null)
      {
        throw new NullReferenceException("invalid vertices: null is not allowed");
      }
      // Two vertices throw ArgumentException; three is the smallest count accepted.
      if (vertices.Length < 3)
      {
        throw new ArgumentException("invalid vertices: a polygon must have at least 3 vertices");
      }
      // Every element is checked first, so the copy loop below can dereference each one without
      // failing partway through. The message names the index, for example vertices[2].
      for (int i = 0; i < vertices.Length; i++)
      {
        if (vertices[i] == null)
        {
          throw new NullReferenceException("invalid vertices[" + i + "]: null is not allowed");
        }
      }

      void* c_engine = target.Engine.NativeReference;
      void* c_target = target.NativeReference;

      SelectPolygonD selectPolygon = Library.GetDelegateForInterfaceFunction<SelectPolygonD>(c_engine, c_target, IFACE, SELECT_POLYGON);
      // Native code takes a pointer plus a count rather than managed Point objects, so the
      // coordinates are copied into one contiguous voPoint array.
      voPoint[] c_vertices = new voPoint[vertices.Length];
      for (int i = 0; i < vertices.Length; i++)
      {
        c_vertices[i] = new voPoint();
        c_vertices[i].x = vertices[i].x;
        c_vertices[i].y = vertices[i].y;
      }
      // Pins the array for the call. The count passed is vertices.Length, for example 4 for a
      // quadrilateral.
      fixed(voPoint* c_vertices_0 = c_vertices)
      {
        bool ret = selectPolygon(c_engine, c_target, c_vertices_0, vertices.Length, (int)modifier);
        if (!ret)
        {
          Library.GetError(c_engine);
        }
      }
    }

    /// <summary>
    /// Copies the circle's centre and radius into a voCircle on the stack and passes its address
    /// with the modifier.
    /// </summary>
    public unsafe void SelectCircle(EngineObject target, global::com.gardetix.geometry.Circle circle, global::com.gardetix.ink.SelectionModifier modifier)
    {
      if (target == null)
      {
        throw new NullReferenceException("invalid target: null is not allowed");
      }
      if (circle == null)
      {
        throw new NullReferenceException("invalid circle: null is not allowed");
      }

      void* c_engine = target.Engine.NativeReference;
      void* c_target = target.NativeReference;

      SelectCircleD selectCircle = Library.GetDelegateForInterfaceFunction<SelectCircleD>(c_engine, c_target, IFACE, SELECT_CIRCLE);
      voCircle c_circle = new voCircle();
      c_circle.cx = circle.cx;
      c_circle.cy = circle.cy;
      c_circle.r = circle.r;
      bool ret = selectCircle(c_engine, c_target, &c_circle, (int)modifier);
      if (!ret)
      {
        Library.GetError(c_engine);
      }
    }

    /// <summary>
    /// Takes no modifier; only the engine and target pointers are passed.
    /// </summary>
    public unsafe void SelectAll(EngineObject target)
    {
      if (target == null)
      {
        throw new NullReferenceException("invalid target: null is not allowed");
      }

      void* c_engine = target.Engine.NativeReference;
      void* c_target = target.NativeReference;

      SelectAllD selectAll = Library.GetDelegateForInterfaceFunction<SelectAllD>(c_engine, c_target, IFACE, SELECT_ALL);
      bool ret = selectAll(c_engine, c_target);
      if (!ret)
      {
        Library.GetError(c_engine);
      }
    }

    /// <summary>
    /// Like SelectAll, takes no modifier and reports a false result through Library.GetError.
    /// </summary>
    public unsafe void SelectNone(EngineObject target)
    {
      if (target == null)
      {
        throw new NullReferenceException("invalid target: null is not allowed");
      }

      void* c_engine = target.Engine.NativeReference;
      void* c_target = target.NativeReference;

      SelectNoneD selectNone = Library.GetDelegateForInterfaceFunction<SelectNoneD>(c_engine, c_target, IFACE, SELECT_NONE);
      bool ret = selectNone(c_engine, c_target);
      if (!ret)
      {
        Library.GetError(c_engine);
      }
    }

    /// <summary>
    /// Combines other into target under the given modifier. other is passed by its native reference
    /// rather than copied.
    /// </summary>
    public unsafe void Combine(EngineObject target, EngineObject other, global::com.gardetix.ink.SelectionModifier modifier)
    {
      if (target == null)
      {
        throw new NullReferenceException("invalid target: null is not allowed");
      }
      if (other == null)
      {
        throw new NullReferenceException("invalid other: null is not allowed");
      }

      void* c_engine = target.Engine.NativeReference;
      void* c_target = target.NativeReference;
      void* c_other = other.NativeReference;

      CombineD combine = Library.GetDelegateForInterfaceFunction<CombineD>(c_engine, c_target, IFACE, COMBINE);
      bool ret = combine(c_engine, c_target, c_other, (int)modifier);
      if (!ret)
      {
        Library.GetError(c_engine);
      }
    }

    /// <summary>
    /// The native call returns an int with three meanings. -1 is an error and goes to
    /// Library.GetError, 1 means empty, and any other value, such as 0, gives false. If GetError
    /// returns, the -1 case also yields false.
    /// </summary>
    public unsafe bool IsEmpty(EngineObject target)
    {
      if (target == null)
      {
        throw new NullReferenceException("invalid target: null is not allowed");
      }

      void* c_engine = target.Engine.NativeReference;
      void* c_target = target.NativeReference;

      IsEmptyD isEmpty = Library.GetDelegateForInterfaceFunction<IsEmptyD>(c_engine, c_target, IFACE, IS_EMPTY);
      int ret = isEmpty(c_engine, c_target);
      if (ret == -1)
      {
        Library.GetError(c_engine);
      }
      return ret == 1;
    }


    /// <summary>
    /// Native entry-point signatures, all cdecl. The bool returns are marshaled as one byte, where
    /// 0 means false and nonzero means true.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    [return:MarshalAs(UnmanagedType.U1)]
    private unsafe delegate bool AddChangeListenerD(void* engine, void* target, void* listener);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    [return:MarshalAs(UnmanagedType.U1)]
    private unsafe delegate bool CombineD(void* engine, void* target, void* other, int modifier);

    /// <summary>
    /// Returns a plain int rather than a marshaled bool so that the -1 error value can be told
    /// apart from false.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    private unsafe delegate int IsEmptyD(void* engine, void* target);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    [return:MarshalAs(UnmanagedType.U1)]
    private unsafe delegate bool RemoveChangeListenerD(void* engine, void* target, void* listener);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    [return:MarshalAs(UnmanagedType.U1)]
    private unsafe delegate bool SelectAllD(void* engine, void* target);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    [return:MarshalAs(UnmanagedType.U1)]
    private unsafe delegate bool SelectCircleD(void* engine, void* target, voCircle* circle, int modifier);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    [return:MarshalAs(UnmanagedType.U1)]
    private unsafe delegate bool SelectNoneD(void* engine, void* target);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    [return:MarshalAs(UnmanagedType.U1)]
    private unsafe delegate bool SelectPolygonD(void* engine, void* target, voPoint* vertices, int vertexCount, int modifier);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    [return:MarshalAs(UnmanagedType.U1)]
    private unsafe delegate bool SelectRectangleD(void* engine, void* target, voRectangle* rectangle, int modifier);
  }
}
