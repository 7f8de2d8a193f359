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
            JArray saved = JArray.Parse(template.Save(true));
            JObject integral = (JObject)saved[1];
            Assert.Equal("SignSubSuper", (string)integral["Type"]);
            Assert.Equal("Integral", (string)integral["Sign"]);
            // InitFormulas reads the body, the upper limit and the lower limit in this order.
            JArray parts = JArray.Parse((string)integral["Content"]);
            Assert.Equal(new[] { "x", "b", "a" }, new[] { (string)parts[0]["Text"], (string)parts[1]["Text"], (string)parts[2]["Text"] });
        }

        [Fact]
        public void IntegralWithoutLimits_IsWrittenWithItsSign()
        {
            Template template = MonoWpfDomain.Open<Template>();
            JArray saved = JArray.Parse(template.Save(false));
            JObject integral = (JObject)saved[1];
            Assert.Equal("SignComposite", (string)integral["Type"]);
            Assert.Equal("Integral", (string)integral["Sign"]);
            // InsertContent reads the body within brackets, as it reads a bracket's.
            Assert.Equal("x", (string)JArray.Parse("[" + (string)integral["Content"] + "]")[0]["Text"]);
        }

        private class Template : MonoWpfDomain
        {
            public string Save(bool limits)
            {
                // An integral of the Function panel, filled as a user types it.
                RowContainer formula = new RowContainer(null);
                EquationStructure integral = (EquationStructure)formula.GetExecute(CommandType.SignComposite, new object[] { limits ? Position.SubSuper : Position.None, SignCompositeSymbol.Integral });
                integral.ConsumeText("x");
                if (limits)
                {
                    ((SignSubSuper)integral).superEquation.ConsumeText("b");
                    ((SignSubSuper)integral).subEquation.ConsumeText("a");
                }

                // The window is not shown; GetJsonData uses none of its controls. Reached by name,
                // as this project does not reference WPF's window.
                Type window = typeof(RowContainer).Assembly.GetType("SymeRo.MathFormulas.FormulasMain");
                object main = FormatterServices.GetUninitializedObject(window);
                return "[" + (string)window.GetMethod("GetJsonData").Invoke(main, new object[] { formula, true }) + "]";
            }
        }
    }
}
