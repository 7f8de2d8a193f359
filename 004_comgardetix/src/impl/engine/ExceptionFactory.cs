/*
 * Maps integer error codes to exception types and creates instances of them. Register accepts only
 * types derived from Exception. Each Create overload looks up the code and calls the type's
 * constructor with the matching arguments. An unregistered code yields a plain Exception whose
 * message carries the code and any message given.
 */
namespace com.gardetix.impl.engine {
    using System;
    using System.Collections.Generic;

    public sealed class ExceptionFactory {
        private const int INITIAL_SIZE = 64;

        public static Exception Create(int code) {
            Type type;
            if (registry.TryGetValue(code, out type))
            {
                // Needs a public parameterless constructor; Activator.CreateInstance throws if the
                // registered type has none.
                return Activator.CreateInstance(type) as Exception;
            }
            // For example, code 12 gives "Unknown exception with code 12".
            return new Exception("Unknown exception with code " + code);
        }

        public static Exception Create(int code, string message) {
            Type type;
            if (registry.TryGetValue(code, out type))
            {
                return Activator.CreateInstance(type, message) as Exception;
            }
            return new Exception("Unknown exception with code " + code + " - " + message);
        }

        internal static Exception Create(int code, Exception cause) {
            Type type;
            if (registry.TryGetValue(code, out type))
            {
                // Passes a null message with the cause, so the registered type needs a
                // two-argument (message, cause) constructor.
                return Activator.CreateInstance(type, null, cause) as Exception;
            }
            return new Exception("Unknown exception with code " + code, cause);
        }

        internal static Exception Create(int code, string message, Exception cause) {
            Type type;
            if (registry.TryGetValue(code, out type))
            {
                return Activator.CreateInstance(type, message, cause) as Exception;
            }
            return new Exception("Unknown exception with code " + code + " - " + message, cause);
        }

        public static void Register(int code, Type type) {
            if (type == null)
            {
                throw new NullReferenceException("invalid type: null it not allowed");
            }
            // Rejects any type not assignable to Exception, so every Create call can cast its
            // result to Exception.
            if (!typeof(Exception).IsAssignableFrom(type))
            {
                throw new ArgumentException("invalid type: only derived types of Exception are allowed");
            }
            // Re-registering a code overwrites the earlier type.
            registry[code] = type;
        }

        private ExceptionFactory() {
        }

        private static readonly Dictionary<int, Type> registry = new Dictionary<int, Type>(INITIAL_SIZE);
    }
}
