// Stand-in for the fuzzy-logic library AI.Fuzzy.Library, which NuGet does not serve: the shape
// results SymeRo sorts to take the strongest one.
using System;
using System.Collections.Generic;

namespace AI.Fuzzy.Library
{
    /// <summary>A shape name and how strongly the rules concluded it.</summary>
    public class Sharp : IComparable<Sharp>
    {
        public string sharpName;
        public double value;

        public Sharp(string sharpName, double value)
        {
            this.sharpName = sharpName;
            this.value = value;
        }

        /// <summary>Stronger first, so that after Sort the best match is at index 0.</summary>
        public int CompareTo(Sharp other)
        {
            return other.value.CompareTo(value);
        }
    }

    public class LRSS_SharpResult : List<Sharp>
    {
    }
}
