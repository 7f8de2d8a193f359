/*
 * Registers the Predictor type with EngineObjectFactory under the VO_Predictor id in the static
 * constructor. Calling the empty Initialize forces that constructor to run before the caller
 * continues.
 */
using com.gardetix.engine;
using com.gardetix.impl.engine;
using com.gardetix.prediction;

namespace com.gardetix.impl.prediction
{
  public sealed class ServiceInitializer
  {
    static ServiceInitializer()
    {
      EngineObjectFactory.Register((int)VO_PREDICTION_T.VO_Predictor, typeof (Predictor));
    }

    private ServiceInitializer()
    {
    }

    public static void Initialize()
    {
    }
  }
}
