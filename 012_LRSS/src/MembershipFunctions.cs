using AI.Fuzzy.Library;

namespace LRSS
{
    /// <summary>EndArrow is a yes/no feature (1 or 0): full membership from 0.5 up.</summary>
    public class BooLIsEndArrowMembershipFunctiom : IMembershipFunction
    {
        public double GetValue(double x)
        {
            return x >= 0.5 ? 1 : 0;
        }
    }

    /// <summary>
    /// Closing: the stroke ends where it began. The input is the start-to-end distance over the
    /// stroke's length (StrokeFeaturesBase.DistanceSWE); up to 0.15 counts as closed.
    /// </summary>
    public class BooLNextMembershipFunctiom : IMembershipFunction
    {
        public double GetValue(double x)
        {
            return x <= 0.15 ? 1 : 0;
        }
    }
}
