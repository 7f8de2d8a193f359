using com.gardetix.engine;

using com.gardetix.impl.engine;
using com.gardetix.impl.ink;

namespace com.gardetix.ink
{
  /**
* Represents a format of ink stroke.
*
* @since 4.6
*/

  public sealed class InkStrokeFormat : EngineObject, IInkStrokeFormat
  {
    // Note: base object implements IInkStrokeFormat
    private static readonly IInkStrokeFormatInvoker iInkStrokeFormatInvoker = new IInkStrokeFormatInvoker();

    /**
* Gets the number of channels.
*
* @since 4.6
*/

    public int ChannelCount
    {
      // A format created by the builder has no setters, and all reads go to the native object.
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
     * Gets the unit of the channel at the given index.
     *
     * @since 4.6
     */

    public string GetChannelUnitAt(int index)
    {
      return iInkStrokeFormatInvoker.GetChannelUnitAt(this, index);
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
     * Gets the lower bound of the channel at the given index.
     *
     * @since 4.6
     */

    public float GetChannelMinAt(int index)
    {
      return iInkStrokeFormatInvoker.GetChannelMinAt(this, index);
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
      // The result is an index usable with the *At accessors above.
      return iInkStrokeFormatInvoker.LookupChannel(this, name);
    }

    /**
     * Acquires the object.
     *
     * @Since 4.6
     */

    public new InkStrokeFormat Acquire()
    {
      return (InkStrokeFormat)base.Acquire();
    }

    internal unsafe InkStrokeFormat(Engine engine,
                        void* reference) : base(engine, reference) { }
  }
}
