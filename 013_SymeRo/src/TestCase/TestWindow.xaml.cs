/*
 * TestWindow only loads its XAML. ClassTemplate holds two integer lists: test is created in the
 * constructor and returned by GetTest, and myVar stays null until MyProperty is set.
 */
using System.Windows;

namespace SymeRo.TestCase
{
    /// <summary>
    /// TestWindow.xaml 的交互逻辑
    /// </summary>
    public partial class TestWindow : Window
    {
        public TestWindow()
        {
            InitializeComponent();
        }


    }

    public class ClassTemplate
    {
        private System.Collections.Generic.List<int> test;
        private System.Collections.Generic.List<int> myVar;

        private void TestTemplate(string para)
        {

        }
        public void TestTemplate()
        { 
        }

        public System.Collections.Generic.List<int> MyProperty
        {
            get
            {
                return myVar;
            }
            set {
               myVar=value;
            
               // The assigned value is replaced right away, so after any set, including null,
               // reading MyProperty gives a new list holding just 1.
               myVar = new System.Collections.Generic.List<int>()
                {
                    1
                };
            }
        }
        
        public ClassTemplate()
        {
            test = new System.Collections.Generic.List<int>();
        }

        public System.Collections.Generic.List<int> GetTest()
        {
            return test;
        }

        protected void OnValueChanged(double oldValue, double newValue)
        {

        }

    }
}
