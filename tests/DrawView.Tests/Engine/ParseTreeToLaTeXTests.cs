using System;
using System.Reflection;
using com.gardetix.edk.dotNET.math;
using Xunit;

namespace DrawView.Tests.RecognitionEngine
{
    /// <summary>
    /// ParseTreeToLaTeX writes each terminal node's selected label through its output state's
    /// ToLaTeX. No engine can be created (the licence refuses), so no node can be had; the label
    /// the engine would hand is given to that same method.
    /// </summary>
    public class ParseTreeToLaTeXTests
    {
        private static string TerminalLabel(string label)
        {
            Type stateType = typeof(ParseTreeToLaTeX).GetNestedType("OutputState", BindingFlags.NonPublic);
            object state = Activator.CreateInstance(stateType, true);
            stateType.GetMethod("ToLaTeX", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(state, new object[] { label });
            return state.ToString();
        }

        [Fact]
        public void ShortInverseHyperbolicNames_AreWrittenWhole()
        {
            foreach (string name in new[] { "acosh", "asinh", "atanh", "acoth" })
                Assert.Equal("\\, \\mbox{" + name + "} ", TerminalLabel(name));
        }
    }
}
