/*
 * Converts a recognized-math parse tree into a LaTeX string by walking it recursively from Format.
 * Dispatch is by runtime node kind. Terminal nodes emit their selected candidate label, translated
 * through a symbol table. Non-terminal nodes descend into their selected candidate. Rule nodes are
 * routed by rule name to a formatter that writes LaTeX structure around its recursively formatted
 * children. All output goes into one OutputState, whose flags carry context downward:
 * isColumnarOperation changes spacing and script layout inside a columnar array, and isInsideCases
 * stops nested lists and tables from opening their own environment. Nodes fetched from the tree
 * are disposed after use, and GetChildRule looks through identity rules and selected candidates to
 * find what rule a child really is.
 */
namespace com.gardetix.edk.dotNET.math
{
	using System;
	using System.Text;
	using com.gardetix.math;

	/// <summary>
	/// Has only static members: Format is the entry point, and every other member is a private
	/// helper writing into the OutputState created for that call.
	/// </summary>
	public sealed class ParseTreeToLaTeX
	{
		/// <summary>
		/// Acquires the root for the walk and releases it when the using block ends, so the
		/// caller's own reference is untouched. Returns the accumulated text, which is empty when
		/// the root is none of the three node kinds.
		/// </summary>
		public static string Format(MathNode root)
		{
			OutputState state = new OutputState();
			using (var _root = root.Acquire())
			{
				Format_(_root, state);
			}
			return state.ToString();
		}

		private static void Format_(MathNode root, OutputState state)
		{
			// A node of any other runtime type adds nothing to the output.
			if (root is MathTerminalNode) { Format_((MathTerminalNode)root, state); }
			else if (root is MathNonTerminalNode) { Format_((MathNonTerminalNode)root, state); }
			else if (root is MathRuleNode) { Format_((MathRuleNode)root, state); }
		}

		private static void Format_(MathTerminalNode node, OutputState state)
		{
			// The label passes through ToLaTeX, so a terminal labelled "α" writes "\alpha " and a
			// digit such as "7" is copied unchanged.
			string candidate_label = node.GetCandidateLabelAt(node.SelectedCandidateIndex);
			state.ToLaTeX(candidate_label);
		}

		private static void Format_(MathNonTerminalNode node, OutputState state)
		{
			// Only the selected alternative is formatted. The using block disposes the candidate
			// reference once its text is written.
			uint candidate_index = node.SelectedCandidateIndex;
			using (MathNode candidate = node.GetCandidateAt(candidate_index))
				Format_(candidate, state);
		}

		private static void Format_(MathRuleNode node, OutputState state)
		{
			// Names are compared exactly, except that any name containing "columnar" goes to the
			// array formatter once the named tests before it have failed. An unrecognized name
			// writes nothing. "columnar" and "table" nodes are cast to MathTableNode, so they must
			// actually be of that type. Horizontal pair, underscript and overscript switch to
			// their columnar variants while isColumnarOperation is set.
			String ruleName = node.GetName();
			if ("identity".Equals(ruleName)) { FormatIdentityRule(node, state); }
			else if ("horizontal pair".Equals(ruleName)) { if (state.isColumnarOperation) {FormatColumnarOperationHorizontalPairRule(node, state); } else {FormatHorizontalPairRule(node, state);} }
			else if ("fence".Equals(ruleName)) { FormatFenceRule(node, state); }
			else if ("fraction".Equals(ruleName)) { FormatFractionRule(node, state); }
			else if ("sqrt".Equals(ruleName)) { FormatSqrtRule(node, state); }
			else if ("subscript".Equals(ruleName)) { FormatSubscriptRule(node, state); }
			else if ("superscript".Equals(ruleName)) { FormatSuperscriptRule(node, state); }
			else if ("subsuperscript".Equals(ruleName)) { FormatSubsuperscriptRule(node, state); }
			else if ("underscript".Equals(ruleName)) { if (state.isColumnarOperation) { FormatColumnarOperationUnderscriptRule(node, state); } else { FormatUnderscriptRule(node, state); } }
			else if ("overscript".Equals(ruleName)) { if (state.isColumnarOperation) { FormatColumnarOperationOverscriptRule(node, state); } else { FormatOverscriptRule(node, state); } }
			else if ("underoverscript".Equals(ruleName)) { FormatUnderoverscriptRule(node, state); }
			else if ("presuperscript".Equals(ruleName)) { FormatPresuperscriptRule(node, state); }
			else if ("vertical pair".Equals(ruleName)) { FormatVerticalPairRule(node, state); }
			else if ("left fence".Equals(ruleName)) { FormatLeftFenceRule(node, state); }
			else if ("presubscript".Equals(ruleName)) { FormatPresubscriptRule(node, state); }
			else if ("overlap".Equals(ruleName)) { FormatOverlapRule(node, state); }
			else if (ruleName.Contains("columnar")) { FormatColumnarOperationRule((MathTableNode)node, state); }
			else if ("vertical list".Equals(ruleName)) { FormatVerticalListRule(node, state); }
			else if ("table".Equals(ruleName)) { FormatTableRule((MathTableNode)node, state); }
			else if ("slanted fraction".Equals(ruleName)) { FormatSlantedFractionRule(node, state); }
		}

		/// <summary>
		/// An identity rule is transparent: only its first child is formatted.
		/// </summary>
		private static void FormatIdentityRule(MathRuleNode node, OutputState state)
		{
			using (MathNode child = node.GetChildAt(0))
				Format_(child, state);
		}

		/// <summary>
		/// The two children are written back to back with no separator. Tokens stay apart only
		/// through the trailing spaces that ToLaTeX adds after commands.
		/// </summary>
		private static void FormatHorizontalPairRule(MathRuleNode node, OutputState state)
		{
			using (MathNode child = node.GetChildAt(0))
				Format_(child, state);
			using (MathNode child = node.GetChildAt(1))
				Format_(child, state);
		}

		/// <summary>
		/// Child layout is: index 1 is the opening delimiter, index 0 the body, and index 2 the
		/// closing delimiter. Both delimiters are cast to MathTerminalNode, so they must be
		/// terminals. Each delimiter label maps to a \left or \right form, and a label that is not
		/// listed writes nothing for that side.
		/// </summary>
		private static void FormatFenceRule(MathRuleNode node, OutputState state)
		{
			MathNode child = node.GetChildAt(1);
			MathTerminalNode child2 = (MathTerminalNode)child;
			// The label is read before the child is disposed, because afterwards only the string
			// is needed.
			String filter = child2.GetCandidateLabelAt(child2.SelectedCandidateIndex);
			child.Dispose();
			if ("(".Equals(filter))
			{
				state.Append("\\left( ");
			}
			else if ("[".Equals(filter))
			{
				state.Append("\\left[ ");
			}
			else if ("{".Equals(filter))
			{
				state.Append("\\left\\{ ");
			}
			else if ("|".Equals(filter))
			{
				state.Append("\\left| ");
			}
			else if ("∥".Equals(filter))
			{
				state.Append("\\left\\| ");
			}
			else if ("⟨".Equals(filter))
			{
				// \left\langle
				state.Append("\\left\\langle ");
			}
			else if ("⟦".Equals(filter))
			{
				// \left\llbracket
				state.Append("\\left\\llbracket ");
			}
			else if ("⌈".Equals(filter))
			{
				// \left\lceil 
				state.Append("\\left\\lceil ");
			}
			else if ("⌊".Equals(filter))
			{
				// \left\lfloor 
				state.Append("\\left\\lfloor ");
			}
			else if ("]".Equals(filter))
			{
				// A closing bracket on the left writes "\left]", and the right side likewise
				// accepts "[". This covers reversed brackets such as ]0, 1[.
				state.Append("\\left] ");
			}
			child = node.GetChildAt(0);
			// If the body resolves to a vertical pair, it is wrapped in a matrix environment so
			// that the "\\ " row break the pair writes has a place to go. The probe reference
			// returned by GetChildRule is separate from child and is disposed on its own.
			MathRuleNode verticalPair = GetChildRule(child, "vertical pair");
			if (verticalPair != null)
			{
				state.Append("\\begin{matrix} ");
				Format_(child, state);
				state.Append("\\end{matrix} ");
				verticalPair.Dispose();
			}
			else
			{
				Format_(child, state);
			}
			child.Dispose();
			// The closing delimiter is read only after the body has been written, so output order
			// follows the opening, body and closing sequence.
			child = node.GetChildAt(2);
			child2 = (MathTerminalNode)child;
			filter = child2.GetCandidateLabelAt(child2.SelectedCandidateIndex);
			child.Dispose();
			if (")".Equals(filter))
			{
				state.Append("\\right) ");
			}
			else if ("]".Equals(filter))
			{
				state.Append("\\right] ");
			}
			else if ("}".Equals(filter))
			{
				state.Append("\\right\\} ");
			}
			else if ("|".Equals(filter))
			{
				state.Append("\\right| ");
			}
			else if ("∥".Equals(filter))
			{
				state.Append("\\right\\| ");
			}
			else if ("⟩".Equals(filter))
			{
				state.Append("\\right\\rangle ");
			}
			else if ("⟧".Equals(filter))
			{
				state.Append("\\right\\rrbracket ");
			}
			else if ("⌉".Equals(filter))
			{
				state.Append("\\right\\rceil ");
			}
			else if ("⌋".Equals(filter))
			{
				state.Append("\\right\\rfloor ");
			}
			else if ("[".Equals(filter))
			{
				state.Append("\\right[ ");
			}
		}

		/// <summary>
		/// Numerator is child 1 and denominator is child 2; child 0 is not read here. A missing
		/// child leaves its braces empty; for example, a missing numerator over 2 gives "\dfrac {}
		/// {2}".
		/// </summary>
		private static void FormatFractionRule(MathRuleNode node, OutputState state)
		{
			state.Append("\\dfrac {");
			MathNode child = node.GetChildAt(1);
			if (child != null)
			{
				Format_(child, state);
				child.Dispose();
			}
			state.Append("} {");
			child = node.GetChildAt(2);
			if (child != null)
			{
				Format_(child, state);
				child.Dispose();
			}
			state.Append("}");
		}

		/// <summary>
		/// Only child 1, the radicand, is written; child 0 is not read.
		/// </summary>
		private static void FormatSqrtRule(MathRuleNode node, OutputState state)
		{
			state.Append("\\sqrt {");
			MathNode child = node.GetChildAt(1);
			Format_(child, state);
			child.Dispose();
			state.Append("}");
		}

		/// <summary>
		/// Child 0 is the base and child 1 the script; for example, x with script i gives "x_{i}".
		/// Inside a columnar array, a "\!" negative thin space is placed at the start of the
		/// script.
		/// </summary>
		private static void FormatSubscriptRule(MathRuleNode node, OutputState state)
		{
			MathNode child = node.GetChildAt(0);
			Format_(child, state);
			child.Dispose();
			state.Append("_{");
			if (state.isColumnarOperation) {state.Append("\\!");}
			child = node.GetChildAt(1);
			Format_(child, state);
			child.Dispose();
			state.Append("}");
		}

		private static void FormatSuperscriptRule(MathRuleNode node, OutputState state)
		{
			MathNode child = node.GetChildAt(0);
			Format_(child, state);
			child.Dispose();
			state.Append("^{");
			// Same columnar "\!" rule as for subscripts, here placed at the start of the
			// superscript.
			if (state.isColumnarOperation) {state.Append("\\!");}
			child = node.GetChildAt(1);
			Format_(child, state);
			child.Dispose();
			state.Append("}");
		}

		/// <summary>
		/// Child 1 is the lower script and child 2 the upper one. For example, base x, lower i and
		/// upper 2 give "x_{i}^{2}". No columnar spacing is added here.
		/// </summary>
		private static void FormatSubsuperscriptRule(MathRuleNode node, OutputState state)
		{
			MathNode child = node.GetChildAt(0);
			Format_(child, state);
			child.Dispose();
			state.Append("_{");
			child = node.GetChildAt(1);
			Format_(child, state);
			child.Dispose();
			state.Append("}^{");
			child = node.GetChildAt(2);
			Format_(child, state);
			child.Dispose();
			state.Append("}");
		}

		/// <summary>
		/// Outside columnar mode, an underscript is written exactly like a subscript.
		/// </summary>
		private static void FormatUnderscriptRule(MathRuleNode node, OutputState state)
		{
			FormatSubscriptRule(node, state);
		}

		/// <summary>
		/// The mark (child 1) is formatted first into a scratch OutputState so that its text can
		/// choose an accent command before the base is written. The scratch state starts with both
		/// flags false. For example, a mark "→" becomes "\rightarrow ", giving "\overrightarrow
		/// {base}". Any mark not listed falls back to "base^{mark}".
		/// </summary>
		private static void FormatOverscriptRule(MathRuleNode node, OutputState state)
		{
			MathNode child;
			OutputState suffix_state = new OutputState();
			String suffix;
			bool link_suffix = true;
			child = node.GetChildAt(1);
			Format_(child, suffix_state);
			suffix = suffix_state.ToString();
			child.Dispose();
			// Comparisons use the exact ToLaTeX output, including the trailing space. "-" has no
			// table entry and stays "-". "∧" becomes "\wedge " and selects \widehat; "⌒" becomes
			// "\frown " and selects \widearc.
			if ("-".Equals(suffix))
			{
				state.Append("\\overline {");
			}
			else if ("\\wedge ".Equals(suffix))
			{
				state.Append("\\widehat {");
			}
			else if ("\\leftarrow ".Equals(suffix))
			{
				state.Append("\\overleftarrow {");
			}
			else if ("\\rightarrow ".Equals(suffix))
			{
				state.Append("\\overrightarrow {");
			}
			else if ("\\leftrightarrow ".Equals(suffix))
			{
				state.Append("\\overleftrightarrow {");
			}
			else if ("\\frown ".Equals(suffix))
			{
				state.Append("\\widearc {");
			}
			else
			{
				link_suffix = false;
			}
			child = node.GetChildAt(0);
			Format_(child, state);
			child.Dispose();
			// Either branch leaves exactly one brace open, and the final "}" closes it.
			if (!link_suffix)
			{
				state.Append("^{");
				state.Append(suffix);
			}
			state.Append("}");
		}

		/// <summary>
		/// Same output as subsuperscript: child 1 goes below and child 2 above, as "_{}" and "^{}".
		/// </summary>
		private static void FormatUnderoverscriptRule(MathRuleNode node, OutputState state)
		{
			FormatSubsuperscriptRule(node, state);
		}

		/// <summary>
		/// If the base resolves to a sqrt rule, the prescript becomes the root index; for example,
		/// 3 before √x gives "\sqrt [3] {x}". Otherwise the output is "\vphantom {base}^{pre}
		/// {base}": an invisible copy of the base gives the script its height, and the base is then
		/// printed, so it is formatted twice.
		/// </summary>
		private static void FormatPresuperscriptRule(MathRuleNode node, OutputState state)
		{
			MathNode child = node.GetChildAt(0);
			MathRuleNode sqrt = GetChildRule(child, "sqrt");
			child.Dispose();
			if (sqrt != null)
			{
				child = node.GetChildAt(1);
				state.Append("\\sqrt [");
				Format_(child, state);
				child.Dispose();
				state.Append("] {");
				// The radicand is child 1 of the sqrt rule found by the probe, which may sit
				// beneath identity rules or candidates of child 0.
				child = sqrt.GetChildAt(1);
				sqrt.Dispose();
				Format_(child, state);
				child.Dispose();
				state.Append("}");
				sqrt.Dispose();
			}
			else
			{
				// The else branch produces "\vphantom {base}^{pre} {base}". In columnar mode it
				// adds "\!" before the phantom and before the base.
				if (state.isColumnarOperation) {state.Append("\\!");}
				state.Append("\\vphantom {");
				child = node.GetChildAt(0);
				Format_(child, state);
				child.Dispose();
				state.Append("}^{");
				child = node.GetChildAt(1);
				Format_(child, state);
				child.Dispose();
				state.Append("} {");
				if (state.isColumnarOperation) {state.Append("\\!");}
				child = node.GetChildAt(0);
				Format_(child, state);
				child.Dispose();
				state.Append("}");
			}
		}

		/// <summary>
		/// Writes two rows separated by "\\ " but opens no environment of its own. The callers
		/// provide one: a matrix in the fence formatter, \substack in the columnar overscript, or
		/// cases.
		/// </summary>
		private static void FormatVerticalPairRule(MathRuleNode node, OutputState state)
		{
			MathNode child = node.GetChildAt(0);
			Format_(child, state);
			child.Dispose();
			state.Append("\\\\ ");
			child = node.GetChildAt(1);
			Format_(child, state);
			child.Dispose();
		}

		/// <summary>
		/// Only an opening delimiter exists: child 1 is the delimiter and child 0 the body, and the
		/// right side is closed with the invisible "\right. ". A "{" before a table, vertical pair
		/// or vertical list becomes a cases environment. The exception is a table with three or
		/// more columns, which gets "\left\{ … \right. " instead, because cases lays out two
		/// columns.
		/// </summary>
		private static void FormatLeftFenceRule(MathRuleNode node, OutputState state)
		{
			MathNode child = node.GetChildAt(1);
			MathTerminalNode child2 = (MathTerminalNode)child;
			String filter = child2.GetCandidateLabelAt(child2.SelectedCandidateIndex);
			child.Dispose();
			child = node.GetChildAt(0);
			MathRuleNode childTable = GetChildRule(child, "table", "vertical pair", "vertical list");

			if ("{".Equals(filter) && childTable != null)
			{
				// Data stays null for a vertical pair or vertical list, so these are treated like
				// a narrow table and go into cases.
				MathTableData? tableData = null;
				if (childTable is MathTableNode) tableData = ((MathTableNode)childTable).Data;
				if ( !tableData.HasValue || tableData.Value.columnCount < 3)
				{
					state.Append("\\begin{cases} ");
					// The flag is set only while the body is formatted, so nested vertical lists
					// and tables write bare rows without align* or matrix. Afterwards it is set to
					// false rather than restored to its earlier value.
					state.isInsideCases = true;
					Format_(child, state);
					state.isInsideCases = false;
					state.Append("\\end{cases} ");
				}
				else
				{
					state.Append("\\left\\{ ");
					Format_(child, state);
					state.Append("\\right. ");
				}
			}
			else
			{
				// The mapping matches the fence formatter's opening side, except that "]" is not
				// listed. An unlisted label, or "{" before a non-table body, writes the body
				// followed by "\right. " with no opening delimiter, apart from "{", which maps to
				// "\left\{ ".
				if ("(".Equals(filter))
				{
					state.Append("\\left( ");
				}
				else if ("[".Equals(filter))
				{
					state.Append("\\left[ ");
				}
				else if ("{".Equals(filter))
				{
					state.Append("\\left\\{ ");
				}
				else if ("|".Equals(filter))
				{
					state.Append("\\left| ");
				}
				else if ("∥".Equals(filter))
				{
					state.Append("\\left\\| ");
				}
				else if ("⟨".Equals(filter))
				{
					// \left\langle
					state.Append("\\left\\langle ");
				}
				else if ("⟦".Equals(filter))
				{
					// \left\llbracket
					state.Append("\\left\\llbracket ");
				}
				else if ("⌈".Equals(filter))
				{
					// \left\lceil 
					state.Append("\\left\\lceil ");
				}
				else if ("⌊".Equals(filter))
				{
					// \left\lfloor 
					state.Append("\\left\\lfloor ");
				}
				Format_(child, state);
				state.Append("\\right. ");
			}
			// childTable is a probe reference separate from child, and the two are disposed
			// independently.
			if (childTable != null) childTable.Dispose();
			child.Dispose();
		}

		/// <summary>
		/// Produces "\vphantom {base}_{pre} {base}": the invisible base sets the script height, and
		/// the base is formatted a second time to be printed. In columnar mode it adds "\!" before
		/// the phantom and inside the script.
		/// </summary>
		private static void FormatPresubscriptRule(MathRuleNode node, OutputState state)
		{
			if (state.isColumnarOperation) {state.Append("\\!");}
			state.Append("\\vphantom {");
			MathNode child = node.GetChildAt(0);
			Format_(child, state);
			child.Dispose();
			state.Append("}_{");
			if (state.isColumnarOperation) {state.Append("\\!");}
			child = node.GetChildAt(1);
			Format_(child, state);
			child.Dispose();
			state.Append("} {");
			child = node.GetChildAt(0);
			Format_(child, state);
			child.Dispose();
			state.Append("}");
		}

		/// <summary>
		/// The overlay mark (child 1) is formatted into a scratch state to choose a strike-out
		/// command, and the base is child 0. For example, "/" becomes " / ", which selects
		/// "\cancel{base}". "-" becomes "\text{\sout{base}}" and needs two closing braces. Both "×"
		/// and a literal "X" select \xcancel. Any other mark writes the base and then the mark side
		/// by side.
		/// </summary>
		private static void FormatOverlapRule(MathRuleNode node, OutputState state)
		{
			MathNode child;
			OutputState type_state;
			String type;
			bool needs_end_down = false;
			bool needs_end_out = false;

			child = node.GetChildAt(1);
			type_state = new OutputState();
			Format_(child, type_state);
			type = type_state.ToString();
			child.Dispose();
			if ("\\backslash ".Equals(type))
			{
				state.Append("\\bcancel{");
				needs_end_down = true;
			}
			else if (" / ".Equals(type))
			{
				state.Append("\\cancel{");
				needs_end_down = true;
			}
			else if ("-".Equals(type))
			{
				state.Append("\\text{\\sout{");
				needs_end_out = true;
				needs_end_down = true;
			}
			else if ("\\times ".Equals(type))
			{
				state.Append("\\xcancel{");
				needs_end_down = true;
			}
			else if ("X".Equals(type))
			{
				state.Append("\\xcancel{");
				needs_end_down = true;
			}

			// needs_end_down means a command was opened and the base goes inside it. needs_end_out
			// adds the second brace that the \text wrapper needs.
			if (needs_end_down)
			{
				child = node.GetChildAt(0);
				Format_(child, state);
				child.Dispose();
				state.Append("}");
				if (needs_end_out)
				{
					state.Append("}");
				}
			}
			else
			{
				child = node.GetChildAt(0);
				Format_(child, state);
				child.Dispose();
				child = node.GetChildAt(1);
				Format_(child, state);
				child.Dispose();
			}
		}

		/// <summary>
		/// Replaces plain concatenation inside a columnar array. A "\!" goes before the left child
		/// when it has a prescript. After the left child comes "\!" if it has a super- or
		/// subscript, and a "\," thin space otherwise. For example, digits 2 and 3 give "2\,3".
		/// Only the left child is probed.
		/// </summary>
		private static void FormatColumnarOperationHorizontalPairRule(MathRuleNode node, OutputState state)
		{
			MathNode child;
			MathRuleNode subsuperRule;
			bool hasPrescript = false;
			bool hasScript = false;
			child = node.GetChildAt(0);
			// The subscript is probed only if no superscript is found, and prescripts are tested
			// the same way. Every probe reference is disposed at once, because only the boolean
			// result is kept.
			subsuperRule = GetChildRule(child, "superscript");
			if (subsuperRule != null)
			{
				hasScript = true; 
				subsuperRule.Dispose();
			}
			else
			{
				subsuperRule = GetChildRule(child, "subscript");
				if (subsuperRule != null)
				{
					hasScript = true; 
					subsuperRule.Dispose();
				}
			}
			subsuperRule = GetChildRule(child, "presuperscript");
			if (subsuperRule != null)
			{
				hasPrescript = true; 
				subsuperRule.Dispose();
			}
			else
			{
				subsuperRule = GetChildRule(child, "presubscript");
				if (subsuperRule != null)
				{
					hasPrescript = true; 
					subsuperRule.Dispose();
				}
			}
			if (hasPrescript) {state.Append("\\!");}
			Format_(child, state);
			child.Dispose();
			if (hasScript) {state.Append("\\!");}
			else {state.Append("\\,");}
			child = node.GetChildAt(1);
			Format_(child, state);
			child.Dispose();
		}

		/// <summary>
		/// Produces "\overset{mark}{base}", with the mark taken from child 1. A mark that resolves
		/// to a vertical pair is wrapped in \substack so that its "\\ " row break stacks the lines.
		/// When child 0 is null, the output is "\overset{mark}{}{\vphantom{x}}": an empty base
		/// followed by an x-high phantom.
		/// </summary>
		private static void FormatColumnarOperationOverscriptRule(MathRuleNode node, OutputState state)
		{
			MathNode upper, lower;
			bool b = false;
			state.Append("\\overset{");
			lower = node.GetChildAt(1);
			// At this point upper only records whether the mark resolves to a vertical pair. The
			// variable is then reused for the base.
			upper = GetChildRule(lower, "vertical pair");
			if (upper!=null)
			{
				b = true;
				state.Append("\\substack{");
			}
			Format_(lower, state);
			lower.Dispose();
			if (b)
			{
				state.Append("}");
			}
			state.Append("}{");
			upper = node.GetChildAt(0);
			if (upper == null)
			{
				state.Append("}{\\vphantom{x}");
			}
			else
			{
				Format_(upper, state);
				upper.Dispose();
			}
			state.Append("}");
		}

		private static void FormatColumnarOperationUnderscriptRule(MathRuleNode node, OutputState state)
		{
			MathNode node2;
			bool b = false;
			node2 = node.GetChildAt(0);
			if (node2 == null)
			{
				state.Append("{\\vphantom{x}}_{");
				b = true;
			}
			else 
			{
				state.Append("\\underset{");
				node2.Dispose();
			}
			node2 = node.GetChildAt(1);
			Format_(node2, state);
			node2.Dispose();
			if (!b)
			{
				state.Append("}{");
			}
			node2 = node.GetChildAt(0);
			if (node2!=null)
			{
				Format_(node2, state);
				node2.Dispose();
			}
			state.Append("}");
		}

		/// <summary>
		/// start and stop are zero-based inclusive column indices. A border spanning every column
		/// writes \hline. Any other border writes a one-based \cline; for example, start 1 and stop
		/// 2 give "\cline{2-3}".
		/// </summary>
		private static void AddHorizontalLine(MathTableData tableData, MathBorderData borderData, OutputState state)
		{
			if (borderData.start == 0 && borderData.stop == tableData.columnCount-1)
			{
				state.Append("\\hline ");
			}
			else
			{
				state.Append("\\cline{");
				state.Append(Convert.ToString(borderData.start + 1));
				state.Append("-");
				state.Append(Convert.ToString(borderData.stop + 1));
				state.Append("}");
			}
		}

		/// <summary>
		/// Lays out a columnar operation as an array in two passes over the children. The first
		/// pass collects border nodes, horizontal ones into lineBorders and all others into
		/// columnBorders. The second pass writes the cells. Each border kind must have at most
		/// rowCount+1 or columnCount+1 entries, or the array store throws. The flag stays set for
		/// the whole table, so nested rules use their columnar variants.
		/// </summary>
		private static void FormatColumnarOperationRule(MathTableNode node, OutputState state)
		{
			state.isColumnarOperation = true;
			MathTableData tableData = node.Data;
            uint childCount;
			MathBorderData[] lineBorders = new MathBorderData[tableData.rowCount+1];
			MathBorderData[] columnBorders = new MathBorderData[tableData.columnCount+1];
			childCount = node.ChildCount;
			int lineIndex;
			int columnIndex;
			lineIndex = columnIndex = 0;
			for (uint i = 0; i < childCount; ++i)
			{
				using (MathNode child = node.GetChildAt(i))
				{
					if (child is MathBorderNode)
					{
						MathBorderData bdata = ((MathBorderNode)child).Data;
						if (bdata.type == MathBorderType.HORIZONTAL) lineBorders[lineIndex++] = bdata; else columnBorders[columnIndex++] = bdata;
					}
				}
			}
			// Each column is a fixed 0.35cm p column in math mode (>{$}…<{$}) with no padding
			// (@{}). A vertical border at position p below columnCount pads plain columns up to p,
			// then writes "|" and a column starting with a "\:" space. With 3 columns and a border
			// at 1, the result is plain, bordered, plain. Borders must be in ascending position
			// order. A border at or past columnCount writes only "|", or "|c" when there are no
			// columns.
			state.Append("\\begin{array}{");
			int i2 = 0;
			for (int i1 = 0; i1 < columnIndex; ++i1)
			{
				MathBorderData bdata = columnBorders[i1];
				if (bdata.position < tableData.columnCount)
				{
					while (i2 < bdata.position) {state.Append("@{}>{$}p{0.35cm}<{$}@{}"); ++i2;}
					state.Append("|@{}>{$\\:}p{0.35cm}<{$}@{}");
					++i2;
				}
				else if (tableData.columnCount>0)
				{
					state.Append("|");
				}
				else
				{
					state.Append("|c");
				}
			}
			while (i2 < tableData.columnCount) {state.Append("@{}>{$}p{0.35cm}<{$}@{}"); ++i2;}
			state.Append("}");
			int nextLineBorder, column, row;
			column = row = nextLineBorder = 0;
			for (uint i = 0; i < childCount; ++i)
			{
				using (MathNode child = node.GetChildAt(i))
				{
					if (child is MathCellNode)
					{
						MathCellData cellData = ((MathCellNode)child).Data;
                        // row is the current row, column the current column and nextLineBorder the next unused
                        // line border. Cells must arrive in row-major order. Rows before the cell's row
                        // are padded with "& " and ended, and a line border is drawn at the start
                        // of the row that equals its position.
                        while (row <= cellData.rowStart)
						{
							// The next line border is drawn when its position equals the row being
							// started. Borders must therefore be sorted by row, and any whose row
							// is never reached here is handled after the last cell.
							if (nextLineBorder < lineIndex)
							{
								MathBorderData borderData = lineBorders[nextLineBorder];
								if (borderData.position == row) {AddHorizontalLine(tableData, borderData, state); nextLineBorder++;}
							}
							if (row < cellData.rowStart)
							{
								// Closing a row pads it to columnCount−1 separators counting from
								// the current column, then ends it with "\\ ".
								while (column < tableData.columnCount-1) {state.Append("& "); ++column;}
								state.Append("\\\\ ");
								++row; column=0;
								continue;
							}
							// column is not advanced past the formatted cell. The next cell in the
							// same row therefore adds exactly columnStart − column separators: with 3
							// columns, cells at columns 0 and 2 give "a& & b".
							while (column < cellData.columnStart) {state.Append("& "); ++column;}
							Format_(child, state);
							break;
						}
					}
				}
			}
			// Pads the last row to its full separator count.
			while (column < tableData.columnCount-1) {state.Append("& "); ++column;}
			// Every line border not yet drawn gets a row break followed by its rule. For example,
			// a border at position rowCount draws a line under the last row.
			while (nextLineBorder < lineIndex)
			{
				state.Append("\\\\ ");
				AddHorizontalLine(tableData, lineBorders[nextLineBorder], state);
				nextLineBorder++;
			}
			state.Append("\\end{array}");
			// Cleared to false rather than restored, so nesting one columnar table inside another
			// ends columnar mode for the rest of the outer one.
			state.isColumnarOperation = false;
		}

		/// <summary>
		/// Each child goes on its own line of an align* environment with an "&amp; " alignment
		/// point at the line start. For example, children a, b and c give "\begin{align*} &amp; a\\
		/// &amp; b\\ &amp; c\end{align*} ". Inside cases, the environment and the "&amp; " are left
		/// out and only the "\\ " separators remain.
		/// </summary>
		private static void FormatVerticalListRule(MathRuleNode node, OutputState state)
		{
			uint childCount = node.ChildCount;
			bool in_cases = state.isInsideCases;
			if (!in_cases) state.Append("\\begin{align*} & ");
			for (uint i = 0; i < childCount; ++i)
			{
				MathNode child = null;
				child = node.GetChildAt(i);
				Format_(child, state);
				child.Dispose();
				// childCount is at least 1 whenever the loop body runs, so childCount-1 cannot
				// wrap here.
				if (i < childCount-1)
				{
					state.Append("\\\\ ");
					if (!in_cases) state.Append("& ");
				}
			}
			if (!in_cases) state.Append("\\end{align*} ");
		}

		/// <summary>
		/// Visits every grid position in row-major order while consuming children in order. A child
		/// is written only at the position equal to its rowStart and columnStart, so cells must be
		/// ordered row-major, and uncovered positions stay empty. For example, a 2×2 table with a
		/// at (0,0) and d at (1,1) gives "a&amp; \\ &amp; d". Inside cases, the matrix wrapper is
		/// omitted.
		/// </summary>
		private static void FormatTableRule(MathTableNode node, OutputState state)
		{
			bool in_cases = state.isInsideCases;
			if (!in_cases) state.Append("\\begin{matrix} ");
			MathTableData tableData = node.Data;
			uint childCount = node.ChildCount;

			uint childIndex = 0;
			for (uint rowIndex = 0; rowIndex < tableData.rowCount; ++rowIndex)
			{
				for (uint columnIndex = 0; columnIndex < tableData.columnCount; ++columnIndex)
				{
					if (childIndex < childCount)
					{
						// Every child must be a MathCellNode, or the cast throws. The current
						// child is fetched and disposed at every position, even when it is not yet
						// written.
						MathCellNode childCell = (MathCellNode)node.GetChildAt(childIndex); 
						MathCellData cellData = childCell.Data;
						if (rowIndex == cellData.rowStart && columnIndex == cellData.columnStart)
						{
							Format_(childCell, state);
							++childIndex;
						}
						if (columnIndex < tableData.columnCount-1) state.Append("& ");
						childCell.Dispose();
					}
					else
					{
						if (columnIndex < tableData.columnCount-1) state.Append("& ");						
					}
				}
				if (rowIndex < tableData.rowCount-1) state.Append("\\\\ ");
			}
			if (!in_cases) state.Append("\\end{matrix} ");
		}

		/// <summary>
		/// Same layout as the fraction formatter, with numerator child 1 and denominator child 2,
		/// but uses \nicefrac; for example, "\nicefrac {1} {2}".
		/// </summary>
		private static void FormatSlantedFractionRule(MathRuleNode node, OutputState state)
		{
			state.Append("\\nicefrac {");
			MathNode child = node.GetChildAt(1);
			if (child != null)
			{
				Format_(child, state);
				child.Dispose();
			}
			state.Append("} {");
			child = node.GetChildAt(2);
			if (child != null)
			{
				Format_(child, state);
				child.Dispose();
			}
			state.Append("}");
		}

		/// <summary>
		/// Finds the rule a node stands for. Terminals give null. Non-terminals recurse into their
		/// selected candidate, and identity rules recurse into child 0. Any other rule is returned
		/// as a newly acquired reference if its name matches, or whatever its name is when name is
		/// null. The caller owns the returned reference and must dispose it. Intermediate
		/// candidates and children are disposed before returning, while the acquired result stays
		/// valid.
		/// </summary>
		private static MathRuleNode GetChildRule(MathNode node, String name)
		{
			if (node is MathTerminalNode)
			{
				return null;
			}
			if (node is MathNonTerminalNode)
			{
				MathNonTerminalNode nonTerminal = (MathNonTerminalNode)node;
				MathNode candidate = nonTerminal.GetCandidateAt(nonTerminal.SelectedCandidateIndex);
				MathRuleNode result = GetChildRule(candidate, name);
				candidate.Dispose();
				return result;
			}
			if (node is MathRuleNode)
			{
				MathRuleNode rule = (MathRuleNode)node;
				if (rule.GetName().Equals("identity"))
				{
					MathNode child = rule.GetChildAt(0);
					MathRuleNode result = GetChildRule(child, name);
					child.Dispose();
					return result;
				}
				if (name != null)
				{
					if (rule.GetName().Equals(name))
					{
						return rule.Acquire();
					}
					return null;
				}
				return rule.Acquire();
			}
			return null;
		}

		/// <summary>
		/// Uses the same resolution as the single-name version, but matches if any non-null name
		/// equals the rule's name. Unlike that version, all-null names match nothing.
		/// </summary>
		private static MathRuleNode GetChildRule(MathNode node, String name1, String name2, String name3)
		{
			if (node is MathTerminalNode)
			{
				return null;
			}
			if (node is MathNonTerminalNode)
			{
				MathNonTerminalNode nonTerminal = (MathNonTerminalNode)node;
				MathNode candidate = nonTerminal.GetCandidateAt(nonTerminal.SelectedCandidateIndex);
				MathRuleNode result = GetChildRule(candidate, name1, name2, name3);
				candidate.Dispose();
				return result;
			}
			if (node is MathRuleNode)
			{
				MathRuleNode rule = (MathRuleNode)node;
				if (rule.GetName().Equals("identity"))
				{
					MathNode child = rule.GetChildAt(0);
					MathRuleNode result = GetChildRule(child, name1, name2, name3);
					child.Dispose();
					return result;
				}
				if ((name1 != null && rule.GetName().Equals(name1)) || (name2 != null && rule.GetName().Equals(name2)) || (name3 != null && rule.GetName().Equals(name3)))
				{
					return rule.Acquire();
				}
				return null;
			}
			return null;
		}

		/// <summary>
		/// Holds the output buffer of one formatting pass and the two context flags that rule
		/// formatters read and set. Scratch instances used for overscript and overlay marks start
		/// with both flags false.
		/// </summary>
		private sealed class OutputState
		{
			private readonly StringBuilder destination = new StringBuilder();

			public bool isColumnarOperation;
			public bool isInsideCases;

			public override string ToString()
			{
				return destination.ToString();
			}
			internal void Append(string input)
			{
				destination.Append(input);
			}

			/// <summary>
			/// Scans input left to right. At each position it takes the first table entry whose key
			/// is a prefix of the remaining text, and otherwise copies one character. Table order
			/// matters: "cosh" precedes "cos" and "asinh" precedes "asin", so the longer name wins.
			/// For example, "cosh" gives "\cosh " rather than "\cos h".
			/// </summary>
			internal void ToLaTeX(string input)
			{
				// Each replacement ends with a space so that a following letter cannot merge into
				// the command name; "\alpha x" cannot become "\alphax". The table is rebuilt on
				// every call.
				String[][] LaTeX = {
					new String[]{"#", "\\# "},
					new String[]{"$", "\\$ "},
					new String[]{"%", "\\% "},
					new String[]{"&", "\\& "},
					new String[]{"_", "\\_ "},
					new String[]{"{", "\\{ "},
					new String[]{"}", "\\} "},
					new String[]{"\\", "\\backslash "},
					new String[]{"*", "\\ast "},
					new String[]{"∩", "\\cap "},
					new String[]{"·", "\\cdot "},
					new String[]{"∘", "\\circ "},
					new String[]{"∪", "\\cup "},
					new String[]{"÷", "\\div "},
					new String[]{"±", "\\pm "},
					new String[]{"×", "\\times "},
					new String[]{"∧", "\\wedge "},
					new String[]{"∨", "\\vee "},
					new String[]{"⊕", "\\oplus "},
					new String[]{"⊗", "\\otimes "},
					new String[]{"⊖", "\\ominus "},
					new String[]{"⊙", "\\odot "},
					new String[]{"⋉", "\\ltimes "},
					new String[]{"⋊", "\\rtimes "},
					new String[]{"∓", "\\mp "},
					new String[]{"∫", "\\int "},
					new String[]{"∮", "\\oint "},
					new String[]{"∏", "\\prod "},
					new String[]{"∑", "\\sum "},
					new String[]{"∬", "\\iint "},
					new String[]{"∭", "\\iiint "},
					new String[]{"∐", "\\coprod "},
					new String[]{"≡", "\\equiv "},
					new String[]{"≢", "\\not\\equiv "},
					new String[]{"∼", "\\sim "},
					new String[]{"≃", "\\simeq "},
					new String[]{"∥", "\\parallel "},
					new String[]{"∝", "\\propto "},
					new String[]{"≒", "\\fallingdotseq "},
					new String[]{"≄", "\\not\\simeq "},
					new String[]{"≅", "\\cong "},
					new String[]{"≇", "\\not\\cong "},
					new String[]{"≈", "\\approx "},
					new String[]{"≉", "\\not\\approx "},
					new String[]{"≊", "\\approxeq "},
					new String[]{"∦", "\\nparallel "},
					new String[]{"∴", "\\therefore "},
					new String[]{"∵", "\\because "},
					new String[]{"⊆", "\\subseteq "},
					new String[]{"⊈", "\\not\\subseteq "},
					new String[]{"⊇", "\\supseteq "},
					new String[]{"⊉", "\\not\\supseteq "},
					new String[]{"⊂", "\\subset "},
					new String[]{"⊃", "\\supset "},
					new String[]{"⊄", "\\not\\subset "},
					new String[]{"⊅", "\\not\\supset "},
					new String[]{"≥", "\\geq "},
					new String[]{"≫", "\\gg "},
					new String[]{"≤", "\\leq "},
					new String[]{"≪", "\\ll "},
					new String[]{"≠", "\\neq "},
					new String[]{"≮", "\\nless "},
					new String[]{"≯", "\\ngtr "},
					new String[]{"≰", "\\nleq "},
					new String[]{"≱", "\\ngeq "},
					new String[]{"≦", "\\leqq "},
					new String[]{"≧", "\\geqq "},
					new String[]{"←", "\\leftarrow "},
					new String[]{"↑", "\\uparrow "},
					new String[]{"→", "\\rightarrow "},
					new String[]{"↓", "\\downarrow "},
					new String[]{"↔", "\\leftrightarrow "},
					new String[]{"↕", "\\updownarrow "},
					new String[]{"↖", "\\nwarrow "},
					new String[]{"↗", "\\nearrow "},
					new String[]{"↘", "\\searrow "},
					new String[]{"↙", "\\swarrow "},
					new String[]{"⇐", "\\Leftarrow "},
					new String[]{"⇑", "\\Uparrow "},
					new String[]{"⇒", "\\Rightarrow "},
					new String[]{"⇓", "\\Downarrow "},
					new String[]{"⇔", "\\Leftrightarrow "},
					new String[]{"⇕", "\\Updownarrow "},
					new String[]{"↼", "\\leftharpoonup "},
					new String[]{"⇀", "\\rightharpoonup "},
					new String[]{"↽", "\\leftharpoondown "},
					new String[]{"⇁", "\\rightharpoondown "},
					new String[]{"⇋", "\\leftrightharpoons "},
					new String[]{"⇌", "\\rightleftharpoons "},
					new String[]{"arg", "\\arg "},
					new String[]{"cosh", "\\cosh "},
					new String[]{"cos", "\\cos "},
					new String[]{"coth", "\\coth "},
					new String[]{"cot", "\\cot "},
					new String[]{"csc", "\\csc "},
					new String[]{"deg", "\\deg "},
					new String[]{"det", "\\det "},
					new String[]{"dim", "\\dim "},
					new String[]{"exp", "\\exp "},
					new String[]{"gcd", "\\gcd "},
					new String[]{"hom", "\\hom "},
					new String[]{"inf", "\\inf "},
					new String[]{"ker", "\\ker "},
					new String[]{"lg", "\\lg "},
					new String[]{"liminf", "\\liminf "},
					new String[]{"limsup", "\\limsup "},
					new String[]{"lim", "\\lim "},
					new String[]{"ln", "\\ln "},
					new String[]{"log", "\\log "},
					new String[]{"max", "\\max "},
					new String[]{"min", "\\min "},
					new String[]{"Pr", "\\Pr "},
					new String[]{"sec", "\\sec "},
					new String[]{"sinh", "\\sinh "},
					new String[]{"sin", "\\sin "},
					new String[]{"sup", "\\sup "},
					new String[]{"tanh", "\\tanh "},
					new String[]{"tan", "\\tan "},
					new String[]{"acosh", "\\, \\mbox{acosh} "},
					new String[]{"asinh", "\\, \\mbox{asinh} "},
					new String[]{"atanh", "\\, \\mbox{atanh} "},
					new String[]{"acoth", "\\, \\mbox{acoth} "},
					new String[]{"acos", "\\, \\mbox{acos} "},
					new String[]{"asin", "\\, \\mbox{asin} "},
					new String[]{"atan", "\\, \\mbox{atan} "},
					new String[]{"acot", "\\, \\mbox{acot} "},
					new String[]{"arccosh", "\\, \\mbox{arccosh} "},
					new String[]{"arcsinh", "\\, \\mbox{arcsinh} "},
					new String[]{"arctanh", "\\, \\mbox{arctanh} "},
					new String[]{"arccoth", "\\, \\mbox{arccoth} "},
					new String[]{"arccos", "\\arccos "},
					new String[]{"arcsin", "\\arcsin "},
					new String[]{"arctan", "\\arctan "},
					new String[]{"arccot", "\\, \\mbox{arccot} "},
					new String[]{"α", "\\alpha "},
					new String[]{"β", "\\beta "},
					new String[]{"γ", "\\gamma "},
					new String[]{"δ", "\\delta "},
					new String[]{"ε", "\\varepsilon "},
					new String[]{"η", "\\eta "},
					new String[]{"ζ", "\\zeta "},
					new String[]{"θ", "\\theta "},
					new String[]{"ι", "\\iota "},
					new String[]{"κ", "\\kappa "},
					new String[]{"λ", "\\lambda "},
					new String[]{"µ", "\\mu "},
					new String[]{"ν", "\\nu "},
					new String[]{"ξ", "\\xi "},
					new String[]{"π", "\\pi "},
					new String[]{"ρ", "\\rho "},
					new String[]{"σ", "\\sigma "},
					new String[]{"τ", "\\tau "},
					new String[]{"υ", "\\upsilon "},
					new String[]{"ϕ", "\\phi "},
					new String[]{"φ", "\\varphi "},
					new String[]{"χ", "\\chi "},
					new String[]{"ψ", "\\psi "},
					new String[]{"ω", "\\omega "},
					new String[]{"Γ", "\\Gamma "},
					new String[]{"Δ", "\\Delta "},
					new String[]{"Θ", "\\Theta "},
					new String[]{"Λ", "\\Lambda "},
					new String[]{"Ξ", "\\Xi "},
					new String[]{"Π", "\\Pi "},
					new String[]{"Σ", "\\Sigma "},
					new String[]{"Υ", "\\Upsilon "},
					new String[]{"Φ", "\\Phi "},
					new String[]{"Ω", "\\Omega "},
					new String[]{"Ψ", "\\Psi "},
					new String[]{"∃", "\\exists "},
					new String[]{"∄", "\\nexists "},
					new String[]{"∀", "\\forall "},
					new String[]{"∈", "\\in "},
					new String[]{"∉", "\\not\\in "},
					new String[]{"∋", "\\ni "},
					new String[]{"∌", "\\not\\ni "},
					new String[]{"∂", "\\partial "},
					new String[]{"ℏ", "\\hbar "},
					new String[]{"⊥", "\\bot "},
					new String[]{"ℑ", "\\Im "},
					new String[]{"ℜ", "\\Re "},
					new String[]{"ℓ", "\\ell "},
					new String[]{"⟨", "\\langle "},
					new String[]{"⟩", "\\rangle "},
					new String[]{"⟦", "\\llbracket "},
					new String[]{"⟧", "\\rrbracket "},
					new String[]{"⌈", "\\lceil "},
					new String[]{"⌉", "\\rceil "},
					new String[]{"⌊", "\\lfloor "},
					new String[]{"⌋", "\\rfloor "},
					new String[]{"ℂ", "\\mathbb{C} "},
					new String[]{"ℕ", "\\mathbb{N} "},
					new String[]{"ℚ", "\\mathbb{Q} "},
					new String[]{"ℝ", "\\mathbb{R} "},
					new String[]{"ℤ", "\\mathbb{Z} "},
					new String[]{"𝔻", "\\mathbb{D} "},
					new String[]{"ℱ", "\\mathcal{F} "},
					new String[]{"ℒ", "\\mathcal{L} "},
					new String[]{"∠", "\\angle "},
					new String[]{"∞", "\\infty "},
					new String[]{"∇", "\\nabla "},
					new String[]{"∅", "\\emptyset "},
					new String[]{"¬", "\\neg "},
					new String[]{"⌒", "\\frown "},
					new String[]{"<", " < "},
					new String[]{"/", " / "},
					new String[]{"…", "\\ldots "},
					new String[]{"⋮", "\\vdots "},
					new String[]{"⋰", "\\iddots "},
					new String[]{"⋱", "\\ddots "},
					new String[]{"□", "\\square "},
					new String[]{"△", "\\triangle "},
					new String[]{"√", "\\sqrt{} "}
				};

				StringBuilder sblOutput = new StringBuilder();
				int outIndex = 0;

				while (outIndex < input.Length)
				{
					// Matching is ordinal, so keys must equal the label's characters exactly, with
					// no culture folding.
					String suffix = input.Substring(outIndex);
					bool found = false;
					for (int latexIndex = 0; latexIndex < LaTeX.Length; ++latexIndex)
					{
						if (suffix.StartsWith(LaTeX[latexIndex][0], StringComparison.Ordinal))
						{
							sblOutput.Append(LaTeX[latexIndex][1]);
							outIndex += LaTeX[latexIndex][0].Length;
							found = true;
							break;
						}
					}
					if (!found)
					{
						// Characters without an entry, such as digits, Latin letters and "+", are
						// copied as they are.
						sblOutput.Append(input[outIndex]);
						++outIndex;
					}
				}
				destination.Append(sblOutput);
			}
		}
	}
}
