// Stand-in for the fuzzy-logic library AI.Fuzzy.Library, which NuGet does not serve: a Mamdani
// system with rules parsed from text and LRSSCalculate, this project's addition that returns how
// strongly each output term is concluded.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace AI.Fuzzy.Library
{
    /// <summary>The strength with which the rules conclude one output term.</summary>
    public class RuleResult
    {
        public RuleResult(string fuzzyTermName, double value)
        {
            FuzzyTermName = fuzzyTermName;
            Value = value;
        }

        public string FuzzyTermName { get; }

        public double Value { get; }
    }

    /// <summary>A condition of a rule, evaluated on the fuzzified inputs.</summary>
    public abstract class FuzzyCondition
    {
        internal abstract double Evaluate(Dictionary<FuzzyVariable, double> inputs);
    }

    /// <summary>"variable is [not] term": the term's membership of the input, or 1 minus it.</summary>
    public class SingleCondition : FuzzyCondition
    {
        public SingleCondition(FuzzyVariable variable, FuzzyTerm term, bool not)
        {
            Variable = variable;
            Term = term;
            Not = not;
        }

        public FuzzyVariable Variable { get; }

        public FuzzyTerm Term { get; }

        public bool Not { get; }

        internal override double Evaluate(Dictionary<FuzzyVariable, double> inputs)
        {
            double x = Math.Max(Variable.Min, Math.Min(Variable.Max, inputs[Variable]));
            double mu = Term.MembershipFunction.GetValue(x);
            return Not ? 1 - mu : mu;
        }
    }

    /// <summary>Conditions joined by "and" (the smallest degree) or "or" (the largest).</summary>
    public class Conditions : FuzzyCondition
    {
        public Conditions(bool isOr, List<FuzzyCondition> items)
        {
            IsOr = isOr;
            Items = items;
        }

        public bool IsOr { get; }

        public List<FuzzyCondition> Items { get; }

        internal override double Evaluate(Dictionary<FuzzyVariable, double> inputs)
        {
            return IsOr ? Items.Max(c => c.Evaluate(inputs)) : Items.Min(c => c.Evaluate(inputs));
        }
    }

    /// <summary>"if condition then output is term".</summary>
    public class MamdaniFuzzyRule
    {
        public MamdaniFuzzyRule(FuzzyCondition condition, FuzzyTerm conclusion)
        {
            Condition = condition;
            Conclusion = conclusion;
        }

        public FuzzyCondition Condition { get; }

        public FuzzyTerm Conclusion { get; }
    }

    public class MamdaniFuzzySystem
    {
        public List<FuzzyVariable> Input { get; } = new List<FuzzyVariable>();

        public List<FuzzyVariable> Output { get; } = new List<FuzzyVariable>();

        public List<MamdaniFuzzyRule> Rules { get; } = new List<MamdaniFuzzyRule>();

        public FuzzyVariable InputByName(string name)
        {
            return ByName(Input, name, "input");
        }

        public FuzzyVariable OutputByName(string name)
        {
            return ByName(Output, name, "output");
        }

        private static FuzzyVariable ByName(List<FuzzyVariable> list, string name, string kind)
        {
            FuzzyVariable v = list.Find(x => x.Name == name);
            if (v == null)
                throw new KeyNotFoundException("No " + kind + " variable '" + name + "'.");
            return v;
        }

        /// <summary>
        /// Parses "if (A is T) and ((B is not U) or (C is V)) then Out is W". Keywords (if, then,
        /// is, not, and, or) ignore case, variable and term names do not; "and" binds tighter than
        /// "or". Throws when the text does not parse or names an unknown variable or term.
        /// </summary>
        public MamdaniFuzzyRule ParseRule(string rule)
        {
            List<string> tokens = Regex.Matches(rule, @"\(|\)|[^\s()]+").Cast<Match>().Select(m => m.Value).ToList();
            int pos = 0;
            Expect(tokens, ref pos, "if");
            FuzzyCondition condition = ParseOr(tokens, ref pos);
            Expect(tokens, ref pos, "then");
            FuzzyVariable output = OutputByName(Next(tokens, ref pos));
            Expect(tokens, ref pos, "is");
            FuzzyTerm term = output.GetTermByName(Next(tokens, ref pos));
            if (pos != tokens.Count)
                throw new FormatException("Unexpected '" + tokens[pos] + "' after the conclusion.");
            return new MamdaniFuzzyRule(condition, term);
        }

        private FuzzyCondition ParseOr(List<string> tokens, ref int pos)
        {
            List<FuzzyCondition> items = new List<FuzzyCondition> { ParseAnd(tokens, ref pos) };
            while (IsKeyword(tokens, pos, "or"))
            {
                pos++;
                items.Add(ParseAnd(tokens, ref pos));
            }
            return items.Count == 1 ? items[0] : new Conditions(true, items);
        }

        private FuzzyCondition ParseAnd(List<string> tokens, ref int pos)
        {
            List<FuzzyCondition> items = new List<FuzzyCondition> { ParsePrimary(tokens, ref pos) };
            while (IsKeyword(tokens, pos, "and"))
            {
                pos++;
                items.Add(ParsePrimary(tokens, ref pos));
            }
            return items.Count == 1 ? items[0] : new Conditions(false, items);
        }

        private FuzzyCondition ParsePrimary(List<string> tokens, ref int pos)
        {
            if (IsKeyword(tokens, pos, "("))
            {
                pos++;
                FuzzyCondition inner = ParseOr(tokens, ref pos);
                Expect(tokens, ref pos, ")");
                return inner;
            }
            FuzzyVariable variable = InputByName(Next(tokens, ref pos));
            Expect(tokens, ref pos, "is");
            bool not = IsKeyword(tokens, pos, "not");
            if (not)
                pos++;
            return new SingleCondition(variable, variable.GetTermByName(Next(tokens, ref pos)), not);
        }

        private static bool IsKeyword(List<string> tokens, int pos, string keyword)
        {
            return pos < tokens.Count && string.Equals(tokens[pos], keyword, StringComparison.OrdinalIgnoreCase);
        }

        private static void Expect(List<string> tokens, ref int pos, string keyword)
        {
            if (!IsKeyword(tokens, pos, keyword))
                throw new FormatException("Expected '" + keyword + "' at token " + pos + ".");
            pos++;
        }

        private static string Next(List<string> tokens, ref int pos)
        {
            if (pos >= tokens.Count)
                throw new FormatException("The rule ends too early.");
            return tokens[pos++];
        }

        /// <summary>
        /// Fuzzifies the inputs (a value outside its variable's range is taken at the nearer
        /// bound), fires every rule (and = min, or = max, not = 1 − μ) and aggregates the rules
        /// that conclude the same term by their largest strength. Returns one result for each
        /// concluded term, in the order of the rules. Every input variable needs a value.
        /// </summary>
        public List<RuleResult> LRSSCalculate(Dictionary<FuzzyVariable, double> inputs)
        {
            foreach (FuzzyVariable v in Input)
            {
                if (!inputs.ContainsKey(v))
                    throw new ArgumentException("No value for input '" + v.Name + "'.");
            }
            List<RuleResult> results = new List<RuleResult>();
            foreach (MamdaniFuzzyRule rule in Rules)
            {
                double strength = rule.Condition.Evaluate(inputs);
                int i = results.FindIndex(r => r.FuzzyTermName == rule.Conclusion.Name);
                if (i < 0)
                    results.Add(new RuleResult(rule.Conclusion.Name, strength));
                else if (strength > results[i].Value)
                    results[i] = new RuleResult(rule.Conclusion.Name, strength);
            }
            return results;
        }
    }
}
