/*
 * Base for named, versioned recognition resources, and holder of engine-wide user-limit settings.
 * The static helpers read and write type property 307 on the engine: GetUserLimit, SetUserLimit
 * and ResetUserLimit use slot 0 and GetUserCount uses slot 1. The instance properties read and
 * write this resource's native name and version. Name is read with two native calls, one for the
 * length and one for the bytes, and is written only after length and character checks.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using com.gardetix.engine;
using com.gardetix.impl.engine;
using com.gardetix.impl.text;

namespace com.gardetix.text
{
	public abstract class Resource : EngineObject
	{

		public const int DEFAULT_USER_LIMIT = 128;

		/// <summary>Returns the local user limit value</summary>
		public static uint GetUserLimit(com.gardetix.engine.Engine engine)
		{
			// Rejects null with an explicit NullReferenceException and message before
			// engine.NativeReference is touched.
			if (engine == null)
				throw new System.NullReferenceException("invald engine: null is not allowed");
			var property = new uint();
			unsafe { Library.GetTypeProperty(engine.NativeReference, 307, 0, &property, 4); }
			return property;
		}

		/// <summary>Sets the local user limit value</summary>
		public static void SetUserLimit(com.gardetix.engine.Engine engine, uint limit)
		{
			if (engine == null)
				throw new System.NullReferenceException("invald engine: null is not allowed");
			var property = limit;
			unsafe { Library.SetTypeProperty(engine.NativeReference, 307, 0, &property, 4); }
		}

		/// <summary>Removes the local user limit value to get the default value</summary>
		public static void ResetUserLimit(com.gardetix.engine.Engine engine)
		{
			if (engine == null)
				throw new System.NullReferenceException("invald engine: null is not allowed");
			// Sends a null value pointer, the same reset form the Recognizer properties use.
			unsafe { Library.SetTypeProperty(engine.NativeReference, 307, 0, null, 4); }
		}

		/// <summary>Returns the local user count</summary>
		public static uint GetUserCount(com.gardetix.engine.Engine engine)
		{
			if (engine == null)
				throw new System.NullReferenceException("invald engine: null is not allowed");
			var property = new uint();
			unsafe { Library.GetTypeProperty(engine.NativeReference, 307, 1, &property, 4); }
			return property;
		}

		/// <summary>Name of the resource of any type.</summary>
		/// <remarks>The name must be a sequence of at most 56 characters, which are all taken from among the following: ['a'...'z', 'A'...'Z', '0'...'9', '_', '+', '/', '-', '.']</remarks>
		public string Name
		{
			get
			{
				var property = new voString();
				unsafe
				{
					Library.GetProperty(Engine.NativeReference, NativeReference, (int)VO_RESOURCE_PROP.VO_RESOURCE_NAME, &property, (uint)sizeof(voString));
					// The first call fills only byteCount. Zero means there is no name, and null
					// is returned rather than an empty string.
					if (property.byteCount == System.UIntPtr.Zero)
						return null;
					byte[] property_bytes = new byte[(int)(uint)property.byteCount];
					// The array is pinned so the library can write into it during the second call;
					// the pointer is valid only inside this block.
					fixed (byte* ptrproperty_bytes = property_bytes)
					{
						property.bytes = ptrproperty_bytes;
						Library.GetProperty(Engine.NativeReference, NativeReference, (int)VO_RESOURCE_PROP.VO_RESOURCE_NAME, &property, (uint)sizeof(voString));
					}
					// Decodes all of the bytes as UTF-8; for example, a byteCount of 6 holding
					// "abc.de" returns that string.
					return Encoding.UTF8.GetString(property_bytes, 0, property_bytes.Length);
				}
			}
			set
			{
				if (value == null)
					throw new System.NullReferenceException("invalid name: null is not allowed");
				// Length counts UTF-16 characters. The pattern admits only ASCII characters, one
				// UTF-8 byte each, so 56 characters means at most 56 bytes.
				if (value.Length > 56)
					throw new System.ArgumentException("invalid name: must be a sequence of at most 56 characters");
				// The pattern is anchored at both ends and uses *, so the empty string passes and
				// is sent with a byte count of zero. "res_1.v2" passes; "a b" fails on the space.
				var match = REGEX.Match(value);
				if (!match.Success)
					throw new System.ArgumentException("invalid character in name: must be a sequence of at most 56 characters taken from among the following: ['a'...'z', 'A'...'Z', '0'...'9', '_', '+', '/', '-', '.']");
				var property = new voString();
				var local_property_bytes = Encoding.UTF8.GetBytes(value);
				unsafe
				{
					fixed (byte* local_ptrproperty_bytes = local_property_bytes)
					{
						property.bytes = local_ptrproperty_bytes;
						// The byte count comes from the encoded array, which equals the string
						// length for any name that passed the checks.
						property.byteCount = (System.UIntPtr)(ulong)local_property_bytes.Length;
						Library.SetProperty(Engine.NativeReference, NativeReference, (int)VO_RESOURCE_PROP.VO_RESOURCE_NAME, &property, (uint)sizeof(voString));
					}
				}
			}
		}

		private static readonly System.Text.RegularExpressions.Regex REGEX = new System.Text.RegularExpressions.Regex("^[a-zA-Z0-9_\\+\\/\\-\\.]*$");

		/// <summary>Version number.</summary>
		public com.gardetix.engine.Version Version
		{
			get
			{
				var property = new uint();
				unsafe { Library.GetProperty(Engine.NativeReference, NativeReference, (int)VO_RESOURCE_PROP.VO_RESOURCE_VERSION, &property, 4); }
				// Builds a Version from the raw 4-byte value the library returns.
				return new Version(property);
			}
			set
			{
				var property = value.Value;
				unsafe { Library.SetProperty(Engine.NativeReference, NativeReference, (int)VO_RESOURCE_PROP.VO_RESOURCE_VERSION, &property, 4); }
			}
		}

		/// <summary>See [System::Acquire].</summary>
		public new Resource Acquire()
		{ return (Resource)base.Acquire(); }

		protected unsafe Resource(com.gardetix.engine.Engine engine, void* reference) : base(engine, reference)
		{ }

		static Resource()
		{
			// The runtime runs this once, before the first Resource or subclass instance is
			// created or any static member such as GetUserLimit is used.
			impl.text.ServiceInitializer.Initialize();
		}

	// Class members ends here.
	}

}
