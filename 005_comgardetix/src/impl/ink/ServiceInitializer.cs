using com.gardetix.impl.engine;
using com.gardetix.ink;

namespace com.gardetix.impl.ink
{
  /// <summary>
  /// Registers the ink object types, so that the objects the engine hands back (strokes, segments,
  /// selections) are wrapped in their own classes. EngineObjectFactory calls Initialize when it
  /// meets an ink type it does not know yet.
  /// </summary>
  public sealed class ServiceInitializer
  {
    /// <summary>
    /// The ids that the ink classes create objects with are 3101, 3103, 3104, 3107, 3109, 3110 and
    /// 3111; each of them is its interface id less 22 (IInkStrokeFormatBuilder 3123, ...,
    /// IInkSelection 3129), which places the other types up to 3108 by their interfaces (3122,
    /// 3124, 3127, 3128, 3130). The tag iterator follows the last primitive.
    /// </summary>
    static ServiceInitializer()
    {
      EngineObjectFactory.Register(3100, typeof(InkStrokeFormat));
      EngineObjectFactory.Register(3101, typeof(InkStrokeFormatBuilder));
      EngineObjectFactory.Register(3102, typeof(InkStroke));
      EngineObjectFactory.Register(3103, typeof(InkStrokeBuilder));
      EngineObjectFactory.Register(3104, typeof(Ink));
      EngineObjectFactory.Register(3105, typeof(InkIntervals));
      EngineObjectFactory.Register(3106, typeof(InkStrokeSet));
      EngineObjectFactory.Register(3107, typeof(InkSelection));
      EngineObjectFactory.Register(3108, typeof(InkSegment));
      EngineObjectFactory.Register(3109, typeof(Glyph));
      EngineObjectFactory.Register(3110, typeof(ArcPrimitive));
      EngineObjectFactory.Register(3111, typeof(LinePrimitive));
      EngineObjectFactory.Register(3112, typeof(InkTagIterator));
    }

    private ServiceInitializer()
    {
    }

    /// <summary>
    /// Empty on purpose: calling it forces the static constructor to run.
    /// </summary>
    public static void Initialize()
    {
    }
  }
}
