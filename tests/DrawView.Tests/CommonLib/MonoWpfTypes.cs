using System;
using System.Reflection;
using System.Reflection.Emit;

// Mono loads an assembly twice when two test classes reach it first at the same moment: SymeRo.exe
// is shadow-copied again over the mapped copy ("Method has zero rva"), and a second resolve of
// SymeRo's PresentationCore to the assembly made below aborts the test host. So one test at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace DrawView.Tests.CommonLib
{
    /// <summary>
    /// Mono has no PresentationFramework or PresentationCore, and it loads every static field's
    /// type when a class is first used: CommonVariable (copyElements, lbltool, icontool,
    /// iconsource), CommonMethod (_RenderTargetBitmap), DrawView (waitLoading, pageEdit,
    /// m_pageBackground) and FormulasMain (its base, its controls, the nodes' DrawingContext) would
    /// fail to load. The jobs under test use none of those fields, so this gives Mono empty types
    /// under those names.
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
                    types = new[] { "System.Windows.FrameworkElement", "System.Windows.Controls.Label", "System.Windows.Shapes.Rectangle",
                        "System.Windows.Window", "System.Windows.Controls.UserControl", "System.Windows.Controls.Control", "System.Windows.Controls.Button",
                        "System.Windows.Controls.ScrollViewer", "System.Windows.Controls.CheckBox", "System.Windows.Controls.TabControl",
                        "System.Windows.Controls.TabItem", "System.Windows.Controls.Canvas" };
                }
                else if (name == "PresentationCore")
                {
                    types = new[] { "System.Windows.Media.ImageSource", "System.Windows.Media.Imaging.RenderTargetBitmap",
                        "System.Windows.Media.Brush", "System.Windows.Media.DrawingContext" };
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
