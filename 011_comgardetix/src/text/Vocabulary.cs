/*
 * Exposes the tuning settings of a native vocabulary object as properties. Each getter reads a
 * value of a fixed byte size into a local through Library.GetProperty with a property id. Each
 * setter checks the value and writes it with Library.SetProperty. Each Reset method sends a null
 * value pointer for its id. Float settings reject NaN and infinities, and enum settings are stored
 * as UInt32.
 */
using com.gardetix.impl.engine;
using com.gardetix.impl.text;
using System;

namespace com.gardetix.text {
	/// <summary>
	/// Abstract; instances come through the internal constructor, which hands the engine and native
	/// reference to LinguisticKnowledge.
	/// </summary>
	public abstract class Vocabulary : LinguisticKnowledge {
		public System.Single FrequencyScale {
			get {
				System.Single frequencyScale;
				unsafe {
					// The property id selects the native setting, and SizeofFloat gives how many
					// bytes are written into frequencyScale.
					Library.GetProperty(Engine.NativeReference, NativeReference, (int)VO_VOCABULARY_PROP.VO_FREQUENCY_SCALE, &frequencyScale, FormatHelpers.SizeofFloat);
				}

				return frequencyScale;
			}

			set {
				if (System.Single.IsNaN(value))
					throw new System.ArgumentException("invalid frequency: NaN is not allowed");

				if (System.Single.IsInfinity(value))
					throw new System.ArgumentException("invalid frequency: infinitely large magnitude is not allowed");

				// Zero and negative values are rejected, so only finite values above 0 reach
				// native code.
				if (value <= 0.0f)
					throw new System.ArgumentException("invalid value: must be a strictly positive float value");

				unsafe {
					Library.SetProperty(Engine.NativeReference, NativeReference, (int)VO_VOCABULARY_PROP.VO_FREQUENCY_SCALE, &value, FormatHelpers.SizeofFloat);
				}
			}
		}

		public void ResetFrequencyScale() {
			unsafe {
				// A reset is sent as a null value pointer with the usual size, the same pattern
				// every Reset method here follows.
				Library.SetProperty(Engine.NativeReference, NativeReference, (int)VO_VOCABULARY_PROP.VO_FREQUENCY_SCALE, null, FormatHelpers.SizeofFloat);
			}
		}

		public System.Single ReservedRecognitionPaths {
			get {
				System.Single reservedRecognitionPaths;
				unsafe {
					Library.GetProperty(Engine.NativeReference, NativeReference, (int)VO_VOCABULARY_PROP.VO_RESERVED_RECOGNITION_PATHS, &reservedRecognitionPaths, FormatHelpers.SizeofFloat);
				}

				return reservedRecognitionPaths;
			}

			set {
				if (System.Single.IsNaN(value))
					throw new System.ArgumentException("invalid frequency: NaN is not allowed");

				if (System.Single.IsInfinity(value))
					throw new System.ArgumentException("invalid frequency: infinitely large magnitude is not allowed");

				// Path settings take a share between 0 and 1 inclusive; both 0.0f and 1.0f pass.
				if (value < 0.0f || value > 1.0f)
					throw new System.ArgumentException("invalid value: must lie in the 0.0f ... 1.0f range");

				unsafe {
					Library.SetProperty(Engine.NativeReference, NativeReference, (int)VO_VOCABULARY_PROP.VO_RESERVED_RECOGNITION_PATHS, &value, FormatHelpers.SizeofFloat);
				}
			}
		}

		public void ResetReservedRecognitionPaths() {
			unsafe {
				Library.SetProperty(Engine.NativeReference, NativeReference, (int)VO_VOCABULARY_PROP.VO_RESERVED_RECOGNITION_PATHS, null, FormatHelpers.SizeofFloat);
			}
		}

		public System.Single RecognitionPathLimit {
			get {
				System.Single recognitionPathLimit;
				unsafe {
					Library.GetProperty(Engine.NativeReference, NativeReference, (int)VO_VOCABULARY_PROP.VO_RECOGNITION_PATH_LIMIT, &recognitionPathLimit, FormatHelpers.SizeofFloat);
				}

				return recognitionPathLimit;
			}

			set {
				if (System.Single.IsNaN(value))
					throw new System.ArgumentException("invalid frequency: NaN is not allowed");

				if (System.Single.IsInfinity(value))
					throw new System.ArgumentException("invalid frequency: infinitely large magnitude is not allowed");

				if (value < 0.0f || value > 1.0f)
					throw new System.ArgumentException("invalid value: must lie in the 0.0f ... 1.0f range");

				unsafe {
					Library.SetProperty(Engine.NativeReference, NativeReference, (int)VO_VOCABULARY_PROP.VO_RECOGNITION_PATH_LIMIT, &value, FormatHelpers.SizeofFloat);
				}
			}
		}

		public void ResetRecognitionPathLimit() {
			unsafe {
				Library.SetProperty(Engine.NativeReference, NativeReference, (int)VO_VOCABULARY_PROP.VO_RECOGNITION_PATH_LIMIT, null, FormatHelpers.SizeofFloat);
			}
		}

		public CasingScheme CasingScheme {
			get {
				System.UInt32 scheme;
				unsafe {
					Library.GetProperty(Engine.NativeReference, NativeReference, (int)VO_VOCABULARY_PROP.VO_CASING_SCHEME, &scheme, FormatHelpers.SizeofUInt32);
				}

				// The raw UInt32 is cast to the enum without checking that it names a defined
				// member.
				return (CasingScheme)scheme;
			}

			set {
				// The enum is converted to UInt32 so the written value matches the size given by
				// FormatHelpers.SizeofUInt32.
				var scheme = (System.UInt32)value;
				unsafe {
					Library.SetProperty(Engine.NativeReference, NativeReference, (int)VO_VOCABULARY_PROP.VO_CASING_SCHEME, &scheme, FormatHelpers.SizeofUInt32);
				}
			}
		}

		public void ResetCasingScheme() {
			unsafe {
				Library.SetProperty(Engine.NativeReference, NativeReference, (int)VO_VOCABULARY_PROP.VO_CASING_SCHEME, null, FormatHelpers.SizeofUInt32);
			}
		}

		public AccentuationScheme AccentuationScheme {
			get {
				System.UInt32 scheme;
				unsafe {
					Library.GetProperty(Engine.NativeReference, NativeReference, (int)VO_VOCABULARY_PROP.VO_ACCENTUATION_SCHEME, &scheme, FormatHelpers.SizeofUInt32);
				}

				return (AccentuationScheme)scheme;
			}

			set {
				var scheme = (System.UInt32)value;
				unsafe {
					Library.SetProperty(Engine.NativeReference, NativeReference, (int)VO_VOCABULARY_PROP.VO_ACCENTUATION_SCHEME, &scheme, FormatHelpers.SizeofUInt32);
				}
			}
		}

		public void ResetAccentuationScheme() {
			unsafe {
				Library.SetProperty(Engine.NativeReference, NativeReference, (int)VO_VOCABULARY_PROP.VO_ACCENTUATION_SCHEME, null, FormatHelpers.SizeofUInt32);
			}
		}

		/// <summary>
		/// Hides the base Acquire so it returns the Vocabulary type; the object comes from
		/// base.Acquire and is only cast.
		/// </summary>
		public new Vocabulary Acquire() {
			return (Vocabulary)base.Acquire();
		}

		internal unsafe Vocabulary(com.gardetix.engine.Engine engine, void* reference) : base(engine, reference) {}
	}
} // namespace com.gardetix.text
