/*
 * Turns an engine object into text through native formatter objects. ToStringHelper owns a native
 * string print formatter created through Library.CreateObject. Its ToString clears that formatter,
 * prints the given object into it, and then reads the text back, in that order.
 * IPrintFormatterInvoker and IStringPrintFormatterInvoker supply the print, clear and read calls,
 * each on its own interface number. ToStringHelper keeps one static instance of each invoker.
 */
using System;
using System.Runtime.InteropServices;
using com.gardetix.engine;

namespace com.gardetix.impl.io
{
    public class IPrintFormatterInvoker
    {
        /// <summary>
        /// The interface number is a literal here rather than a VO_ENGINE_I value.
        /// </summary>
        private const int IFACE = 215;

        // functions
        private const int PRINT = 0;

        // delegates
        [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe private delegate bool PrintObjectD(
                void* engine,
                void* target,
                [MarshalAs(UnmanagedType.LPStr)] string format,
                void* ptr
        );

        /// <summary>
        /// o has no null check, so a null o fails at o.NativeReference with NullReferenceException
        /// before any native call.
        /// </summary>
        unsafe public void PrintObject(com.gardetix.engine.EngineObject target, com.gardetix.engine.EngineObject o)
        {
            if (target == null)
            {
                throw new NullReferenceException("invalid target: null is not allowed");
            }

            var engine = target.Engine.NativeReference;
            var reference = target.NativeReference;
            var objectReference = o.NativeReference;

            var f = impl.engine.Library.GetDelegateForInterfaceFunction<PrintObjectD>(engine, reference, IFACE, PRINT);
            // The format string is marshalled as an ANSI C string, and o's native pointer is
            // passed as the argument that follows it.
            var success = f(engine, reference, "%!p", objectReference);
            if (!success)
            {
                impl.engine.Library.GetError(engine);
            }
        }
    }

    public class IStringPrintFormatterInvoker
    {
        /// <summary>
        /// The string formatter uses interface 216, while printing goes through 215 on the same
        /// native object in ToStringHelper.
        /// </summary>
        private const int IFACE = 216;

        // functions
        private const int CLEAR = 0;
        private const int TO_STRING = 1;

        // delegates
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe private delegate bool ClearD(
                void* engine,
                void* target
        );

        unsafe public void Clear(com.gardetix.engine.EngineObject target)
        {
            if (target == null)
            {
                throw new NullReferenceException("invalid target: null is not allowed");
            }

            var engine = target.Engine.NativeReference;
            var reference = target.NativeReference;

            var f = impl.engine.Library.GetDelegateForInterfaceFunction<ClearD>(engine, reference, IFACE, CLEAR);
            var success = f(engine, reference);
            if (!success)
            {
                impl.engine.Library.GetError(engine);
            }
        }

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        unsafe private delegate byte* ToStringD(
                void* engine,
                void* target
        );

        /// <summary>
        /// This overloads object.ToString rather than overriding it. A null result returns null
        /// without calling Library.GetError. Otherwise the text is read up to the first zero byte:
        /// bytes 'o','k',0 give nResult 2 and the string "ok".
        /// </summary>
        unsafe public string ToString(com.gardetix.engine.EngineObject target)
        {
            if (target == null)
            {
                throw new NullReferenceException("invalid target: null is not allowed");
            }

            var engine = target.Engine.NativeReference;
            var reference = target.NativeReference;

            var f = impl.engine.Library.GetDelegateForInterfaceFunction<ToStringD>(engine, reference, IFACE, TO_STRING);
            var pResult = f(engine, reference);
            if ((ulong)pResult == 0U)
            {
                return null;
            }

            int nResult;
            // Counts bytes up to the terminating zero; they are then copied into a managed array
            // before UTF-8 decoding.
            for (nResult = 0; pResult[nResult] != 0; ++nResult)
            {
            }

            var bytes = new byte[nResult];
            for (var i = 0; i < nResult; ++i)
            {
                bytes[i] = pResult[i];
            }

            return System.Text.Encoding.UTF8.GetString(bytes, 0, nResult);
        }
    }

    public class ToStringHelper : com.gardetix.engine.EngineObject
    {
        /// <summary>
        /// engine is not null-checked. The initializer sets charset to null and eolType to 0, and
        /// is passed to CreateObject by address together with its size.
        /// </summary>
        unsafe public static ToStringHelper Create(com.gardetix.engine.Engine engine)
        {
            var pEngine = engine.NativeReference;
            var init = new voStringPrintFormatterInitializer();
            init.charset = null;
            init.eolType = 0;
            var p = impl.engine.Library.CreateObject(pEngine, 206, &init, (uint)sizeof(voStringPrintFormatterInitializer));
            // A null pointer from CreateObject is reported through Library.GetError.
            if ((ulong)p == 0U)
            {
                impl.engine.Library.GetError(pEngine);
            }

            return new ToStringHelper(engine, p);
        }

        /// <summary>
        /// Clear runs before PrintObject on the same native object, and the text is read only after
        /// printing.
        /// </summary>
        public string ToString(com.gardetix.engine.EngineObject o)
        {
            iStringPrintFormatterInvoker.Clear(this);
            iPrintFormatterInvoker.PrintObject(this, o);
            return iStringPrintFormatterInvoker.ToString(this);
        }

        internal unsafe ToStringHelper(com.gardetix.engine.Engine engine, void* reference) : base(engine, reference) { }

        /// <summary>
        /// Both invokers have no fields, so one static instance of each is shared by all
        /// ToStringHelper objects.
        /// </summary>
        private static IPrintFormatterInvoker iPrintFormatterInvoker = new IPrintFormatterInvoker();
        private static IStringPrintFormatterInvoker iStringPrintFormatterInvoker = new IStringPrintFormatterInvoker();
    }
}
