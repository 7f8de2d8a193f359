using System;
using System.Collections.Generic;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.Serialization;
using DrawView.Tests.CommonLib;
using Xunit;

namespace DrawView.Tests.SymeRoEditing
{
    /// <summary>
    /// The lesson minutes that DrawView.TimeMilliseconds adds to the statistics record, as the
    /// menu commands call it when a preparation or teaching session ends.
    /// </summary>
    public class SessionTimeTests
    {
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void SessionOfNinetyMinutes_IsRecordedAsNinetyMinutes(bool preparing)
        {
            // A domain of its own: a test that reaches SymeRo before MonoWpfTypes is registered
            // leaves SymeRo's PresentationCore unresolved for the rest of this domain.
            AppDomainSetup setup = AppDomain.CurrentDomain.SetupInformation;
            setup.ShadowCopyFiles = "false";
            AppDomain domain = AppDomain.CreateDomain("SessionTime", null, setup);
            try
            {
                Session session = (Session)domain.CreateInstanceAndUnwrap(typeof(Session).Assembly.FullName, typeof(Session).FullName);
                Assert.Equal(new[] { 90 }, session.MinutesOf(preparing, TimeSpan.FromMinutes(90)));
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        private class Session : MarshalByRefObject
        {
            public int[] MinutesOf(bool preparing, TimeSpan length)
            {
                MonoWpfTypes.Register();
                if (Type.GetType("Mono.Runtime") != null)
                {
                    // DrawView's fields name three WPF types more than MonoWpfTypes gives
                    // (waitLoading, m_pageBackground, pageEdit); Mono loads them with the class.
                    string[][] more =
                    {
                        new[] { "PresentationFramework", "System.Windows.Window", "System.Windows.Controls.UserControl" },
                        new[] { "PresentationCore", "System.Windows.Media.Brush" },
                    };
                    foreach (string[] names in more)
                    {
                        AssemblyBuilder made = (AssemblyBuilder)Assembly.Load(names[0] + ", Version=4.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35");
                        for (int i = 1; i < names.Length; i++)
                        {
                            if (made.GetType(names[i]) == null)
                            {
                                made.GetDynamicModule(names[0]).DefineType(names[i], TypeAttributes.Public | TypeAttributes.Class).CreateType();
                            }
                        }
                    }
                }
                return Record(preparing, length);
            }

            // Kept apart so it is compiled after the WPF names are given.
            private static int[] Record(bool preparing, TimeSpan length)
            {
                // The constructor makes a WPF brush, which Mono has not; the method uses only the
                // times and lists set here.
                SymeRo.DrawView view = (SymeRo.DrawView)FormatterServices.GetUninitializedObject(typeof(SymeRo.DrawView));
                DateTime start = new DateTime(2026, 3, 2, 8, 0, 0);
                view.m_StartPrepareLessons = start;
                view.m_EndPrepareLessons = start + length;
                view.m_StartTeachingLessons = start;
                view.m_EndTeachingLessons = start + length;
                view.PrepareLessons = new List<int>();
                view.TeachingLessons = new List<int>();

                view.TimeMilliseconds(preparing);

                return (preparing ? view.PrepareLessons : view.TeachingLessons).ToArray();
            }
        }
    }
}
