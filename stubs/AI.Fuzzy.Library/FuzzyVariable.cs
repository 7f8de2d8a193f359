// Stand-in for the fuzzy-logic library AI.Fuzzy.Library, which NuGet does not serve: fuzzy
// variables, terms and the triangle and trapezoid membership functions, as LRSS calls them.
using System;
using System.Collections.Generic;

namespace AI.Fuzzy.Library
{
    /// <summary>The degree, from 0 to 1, to which a crisp value belongs to a term.</summary>
    public interface IMembershipFunction
    {
        double GetValue(double x);
    }

    /// <summary>0 outside [x1, x3], 1 at x2, straight lines between.</summary>
    public class TriangularMembershipFunction : IMembershipFunction
    {
        private readonly double _x1, _x2, _x3;

        public TriangularMembershipFunction(double x1, double x2, double x3)
        {
            _x1 = x1;
            _x2 = x2;
            _x3 = x3;
        }

        public double GetValue(double x)
        {
            if (x == _x2)
                return 1;
            if (x <= _x1 || x >= _x3)
                return 0;
            return x < _x2 ? (x - _x1) / (_x2 - _x1) : (_x3 - x) / (_x3 - _x2);
        }
    }

    /// <summary>
    /// 0 outside [x1, x4], 1 on [x2, x3], straight lines between; x1 = x2 or x3 = x4 makes a
    /// shoulder that is 1 up to the edge.
    /// </summary>
    public class TrapezoidMembershipFunction : IMembershipFunction
    {
        private readonly double _x1, _x2, _x3, _x4;

        public TrapezoidMembershipFunction(double x1, double x2, double x3, double x4)
        {
            _x1 = x1;
            _x2 = x2;
            _x3 = x3;
            _x4 = x4;
        }

        public double GetValue(double x)
        {
            if (x >= _x2 && x <= _x3)
                return 1;
            if (x <= _x1 || x >= _x4)
                return 0;
            return x < _x2 ? (x - _x1) / (_x2 - _x1) : (_x4 - x) / (_x4 - _x3);
        }
    }

    public class FuzzyTerm
    {
        public FuzzyTerm(string name, IMembershipFunction mf)
        {
            Name = name;
            MembershipFunction = mf;
        }

        public string Name { get; }

        public IMembershipFunction MembershipFunction { get; }
    }

    /// <summary>A linguistic variable: a name, the range of its crisp values and its terms.</summary>
    public class FuzzyVariable
    {
        public FuzzyVariable(string name, double min, double max)
        {
            if (min > max)
                throw new ArgumentException("min must not exceed max");
            Name = name;
            Min = min;
            Max = max;
        }

        public string Name { get; }

        public double Min { get; }

        public double Max { get; }

        public List<FuzzyTerm> Terms { get; } = new List<FuzzyTerm>();

        public FuzzyTerm GetTermByName(string name)
        {
            FuzzyTerm term = Terms.Find(t => t.Name == name);
            if (term == null)
                throw new KeyNotFoundException("Term '" + name + "' is not in variable '" + Name + "'.");
            return term;
        }
    }
}
