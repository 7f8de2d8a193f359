/*
 * Object type id used both to create and to register the predictor.
 */
namespace com.gardetix.impl.prediction
{
  public enum VO_PREDICTION_T
  {
    VO_Predictor = 6000, // 0x00001770
  }
}
