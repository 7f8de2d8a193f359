using System;
using System.Runtime.Serialization;
using Newtonsoft.Json.Linq;
using SymeRo.MathFormulas;
using Xunit;

namespace DrawView.Tests.SymeRoEditing
{
    /// <summary>
    /// A formula kept as a template: FormulasMain.BtnSave_Click writes GetJsonData of the
    /// formula, within brackets, as one JSON array.
    /// </summary>
    public class FormulaTemplateTests
    {
        [Fact]
        public void IntegralWithLimits_IsWrittenAsJson_WithItsThreeParts()
        {
            Template template = MonoWpfDomain.Open<Template>();
            JArray saved = JArray.Parse(template.Save());
            JObject integral = (JObject)saved[1];
            Assert.Equal("SignSubSuper", (string)integral["Type"]);
            Assert.Equal("Integral", (string)integral["Sign"]);
            // InitFormulas reads the body, the upper limit and the lower limit in this order.
            JArray parts = JArray.Parse((string)integral["Content"]);
            Assert.Equal(new[] { "x", "b", "a" }, new[] { (string)parts[0]["Text"], (string)parts[1]["Text"], (string)parts[2]["Text"] });
        }

        private class Template : MonoWpfDomain
        {
            public string Save()
            {
                // The integral with limits of the Function panel, filled as a user types it.
                RowContainer formula = new RowContainer(null);
                SignSubSuper integral = (SignSubSuper)formula.GetExecute(CommandType.SignComposite, new object[] { Position.SubSuper, SignCompositeSymbol.Integral });
                integral.mainEquation.ConsumeText("x");
                integral.superEquation.ConsumeText("b");
                integral.subEquation.ConsumeText("a");

                // The window is not shown; GetJsonData uses none of its controls. Reached by name,
                // as this project does not reference WPF's window.
                Type window = typeof(RowContainer).Assembly.GetType("SymeRo.MathFormulas.FormulasMain");
                object main = FormatterServices.GetUninitializedObject(window);
                return "[" + (string)window.GetMethod("GetJsonData").Invoke(main, new object[] { formula, true }) + "]";
            }
        }
    }
}
