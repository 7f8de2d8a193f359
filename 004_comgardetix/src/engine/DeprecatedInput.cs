/*
 * Wraps a native input reference as an Input, adding no behaviour.
 */
using com.gardetix.engine;

namespace com.gardetix.engine
{
    internal sealed class DeprecatedInput : Input
    {
        internal unsafe DeprecatedInput(Engine engine, void* reference) : base(engine, reference)
        {
        }
    }
}
