/*
 * Typed handle for a native iterator over a JSON object's entries, as returned by
 * Json.GetObjectEntries. GetKey and GetValue read through one shared IJsonObjectIteratorInvoker,
 * and Acquire hides the base method so it returns this type.
 */
using com.gardetix.engine;

using com.gardetix.impl.json;

namespace com.gardetix.json
{
    public sealed class JsonObjectIterator : Iterator
    {
        public string GetKey()
        {
            return iJsonObjectIteratorInvoker.GetKey(this);
        }

        public Json GetValue()
        {
            return iJsonObjectIteratorInvoker.GetValue(this);
        }

        public new JsonObjectIterator Acquire()
        {
            return (JsonObjectIterator)(object)base.Acquire();
        }

        internal unsafe JsonObjectIterator(Engine engine, void* reference) : base(engine, reference)
        {
        }

        private static readonly IJsonObjectIteratorInvoker iJsonObjectIteratorInvoker = new IJsonObjectIteratorInvoker();
    }
}
