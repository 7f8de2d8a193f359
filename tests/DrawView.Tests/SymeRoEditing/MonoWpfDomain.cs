using System;
using System.Reflection;
using System.Reflection.Emit;
using DrawView.Tests.CommonLib;

namespace DrawView.Tests.SymeRoEditing
{
    /// <summary>
    /// Runs SymeRo code in one application domain of the tests' own. A test that reaches SymeRo
    /// before MonoWpfTypes is registered leaves SymeRo's PresentationCore unresolved for the rest
    /// of its domain; and the classes of SymeRo that these tests reach name more WPF types than
    /// MonoWpfTypes gives, which Mono loads with the class. They are all given before SymeRo is
    /// first loaded there, since Mono keeps what it resolved once for every domain that loads the
    /// same file.
    /// </summary>
    public abstract class MonoWpfDomain : MarshalByRefObject
    {
        private static AppDomain domain;

        public static T Open<T>() where T : MonoWpfDomain
        {
            if (domain == null)
            {
                AppDomainSetup setup = AppDomain.CurrentDomain.SetupInformation;
                setup.ShadowCopyFiles = "false";
                domain = AppDomain.CreateDomain("SymeRo", null, setup);
            }
            return (T)domain.CreateInstanceAndUnwrap(typeof(T).Assembly.FullName, typeof(T).FullName);
        }

        protected MonoWpfDomain()
        {
            // DrawView's fields waitLoading and pageEdit; FormulasMain's base, its controls and
            // the node its formulas go into.
            Give("PresentationFramework", "System.Windows.Window", "System.Windows.Controls.UserControl", "System.Windows.Controls.Control",
                "System.Windows.Controls.Button", "System.Windows.Controls.ScrollViewer", "System.Windows.Controls.CheckBox",
                "System.Windows.Controls.TabControl", "System.Windows.Controls.TabItem", "System.Windows.Controls.Canvas");
            // DrawView's m_pageBackground; the formula nodes draw on a DrawingContext.
            Give("PresentationCore", "System.Windows.Media.Brush", "System.Windows.Media.DrawingContext");
        }

        private static void Give(string assembly, params string[] types)
        {
            MonoWpfTypes.Register();
            if (Type.GetType("Mono.Runtime") == null)
            {
                return;
            }
            AssemblyBuilder made = (AssemblyBuilder)Assembly.Load(assembly + ", Version=4.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35");
            foreach (string type in types)
            {
                if (made.GetType(type) == null)
                {
                    made.GetDynamicModule(assembly).DefineType(type, TypeAttributes.Public | TypeAttributes.Class).CreateType();
                }
            }
        }
    }
}
