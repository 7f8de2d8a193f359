using System;
using System.Reflection;

namespace IWshRuntimeLibrary
{
    /// <summary>
    /// Windows Script Host's shell object (ProgID WScript.Shell), reached by late binding; only
    /// CreateShortcut is called. CreateShortcut opens the shortcut file at the given path (or a new
    /// one there) and returns it as a COM object that the callers cast to IWshShortcut.
    /// </summary>
    public class WshShell
    {
        private readonly object shell;

        public WshShell()
        {
            Type type = Type.GetTypeFromProgID("WScript.Shell", true);
            shell = Activator.CreateInstance(type);
        }

        public object CreateShortcut(string PathLink)
        {
            return shell.GetType().InvokeMember("CreateShortcut", BindingFlags.InvokeMethod, null, shell, new object[] { PathLink });
        }
    }
}
