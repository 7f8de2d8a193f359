using System;
using com.gardetix.engine;
using com.gardetix.geometry;

using com.gardetix.impl.engine;
using com.gardetix.impl.ink;

namespace com.gardetix.ink
{
  /**
* Represents a builder for ink strokes.
*
* @since 4.6
*/

  public sealed class InkStrokeBuilder : EngineObject, IInkStroke
  {
    /**
   * Creates a new instance of InkStrokeBuilder.
   *
   * @since 4.6
   */

    public static InkStrokeBuilder Create(InkStrokeFormat format)
    {
      if (format == null)
      {
        throw new NullReferenceException("invalid format: null is not allowed");
      }

      unsafe
      {
        // The builder is created in the engine that owns the format, so the stroke and its format
        // always share one engine.
        Engine engine = format.Engine;
        void* engineReference = engine.NativeReference;

        voInkStrokeBuilderInitializer1 strokeBuilderInitializer = new voInkStrokeBuilderInitializer1();
        strokeBuilderInitializer.strokeFormat = format.NativeReference;

        // Type identifier 3103 selects the stroke builder object; the initializer must be of type
        // voInkStrokeBuilderInitializer1 to match this size.
        voInkStrokeBuilder* result =
          (voInkStrokeBuilder*)Library.CreateObject(engineReference, 3103,
          &strokeBuilderInitializer,
          (uint)sizeof(voInkStrokeBuilderInitializer1));

        // A null result means creation failed; GetError is expected to raise the engine's error as
        // an exception before a wrapper is built around a null reference.
        if (result == null)
        {
          Library.GetError(engineReference);
        }

        return new InkStrokeBuilder(engine, result);
      }
    }

    // Note: base object implements IInkStroke
    private static readonly IInkStrokeInvoker iInkStrokeInvoker = new IInkStrokeInvoker();

    /// <summary>
    /// Stroke reading goes through iInkStrokeInvoker, and building operations such as Clear,
    /// AddSample and CreateStroke go through this invoker.
    /// </summary>
    private static readonly IInkStrokeBuilderInvoker iInkStrokeBuilderInvoker = new IInkStrokeBuilderInvoker();

    /**
     * Gets the format of the stroke.
     *
     * @since 4.6
     */

    public InkStrokeFormat Format
    {
      get
      {
        return iInkStrokeInvoker.GetFormat(this);
      }
    }

    /**
     * Gets the timestamp of the stroke.
     *
     * @since 4.6
     */

    public long Timestamp
    {
      get
      {
        return iInkStrokeInvoker.GetTimestamp(this);
      }
    }

    /**
     * Indicates if the first sample of the stroke was explicitly added.
     *
     * @since 4.6
     */

    public bool FirstPointIncluded
    {
      get
      {
        return iInkStrokeInvoker.IsFirstPointIncluded(this);
      }
    }

    /**
     * Indicates if the last sample of the stroke was explicitly added.
     *
     * @since 4.6
     */

    public bool LastPointIncluded
    {
      get
      {
        return iInkStrokeInvoker.IsLastPointIncluded(this);
      }
    }

    /**
     * Indicates if the first point of the stroke corresponds to a pen down.
     *
     * @since 4.6
     */

    public bool FirstPointPenDown
    {
      get
      {
        return iInkStrokeInvoker.IsFirstPointPenDown(this);
      }
    }

    /**
     * Indicates if the last point of the stroke corresponds to a pen up.
     *
     * @since 4.6
     */

    public bool LastPointPenUp
    {
      get
      {
        return iInkStrokeInvoker.IsLastPointPenUp(this);
      }
    }

    /**
     * Clears the content of this stroke.
     *
     * @since 4.6
     */

    public void Clear()
    {
      iInkStrokeBuilderInvoker.Clear(this);
    }

    /**
     * Adds a sample to the stroke.
     *
     * @since 4.6
     */

    public void AddSample(object[] values)
    {
      // Each array is one sample, and its values are expected in the format's channel order.
      iInkStrokeBuilderInvoker.AddSample(this, values);
    }

    /**
     * Adds a sample to the stroke as float values.
     *
     * @since 4.6
     */

    public void AddSample(float[] values)
    {
      iInkStrokeBuilderInvoker.AddSample(this, values);
    }

    /**
     * Gets the number of samples in this stroke..
     *
     * @since 4.6
     */

    public int SampleCount
    {
      get
      {
        return iInkStrokeInvoker.GetSampleCount(this);
      }
    }

    /**
     * Gets the positions at the given sample index.
     *
     * @since 4.6
     */

    public void GetPoints(int sampleOffset,
                          int sampleCount,
                          float[] xValues, int xOffset, int xStride,
                          float[] yValues, int yOffset, int yStride)
    {
      iInkStrokeInvoker.GetPoints(this, sampleOffset, sampleCount, xValues, xOffset, xStride, yValues, yOffset, yStride);
    }

    /**
     * Gets the positions at the given sample index.
     *
     * @since 4.6
     */

    public void GetPoints(int sampleOffset,
                          int sampleCount,
                          Point[] points)
    {
      iInkStrokeInvoker.GetPoints(this, sampleOffset, sampleCount, points);
    }

    /**
     * Gets all the positions in this stroke..
     *
     * @since 4.6
     */

    public Point[] GetPoints()
    {
      // SampleCount is read once to size the array; if samples are added between this read and the
      // copy, the extra samples are left out.
      Point[] values = new Point[SampleCount];
      // This copies from sample 0 up to the array length, for example 5 samples fill points 0 to
      // 4.
      iInkStrokeInvoker.GetPoints(this, 0, values.Length, values);

      return values;
    }

    /**
     * Gets the values of a given channel.
     *
     * The source channel values are converted if needed.
     *
     * @since 4.6
     */

    public void GetValuesAsFloat(int channelIndex,
                                 int sampleOffset,
                                 int sampleCount,
                                 float[] values, int offset, int stride)
    {
      // The stride sets the spacing between written values: with offset 1 and stride 3, values
      // land at 1, 4, 7, and so on, which lets several channels share one interleaved array.
      iInkStrokeInvoker.GetValuesAsFloat(this, channelIndex, sampleOffset, sampleCount, values, offset, stride);
    }

    /**
     * Gets the values of a given channel.
     *
     * The source channel values are converted if needed.
     *
     * @since 4.6
     */

    public float[] GetValuesAsFloat(int channelIndex)
    {
      float[] values = new float[SampleCount];
      // A stride of 1 and an offset of 0 give one value per element, packed densely from the start
      // of the array.
      iInkStrokeInvoker.GetValuesAsFloat(this, channelIndex, 0, values.Length, values, 0, 1);

      return values;
    }

    /**
     * Gets the values of a given channel.
     *
     * The source channel values are converted if needed.
     *
     * @since 4.11
     */

    public void GetValuesAsInt(int channelIndex,
                               int sampleOffset,
                               int sampleCount,
                               int[] values, int offset, int stride)
    {
      iInkStrokeInvoker.GetValuesAsInt32(this, channelIndex, sampleOffset, sampleCount, values, offset, stride);
    }

    /**
     * Gets the values of a given channel.
     *
     * The source channel values are converted if needed.
     *
     * @since 4.11
     */

    public int[] GetValuesAsInt(int channelIndex)
    {
      int[] values = new int[SampleCount];
      iInkStrokeInvoker.GetValuesAsInt32(this, channelIndex, 0, values.Length, values, 0, 1);

      return values;
    }

    /**
     * Gets the values of a given channel.
     *
     * The source channel values are converted if needed.
     *
     * @since 4.11
     */

    public void GetValuesAsLong(int channelIndex,
                               int sampleOffset,
                               int sampleCount,
                               long[] values, int offset, int stride)
    {
      iInkStrokeInvoker.GetValuesAsInt64(this, channelIndex, sampleOffset, sampleCount, values, offset, stride);
    }

    /**
     * Gets the values of a given channel.
     *
     * The source channel values are converted if needed.
     *
     * @since 4.11
     */

    public long[] GetValuesAsLong(int channelIndex)
    {
      long[] values = new long[SampleCount];
      iInkStrokeInvoker.GetValuesAsInt64(this, channelIndex, 0, values.Length, values, 0, 1);

      return values;
    }

    /**
     * Creates a final stroke from this strke builder.
     *
     * @since 4.6
     */

    public InkStroke CreateStroke()
    {
      // The builder stays usable after this call; use Clear to start another stroke.
      return iInkStrokeBuilderInvoker.CreateStroke(this);
    }

    /**
     * Acquires the object.
     *
     * @Since 4.6
     */

    public new InkStrokeBuilder Acquire()
    {
      return (InkStrokeBuilder)base.Acquire();
    }

    internal unsafe InkStrokeBuilder(Engine engine,
                        void* reference) : base(engine, reference) { }
  }

  /**
* Represents an ink stroke.
*
* @since 4.6
*/

  public class InkStroke : EngineObject, IInkStroke
  {
    // Note: base object implements IInkStroke
    private static readonly IInkStrokeInvoker iInkStrokeInvoker = new IInkStrokeInvoker();

    /**
     * Gets the format of the stroke.
     *
     * @since 4.6
     */

    public InkStrokeFormat Format
    {
      get
      {
        return iInkStrokeInvoker.GetFormat(this);
      }
    }

    /**
     * Gets the timestamp of the stroke.
     *
     * @since 4.6
     */

    public long Timestamp
    {
      get
      {
        return iInkStrokeInvoker.GetTimestamp(this);
      }
    }

    /**
     * Indicates if the first sample of the stroke was explicitly added.
     *
     * @since 4.6
     */

    public bool FirstPointIncluded
    {
      get
      {
        return iInkStrokeInvoker.IsFirstPointIncluded(this);
      }
    }

    /**
     * Indicates if the last sample of the stroke was explicitly added.
     *
     * @since 4.6
     */

    public bool LastPointIncluded
    {
      get
      {
        return iInkStrokeInvoker.IsLastPointIncluded(this);
      }
    }

    /**
     * Indicates if the first point of the stroke corresponds to a pen down.
     *
     * @since 4.6
     */

    public bool FirstPointPenDown
    {
      get
      {
        return iInkStrokeInvoker.IsFirstPointPenDown(this);
      }
    }

    /**
     * Indicates if the last point of the stroke corresponds to a pen up.
     *
     * @since 4.6
     */

    public bool LastPointPenUp
    {
      get
      {
        return iInkStrokeInvoker.IsLastPointPenUp(this);
      }
    }


    /**
     * Gets the number of samples in this stroke..
     *
     * @since 4.6
     */

    public int SampleCount
    {
      get
      {
        return iInkStrokeInvoker.GetSampleCount(this);
      }
    }

    /**
     * Gets the positions at the given sample index.
     *
     * @since 4.6
     */

    public void GetPoints(int sampleOffset,
                          int sampleCount,
                          float[] xValues, int xOffset, int xStride,
                          float[] yValues, int yOffset, int yStride)
    {
      iInkStrokeInvoker.GetPoints(this, sampleOffset, sampleCount, xValues, xOffset, xStride, yValues, yOffset, yStride);
    }

    /**
     * Gets the positions at the given sample index.
     *
     * @since 4.6
     */

    public void GetPoints(int sampleOffset,
                          int sampleCount,
                          Point[] points)
    {
      iInkStrokeInvoker.GetPoints(this, sampleOffset, sampleCount, points);
    }

    /**
     * Gets all the positions in this stroke..
     *
     * @since 4.6
     */

    public Point[] GetPoints()
    {
      // The array is sized from SampleCount, so an empty stroke returns an empty array.
      Point[] values = new Point[SampleCount];
      iInkStrokeInvoker.GetPoints(this, 0, values.Length, values);

      return values;
    }

    /**
     * Gets the values of a given channel.
     *
     * The source channel values are converted if needed.
     *
     * @since 4.6
     */

    public void GetValuesAsFloat(int channelIndex,
                                 int sampleOffset,
                                 int sampleCount,
                                 float[] values, int offset, int stride)
    {
      iInkStrokeInvoker.GetValuesAsFloat(this, channelIndex, sampleOffset, sampleCount, values, offset, stride);
    }

    /**
     * Gets the values of a given channel.
     *
     * The source channel values are converted if needed.
     *
     * @since 4.6
     */

    public float[] GetValuesAsFloat(int channelIndex)
    {
      // The array length comes from SampleCount, and values are written densely from index 0.
      float[] values = new float[SampleCount];
      iInkStrokeInvoker.GetValuesAsFloat(this, channelIndex, 0, values.Length, values, 0, 1);

      return values;
    }

    /**
     * Gets the values of a given channel.
     *
     * The source channel values are converted if needed.
     *
     * @since 4.11
     */

    public void GetValuesAsInt(int channelIndex,
                               int sampleOffset,
                               int sampleCount,
                               int[] values, int offset, int stride)
    {
      iInkStrokeInvoker.GetValuesAsInt32(this, channelIndex, sampleOffset, sampleCount, values, offset, stride);
    }

    /**
     * Gets the values of a given channel.
     *
     * The source channel values are converted if needed.
     *
     * @since 4.11
     */

    public int[] GetValuesAsInt(int channelIndex)
    {
      int[] values = new int[SampleCount];
      iInkStrokeInvoker.GetValuesAsInt32(this, channelIndex, 0, values.Length, values, 0, 1);

      return values;
    }

    /**
     * Gets the values of a given channel.
     *
     * The source channel values are converted if needed.
     *
     * @since 4.11
     */

    public void GetValuesAsLong(int channelIndex,
                               int sampleOffset,
                               int sampleCount,
                               long[] values, int offset, int stride)
    {
      iInkStrokeInvoker.GetValuesAsInt64(this, channelIndex, sampleOffset, sampleCount, values, offset, stride);
    }

    /**
     * Gets the values of a given channel.
     *
     * The source channel values are converted if needed.
     *
     * @since 4.11
     */

    public long[] GetValuesAsLong(int channelIndex)
    {
      long[] values = new long[SampleCount];
      iInkStrokeInvoker.GetValuesAsInt64(this, channelIndex, 0, values.Length, values, 0, 1);

      return values;
    }

    /**
     * Acquires the object.
     *
     * @Since 4.6
     */

    public new InkStroke Acquire()
    {
      return (InkStroke)base.Acquire();
    }

    internal unsafe InkStroke(Engine engine,
                        void* reference) : base(engine, reference) { }
  }
}
