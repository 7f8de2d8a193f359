/*
 * Wraps a native predictor object that belongs to an Engine and exposes its completion list size,
 * prediction list size and prediction-on-completion switch as properties. Each accessor passes the
 * engine's native reference, this object's native reference, a property id and a fixed-size buffer
 * to Library.GetProperty or Library.SetProperty. The Reset methods pass a null buffer with the
 * same size instead. The static constructor calls ServiceInitializer.Initialize, so the factory
 * registration is in place before any Predictor member runs.
 */
using System;
using com.gardetix.engine;
using com.gardetix.impl.engine;
using com.gardetix.impl.prediction;

namespace com.gardetix.prediction
{
  public class Predictor : EngineObject
  {
    public const int DEFAULT_WORD_COMPLETION_LIST_SIZE = 2;
    public const int DEFAULT_WORD_PREDICTION_LIST_SIZE = 2;

    static Predictor()
    {
      impl.prediction.ServiceInitializer.Initialize();
    }

    internal unsafe Predictor(Engine engine, void* reference)
      : base(engine, reference)
    {
    }

    /// <summary>
    /// Asks the native library for a new VO_Predictor object under the engine's reference and wraps
    /// the returned pointer. A null engine throws before any native call is made.
    /// </summary>
    public static unsafe Predictor Create(Engine engine)
    {
      if (engine == null)
        throw new NullReferenceException("invalid parent engine: null is not allowed");
      // VO_PREDICTION_T.VO_Predictor is also the id registered in ServiceInitializer.
      return new Predictor(engine, Library.CreateObject(engine.NativeReference, (int)VO_PREDICTION_T.VO_Predictor));
    }

    public unsafe uint WordCompletionCandidateListSize
    {
      get
      {
        uint size;
        // The native side fills exactly four bytes, which matches the width of uint.
        Library.GetProperty(this.Engine.NativeReference, this.NativeReference, (int)VO_PREDICTOR_PROP.VO_WORD_COMPLETION_CANDIDATE_LIST_SIZE, (void*) &size, 4U);
        return size;
      }
      set
      {
        // The value must be 0 through 20, so 21 throws here and never reaches the native layer.
        if (value > 20U)
          throw new ArgumentException("invalid value: must be <= 20");
        Library.SetProperty(this.Engine.NativeReference, this.NativeReference, (int)VO_PREDICTOR_PROP.VO_WORD_COMPLETION_CANDIDATE_LIST_SIZE, (void*) &value, 4U);
      }
    }

    public unsafe void ResetWordCompletionCandidateListSize()
    {
      Library.SetProperty(this.Engine.NativeReference, this.NativeReference, (int)VO_PREDICTOR_PROP.VO_WORD_COMPLETION_CANDIDATE_LIST_SIZE, (void*) null, 4U);
    }

    public unsafe uint WordPredictionCandidateListSize
    {
      get
      {
        uint size;
        Library.GetProperty(this.Engine.NativeReference, this.NativeReference, (int)VO_PREDICTOR_PROP.VO_WORD_PREDICTION_CANDIDATE_LIST_SIZE, (void*) &size, 4U);
        return size;
      }
      set
      {
        // This check has the same 0 to 20 bound as the completion list size.
        if (value > 20U)
          throw new ArgumentException("invalid value: must be <= 20");
        Library.SetProperty(this.Engine.NativeReference, this.NativeReference, (int)VO_PREDICTOR_PROP.VO_WORD_PREDICTION_CANDIDATE_LIST_SIZE, (void*) &value, 4U);
      }
    }

    public unsafe void ResetWordPredictionCandidateListSize()
    {
      Library.SetProperty(this.Engine.NativeReference, this.NativeReference, (int)VO_PREDICTOR_PROP.VO_WORD_PREDICTION_CANDIDATE_LIST_SIZE, (void*) null, 4U);
    }

    public unsafe bool EnablePredictionOnCompletion
    {
      get
      {
        byte enabled;
        // The flag is held natively as a single byte, and any nonzero byte reads as true.
        Library.GetProperty(this.Engine.NativeReference, this.NativeReference, (int)VO_PREDICTOR_PROP.VO_ENABLE_PREDICTION_ON_COMPLETION, (void*) &enabled, 1U);
        return (int) enabled != 0;
      }
      set
      {
        // The bool becomes the byte 1 or 0, so it fits the one-byte buffer the getter reads.
        byte num = value ? (byte) 1 : (byte) 0;
        Library.SetProperty(this.Engine.NativeReference, this.NativeReference, (int)VO_PREDICTOR_PROP.VO_ENABLE_PREDICTION_ON_COMPLETION, (void*) &num, 1U);
      }
    }

    public unsafe void ResetEnablePredictionOnCompletion()
    {
      Library.SetProperty(this.Engine.NativeReference, this.NativeReference, (int)VO_PREDICTOR_PROP.VO_ENABLE_PREDICTION_ON_COMPLETION, (void*) null, 1U);
    }

    public Predictor Acquire()
    {
      // Narrows the base Acquire result back to Predictor so callers keep the typed properties.
      return (Predictor) base.Acquire();
    }
  }
}
