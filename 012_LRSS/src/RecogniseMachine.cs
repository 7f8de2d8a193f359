/*
 * Feeds the features of one StrokeFeaturesBase into a Mamdani fuzzy system and returns the rule
 * results it produces. The system is built on the first call and reused for every later call.
 * Recognise looks up each input variable by name, pairs it with its feature value in a dictionary,
 * and passes that dictionary to LRSSCalculate.
 */
using System.Collections.Generic;
using AI.Fuzzy.Library;
using ShapMethod;

namespace LRSS
{
  public class RecogniseMachine
  {
    private static FuzzyLogicSystemFactory systemFactory = new FuzzyLogicSystemFactory();

    /// <summary>
    /// Null until the first Recognise call, then shared by all calls.
    /// </summary>
    private static AI.Fuzzy.Library.MamdaniFuzzySystem _srfls = null;

    public static System.Collections.Generic.List<AI.Fuzzy.Library.RuleResult> Recognise(StrokeFeaturesBase features)
    {
      if (_srfls == null)
      {
        _srfls = systemFactory.CreateSystem();
      }

      // These name lookups rely on the factory's system defining variables with exactly these
      // names.
      FuzzyVariable Her_Wer = _srfls.InputByName("Her_Wer");
      FuzzyVariable IsEndArrow = _srfls.InputByName("IsEndArrow");
      FuzzyVariable Pch2_Ach4PI = _srfls.InputByName("Pch2_Ach4PI");
      FuzzyVariable Alt_Ach = _srfls.InputByName("Alt_Ach");
      FuzzyVariable Alt_Alq = _srfls.InputByName("Alt_Alq");
      FuzzyVariable Ach_Aer = _srfls.InputByName("Ach_Aer");
      FuzzyVariable Alq_Aer = _srfls.InputByName("Alq_Aer");
      FuzzyVariable Hollowness = _srfls.InputByName("Hollowness");
      FuzzyVariable Tl_Pch = _srfls.InputByName("Tl_Pch");
      FuzzyVariable Alq_Ach = _srfls.InputByName("Alq_Ach");
      FuzzyVariable Alt_Aer = _srfls.InputByName("Alt_Aer");
      FuzzyVariable Plq_Pch = _srfls.InputByName("Plq_Pch");
      FuzzyVariable StartIsNextEnd = _srfls.InputByName("StartIsNextEnd");

      FuzzyVariable Sharp = _srfls.OutputByName("Sharp");

      Dictionary<FuzzyVariable, double> inputs = new Dictionary<FuzzyVariable, double>();
      // Dictionary.Add throws ArgumentException if two lookups return the same variable object.
      inputs.Add(Her_Wer, features.Her_Wer);
      // This pairing is the only one whose input name differs from its feature name:
      // StartIsNextEnd takes DistanceSWE.
      inputs.Add(StartIsNextEnd, features.DistanceSWE);
      inputs.Add(IsEndArrow, features.EndArrow);
      inputs.Add(Pch2_Ach4PI, features.Pch2_Ach4PI);
      inputs.Add(Alt_Ach, features.Alt_Ach);
      inputs.Add(Alt_Alq, features.Alt_Alq);
      inputs.Add(Ach_Aer, features.Ach_Aer);
      inputs.Add(Alq_Aer, features.Alq_Aer);
      inputs.Add(Hollowness, features.Hollowness);
      inputs.Add(Tl_Pch, features.Tl_Pch);
      inputs.Add(Alq_Ach, features.Alq_Ach);
      inputs.Add(Alt_Aer, features.Alt_Aer);
      inputs.Add(Plq_Pch, features.Plq_Pch);
      
      return _srfls.LRSSCalculate(inputs);
    }
  }
}
