using System;
using com.gardetix.engine;

using com.gardetix.impl.engine;
using com.gardetix.impl.ink;

namespace com.gardetix.ink
{
  /**
* Represents a builder for ink stroke formats.
*
* @since 4.6
*/

  public sealed class InkStrokeFormatBuilder : EngineObject, IInkStrokeFormat
  {
    // Note: base object implements IInkStrokeFormat
    private static readonly IInkStrokeFormatInvoker iInkStrokeFormatInvoker = new IInkStrokeFormatInvoker();

    /// <summary>
    /// Reads go through the format invoker and mutations go through this one, matching the split
    /// between IInkStrokeFormat and the builder.
    /// </summary>
    private static readonly IInkStrokeFormatBuilderInvoker iInkStrokeFormatBuilderInvoker = new IInkStrokeFormatBuilderInvoker();

    /** 
* Creates a new instance of the stroke format builder.
*
* @since 4.6
*/

    public static InkStrokeFormatBuilder Create(Engine engine)
    {
      if (engine == null)
      {
        throw new NullReferenceException("invalid engine: null is not allowed");
      }

      unsafe
      {
        void* engineReference = engine.NativeReference;

        // Type identifier 3101 creates the format builder and needs no initializer.
        voInkStrokeFormatBuilder* result =
          (voInkStrokeFormatBuilder*)Library.CreateObject(engineReference, 3101);

        // Creation failure is reported through the engine's error, raised by GetError, before a
        // wrapper is made.
        if (result == null)
        {
          Library.GetError(engineReference);
        }

        return new InkStrokeFormatBuilder(engine, result);
      }
    }

    /**
     * Clears the content of this builder.
     *
     * @since 4.6
     */

    public void Clear()
    {
      iInkStrokeFormatBuilderInvoker.Clear(this);
    }

    /**
     * Adds a channel to the format with.
     *
     * @since 4.6
     */

    public void AddChannel(string name)
    {
      // Channels are indexed in the order they are added; GetChannelNameAt and LookupChannel use
      // that order.
      iInkStrokeFormatBuilderInvoker.AddChannel(this, name);
    }

    /**
     * Gets the number of channels.
     *
     * @since 4.6
     */

    public int ChannelCount
    {
      get
      {
        return iInkStrokeFormatInvoker.GetChannelCount(this);
      }
    }

    /**
     * Gets the name of the channel at the given index.
     *
     * @since 4.6
     */

    public string GetChannelNameAt(int index)
    {
      return iInkStrokeFormatInvoker.GetChannelNameAt(this, index);
    }

    /**
     * Sets the unit of a channel.
     *
     * @since 4.6
     */

    public void SetChannelUnit(string name, string unit)
    {
      // Channel properties are set by name, so the channel must already have been added.
      iInkStrokeFormatBuilderInvoker.SetChannelUnit(this, name, unit);
    }

    /**
     * Gets the unit of the channel at the given index.
     *
     * @since 4.6
     */

    public string GetChannelUnitAt(int index)
    {
      return iInkStrokeFormatInvoker.GetChannelUnitAt(this, index);
    }

    /**
     * Sets the quantization of a channel.
     *
     * @since 4.6
     */

    public void SetChannelQuantization(string name, float quantization)
    {
      iInkStrokeFormatBuilderInvoker.SetChannelQuantization(this, name, quantization);
    }

    /**
     * Gets the quantization of the channel at the given index.
     *
     * @since 4.6
     */

    public float GetChannelQuantizationAt(int index)
    {
      return iInkStrokeFormatInvoker.GetChannelQuantizationAt(this, index);
    }

    /**
     * Sets the lower bound of a channel.
     *
     * @since 4.6
     */

    public void SetChannelMin(string name, float min)
    {
      iInkStrokeFormatBuilderInvoker.SetChannelMin(this, name, min);
    }

    /**
     * Gets the lower bound of the channel at the given index.
     *
     * @since 4.6
     */

    public float GetChannelMinAt(int index)
    {
      return iInkStrokeFormatInvoker.GetChannelMinAt(this, index);
    }

    /**
     * Sets the upper bound of a channel.
     *
     * @since 4.6
     */

    public void SetChannelMax(string name, float max)
    {
      iInkStrokeFormatBuilderInvoker.SetChannelMax(this, name, max);
    }

    /**
     * Gets the upper bound of the channel at the given index.
     *
     * @since 4.6
     */

    public float GetChannelMaxAt(int index)
    {
      return iInkStrokeFormatInvoker.GetChannelMaxAt(this, index);
    }

    /**
     * Sets the sampling rate.
     *
     * @since 4.6
     */

    public void SetSampleRate(float rate, bool uniform)
    {
      // The rate and the uniform flag are set together in one call.
      iInkStrokeFormatBuilderInvoker.SetSampleRate(this, rate, uniform);
    }

    /**
     * Gets the sampling rate of the format.
     *
     * @since 4.6
     */

    public float GetSampleRate()
    {
      return iInkStrokeFormatInvoker.GetSampleRate(this);
    }

    /**
     * Indicates if the format uses uniform sampling.
     *
     * @since 4.6
     */

    public bool IsSampleRateUniform()
    {
      return iInkStrokeFormatInvoker.IsSampleRateUniform(this);
    }

    /**
     * Gets the index of the channel with the given name.
     *
     * @since 4.6
     */

    public int LookupChannel(string name)
    {
      return iInkStrokeFormatInvoker.LookupChannel(this, name);
    }

    /**
     * Creates a format from this builder.
     *
     * @since 4.6
     */

    public InkStrokeFormat CreateStrokeFormat()
    {
      // Later edits to the builder do not affect a format that has already been created.
      return iInkStrokeFormatBuilderInvoker.CreateStrokeFormat(this);
    }

    /**
     * Parses the given string representation of a format.
     *
     * @since 4.6
     */

    public static InkStrokeFormat ParseStrokeFormat(Engine engine, string s)
    {
      // This is static and needs the engine explicitly, because there is no builder instance to
      // supply one.
      return iInkStrokeFormatBuilderInvoker.ParseStrokeFormat(engine, s);
    }

    /**
     * Acquires the object.
     *
     * @Since 4.6
     */

    public new InkStrokeFormatBuilder Acquire()
    {
      return (InkStrokeFormatBuilder)base.Acquire();
    }

    internal unsafe InkStrokeFormatBuilder(Engine engine,
                        void* reference) : base(engine, reference) { }
  }
}
