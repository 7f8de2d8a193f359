/*
 * Public handle for a JSON value held by the native engine. Every static factory and instance
 * accessor forwards to one static IJsonInvoker, which does the argument checks, the native call
 * and the error handling. Instance methods pass this as the target. Values that come back are new
 * Json wrappers around native pointers bound to the same engine.
 */
using System;

using com.gardetix.engine;

using com.gardetix.impl.json;

namespace com.gardetix.json
{
    public sealed class Json : EngineObject
    {
        /// <summary>
        /// Nothing is stored on the managed side; each read makes a fresh native call.
        /// </summary>
        public JsonType Type
        {
            get
            {
                return iJsonInvoker.GetType(this);
            }
        }

        /// <summary>
        /// This hides the base Acquire so callers get a Json back. The cast through object throws
        /// InvalidCastException if the base returns anything other than a Json.
        /// </summary>
        public new Json Acquire()
        {
            return (Json)(object)base.Acquire();
        }

        // impl

        internal unsafe Json(Engine engine, void* reference) : base(engine, reference)
        {
        }

        public static Json CreateNull(Engine engine)
        {
            return iJsonInvoker.CreateNull(engine);
        }

        public static Json CreateString(Engine engine, string value)
        {
            return iJsonInvoker.CreateString(engine, value);
        }

        public static Json CreateNumber(Engine engine, double value)
        {
            return iJsonInvoker.CreateNumber(engine, value);
        }

        public static Json CreateBoolean(Engine engine, bool value)
        {
            return iJsonInvoker.CreateBoolean(engine, value);
        }

        public static Json CreateObject(Engine engine)
        {
            return iJsonInvoker.CreateObject(engine);
        }

        public static Json CreateArray(Engine engine)
        {
            return iJsonInvoker.CreateArray(engine);
        }

        public static Json CreateInteger(Engine engine, long value)
        {
            return iJsonInvoker.CreateInteger(engine, value);
        }

        public static Json Parse(Engine engine, string input)
        {
            return iJsonInvoker.Parse(engine, input);
        }

        public static Json CreateStringFromTimestamp(Engine engine, long timestamp)
        {
            return iJsonInvoker.CreateStringFromTimestamp(engine, timestamp);
        }

        public string GetStringValue()
        {
            return iJsonInvoker.GetStringValue(this);
        }

        public double GetNumberValue()
        {
            return iJsonInvoker.GetNumberValue(this);
        }

        public bool GetBooleanValue()
        {
            return iJsonInvoker.GetBooleanValue(this);
        }

        public JsonObjectIterator GetObjectEntries()
        {
            return iJsonInvoker.GetObjectEntries(this);
        }

        /// <summary>
        /// This returns null rather than a Json when the native lookup yields nothing; no other
        /// accessor here does that.
        /// </summary>
        public Json GetObjectEntryValue(string key)
        {
            return iJsonInvoker.GetObjectEntryValue(this, key);
        }

        /// <summary>
        /// This is narrower than the invoker, which accepts any EngineObject as the value.
        /// </summary>
        public void PutObjectEntry(string key, Json value)
        {
            iJsonInvoker.PutObjectEntry(this, key, value);
        }

        public void RemoveObjectEntry(string key)
        {
            iJsonInvoker.RemoveObjectEntry(this, key);
        }

        public int GetArrayLength()
        {
            return iJsonInvoker.GetArrayLength(this);
        }

        /// <summary>
        /// The index is passed through unchecked.
        /// </summary>
        public Json GetArrayValueAt(int index)
        {
            return iJsonInvoker.GetArrayValueAt(this, index);
        }

        public void InsertArrayValueAt(int index, Json value)
        {
            iJsonInvoker.InsertArrayValueAt(this, index, value);
        }

        public void RemoveArrayValueAt(int index)
        {
            iJsonInvoker.RemoveArrayValueAt(this, index);
        }

        public long GetStringValueAsTimestamp()
        {
            return iJsonInvoker.GetStringValueAsTimestamp(this);
        }

        public long GetIntegerValue()
        {
            return iJsonInvoker.GetIntegerValue(this);
        }

        /// <summary>
        /// One instance is shared by every Json, and IJsonInvoker holds only constants, so no
        /// per-call state lives in it.
        /// </summary>
        private static readonly IJsonInvoker iJsonInvoker = new IJsonInvoker();
    }
}
