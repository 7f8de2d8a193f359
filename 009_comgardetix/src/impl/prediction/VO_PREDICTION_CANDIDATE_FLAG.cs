/*
 * Bit flags marking a candidate as completed or predicted.
 */
using System;

namespace com.gardetix.impl.prediction
{
  [Flags]
  public enum VO_PREDICTION_CANDIDATE_FLAG
  {
    COMPLETED = 256, // 0x00000100
    PREDICTED = 512, // 0x00000200
  }
}
