using System;
using System.Reflection;
using System.Reflection.Emit;

namespace DrawView.Tests.CommonLib
{
    /// <summary>
    /// Mono has no PresentationFramework or PresentationCore, and it loads every static field's
    /// type when a class is first used: CommonVariable (copyElements, lbltool, icontool,
    /// iconsource) and CommonMethod (_RenderTargetBitmap) would fail to load. The jobs under test
    /// use none of those fields, so this gives Mono empty types under those names.
    /// </summary>
    internal static class MonoWpfTypes
    {
        private static bool registered;
        private static readonly System.Collections.Generic.Dictionary<string, Assembly> made = new System.Collections.Generic.Dictionary<string, Assembly>();

        public static void Register()
        {
            if (registered || Type.GetType("Mono.Runtime") == null)
            {
                return;
            }
            registered = true;
            AppDomain.CurrentDomain.AssemblyResolve += (sender, e) =>
            {
                string name = new AssemblyName(e.Name).Name;
                string[] types;
                if (name == "PresentationFramework")
                {
                    types = new[] { "System.Windows.FrameworkElement", "System.Windows.Controls.Label", "System.Windows.Shapes.Rectangle" };
                }
                else if (name == "PresentationCore")
                {
                    types = new[] { "System.Windows.Media.ImageSource", "System.Windows.Media.Imaging.RenderTargetBitmap" };
                }
                else
                {
                    return null;
                }
                if (made.ContainsKey(name))
                {
                    return made[name];
                }
                AssemblyBuilder assembly = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName(e.Name), AssemblyBuilderAccess.Run);
                ModuleBuilder module = assembly.DefineDynamicModule(name);
                foreach (string type in types)
                {
                    module.DefineType(type, TypeAttributes.Public | TypeAttributes.Class).CreateType();
                }
                made[name] = assembly;
                return assembly;
            };
        }
    }
}
