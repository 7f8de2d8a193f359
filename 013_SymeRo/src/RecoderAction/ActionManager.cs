/*
 * Keeps a single ActionManager for the whole process, reachable only through GetInstance because
 * the constructor is private.
 */
using System.Windows;

namespace SymeRo.RecoderAction
{
    public class ActionManager
    {
        private static ActionManager instance = null;
        private static readonly object _lock = new object();

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private ActionManager()
        { }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static ActionManager GetInstance()
        {
            // Double-checked locking: the outer check skips the lock once the instance exists, and
            // the inner check stops two threads that both passed the outer check from each
            // building an instance.
            if (instance == null)
            {  
                lock (_lock)
                {
                    if (instance == null)
                        instance = new ActionManager();
                }
            }
            return instance;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void RecorderAction(UIElement element)
        {
        }
    }
}
