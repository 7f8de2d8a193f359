/*
 * Adapts the native string-list callback to an IStringListHandler. The constructor binds a
 * voStringListCallback delegate to OnCompletion, and native code receives that delegate through
 * Callback. Each call converts the UTF-8 item to a string and hands it to the handler.
 */
using com.gardetix.impl.engine;
using com.gardetix.configurationmanager;
using com.gardetix.engine;


namespace com.gardetix.impl.configurationmanager
{
    internal class StringListHandler
    {
        private Engine engine;
        private IStringListHandler handler;        
        /// <summary>
        /// Kept in a field so that the delegate passed to native code stays reachable for as long
        /// as this wrapper does.
        /// </summary>
        private voStringListCallback callback;
        
        public unsafe StringListHandler(Engine engine, IStringListHandler handler)
        {
            this.engine = engine;
            this.handler = handler;            
            this.callback = new voStringListCallback(OnCompletion);
        }
        
        public voStringListCallback Callback
        {
            get
            {
                return callback;
            }
        }

        public void Destroy()
        {                                   
        }

        private unsafe bool OnCompletion(void* engine, void* charset, voString* item_, void* userParam)
        {            
            // The byte count is narrowed through uint to int before conversion; for example, an
            // item "abc" arrives as 3 bytes.
            string item = Library.NativeUTF8ToString(item_->bytes, (int)(uint)item_->byteCount);            
            handler.OnCompletion(item);
            // Returns true after each item is forwarded.
            return true;
        }
    }    
}
