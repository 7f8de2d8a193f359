using System;
using DrawView.Tests.CommonLib;

namespace DrawView.Tests.SymeRoEditing
{
    /// <summary>
    /// Runs SymeRo code in one application domain of the tests' own. A test that reaches SymeRo
    /// before MonoWpfTypes is registered leaves SymeRo's PresentationCore unresolved for the rest
    /// of its domain, so here MonoWpfTypes is registered before SymeRo is first loaded.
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
            MonoWpfTypes.Register();
        }
    }
}
