namespace com.gardetix.impl.prediction
{
  public enum VO_PREDICTOR_PROP
  {
    /// <summary>
    /// Consecutive ids.
    /// </summary>
    VO_WORD_COMPLETION_CANDIDATE_LIST_SIZE = 393216000, // 0x17708300
    VO_WORD_PREDICTION_CANDIDATE_LIST_SIZE = 393216001, // 0x17708301
    VO_ENABLE_PREDICTION_ON_COMPLETION = 393216002, // 0x17708302
  }
}
