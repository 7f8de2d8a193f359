namespace com.gardetix.ink
{
  using System;
  using com.gardetix.geometry;
  using com.gardetix.engine;

  using com.gardetix.impl.engine;
  using com.gardetix.impl.ink;

  /**
   * Represents an object which contains users strokes.
   *
   * @since 2.0
   */

  public sealed class Ink : EngineObject, IVersionable, IInkStrokeSet
  {
    /**
     * Creates an empty set.
     *
     * @since 2.0
     */

    public static Ink Create(Engine engine)
    {
      // The engine is checked before any native call so that a null parent fails here with a
      // message instead of inside the unsafe block.
      if (engine == null)
      {
        throw new NullReferenceException("invalid parent engine: null is not allowed");
      }

      unsafe
      {
        // The native type identifier 3104 must match the one used by the formatted overload below,
        // so both overloads build the same kind of object.
        return new Ink(engine,
                       Library.CreateObject(engine.NativeReference,
                                            3104));
      }
    }

    /**
     * Creates an empty set using the given stroke format.
     *
     * @since 5.23
     */

    public static Ink Create(Engine engine, InkStrokeFormat strokeFormat)
    {
      if (engine == null)
      {
        throw new NullReferenceException("invalid parent engine: null is not allowed");
      }
      if (strokeFormat == null)
      {
        throw new NullReferenceException("invalid stroke format: null is not allowed");
      }

      unsafe
      {
        // The initializer lives on the stack, so its address is only valid for the duration of the
        // CreateObject call below; the native side must not keep the pointer.
        voInkInitializer initializer = new voInkInitializer();
        initializer.strokeFormat = strokeFormat.NativeReference;

        // The size is passed alongside the pointer so the native side can check that the structure
        // layout matches what it expects.
        return new Ink(engine,
                       Library.CreateObject(engine.NativeReference,
                                            3104,
                                            &initializer,
                                            (uint)sizeof(voInkInitializer)));
      }
    }

    // Note: base object implements IVersionable
    private static readonly IVersionableInvoker iVersionableInvoker = new IVersionableInvoker();

    // Note: base object implements IInkStrokeSet
    private static readonly IInkStrokeSetInvoker iInkStrokeSetInvoker = new IInkStrokeSetInvoker();

    /// <summary>
    /// This invoker is shared by all instances because it is static; it carries no per-object
    /// state, and each call passes the target explicitly.
    /// </summary>
    private static readonly IInkInvoker iInkInvoker = new IInkInvoker();

    /**
     * Adds an update listener.
     *
     * @since 2.0
     */

    public void AddListener(InkUpdateListener listener)
    {
      iInkInvoker.AddListener(this, listener);
    }

    /** 
     * Removes an update listener.
     *
     * @since 2.0
     */

    public void RemoveListener(InkUpdateListener listener)
    {
      iInkInvoker.RemoveListener(this, listener);
    }

    /**
     * Gets the history manager.
     *
     * @since 2.0
     */

    public HistoryManager GetHistoryManager()
    {
      return iVersionableInvoker.GetHistoryManager(this);
    }

    /**
     * Locks the object.
     *
     * Use the [[unlock]] function to unlock it.
     *
     * @since 2.0
     */

    public void Lock()
    {
      // Every Lock is meant to be paired with a matching Unlock on the same object.
      iVersionableInvoker.Lock(this);
    }

    /**
     * Unlocks the object.
     *
     * @see [[lock]]
     *
     * @since 2.0
     */

    public void Unlock()
    {
      iVersionableInvoker.Unlock(this);
    }

    /**
     * Gets the number of strokes.
     *
     * @since 2.0
     */

    public int StrokeCount
    {
      get
      {
        return iInkStrokeSetInvoker.GetStrokeCount(this);
      }
    }

    /**
     * Gets the stroke at the specified index.
     *
     * @since 2.0
     */

    public InkStroke GetStrokeAt(int index)
    {
      return iInkStrokeSetInvoker.GetStrokeAt(this, index);
    }

    /**
     * Adds the stroke to the end of the ink.
     *
     * @since 2.0
     */

    public void AddStroke(InkStroke stroke)
    {
      if (stroke == null)
      {
        throw new NullReferenceException("invalid stroke: null is not allowed");
      }

      iInkInvoker.AddStroke(this, stroke);
    }

    /**
     * Adds the stroke to the end of the ink, with the specified tags.
     *
     * @since 2.0
     */

    public void AddStroke(InkStroke stroke, long[] tags)
    {
      if (stroke == null)
      {
        throw new NullReferenceException("invalid stroke: null is not allowed");
      }
      if (tags == null)
      {
        throw new NullReferenceException("invalid tags: null is not allowed");
      }

      iInkInvoker.AddStrokeEx(this, stroke, tags);
    }

    /**
     * Inserts the strokes at the end of the ink.
     *
     * @since 2.0
     */

    public void Paste(IInkStrokeSet strokeSet)
    {
      if (strokeSet == null)
      {
        throw new NullReferenceException("invalid strokeSet: null is not allowed");
      }
      // Only engine-backed sets can be pasted, because the invoker needs a native reference; any
      // other IInkStrokeSet implementation is rejected before the call.
      if (!(strokeSet is EngineObject))
      {
        throw new InvalidObjectException("invalid strokeSet: must be an EngineObject");
      }

      iInkInvoker.Paste(this, (EngineObject)strokeSet);
    }

    /**
     * Erases parts of the ink.
     *
     * @since 2.0
     */

    public void Erase(InkIntervals intervals)
    {
      if (intervals == null)
      {
        throw new NullReferenceException("invalid intervals: null is not allowed");
      }

      iInkInvoker.Erase(this, intervals);
    }

    /**
     * Removes parts of the ink.
     *
     * @since 4.6
     */

    public void Chop(InkIntervals intervals)
    {
      if (intervals == null)
      {
        throw new NullReferenceException("invalid intervals: null is not allowed");
      }

      iInkInvoker.Chop(this, intervals);
    }

    /**
     * Transforms parts of the ink.
     *
     * @since 2.0
     */

    public void Transform(InkIntervals intervals, Transform transform)
    {
      if (intervals == null)
      {
        throw new NullReferenceException("invalid intervals: null is not allowed");
      }

      // The transform is passed through without a null check, unlike the intervals.
      iInkInvoker.Transform(this, intervals, transform);
    }

    /**
     * Gets the set of raw strokes.
     *
     * @since 4.2
     */

    public IInkStrokeSet GetRawStrokes()
    {
      return iInkInvoker.GetRawStrokes(this);
    }

    /**
     * Gets the interval associated with the given stroke.
     *
     * @since 2.0.2
     */

    public InkInterval GetStrokeInterval(InkStroke stroke)
    {
      return iInkInvoker.GetStrokeInterval(this, stroke);
    }

    /**
     * Adds a tag to the ink.
     *
     * No intervals of ink is associated with the tag (see link).
     *
     * @since 2.2
     */

    public long AddTag(string name)
    {
      // Null intervals and null data mean the tag starts with no ink attached to it.
      return iInkInvoker.AddTag(this, name, null, null);
    }

    /**
     * Adds a tag with associated intervals to the ink.
     *
     * @since 2.2
     */

    public long AddTag(string name, InkIntervals intervals)
    {
      return iInkInvoker.AddTag(this, name, intervals, null);
    }

    /**
     * Adds a tag with associated intervals and data to the ink.
     *
     * @since 7.7
     */

    public long AddTag(string name, InkIntervals intervals, EngineObject data)
    {
      return iInkInvoker.AddTag(this, name, intervals, data);
    }

    /**
     * Updates the intervals of a tag.
     *
     * @since 2.2
     */

    public void UpdateTag(long tagId, InkIntervals newIntervals)
    {
      if (newIntervals == null)
      {
        throw new NullReferenceException("newIntervals can't be null");
      }

      // Passing null data here is meant to change the intervals only, leaving any data the tag
      // already has as it is.
      iInkInvoker.UpdateTag(this, tagId, newIntervals, null);
    }

    /**
     * Updates the intervals and data of a tag.
     *
     * At least one of 'newIntervals' and 'newData' is not null.
     *
     * @since 7.7
     */

    public void UpdateTag(long tagId, InkIntervals newIntervals, EngineObject newData)
    {
      // Only the case where both are null is rejected, so either one may be null on its own.
      if (newIntervals == null && newData == null)
      {
        throw new NullReferenceException("newIntervals and newData can't be both null");
      }

      iInkInvoker.UpdateTag(this, tagId, newIntervals, newData);
    }

    /**
     * Searches the ink for intervals of ink with the specified query.
     *
     * Returns the number of results that can be iterated over.
     *
     * @since 2.2
     */

    public int TagLookupCount(InkTagQuery query)
    {
      if (query == null)
      {
        throw new NullReferenceException("invalid query: null is not allowed");
      }

      return iInkInvoker.TagLookupCount(this, query);
    }

    /**
     * Searches the ink for intervals of ink with the specified query.
     *
     * @since 2.2
     */

    public InkTagIterator TagLookup(InkTagQuery query)
    {
      if (query == null)
      {
        throw new NullReferenceException("invalid query: null is not allowed");
      }

      return iInkInvoker.TagLookup(this, query);
    }

    /**
     * Gets the strokeId associated to given stroke.
     *
     * @since 4.4
     */

    public InkStrokeId GetStrokeId(InkStroke stroke)
    {
      return iInkInvoker.GetStrokeId(this, stroke);
    }

    /**
     * Gets the stroke associated to given strokeId.
     *
     * @since 4.4
     */

    public InkStroke GetStrokeFromId(InkStrokeId id)
    {
      return iInkInvoker.GetStrokeFromId(this, id);
    }

    /**
     * Acquires the object.
     *
     * @Since 2.4
     */

    public new Ink Acquire()
    {
      // The base Acquire is called and its result is cast back, so callers keep the concrete Ink
      // type.
      return (Ink)base.Acquire();
    }

    internal unsafe Ink(Engine engine,
                        void* reference) : base(engine, reference) { }
  }
}
