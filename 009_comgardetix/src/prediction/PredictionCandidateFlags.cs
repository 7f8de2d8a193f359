/*
 * Public candidate flags whose bits equal the internal candidate flag values, with NONE for
 * neither.
 */
using System;

namespace com.gardetix.prediction
{
  [Flags]
  public enum PredictionCandidateFlags
  {
    NONE = 0,
    COMPLETED = 256, // 0x00000100
    PREDICTED = 512, // 0x00000200
  }
}
