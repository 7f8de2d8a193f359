using com.gardetix.keyboard;
using Xunit;

namespace DrawView.Tests.RecognitionEngine
{
    /// <summary>
    /// KeyFlags is a [Flags] enum handed to the engine with each key KeyboardLayout.AddKey adds.
    /// </summary>
    public class KeyFlagsTests
    {
        [Fact]
        public void EachFlag_IsItsOwnBit_SoRelatedAlternatesIsNotCasePlusAccentuation()
        {
            Assert.Equal(1, (int)KeyFlags.DISABLE_CASE_ALTERNATES);
            Assert.Equal(2, (int)KeyFlags.DISABLE_ACCENTUATION_ALTERNATES);
            Assert.Equal(4, (int)KeyFlags.DISABLE_RELATED_ALTERNATES);
        }
    }
}
