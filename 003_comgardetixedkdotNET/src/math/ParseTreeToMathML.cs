/*
 * Walks a MathNode tree and writes it out as MathML text. Format acquires the root and opens the
 * math element and an optional mstyle. It then hands the tree to the Format_ overloads, which
 * dispatch on node kind: terminals become token elements, non-terminals follow their selected
 * candidate, and rule nodes go by grammar rule name to one formatter per layout. Columnar
 * operations and long divisions take a longer path through FormatColumnarOperationRule,
 * FormatColumnarRegion and FormatColumnarRow, which turn table cells into mstack or mlongdiv rows.
 * All text goes through one shared OutputState, which tracks indentation and any open number
 * element, so elements must be opened and closed in matching order.
 */
using System;
using System.Collections.Generic;
using System.Text;

using com.gardetix.engine;
using com.gardetix.math;

namespace com.gardetix.edk.dotNET.math
{
    /// <summary>
    /// Class in charge of formatting a MathNode tree as MathML
    /// </summary>
	public class ParseTreeToMathML
	{
        /// <summary>
        /// Number of spaces per open element that Append writes at the start of each line; with 2,
        /// a line at depth 3 is indented by 6 spaces.
        /// </summary>
        static int INDENT_SPACES = 2;
        /// <summary>
        /// When true, Format opens an mstyle around the content and closes it after. Both places
        /// test this same flag, so the tags stay paired.
        /// </summary>
        static bool DISPLAY_STYLE = true;

        /// <summary>
        /// Format a math node as mathml disply using mtable elements.
        /// </summary>
        /// <param name="root">Math node to format</param>
        /// <returns>Math node formatted as mathml</returns>
        public static string Format(MathNode root)
        {
            // A single OutputState collects the whole result. Its indent starts at 0, so the math
            // tag itself has no leading spaces.
            OutputState parser = new OutputState();
            // The acquired handle, not root itself, is what the finally block disposes, so the
            // handle is released even when formatting throws.
            MathNode htmlRoot = root.Acquire();

            try
            {
                // StartElement raises the indent after writing, so everything between this tag and
                // its closing tag sits at least one level deeper.
                parser.StartElement("<math xmlns=\"http://www.w3.org/1998/Math/MathML\">\n");
                if (DISPLAY_STYLE)
                {
                    // Remove Math mode from Word when inserting mathml
                    parser.StartElement("<mstyle displaystyle=\"true\">\n");
                }
                // Recursion starts here. Every formatter below appends into the same parser
                // instance, so output order is the order of the calls.
                Format_(htmlRoot, parser);
                if (DISPLAY_STYLE)
                {
                    parser.EndElement("</mstyle>\n");
                }
                // EndElement first closes any number element still open from the last terminal,
                // then lowers the indent back to zero. No newline follows the closing math tag.
                parser.EndElement("</math>");
            }
            finally
            {
                htmlRoot.Dispose();
            }
            // Reached only when formatting completed; an exception from the tree propagates after
            // the finally block, and no partial string is returned.
            return parser.ToString();
        }

        /// <summary>
        /// Dispatches on the runtime kind of node, checking terminal first, then non-terminal, then
        /// rule. A node of none of the three kinds writes nothing. The casts select the typed
        /// overloads; without them, the call would resolve back to this overload and recurse
        /// forever.
        /// </summary>
        static void Format_(MathNode root, OutputState state)
        {
            if (root is MathTerminalNode)
            {
                Format_((MathTerminalNode)root, state);
            }
            else if (root is MathNonTerminalNode)
            {
                Format_((MathNonTerminalNode)root, state);
            }
            else if (root is MathRuleNode)
            {
                Format_((MathRuleNode)root, state);
            }
        }

        /// <summary>
        /// Writes a terminal's selected label. The label is requested as UTF-32 bytes, so each code
        /// point is one 4-byte group, including those beyond the 16-bit char range.
        /// </summary>
        static void Format_(MathTerminalNode node, OutputState state)
        {
            // The charset is bound to the node's engine and is disposed once the label has been
            // converted.
            Charset charset = Charset.Create(node.Engine, "UTF-32");
            byte[] data = node.GetCandidateLabelAt(node.SelectedCandidateIndex, charset);
            // Integer division drops any incomplete trailing group; for example, 12 bytes give 3
            // code points and 13 bytes also give 3.
            int[] codepoints = new int[data.Length / 4];
            for (var i = 0 ; i < codepoints.Length ; i++)
            {
                // Group i starts at byte offset i*4. BitConverter reads it in the machine's byte
                // order.
                codepoints[i] = BitConverter.ToInt32(data, i*4);
            }

            // ToMathML classifies the code points into mn, mo, mtext and mi elements. A digit run
            // may stay open after this call, so digits from consecutive terminals can merge into
            // one mn.
            state.ToMathML(codepoints);

            charset.Dispose();
        }

        /// <summary>
        /// Only the selected candidate of a non-terminal is formatted; the other candidates produce
        /// no output.
        /// </summary>
        static void Format_(MathNonTerminalNode node, OutputState state)
        {
            uint index = node.SelectedCandidateIndex;
            // The candidate handle is disposed right after formatting, because nothing in the
            // output keeps a reference to the node.
            MathNode candidate = node.GetCandidateAt(index);
            Format_(candidate, state);
            candidate.Dispose();

        }

        /// <summary>
        /// Routes a rule node by its exact grammar name. A name that matches none of the branches
        /// writes nothing. The table and columnar branches cast to MathTableNode, so those names
        /// must belong to table nodes, or an InvalidCastException is thrown.
        /// </summary>
        static void Format_(MathRuleNode node, OutputState state)
        {
            // Format child token depending on grammar rule
            String rule = node.GetName();
            if ("identity".Equals(rule))
            {
                FormatIdentityRule(node, state);
            }
            else if("horizontal pair".Equals(rule))
            {
                FormatHorizontalPairRule(node, state);
            }
            else if("fence".Equals(rule))
            {
                FormatFenceRule(node, state);
            }
            else if("fraction".Equals(rule) || "slanted fraction".Equals(rule))
            {
                FormatFractionRule(node, state);
            }
            else if("sqrt".Equals(rule))
            {
                FormatSqrtRule(node, state);
            }
            else if ("subscript".Equals(rule))
            {
                FormatSubscriptRule(node, state);
            }
            else if ("superscript".Equals(rule))
            {
                FormatSuperscriptRule(node, state);
            }
            else if ("subsuperscript".Equals(rule))
            {
                FormatSubsuperscriptRule(node, state);
            }
            else if ("underscript".Equals(rule))
            {
                FormatUnderscriptRule(node, state);
            }
            else if ("overscript".Equals(rule))
            {
                FormatOverscriptRule(node, state);
            }
            else if ("underoverscript".Equals(rule))
            {
                FormatUnderoverscriptRule(node, state);
            }
            else if ("presuperscript".Equals(rule))
            {
                FormatPresuperscriptRule(node, state);
            }
            else if("vertical pair".Equals(rule))
            {
                FormatVerticalPairRule(node, state);
            }
            else if ("left fence".Equals(rule))
            {
                FormatLeftFenceRule(node, state);
            }
            else if ("presubscript".Equals(rule))
            {
                FormatPresubscriptRule(node, state);
            }
            else if("overlap".Equals(rule))
            {
                FormatOverlapRule(node, state);
            }
            else if (rule.Contains("columnar"))
            {
                // Every rule whose name contains "columnar" lands here, such as "columnar division
                // french". It is tested after the exact names above, so those take precedence. The
                // full name is passed on so the division style can be chosen.
                FormatColumnarOperationRule((MathTableNode) node, rule, state);
            }
            else if ("vertical list".Equals(rule))
            {
                FormatVerticalListRule(node, state);
            }
            else if ("table".Equals(rule))
            {
                // A table becomes a plain mtable grid, unlike the columnar branch, which builds
                // stacked arithmetic layout.
                FormatTableRule((MathTableNode) node, state);
            }
        }

        /// <summary>
        /// An identity rule is transparent: its only child, at index 0, is formatted in place with
        /// no wrapper element.
        /// </summary>
        static void FormatIdentityRule(MathRuleNode node, OutputState state)
        {
            MathNode child = node.GetChildAt(0);
            Format_(child, state);
            child.Dispose();
        }

        /// <summary>
        /// Children 0 and 1 are written one after the other with no mrow around them, so they
        /// become siblings inside whatever element the caller has open.
        /// </summary>
        static void FormatHorizontalPairRule(MathRuleNode node, OutputState state)
        {
            MathNode child = node.GetChildAt(0);
            Format_(child, state);
            child.Dispose();

            child = node.GetChildAt(1);
            Format_(child, state);
            child.Dispose();
        }

        /// <summary>
        /// A fence rule uses child 1 as the opening delimiter, child 2 as the closing delimiter and
        /// child 0 as the content. The delimiter labels are written into open and close attributes,
        /// which are omitted when they are plain parentheses; for example, "[" and "]" give mfenced
        /// open="[" close="]".
        /// </summary>
        static void FormatFenceRule(MathRuleNode node, OutputState state)
        {
            MathNode child = node.GetChildAt(1);
            // The cast requires the delimiter child to be a terminal; any other node kind throws
            // here.
            MathTerminalNode terminalNode = (MathTerminalNode)child;
            String terminalString = terminalNode.GetCandidateLabelAt(terminalNode.SelectedCandidateIndex);
            child.Dispose();

            // Beginning of .mfenced element
            if (!"(".Equals(terminalString)) {
                // StartElement writes only the start of the tag, without its closing bracket, but
                // still raises the indent. The attributes that follow are appended on the same
                // line, and the tag is closed with the ">\n" written below.
                state.StartElement("<mfenced open=\"");
                state.Append(terminalString);
                state.Append("\"");
            } else {
                state.StartElement("<mfenced");
            }

            // Child 2 is read the same way as child 1. Its label decides whether a close attribute
            // is added.
            child = node.GetChildAt(2);
            terminalNode = (MathTerminalNode)child;
            terminalString = terminalNode.GetCandidateLabelAt(terminalNode.SelectedCandidateIndex);
            child.Dispose();

            // The tag is completed in both branches, so the element opened above always ends its
            // first line here.
            if (!")".Equals(terminalString)) {
                state.Append(" close=\"");
                state.Append(terminalString);
                state.Append("\">\n");
            } else {
                state.Append(">\n");
            }

            // The content is wrapped in a single mrow, so mfenced receives one argument even when
            // the content expands into several sibling elements.
            state.StartElement("<mrow>\n");
            child = node.GetChildAt(0);
            // GetChildRule looks through selected candidates and identity rules. If the content is
            // a vertical pair, FormatVerticalPairRule emits bare mtr rows, so an mtable must be
            // opened around them here. The returned rule is only used as a test and is then
            // disposed.
            MathRuleNode childRule = GetChildRule(child, "vertical pair");
            if (childRule != null) {
                state.StartElement("<mtable>\n");
                Format_(child, state);
                state.EndElement("</mtable>\n");
                childRule.Dispose();
            } else {
                Format_(child, state);
            }
            child.Dispose();
            state.EndElement("</mrow>\n");

            // End of .mfenced element
            state.EndElement("</mfenced>\n");
        }

        /// <summary>
        /// Serves both "fraction" and "slanted fraction", which produce the same mfrac. Child 1 is
        /// the numerator and child 2 the denominator; child 0 is not written.
        /// </summary>
        static void FormatFractionRule(MathRuleNode node, OutputState state)
        {
            // Beginning of .mfrac element
            state.StartElement("<mfrac>\n");
            // Beginning of .Numerator element
            state.StartElement("<mrow>\n");
            // When GetChildAt yields null for a missing part, a none element keeps mfrac at its
            // two required arguments.
            MathNode child = node.GetChildAt(1);
            if (child != null) {
                Format_(child, state);
                child.Dispose();
            } else {
                state.AddElement("<none/>\n");
            }
            // End of .Numerator element
            state.EndElement("</mrow>\n");
            // Beginning of .Denominator element
            state.StartElement("<mrow>\n");
            // The denominator follows the same null rule as the numerator, so an empty denominator
            // becomes none rather than an empty mrow.
            child = node.GetChildAt(2);
            if (child != null) {
                Format_(child, state);
                child.Dispose();
            } else {
                state.AddElement("<none/>\n");
            }
            // End of .Denominator element
            state.EndElement("</mrow>\n");
            // End of .mfrac element
            state.EndElement("</mfrac>\n");
        }

        /// <summary>
        /// Only child 1 becomes the radicand; child 0 is not written. The presuperscript formatter
        /// relies on this same child index when it builds an mroot.
        /// </summary>
        static void FormatSqrtRule(MathRuleNode node, OutputState state)
        {
            // Beginning of .msqrt element
            state.StartElement("<msqrt>\n");
            // Unlike the fraction, there is no null check here, so a missing radicand would fail
            // on Dispose.
            MathNode child = node.GetChildAt(1);
            Format_(child, state);
            child.Dispose();
            // End of .msqrt element
            state.EndElement("</msqrt>\n");
        }

        /// <summary>
        /// Child 0 is the base and child 1 the subscript. Each is wrapped in its own mrow, so msub
        /// has exactly two arguments even if a child writes several siblings.
        /// </summary>
        static void FormatSubscriptRule(MathRuleNode node, OutputState state)
        {
            // Beginning of .msub element
            state.StartElement("<msub>\n");

            // Beginning of .base element
            state.StartElement("<mrow>\n");
            MathNode child = node.GetChildAt(0);
            Format_(child, state);
            child.Dispose();
            // End of .base element
            state.EndElement("</mrow>\n");

            // Beginning of .subscript element
            state.StartElement("<mrow>\n");
            child = node.GetChildAt(1);
            Format_(child, state);
            child.Dispose();
            // End of .subscript element
            state.EndElement("</mrow>\n");

            // End of .msub element
            state.EndElement("</msub>\n");
        }

        /// <summary>
        /// The same two-argument layout as the subscript: child 0 is the base and child 1 the
        /// superscript.
        /// </summary>
        static void FormatSuperscriptRule(MathRuleNode node, OutputState state)
        {
            // Beginning of .msup element
            state.StartElement("<msup>\n");

            // Beginning of .base element
            state.StartElement("<mrow>\n");
            MathNode child = node.GetChildAt(0);
            Format_(child, state);
            child.Dispose();
            // End of .base element
            state.EndElement("</mrow>\n");

            // Beginning of .superscript element
            state.StartElement("<mrow>\n");
            child = node.GetChildAt(1);
            Format_(child, state);
            child.Dispose();
            // End of .superscript element
            state.EndElement("</mrow>\n");

            // End of .msup element
            state.EndElement("</msup>\n");
        }

        /// <summary>
        /// Three children in msubsup argument order: child 0 is the base, child 1 the subscript and
        /// child 2 the superscript.
        /// </summary>
        static void FormatSubsuperscriptRule(MathRuleNode node, OutputState state)
        {
            // Beginning of .msubsup element
            state.StartElement("<msubsup>\n");

            // Beginning of .base element
            state.StartElement("<mrow>\n");
            MathNode child = node.GetChildAt(0);
            Format_(child, state);
            child.Dispose();
            // End of .base element
            state.EndElement("</mrow>\n");

            // Beginning of .subscript element
            state.StartElement("<mrow>\n");
            child = node.GetChildAt(1);
            Format_(child, state);
            child.Dispose();
            // End of .subscript element
            state.EndElement("</mrow>\n");

            // Beginning of .superscript element
            state.StartElement("<mrow>\n");
            child = node.GetChildAt(2);
            Format_(child, state);
            child.Dispose();
            // End of .superscript element
            state.EndElement("</mrow>\n");

            // End of .msubsup element
            state.EndElement("</msubsup>\n");
        }

        /// <summary>
        /// Child 0 is the base and child 1 is placed under it, each in an mrow.
        /// </summary>
        static void FormatUnderscriptRule(MathRuleNode node, OutputState state)
        {
            // Beginning of .munder element
            state.StartElement("<munder>\n");

            // Beginning of .base element
            state.StartElement("<mrow>\n");
            MathNode child = node.GetChildAt(0);
            Format_(child, state);
            child.Dispose();
            // End of .base element
            state.EndElement("</mrow>\n");

            // Beginning of .underscript element
            state.StartElement("<mrow>\n");
            child = node.GetChildAt(1);
            Format_(child, state);
            child.Dispose();
            // End of .underscript element
            state.EndElement("</mrow>\n");

            // End of .munder element
            state.EndElement("</munder>\n");
        }

        /// <summary>
        /// Child 0 is the base. Child 1 is first rendered into a scratch buffer so its exact text
        /// can be compared against a few operator forms and swapped for an accent character.
        /// </summary>
        static void FormatOverscriptRule(MathRuleNode node, OutputState state)
        {
            // The scratch state is separate from the real output; it is used only to compare text
            // and is then discarded.
            OutputState childState = new OutputState();
            MathNode child;

            // Beginning of .mover element
            state.StartElement("<mover>\n");

            // Beginning of .base element
            state.StartElement("<mrow>\n");
            child = node.GetChildAt(0);
            Format_(child, state);
            child.Dispose();
            // End of .base element
            state.EndElement("</mrow>\n");

            // Beginning of .overscript element
            state.StartElement("<mrow>\n");
            child = node.GetChildAt(1);
            // The scratch state starts at indent 0, so a lone operator renders with no leading
            // spaces. For example, a minus sign gives exactly "<mo> - </mo>\n" and is replaced by
            // the overline form.
            Format_(child, childState);
            String overString = childState.ToString();
            // The comparison is on the whole rendered string. Any extra element or whitespace in
            // the child's output makes it fall through to the general branch.
            if ("<mo> - </mo>\n".Equals(overString)) {
                state.Append("<mo> &#x203E;<!--overline--> </mo>\n");
            } else if ("<mo> &#x2227;<!--logical and--> </mo>\n".Equals(overString)) {
                state.Append("<mo> &#x005E;<!--circumflex accent--> </mo>\n");
            } else {
                // In the general case, the same child is formatted a second time, now into the
                // real output, so the scratch rendering has no effect on the result.
                Format_(child, state);
            }
            child.Dispose();
            // End of .overscript element
            state.EndElement("</mrow>\n");

            // End of .mover element
            state.EndElement("</mover>\n");
        }

        /// <summary>
        /// Three children in munderover order: child 0 is the base, child 1 goes under and child 2
        /// goes over.
        /// </summary>
        static void FormatUnderoverscriptRule(MathRuleNode node, OutputState state)
        {
            // Beginning of .munderover element
            state.StartElement("<munderover>\n");

            // Beginning of .base element
            state.StartElement("<mrow>\n");
            MathNode child = node.GetChildAt(0);
            Format_(child, state);
            child.Dispose();
            // End of .base element
            state.EndElement("</mrow>\n");

            // Beginning of .underscript element
            state.StartElement("<mrow>\n");
            child = node.GetChildAt(1);
            Format_(child, state);
            child.Dispose();
            // End of .underscript element
            state.EndElement("</mrow>\n");

            // Beginning of .overscript element
            state.StartElement("<mrow>\n");
            child = node.GetChildAt(2);
            Format_(child, state);
            child.Dispose();
            // End of .overscript element
            state.EndElement("</mrow>\n");

            // End of .munderover element
            state.EndElement("</munderover>\n");
        }

        /// <summary>
        /// When the base (child 0) is a sqrt rule, the superscript is read as a root index and an
        /// mroot is written. Its base is the sqrt's radicand (child 1 of the sqrt) and its index is
        /// this node's child 1. Otherwise the superscript becomes a prescript of mmultiscripts.
        /// </summary>
        static void FormatPresuperscriptRule(MathRuleNode node, OutputState state)
        {
            MathNode child = node.GetChildAt(0);
            // GetChildRule returns its own acquired handle, so child can be disposed at once while
            // rule stays usable.
            MathRuleNode rule = GetChildRule(child, "sqrt");
            child.Dispose();
            if (rule != null)
            {
                // The radicand is taken from the sqrt rule's child 1, the same index
                // FormatSqrtRule uses. The sqrt's own child 0 is not written.
                child = rule.GetChildAt(1);
                rule.Dispose();

                // Beginning of .mroot element
                state.StartElement("<mroot>\n");

                // Beginning of .base element
                state.StartElement("<mrow>\n");
                // The radicand becomes the first mroot argument and the index the second, the
                // order mroot expects.
                Format_(child, state);
                child.Dispose();
                // End of .base element
                state.EndElement("</mrow>\n");

                // Beginning of .superscript element
                state.StartElement("<mrow>\n");
                child = node.GetChildAt(1);
                Format_(child, state);
                child.Dispose();
                // End of .superscript element
                state.EndElement("</mrow>\n");

                // End of .mroot element
                state.EndElement("</mroot>\n");

                rule.Dispose();
            }
            else
            {
                // Beginning of .mmultiscripts element
                state.StartElement("<mmultiscripts>\n");

                // Beginning of .base element
                state.StartElement("<mrow>\n");
                // In the mmultiscripts case, the whole base is formatted as is, including any sqrt
                // rule it contains.
                child = node.GetChildAt(0);
                Format_(child, state);
                child.Dispose();
                // End of .base element
                state.EndElement("</mrow>\n");

                // No subscripts
                state.AddElement("<none/>\n");
                // mmultiscripts takes the base, then postscript pairs, then mprescripts, then
                // prescript pairs in subscript-superscript order. The two none elements fill the
                // empty postscript pair, and the none after mprescripts is the empty presubscript,
                // so the mrow below lands in the presuperscript slot.
                state.AddElement("<none/>\n");
                state.AddElement("<mprescripts/>\n");
                state.AddElement("<none/>\n");

                // Beginning of .overscript element
                state.StartElement("<mrow>\n");
                child = node.GetChildAt(1);
                Format_(child, state);
                child.Dispose();
                // End of .overscript element
                state.EndElement("</mrow>\n");

                // End of .mmultiscripts element
                state.EndElement("</mmultiscripts>\n");
            }
        }

        /// <summary>
        /// Flattens a vertical pair into mtr rows. A child that is itself a vertical pair is
        /// recursed into without a row wrapper, so its rows come out at the same level; for
        /// example, pair(pair(a, b), c) gives the three rows a, b, c. The caller must supply the
        /// surrounding mtable, as the fence formatters do.
        /// </summary>
        static void FormatVerticalPairRule(MathRuleNode node, OutputState state)
        {
            // Child 0 is the upper part. Each non-pair child gets one mtr containing one mtd.
            MathNode child = node.GetChildAt(0);
            MathRuleNode childRule = GetChildRule(child, "vertical pair");
            if (childRule != null) {
                Format_(child, state);
                childRule.Dispose();
            } else {
                state.StartElement("<mtr>\n");
                state.StartElement("<mtd>\n");
                Format_(child, state);
                state.EndElement("</mtd>\n");
                state.EndElement("</mtr>\n");
            }
            child.Dispose();
            // Child 1, the lower part, follows the same rule, so nesting on either side flattens
            // into rows in top-to-bottom order.
            child = node.GetChildAt(1);
            childRule = GetChildRule(child, "vertical pair");
            if (childRule != null) {
                Format_(child, state);
                childRule.Dispose();
            } else {
                state.StartElement("<mtr>\n");
                state.StartElement("<mtd>\n");
                Format_(child, state);
                state.EndElement("</mtd>\n");
                state.EndElement("</mtr>\n");
            }
            child.Dispose();
        }

        /// <summary>
        /// A fence with only an opening delimiter, taken from child 1. A default parenthesis is
        /// again left implicit, and close is written empty so that no closing delimiter is drawn.
        /// </summary>
        static void FormatLeftFenceRule(MathRuleNode node, OutputState state)
        {
            MathNode child = node.GetChildAt(1);
            MathTerminalNode terminalNode = (MathTerminalNode)child;
            String terminalString = terminalNode.GetCandidateLabelAt(terminalNode.SelectedCandidateIndex);
            child.Dispose();

            // Beginning of .mfenced element
            if (!"(".Equals(terminalString)) {
                state.StartElement("<mfenced open=\"");
                state.Append(terminalString);
                state.Append("\"");
            } else {
                state.StartElement("<mfenced");
            }
            // This completes the tag in both branches, so the open attribute, if any, and the
            // empty close share one line.
            state.Append(" close=\"\">\n");

            state.StartElement("<mrow>\n");
            child = node.GetChildAt(0);
            // As in the full fence, vertical-pair content needs an mtable for its rows; here the
            // table is left-aligned.
            MathRuleNode childRule = GetChildRule(child, "vertical pair");
            if (childRule != null) {
                state.StartElement("<mtable columnalign=\"left\">\n");
                Format_(child, state);
                state.EndElement("</mtable>\n");
                childRule.Dispose();
            } else {
                Format_(child, state);
            }
            child.Dispose();
            state.EndElement("</mrow>\n");

            // End of .mfenced element
            state.EndElement("</mfenced>\n");
        }

        /// <summary>
        /// Writes a base with a single presubscript. In mmultiscripts order, the first two none
        /// elements are the empty postscript pair, and the none after the mrow is the empty
        /// presuperscript.
        /// </summary>
        static void FormatPresubscriptRule(MathRuleNode node, OutputState state)
        {
            MathNode child;

            // Beginning of .mmultiscripts element
            state.StartElement("<mmultiscripts>\n");

            // Beginning of .base element
            state.StartElement("<mrow>\n");
            child = node.GetChildAt(0);
            Format_(child, state);
            child.Dispose();
            // End of .base element
            state.EndElement("</mrow>\n");

            // No superscripts
            state.AddElement("<none/>\n");
            // Both entries of the postscript pair are required, even though neither has content.
            state.AddElement("<none/>\n");

            // mprescripts separates the postscripts from the prescripts; everything after it is
            // read as prescript pairs.
            state.AddElement("<mprescripts/>\n");

            // Beginning of .subscript element
            state.StartElement("<mrow>\n");
            // Child 1 goes into the presubscript slot, the first one after mprescripts.
            child = node.GetChildAt(1);
            Format_(child, state);
            child.Dispose();
            // End of .subscript element
            state.EndElement("</mrow>\n");

            // No superscripts
            state.AddElement("<none/>\n");

            // End of .mmultiscripts element
            state.EndElement("</mmultiscripts>\n");
        }

        /// <summary>
        /// Child 1 is a stroke drawn over child 0. It is rendered into a scratch buffer and matched
        /// as exact text, such as "&lt;mo&gt; / &lt;/mo&gt;\n", to choose an menclose notation;
        /// then child 0 is formatted inside the enclosure.
        /// </summary>
        static void FormatOverlapRule(MathRuleNode node, OutputState state)
        {
            MathNode child = node.GetChildAt(1);
            OutputState childState = new OutputState();
            Format_(child, childState);
            // The scratch buffer starts at indent 0, so these strings contain no leading spaces
            // and can be compared directly with the literals below.
            String modifierString = childState.ToString();
            child.Dispose();

            // A backslash maps to downdiagonalstrike and a slash to updiagonalstrike, the strokes
            // of their shape. A multiplication sign or the letter X gives both strokes.
            if ("<mo> \\ </mo>\n".Equals(modifierString)) {
                state.StartElement("<menclose notation=\"downdiagonalstrike\">\n");
            } else if ("<mo> / </mo>\n".Equals(modifierString)) {
                state.StartElement("<menclose notation=\"updiagonalstrike\">\n");
            } else if ("<mo> - </mo>\n".Equals(modifierString)) {
                // A minus sign selects a horizontal strike, a single stroke across the content.
                state.StartElement("<menclose notation=\"horizontalstrike\">\n");
            } else if ("<mo> &#x00D7;<!--multiplication sign--> </mo>\n".Equals(modifierString)) {
                state.StartElement("<menclose notation=\"updiagonalstrike downdiagonalstrike\">\n");
            } else if ("<mi> X </mi>\n".Equals(modifierString)) {
                state.StartElement("<menclose notation=\"updiagonalstrike downdiagonalstrike\">\n");
            }

            // The enclosed content, child 0, is formatted into the real output after the notation
            // has been chosen.
            child = node.GetChildAt(0);
            Format_(child, state);
            child.Dispose();

            state.EndElement("</menclose>\n");
        }

        /// <summary>
        /// Writes an msline for one horizontal border. A border spanning exactly the region's
        /// columns becomes a bare msline. Otherwise length counts the output cells under the
        /// border, and position counts the cells to its right up to columnStop. Columns with a
        /// decimal point count twice, because each adds an extra cell. For example, region 0..5
        /// with a border over 1..3 gives length 3 and position 2; a decimal point in column 2 makes
        /// length 4.
        /// </summary>
        static void AddHorizontalLine(
            MathTableData tableData, MathBorderData borderData, int columnStart, int columnStop,
            Boolean[] columnHasDecimalPoint, OutputState state)
        {
            if ((borderData.start == columnStart) && (borderData.stop == columnStop)) {
                state.AddElement("<msline/>\n");
            } else {
                int i;
                // Counts cells from the border's first column to its last, inclusive. A null
                // columnHasDecimalPoint means every column is one cell wide.
                int startIndex = 0;
                for (i = borderData.start ; i <= borderData.stop ; i++) {
                    if (columnHasDecimalPoint != null) {
                        if (columnHasDecimalPoint[i]) {
                            startIndex++;
                        }
                    }
                    startIndex++;
                }
                int stopIndex = 0;
                // Counts cells strictly right of the border up to the region's last column; it
                // stays 0 when the border ends at columnStop.
                for (i = borderData.stop + 1 ; i <= columnStop ; i++) {
                    if (columnHasDecimalPoint != null) {
                        if (columnHasDecimalPoint[i]) {
                            stopIndex++;
                        }
                    }
                    stopIndex++;
                }
                // startIndex is written as the length attribute and stopIndex as the position
                // attribute.
                state.AddElement("<msline position=\"");
                state.Append(System.Convert.ToString(stopIndex));
                state.Append("\" length=\"");
                state.Append(System.Convert.ToString(startIndex));
                state.Append("\"/>\n");
            }
        }

        /// <summary>
        /// Compass position of a cell's carries relative to its digit, mapped onto the mscarries
        /// and mscarry location values. NONE marks a cell without carries.
        /// </summary>
        enum CarryLocation
        {
            NONE,
            W,
            NW,
            N,
            NE,
            E,
            SE,
            S,
            SW
        }

        /// <summary>
        /// Flattens a carry expression into carryNodes and returns how many entries it added. It
        /// follows selected candidates and identity rules. A vertical pair recurses into child 0
        /// and then continues with child 1, so entries come out top to bottom; for example,
        /// pair(pair(1, 2), 3) adds 1, 2, 3 and returns 3. Any other rule is added whole as one
        /// entry.
        /// </summary>
        static int GetCarryNodes(MathNode node, List<MathNode> carryNodes)
        {
            int count = 0;
            // Working on an acquired handle lets the loop dispose each node as it descends without
            // touching the caller's reference.
            node = node.Acquire();

            while (true)
            {
                if (node is MathTerminalNode)
                {
                    // The handle moves into the list instead of being disposed, so the list owns
                    // it. FormatColumnarRow disposes every list entry at its end.
                    carryNodes.Add(node);
                    count++;
                    break;
                }
                if (node is MathNonTerminalNode)
                {
                    MathNonTerminalNode nonTerminalNode = (MathNonTerminalNode) node;
                    uint childIndex = nonTerminalNode.SelectedCandidateIndex;
                    // The loop steps down to the selected candidate and releases the node it
                    // leaves behind.
                    MathNode child = nonTerminalNode.GetCandidateAt(childIndex);
                    node.Dispose();
                    node = child;
                }
                else if(node is MathRuleNode)
                {
                    MathRuleNode rule = (MathRuleNode) node;
                    string name = rule.GetName();

                    if ("identity".Equals(name))
                    {
                        MathNode child = rule.GetChildAt(0);
                        node.Dispose();
                        node = child;
                    }
                    else if("vertical pair".Equals(name))
                    {
                        MathNode child = rule.GetChildAt(0);
                        // The upper half is handled by recursion, which adds its own acquired
                        // entries. The lower half, child 1, continues the loop.
                        count += GetCarryNodes(child, carryNodes);
                        child.Dispose();
                        child = rule.GetChildAt(1);
                        node.Dispose();
                        node = child;
                    }
                    else
                    {
                        // A rule other than identity or vertical pair ends the walk and becomes
                        // one carry entry, formatted later as a whole.
                        carryNodes.Add(node);
                        count++;
                        break;
                    }
                }
            }

            // Both the direct entries and those added by recursion are counted, so the result
            // matches the number of list items this call appended.
            return count;
        }

        /// <summary>
        /// Writes one table row of cells: zero or more mscarries rows, then one msrow of digits.
        /// Each cell is unwrapped through selected candidates, identity rules and horizontal pairs.
        /// A script rule (pre, sub, super, under, over) marks its base as the digit and its script
        /// as the carries. Empty columns are padded with none elements so carries and digits stay
        /// aligned across rows.
        /// </summary>
        static void FormatColumnarRow(
            MathTableData tableData, MathCellNode[] cells, MathCellData[] cellsData, int cellCount,
            int columnStart, int columnStop, bool[] columnHasDecimalPoint, OutputState state)
        {
            int i;
            // The arrays below are indexed by cell position. carryNodes, by contrast, concatenates
            // the carries of all cells in cell order, with carryNodeCounts giving each cell's
            // share.
            CarryLocation[] carryLocation = new CarryLocation[cellCount];
            MathNode[] leftNodes = new MathNode[cellCount];
            MathTerminalNode[] rightNodes = new MathTerminalNode[cellCount];
            List<MathNode> carryNodes = new List<MathNode>();
            int[] carryNodeCounts = new int[cellCount];
            // The largest carry count in the row decides how many mscarries rows are written.
            int maxCarryNodeCount = 0;

            for (i = 0 ; i < cellCount ; i++) {
                carryLocation[i] = CarryLocation.NONE;
                carryNodeCounts[i] = 0;
                leftNodes[i] = null;
                rightNodes[i] = null;

                // The walk below disposes nodes as it descends, so it starts from its own acquired
                // handle on the cell.
                MathNode node = cells[i].Acquire();
                string modifierName = null;
                MathRuleNode rule = null;

                while (true) {
                    // Reaching a terminal ends the walk. The node is also stored by the branch
                    // further down, since modifierName then holds no script rule name.
                    if (node is MathTerminalNode) {
                        leftNodes[i] = node;
                        break;
                    }
                    if (node is MathNonTerminalNode) {
                        MathNonTerminalNode nonTerminalNode = (MathNonTerminalNode) node;
                        // The walk moves to the selected candidate and releases the non-terminal.
                        MathNode child = nonTerminalNode.GetCandidateAt(nonTerminalNode.SelectedCandidateIndex);
                        node.Dispose();
                        node = child;
                    } else if (node is MathRuleNode) {
                        rule = (MathRuleNode)node;
                        modifierName = rule.GetName();

                        // modifierName keeps the name of the last rule met. This is what lets the
                        // script check below tell why the walk stopped.
                        if ("identity".Equals(modifierName)) {
                            MathNode child = rule.GetChildAt(0);
                            node.Dispose();
                            node = child;
                        } else if ("horizontal pair".Equals(modifierName)) {
                            // The right child of a horizontal pair is kept separately and written
                            // into the cell's extra decimal-point slot; the walk continues into
                            // the left child. The cast requires that right child to be a terminal.
                            MathNode child = rule.GetChildAt(1);
                            rightNodes[i] = (MathTerminalNode)child;
                            child = rule.GetChildAt(0);
                            node.Dispose();
                            node = child;
                        } else {
                            // Any other rule stops the walk; rule and modifierName still refer to
                            // it for the carry check below.
                            break;
                        }
                    }
                }
                // Maps the script rule to a carry position; for example, a superscript puts the
                // carries at NE and an underscript at S.
                if ("presuperscript".Equals(modifierName)) {
                    carryLocation[i] = CarryLocation.NW;
                } else if ("overscript".Equals(modifierName)) {
                    carryLocation[i] = CarryLocation.N;
                } else if ("superscript".Equals(modifierName)) {
                    carryLocation[i] = CarryLocation.NE;
                } else if ("subscript".Equals(modifierName)) {
                    carryLocation[i] = CarryLocation.SE;
                } else if ("underscript".Equals(modifierName)) {
                    carryLocation[i] = CarryLocation.S;
                } else if ("presubscript".Equals(modifierName)) {
                    carryLocation[i] = CarryLocation.SW;
                } else {
                    // Without a carry, the node the walk stopped on, whether a terminal or a rule
                    // such as a fraction, is the cell's content. The extra Acquire keeps it valid
                    // after the Dispose below.
                    leftNodes[i] = node.Acquire();
                }
                if (carryLocation[i] != CarryLocation.NONE) {
                    // For a script rule, child 0 is the digit and child 1 holds the carries, which
                    // GetCarryNodes appends to the shared list.
                    MathNode child = rule.GetChildAt(0);
                    leftNodes[i] = child;
                    child = rule.GetChildAt(1);
                    int carryNodeCount = GetCarryNodes(child, carryNodes);
                    carryNodeCounts[i] = carryNodeCount;
                    // For example, counts of 2, 0 and 1 give a maximum of 2, so two mscarries rows
                    // are written.
                    maxCarryNodeCount = Math.Max(maxCarryNodeCount, carryNodeCount);
                }
                // Releases the walk's handle. The nodes kept in leftNodes and rightNodes are
                // separate handles, disposed at the end.
                node.Dispose();
            }

            // No mscarries rows are written when no cell in the row has a carry.
            if (carryNodes.Count > 0) {
                int j;
                int carryNodeIndex, k;
                // Carries are bottom-aligned: a cell with fewer carries than the maximum skips the
                // top rows. With a maximum of 3, a cell with one carry appears only in row j = 2.
                for (j = 0 ; j < maxCarryNodeCount ; j++) {
                    // The location of the whole mscarries row is that of the first cell that has
                    // carries. Cells with a different location get their own mscarry wrapper
                    // below.
                    CarryLocation location = CarryLocation.NONE;
                    for (i = 0 ; i < cellCount ; i++) {
                        location = carryLocation[i];
                        if (location != CarryLocation.NONE) {
                            break;
                        }
                    }
                    if (location == CarryLocation.W) {
                        state.StartElement("<mscarries location=\"w\">\n");
                    }
                    if (location == CarryLocation.NW) {
                        state.StartElement("<mscarries location=\"nw\">\n");
                    } else if (location == CarryLocation.N) {
                        // The N location is written as mscarries without a location attribute.
                        state.StartElement("<mscarries>\n");
                    } else if (location == CarryLocation.NE) {
                        state.StartElement("<mscarries location=\"ne\">\n");
                    } else if (location == CarryLocation.E) {
                        state.StartElement("<mscarries location=\"e\">\n");
                    } else if (location == CarryLocation.SE) {
                        state.StartElement("<mscarries location=\"se\">\n");
                    } else if (location == CarryLocation.S) {
                        state.StartElement("<mscarries location=\"s\">\n");
                    } else if (location == CarryLocation.SW) {
                        state.StartElement("<mscarries location=\"sw\">\n");
                    }
                    // carryNodeIndex marks where the current cell's entries start in the
                    // concatenated carry list. It is reset for each mscarries row.
                    carryNodeIndex = 0;
                    for (i = 0 ; i < cellCount ; i++) {
                        // Create empty cells between columns
                        if (i > 0) {
                            // Columns between the previous cell's last column and this cell's
                            // first become none elements, with an extra none for each
                            // decimal-point column. For example, a previous stop of 2 and a next
                            // start of 5 fill columns 3 and 4.
                            for (k = (cellsData[i - 1].columnStop + 1) ; k < cellsData[i].columnStart ; k++) {
                                state.AddElement("<none/>\n");
                                if (columnHasDecimalPoint != null) {
                                    if (columnHasDecimalPoint[k]) {
                                        state.AddElement("<none/>\n");
                                    }
                                }
                            }
                        }
                        // The cell has a carry in this row once j reaches the number of top rows
                        // it skips (the maximum minus its count).
                        if (carryNodeCounts[i] >= (maxCarryNodeCount - j)) {
                            // Picks the cell's own entry for this row. With a maximum of 3 and a
                            // cell count of 2, row j = 1 takes the cell's first entry and row j =
                            // 2 its second.
                            int carryIndex = carryNodeIndex + j - (maxCarryNodeCount - carryNodeCounts[i]);
                            // Only a cell whose location differs from the row's location needs its
                            // own mscarry element.
                            if (location != carryLocation[i]) {
                                if (carryLocation[i] == CarryLocation.W) {
                                    state.StartElement("<mscarry location=\"w\">\n");
                                }
                                if (carryLocation[i] == CarryLocation.NW) {
                                    state.StartElement("<mscarry location=\"nw\">\n");
                                } else if (carryLocation[i] == CarryLocation.N) {
                                    state.StartElement("<mscarry location=\"n\">\n");
                                } else if (carryLocation[i] == CarryLocation.NE) {
                                    state.StartElement("<mscarry location=\"ne\">\n");
                                } else if (carryLocation[i] == CarryLocation.E) {
                                    state.StartElement("<mscarry location=\"e\">\n");
                                } else if (carryLocation[i] == CarryLocation.SE) {
                                    state.StartElement("<mscarry location=\"se\">\n");
                                } else if (carryLocation[i] == CarryLocation.S) {
                                    state.StartElement("<mscarry location=\"s\">\n");
                                } else if (carryLocation[i] == CarryLocation.SW) {
                                    state.StartElement("<mscarry location=\"sw\">\n");
                                }
                            }
                            Format_(carryNodes[carryIndex], state);
                            // Writes no text, but AddElement closes any mn left open by a numeric
                            // carry, so its digits do not run into the next cell.
                            state.AddElement("");
                            if (location != carryLocation[i]) {
                                state.EndElement("</mscarry>\n");
                            }
                            // A decimal-point column has an extra cell, which stays empty in a
                            // carry row.
                            if (columnHasDecimalPoint != null) {
                                if (columnHasDecimalPoint[cellsData[i].columnStop]) {
                                    state.AddElement("<none/>\n");
                                }
                            }
                        } else {
                            // A cell with no carry in this row still takes one slot, plus its
                            // decimal-point slot, to keep the columns aligned.
                            state.AddElement("<none/>\n");
                            if (columnHasDecimalPoint != null) {
                                if (columnHasDecimalPoint[cellsData[i].columnStop]) {
                                    state.AddElement("<none/>\n");
                                }
                            }
                        }
                        // Advances past this cell's entries whether or not they were written in
                        // this row.
                        carryNodeIndex += carryNodeCounts[i];
                    }
                    // End empty cells
                    for (k = (cellsData[i - 1].columnStop + 1) ; k <= columnStop ; k++) {
                        state.AddElement("<none/>\n");
                        if (columnHasDecimalPoint != null) {
                            if (columnHasDecimalPoint[k]) {
                                state.AddElement("<none/>\n");
                            }
                        }
                    }
                    // Closes the row opened above for its location.
                    state.EndElement("</mscarries>\n");
                }
            }

            // The digit row uses the same padding rules as the carry rows, so each digit sits
            // under its carries.
            state.StartElement("<msrow>\n");
            for (i = 0 ; i < cellCount ; i++) {
                // Create empty cells between columns
                if (i > 0) {
                    // Gaps between cells are padded exactly as in the carry rows, including the
                    // extra slot for decimal-point columns.
                    for (int j = (cellsData[i - 1].columnStop + 1) ; j < cellsData[i].columnStart ; j++) {
                        state.AddElement("<none/>\n");
                        if (columnHasDecimalPoint != null) {
                            if (columnHasDecimalPoint[j]) {
                                state.AddElement("<none/>\n");
                            }
                        }
                    }
                }
                // A cell without content writes none, so it still takes its column.
                if (leftNodes[i] != null) {
                    Format_(leftNodes[i], state);
                } else {
                    state.AddElement("<none/>\n");
                }
                // The second part of a horizontal pair fills the decimal-point slot. A cell
                // without one writes none into that slot if its last column has a decimal point.
                if (rightNodes[i] != null) {
                    Format_(rightNodes[i], state);
                } else if (columnHasDecimalPoint != null) {
                    if (columnHasDecimalPoint[cellsData[i].columnStop]) {
                        state.AddElement("<none/>\n");
                    }
                }
            }
            // End empty cells
            for (int j = (cellsData[i - 1].columnStop + 1) ; j <= columnStop ; j++) {
                state.AddElement("<none/>\n");
                if (columnHasDecimalPoint != null) {
                    if (columnHasDecimalPoint[j]) {
                        state.AddElement("<none/>\n");
                    }
                }
            }
            state.EndElement("</msrow>\n");

            // Releases the handles acquired for the digits and decimal parts.
            for (i = 0 ; i < cellCount ; i++) {
                if (leftNodes[i] != null) {
                    leftNodes[i].Dispose();
                }
                if (rightNodes[i] != null) {
                    rightNodes[i].Dispose();
                }
            }
            // The carry list owns acquired handles from GetCarryNodes, so each entry is disposed
            // here.
            for (i = 0 ; i < carryNodes.Count ; i++) {
                carryNodes[i].Dispose();
            }
        }

        /// <summary>
        /// Writes the cells that lie wholly within columns columnStart..columnStop for rows
        /// rowStart..rowStop, one FormatColumnarRow per row, with any horizontal borders drawn
        /// before their row. childIndex only moves forward across rows, so table children are
        /// expected in row order.
        /// </summary>
        static void FormatColumnarRegion(
            MathTableNode node, MathTableData tableData, uint childCount, MathBorderData[] horizontalBorders,
            int borderIndex, int horizontalBorderCount, int rowStart, int rowStop, int columnStart, int columnStop,
            Boolean[] columnHasDecimalPoint, Boolean noneIfEmpty, OutputState state)
        {
            // Buffers are sized to the column count, enough for one cell per column in a single
            // row.
            MathCellNode[] cells = new MathCellNode[tableData.columnCount];
            MathCellData[] cellsData = new MathCellData[tableData.columnCount];
            uint childIndex = 0;
            int cellCount = 0;

            // A row with no in-range cells makes the scan run on to the end of the children, so
            // the region ends at the first empty row.
            for (int row = rowStart ; row <= rowStop ; row++) {
                Boolean finished = false;
                // Collects the cells of the current row. Cells outside the column range, and
                // other-row cells met before any match, are skipped.
                while ((childIndex < childCount) && !finished) {
                    MathNode child = node.GetChildAt(childIndex);
                    if (child is MathCellNode) {
                        MathCellData cellData = ((MathCellNode) child).Data;
                        // A cell must fit entirely within the range; a cell spanning a range edge
                        // is left out.
                        if ((cellData.columnStart >= columnStart) && (cellData.columnStop <= columnStop)) {
                            if (cellData.rowStart == row) {
                                cells[cellCount] = (MathCellNode) child.Acquire();
                                cellsData[cellCount] = cellData;
                                cellCount++;
                            } else {
                                // An in-range cell from another row ends the current row once
                                // cells have been collected. childIndex is not advanced, so the
                                // next row starts by re-reading that cell.
                                finished = cellCount > 0;
                            }
                        }
                    }
                    // The skipped cell's handle is still disposed. Only the index stays, so
                    // GetChildAt fetches it again on the next row.
                    if (!finished) {
                        childIndex++;
                    }
                    child.Dispose();
                }
                // noneIfEmpty writes a placeholder row, so an mlongdiv argument is not left
                // missing; the break ends the region either way.
                if (cellCount == 0) {
                    if (noneIfEmpty) {
                        state.StartElement("<msrow>\n");
                        state.AddElement("<none/>\n");
                        state.EndElement("</msrow>\n");
                    }
                    break;
                } else {
                    // At most one border is drawn before each row, and only if it sits exactly at
                    // that row. Borders below the last row are written after the loop.
                    if (borderIndex < horizontalBorderCount && (horizontalBorders[borderIndex].position == row)) {
                        AddHorizontalLine(tableData, horizontalBorders[borderIndex], columnStart, columnStop, columnHasDecimalPoint, state);
                        borderIndex++;
                    }
                    // Cells were gathered with rowStart equal to row, so the row is written here
                    // and the buffers are reset for the next row.
                    if (row >= cellsData[0].rowStart) {
                        FormatColumnarRow(tableData, cells, cellsData, cellCount, columnStart, columnStop, columnHasDecimalPoint, state);
                        for (int i = 0; i < cellCount; i++) {
                            cells[i].Dispose();
                        }
                        cellCount = 0;
                    }
                }
            }

            // Borders not yet drawn, such as one under the last row, follow the final row.
            while (borderIndex < horizontalBorderCount) {
                AddHorizontalLine(tableData, horizontalBorders[borderIndex], columnStart, columnStop, columnHasDecimalPoint, state);
                borderIndex++;
            }

            // Releases any cells still buffered when the loop ended.
            for (int i = 0 ; i < cellCount ; i++) {
                cells[i].Dispose();
            }
        }

        /// <summary>
        /// The first pass over the table children records horizontal and vertical borders, the
        /// widest used column and the columns holding a decimal part. For divisions, it also
        /// locates the delimiter columns. The second part opens mstack or mlongdiv and writes the
        /// divisor, the result and the working rows as separate regions, in the argument order
        /// mlongdiv expects.
        /// </summary>
        static void FormatColumnarOperationRule(MathTableNode node, string name, OutputState state)
        {
            // Zero means a plain columnar operation, written as an mstack.
            MathOperationFlags operationFlags = 0;

            if ("columnar division english".Equals(name)) {
                operationFlags = MathOperationFlags.DIVISION_ENGLISH;
            } else if ("columnar division french".Equals(name)) {
                operationFlags = MathOperationFlags.DIVISION_FRENCH;
            } else if ("columnar division dutch".Equals(name)) {
                operationFlags = MathOperationFlags.DIVISION_DUTCH;
            } else if ("columnar division indian".Equals(name)) {
                operationFlags = MathOperationFlags.DIVISION_INDIAN;
            } else if ("columnar division german".Equals(name)) {
                operationFlags = MathOperationFlags.DIVISION_GERMAN;
            }

            // Any "columnar" name that matches none of the exact division names keeps the zero
            // flags and is written as an mstack.
            MathTableData tableData = node.Data;
            uint childCount, i;
            MathCellData cellData;
            // One flag per column; FormatColumnarRow reads these to add an extra cell for the
            // decimal part.
            Boolean[] columnHasDecimalPoint = new Boolean[tableData.columnCount];
            // A table has at most rowCount + 1 horizontal and columnCount + 1 vertical border
            // positions, so the arrays cannot overflow for distinct borders.
            MathBorderData[] horizontalBorders = new MathBorderData[tableData.rowCount + 1];
            MathBorderData[] verticalBorders = new MathBorderData[tableData.columnCount + 1];
            childCount = node.ChildCount;
            int divisorStart, dividendLeftStop;
            // columnCount is a sentinel for "not found yet"; with 6 columns, both stay 6 until
            // their delimiter is seen.
            divisorStart = dividendLeftStop = tableData.columnCount;
            int columnStop = 0;
            int horizontalBorderIndex, verticalBorderIndex;
            horizontalBorderIndex = verticalBorderIndex = 0;

            // Cells and borders are handled in child order, so a delimiter found in an earlier
            // child affects later cells.
            for (i = 0 ; i < childCount ; i++) {
                MathNode child = node.GetChildAt(i);
                if (child is MathCellNode) {
                    cellData = ((MathCellNode) child).Data;
                    Boolean contentEnabled = true;
                    if (operationFlags != 0) {
                        if (operationFlags == MathOperationFlags.DIVISION_ENGLISH) {
                            // English layout: the first single-row cell holding a
                            // right-parenthesis terminal fixes divisorStart at that cell's column,
                            // and columns to its left hold the divisor.
                            if (divisorStart == tableData.columnCount) {
                                if (cellData.rowStart == cellData.rowStop) {
                                    MathTerminalNode parenthesis;
                                    // GetChildTerminal matches the terminal's grammar name, not
                                    // its label text, and returns an acquired handle that is
                                    // disposed at once.
                                    parenthesis = GetChildTerminal(child, "right parenthesis");
                                    if (parenthesis != null) {
                                        divisorStart = cellData.columnStop;
                                        parenthesis.Dispose();
                                    }
                                }
                            }
                        } else if (operationFlags == MathOperationFlags.DIVISION_FRENCH) {
                            // French layout: only cells left of the first recorded vertical border
                            // count toward the column width and decimal flags.
                            contentEnabled = cellData.columnStop < verticalBorders[0].position;
                        } else {
                            // operationFlags in {DUTCH, INDIAN, GERMAN}
                            string firstText = null, secondText = null;
                            // Each style has two delimiter terminals. The first sets divisorStart
                            // and the second sets dividendLeftStop.
                            if (operationFlags == MathOperationFlags.DIVISION_DUTCH) {
                                firstText = "solidus";
                                secondText = "reverse solidus";
                            } else if (operationFlags == MathOperationFlags.DIVISION_INDIAN) {
                                firstText = "right parenthesis";
                                secondText = "left parenthesis";
                            }
                            else if (operationFlags == MathOperationFlags.DIVISION_GERMAN) {
                                firstText = "colon";
                                secondText = "equals sign";
                            }
                            // Delimiters are looked for only in cells confined to row 0, and only
                            // those cells get the range test below.
                            if (cellData.rowStart == 0 && cellData.rowStop == 0) {
                                // Only the first match for each delimiter is kept.
                                if (divisorStart == tableData.columnCount) {
                                    MathTerminalNode parenthesis;
                                    parenthesis = GetChildTerminal(child, firstText);
                                    if (parenthesis != null) {
                                        divisorStart = cellData.columnStop;
                                        parenthesis.Dispose();
                                    }
                                }
                                if (dividendLeftStop == tableData.columnCount) {
                                    MathTerminalNode parenthesis;
                                    parenthesis = GetChildTerminal(child, secondText);
                                    if (parenthesis != null) {
                                        dividendLeftStop = cellData.columnStop;
                                        parenthesis.Dispose();
                                    }
                                }
                                // Dutch and Indian layouts count only cells strictly between the
                                // two delimiters. A sentinel still at columnCount accepts every
                                // column on that side.
                                if (operationFlags == MathOperationFlags.DIVISION_DUTCH) {
                                    contentEnabled = cellData.columnStart > divisorStart && cellData.columnStop < dividendLeftStop;
                                } else if (operationFlags == MathOperationFlags.DIVISION_INDIAN) {
                                    contentEnabled = cellData.columnStart > divisorStart && cellData.columnStop < dividendLeftStop;
                                } else if (operationFlags == MathOperationFlags.DIVISION_GERMAN) {
                                    // German layout counts only cells left of the first delimiter.
                                    contentEnabled = cellData.columnStop < divisorStart;
                                }
                            }
                        }
                    }
                    // Enabled cells widen columnStop. A cell holding a horizontal pair marks its
                    // last column as having a decimal part.
                    if (contentEnabled) {
                        columnStop = Math.Max(cellData.columnStop, columnStop);
                        MathRuleNode rule = GetChildRule(child, "horizontal pair");
                        if (rule != null) {
                            columnHasDecimalPoint[cellData.columnStop] = true;
                            rule.Dispose();
                        }
                    }
                } else if (child is MathBorderNode) {
                    // Borders are stored in the order met; borderIndex values below refer to that
                    // order.
                    MathBorderData borderData = ((MathBorderNode) child).Data;
                    if (borderData.type == MathBorderType.HORIZONTAL) {
                        horizontalBorders[horizontalBorderIndex++] = borderData;
                    } else {
                        verticalBorders[verticalBorderIndex++] = borderData;
                    }
                }
                child.Dispose();
            }
            
            // Division layouts are wrapped in an mstyle with an empty decimalpoint attribute.
            // Plain operations use a right-aligned mstack.
            if (operationFlags != 0) {
                state.StartElement("<mstyle decimalpoint=\"\">\n");
            } else {
                state.StartElement("<mstack stackalign=\"right\">\n");
            }
            // The defaults cover the whole table: all rows, and columns 0 to the last, with no
            // border skipped.
            int regionStart = 0;
            int regionStop = tableData.rowCount - 1;
            int firstRowStart = 0;
            int firstRowStop = tableData.columnCount - 1;
            int borderIndex = 0;

            // English layout as mlongdiv lefttop: the divisor (columns left of the parenthesis),
            // then the result row, then the working rows right of the parenthesis.
            if (operationFlags == MathOperationFlags.DIVISION_ENGLISH) {
                // The divisor is written only when the parenthesis is not in column 0; otherwise a
                // placeholder row stands in for it.
                Boolean dividendVisible = divisorStart > 0;
                // True when no horizontal border was recorded, or when the first one is not at row
                // 0.
                Boolean dividendFirstRowVisible = horizontalBorderIndex <= 0 || horizontalBorders[0].position != 0;
                state.StartElement("<mlongdiv longdivstyle=\"lefttop\" stackalign=\"right\">\n");
                if (dividendVisible) {
                    if (dividendFirstRowVisible) {
                        // When row 0 is the result row, the divisor is read from row 1; otherwise
                        // it is read from row 0.
                        FormatColumnarRegion(
                            node, tableData, childCount, null, 0, 0,
                            regionStart + 1, regionStart + 1, firstRowStart, (divisorStart - 1), null, false, state);
                    } else {
                        FormatColumnarRegion(
                            node, tableData, childCount, null, 0, 0,
                            regionStart, regionStart, firstRowStart, (divisorStart - 1), null, false, state);
                    }
                } else {
                    state.StartElement("<msrow>\n");
                    state.AddElement("<none/>\n");
                    state.EndElement("</msrow>\n");
                }
                // The result region is row 0 across all columns; without it, a placeholder row
                // keeps the argument count.
                if (dividendFirstRowVisible) {
                    FormatColumnarRegion(
                        node, tableData, childCount, null, 0, 0,
                        regionStart, regionStart, firstRowStart, firstRowStop, null, false, state);
                } else {
                    state.StartElement("<msrow>\n");
                    state.AddElement("<none/>\n");
                    state.EndElement("</msrow>\n");
                }
                // Working rows start below row 0 when row 0 was used for the result. Their columns
                // run from right of the parenthesis to the widest used column.
                regionStart = dividendFirstRowVisible ? (regionStart + 1) : regionStart;
                firstRowStart = (divisorStart + 1);
                firstRowStop = columnStop;
                // Starting at 1 skips the first recorded horizontal border, so it is not drawn as
                // an msline in the working rows.
                borderIndex = 1;
            } else if (operationFlags == MathOperationFlags.DIVISION_FRENCH) {
                // French layout as mlongdiv stackedrightright. The divisor (row 0) and the result
                // (row 1) both come from the columns right of the first vertical border.
                Boolean dividendFirstRowVisible = verticalBorderIndex <= 0 || verticalBorders[0].position != 0;
                state.StartElement("<mlongdiv longdivstyle=\"stackedrightright\" stackalign=\"right\">\n");
                // This reads verticalBorders[0], so the table must contain at least one vertical
                // border.
                FormatColumnarRegion(
                    node, tableData, childCount, null, 0, 0, regionStart, regionStart, verticalBorders[0].position,
                    tableData.columnCount - 1, null, true, state);
                FormatColumnarRegion(
                    node, tableData, childCount, null, 0, 0, regionStart + 1, regionStart + 1, verticalBorders[0].position,
                    tableData.columnCount - 1, null, true, state);
                regionStart = 0;
                regionStop = tableData.rowCount - 1;
                firstRowStart = 0;
                // A stop of -1 admits no cell, so the final region writes nothing when a vertical
                // border sits at column 0.
                firstRowStop = dividendFirstRowVisible ? columnStop : -1;
                borderIndex = 1;
            } else if (operationFlags == MathOperationFlags.DIVISION_DUTCH || operationFlags == MathOperationFlags.DIVISION_INDIAN) {
                if (operationFlags == MathOperationFlags.DIVISION_DUTCH) {
                    state.StartElement("<mlongdiv longdivstyle=\"left/\\right\" stackalign=\"right\">\n");
                } else {
                    state.StartElement("<mlongdiv longdivstyle=\"left)(right\" stackalign=\"right\">\n");
                }
                // These row-0 regions pass no borders, and the first two pass no decimal flags, so
                // those cells are written without extra decimal slots.
                FormatColumnarRegion(
                    node, tableData, childCount, null, 0, 0, 0, 0, 0, divisorStart - 1, null, true, state);
                FormatColumnarRegion(
                    node, tableData, childCount, null, 0, 0, 0, 0, dividendLeftStop + 1, tableData.columnCount - 1,
                    null, true, state);
                // Only the dividend region gets the decimal flags, so its decimal parts line up
                // with the working rows below.
                FormatColumnarRegion(
                    node, tableData, childCount, null, 0, 0, 0, 0, divisorStart + 1, dividendLeftStop - 1,
                    columnHasDecimalPoint, true, state);
                // Working rows start at row 1 across all used columns, and no border is skipped.
                regionStart = 1;
                regionStop = tableData.rowCount - 1;
                firstRowStart = 0;
                firstRowStop = columnStop;
                borderIndex = 0;
                // groupPosition is minus the number of cells from dividendLeftStop to columnStop,
                // with decimal columns counted twice. For example, 5..7 with no decimal part gives
                // -3.
                int groupPosition = 0;
                for (int column = dividendLeftStop ; column <= columnStop ; column++) {
                    if (columnHasDecimalPoint[column]) {
                        groupPosition--;
                    }
                    groupPosition--;
                }
                // The msgroup opened here is closed after the final region.
                state.StartElement("<msgroup position=\"");
                state.Append(System.Convert.ToString(groupPosition));
                state.Append("\">\n");
            } else if (operationFlags == MathOperationFlags.DIVISION_GERMAN) {
                // German layout: the divisor lies between the delimiters, the result right of the
                // second and the dividend left of the first, again in mlongdiv argument order.
                state.StartElement("<mlongdiv longdivstyle=\":right=right\" stackalign=\"right\">\n");
                FormatColumnarRegion(
                    node, tableData, childCount, null, 0, 0, 0, 0, divisorStart + 1, dividendLeftStop - 1, null, true,
                    state);
                FormatColumnarRegion(
                    node, tableData, childCount, null, 0, 0, 0, 0, dividendLeftStop + 1, tableData.columnCount - 1,
                    null, true, state);
                // The dividend, left of the first delimiter, is the region that receives the
                // decimal flags.
                FormatColumnarRegion(
                    node, tableData, childCount, null, 0, 0, 0, 0, 0, divisorStart - 1, columnHasDecimalPoint, true,
                    state);
                regionStart = 1;
                regionStop = tableData.rowCount - 1;
                firstRowStart = 0;
                firstRowStop = columnStop;
                borderIndex = 0;
                // Counted from divisorStart instead of dividendLeftStop; for example, 2..4 with a
                // decimal part in column 3 gives -4.
                int groupPosition = 0;
                for (int column = divisorStart ; column <= columnStop ; column++) {
                    if (columnHasDecimalPoint[column]) {
                        groupPosition--;
                    }
                    groupPosition--;
                }
                state.StartElement("<msgroup position=\"");
                state.Append(System.Convert.ToString(groupPosition));
                state.Append("\">\n");
            }
            // Writes the working rows, with horizontal borders from borderIndex on. An empty
            // region writes nothing here, because noneIfEmpty is false.
            FormatColumnarRegion(
                node, tableData, childCount, horizontalBorders, borderIndex, horizontalBorderIndex, regionStart, regionStop,
                firstRowStart, firstRowStop, columnHasDecimalPoint, false, state);
            // Only these three styles opened an msgroup, so only they close one.
            if (operationFlags == MathOperationFlags.DIVISION_DUTCH || operationFlags == MathOperationFlags.DIVISION_INDIAN ||
                operationFlags == MathOperationFlags.DIVISION_GERMAN)
            {
                state.EndElement("</msgroup>\n");
            }
            // Closes in reverse order of opening: mlongdiv inside mstyle for divisions, a lone
            // mstack otherwise.
            if (operationFlags != 0) {
                state.EndElement("</mlongdiv>\n");
                state.EndElement("</mstyle>\n");
            } else {
                state.EndElement("</mstack>\n");
            }
        }

        /// <summary>
        /// Each child of a vertical list becomes one row with one cell in a left-aligned mtable. A
        /// list with no children writes an empty mtable.
        /// </summary>
        static void FormatVerticalListRule(MathRuleNode node, OutputState state)
        {
            uint childCount = node.ChildCount;
            state.StartElement("<mtable columnalign=\"left\">\n");
            for (uint i = 0; i < childCount; i++) {
                MathNode child = null;
                child = node.GetChildAt(i);
                state.StartElement("<mtr>\n");
                state.StartElement("<mtd>\n");
                Format_(child, state);
                state.EndElement("</mtd>\n");
                state.EndElement("</mtr>\n");
                child.Dispose();
            }
            state.EndElement("</mtable>\n");
        }

        /// <summary>
        /// Fills a rowCount by columnCount grid in row-major order. index points to the next unused
        /// cell, which is written only where its rowStart and columnStart match the position; every
        /// other position gets none. For example, a 2x2 table with cells at (0,0) and (1,1) gives
        /// a, none / none, b.
        /// </summary>
        static void FormatTableRule(MathTableNode node, OutputState state)
        {
            state.StartElement("<mtable>\n");
            MathTableData tableData = node.Data;
            uint childCount = node.ChildCount;
            // Cells are used in child order, so they are expected in the same row-major order as
            // the walk.
            uint index = 0;
            for (uint row = 0; row < tableData.rowCount; row++) {
                state.StartElement("<mtr>\n");
                for (uint column = 0; column < tableData.columnCount; column++) {
                    // Once every child is used, the remaining positions are padded with none.
                    if (index < childCount) {
                        MathCellNode cell = (MathCellNode)node.GetChildAt(index);
                        MathCellData cellData = cell.Data;
                        // Positions covered by a spanning cell, other than its start, do not match
                        // and are padded like empty ones.
                        if ((row == cellData.rowStart) && (column == cellData.columnStart)) {
                            state.StartElement("<mtd>\n");
                            Format_(cell, state);
                            state.EndElement("</mtd>\n");
                            index++;
                        } else {
                            // The cell fetched for a non-matching position is not used; it is
                            // disposed below and fetched again at the next position.
                            state.StartElement("<mtd>\n");
                            state.AddElement("<none/>\n");
                            state.EndElement("</mtd>\n");
                        }
                        cell.Dispose();
                    } else {
                        // Padding keeps every mtr at columnCount entries.
                        state.StartElement("<mtd>\n");
                        state.AddElement("<none/>\n");
                        state.EndElement("</mtd>\n");
                    }
                }
                state.EndElement("</mtr>\n");
            }
            state.EndElement("</mtable>\n");
        }

        /// <summary>
        /// Utility method to return a rule node with a specific name in the grammar
        /// </summary>
        /// <param name="node">Grammar node. Can be a terminal, non terminal (candidate) or rule.</param>
        /// <param name="name">Grammar rule name to search</param>
        /// <returns>Grammar rule with matching name or null if there is no matching rule in the child nodes (does not check node)</returns>
        static MathRuleNode GetChildRule(MathNode node, string name)
        {
            // Walks through selected candidates and identity rules and tests the first other rule
            // reached, which may be node itself. With a null name, that rule is returned whatever
            // its name. A terminal or a non-matching rule gives null.
            if (node is MathTerminalNode)
            {
                return null;
            }
            // The walk steps into the selected candidate, releasing its temporary handle after the
            // recursive call has acquired what it returns.
            if (node is MathNonTerminalNode)
            {
                MathNonTerminalNode nonTerminalNode = (MathNonTerminalNode) node;
                MathNode child = nonTerminalNode.GetCandidateAt(nonTerminalNode.SelectedCandidateIndex);
                MathRuleNode rule = GetChildRule(child, name);
                child.Dispose();
                return rule;
            }
            if (node is MathRuleNode)
            {
                MathRuleNode ruleNode = (MathRuleNode)node;
                // Identity rules are skipped through, so GetChildRule(x, "vertical pair") also
                // finds a pair wrapped in identities.
                if (ruleNode.GetName().Equals("identity"))
                {
                    MathNode child = ruleNode.GetChildAt(0);
                    MathRuleNode rule = GetChildRule(child, name);
                    child.Dispose();
                    return rule;
                }
                // A matching rule is returned as a new acquired handle, which the caller must
                // dispose.
                if (name != null)
                {
                    if (ruleNode.GetName().Equals(name))
                    {
                        return ruleNode.Acquire();
                    }
                    else
                    {
                        return null;
                    }
                }
                else
                {
                    return ruleNode.Acquire();
                }
            }
            return null;
        }

        /// <summary>
        /// Utility method to return a terminal node in the grammar
        /// </summary>
        /// <param name="node">Grammar node. Can be a terminal, non terminal (candidate) or rule.</param>
        /// <param name="name">Grammar rule name to search</param>
        /// <returns>Grammar terminal with matching name or null if there is no matching rule in the child nodes (does not check node)</returns>
        static MathTerminalNode GetChildTerminal(MathNode node, string name)
        {
            // Walks through selected candidates and identity rules to a terminal. It returns an
            // acquired handle when the terminal's grammar name matches, or when name is null. Any
            // other rule ends the search with null.
            if (node is MathTerminalNode) {
                MathTerminalNode terminalNode = (MathTerminalNode)node;
                if (name != null) {
                    // The comparison uses GetName, so callers pass names such as "right
                    // parenthesis", not the label text.
                    if (terminalNode.GetName().Equals(name)) {
                        return terminalNode.Acquire();
                    }
                    else {
                        return null;
                    }
                }
                else {
                    return terminalNode.Acquire();
                }
            }
            if (node is MathNonTerminalNode) {
                MathNonTerminalNode nonTerminalNode = (MathNonTerminalNode)node;
                MathNode child = nonTerminalNode.GetCandidateAt(nonTerminalNode.SelectedCandidateIndex);
                MathTerminalNode terminal = GetChildTerminal(child, name);
                child.Dispose();
                return terminal;
            }
            if (node is MathRuleNode) {
                MathRuleNode ruleNode = (MathRuleNode)node;
                // Only identity rules are stepped through; a terminal under any other rule is not
                // found.
                if (ruleNode.GetName().Equals("identity")) {
                    MathNode child = ruleNode.GetChildAt(0);
                    MathTerminalNode terminal = GetChildTerminal(child, name);
                    child.Dispose();
                    return terminal;
                }
                return null;
            }
            return null;
        }

        /// <summary>
        /// Internal class in charge of formatting the output to specific siutations (line length, indent, stars)
        /// </summary>
        sealed class OutputState
        {
            /// <summary>
            /// True until a non-newline character is written on the current line; Append uses it to
            /// add indentation lazily.
            /// </summary>
            bool startOfLine = true;
            /// <summary>
            /// The number of open elements. It rises in StartElement and falls in EndElement, and
            /// must return to zero once Format finishes.
            /// </summary>
            int indent = 0;
            /// <summary>
            /// True while an mn opened by ToMathML is waiting for more digits. The first element
            /// call that follows closes it.
            /// </summary>
            bool number = false;
            /// <summary>
            /// Set once a number has taken its single decimal separator, so a second separator is
            /// not taken into the same number.
            /// </summary>
            bool dot = false;

            /// <summary>
            /// All output accumulates here; nothing is written elsewhere.
            /// </summary>
            private StringBuilder destination = new StringBuilder();

            public override string ToString()
            {
                // Returns everything written so far, including any mn still open, whose closing
                // tag is not added by this call.
                return destination.ToString();
            }

            /// <summary>
            /// Opens an element. Any pending number is closed first so it ends before the new tag.
            /// The indent rises after the tag is written, so the tag sits at the parent's level and
            /// its content one level deeper.
            /// </summary>
            internal void StartElement(string input)
            {
                // Closing the number reverses the indent raised when its mn was opened.
                if (number) {
                    number = false;
                    dot = false;
                    Append(" </mn>\n");
                    indent--;
                }
                Append(input);
                indent++;
            }

            /// <summary>
            /// The indent is lowered before writing, so a closing tag lines up with its opening
            /// tag.
            /// </summary>
            internal void EndElement(string input)
            {
                if (number) {
                    number = false;
                    dot = false;
                    Append(" </mn>\n");
                    indent--;
                }
                indent--;
                Append(input);
            }

            /// <summary>
            /// Writes a leaf element with no change of indent, closing any pending number first.
            /// Called with an empty string, it only closes the number.
            /// </summary>
            internal void AddElement(string input)
            {
                if (number) {
                    number = false;
                    dot = false;
                    Append(" </mn>\n");
                    indent--;
                }
                Append(input);
            }

            /// <summary>
            /// Copies text character by character. At the first character of each line, it inserts
            /// indent times INDENT_SPACES spaces; for example, at indent 2, "&lt;mrow&gt;\n" gets
            /// four leading spaces. Text without a newline continues the current line.
            /// </summary>
            internal void Append(string input)
            {
                for (int i = 0 ; i < input.Length ; i++) {
                    char c = input[i];
                    // A newline only marks the next line for indentation. Blank lines therefore
                    // get no trailing spaces.
                    if (c == '\n') {
                        destination.Append(c);
                        startOfLine = true;
                    } else {
                        if (startOfLine) {
                            for (int j = 0 ; j < (indent * INDENT_SPACES) ; j++) {
                                destination.Append(' ');
                            }
                            startOfLine = false;
                        }
                        destination.Append(c);
                    }
                }
            }

            /// <summary>
            /// Converts code points in two passes. The first escapes them into temp. The second
            /// scans temp: digit runs become mn, entries from the three tables become mo, mtext or
            /// mi, and any other characters gather into a pending run written as one mi.
            /// </summary>
            internal void ToMathML(int[] codePoints)
            {
                // temp holds the escaped text that the table entries are matched against.
                StringBuilder temp = new StringBuilder();
                // The loop starts at 1, so the first code point in the array is never written.
                for (int j = 1 ; j < codePoints.Length ; j++) {
                    int codepoint = codePoints[j];
                    // These three characters are escaped first because the symbol tables below are
                    // matched against the escaped text. For example, "<" can only match the "&lt;"
                    // entry.
                    if (codepoint == '&') {
                        temp.Append("&amp;");
                    } else if (codepoint == '<') {
                        temp.Append("&lt;");
                    } else if (codepoint == '>') {
                        temp.Append("&gt;");
                    } else if (codepoint >= ' ' && codepoint <= '~') {
                        // Printable ASCII, from space to tilde, is copied as is.
                        temp.Append((char)codepoint);
                    } else {
                        // X4 pads to at least four hex digits and allows more. So 0x2264 becomes
                        // "&#x2264;" and 0x1D53B becomes "&#x1D53B;", the exact forms the tables
                        // expect.
                        temp.AppendFormat("&#x{0:X4};", codepoint);
                    }
                }

                // index is the scan position in temp; start is the length of the pending run that
                // ends just before index.
                int index = 0;
                int start = 0;
                // Each pass either consumes a digit, a separator, a table entry, or one character
                // that extends the pending run.
                while (index < temp.Length) {
                    char c = temp[index];
                    // Digits open an mn only if none is open, so consecutive digits, even across
                    // terminals, share one mn. For example, terminals "1" and "2" in a horizontal
                    // pair give "<mn> 12 </mn>".
                    if (c >= '0' && c <= '9') {
                        if (!number) {
                            // StartElement also raises the indent, which the number-closing
                            // branches in the element methods lower again.
                            StartElement("<mn> ");
                            number = true;
                        }
                        // Digits go straight into the buffer, bypassing Append; the mn tag has
                        // already started the line, so no indentation is lost.
                        destination.Append(c);
                        index++;
                        continue;
                    }
                    // Inside an open number, one '.' or ',' is kept as part of it. For "1.2.3",
                    // the second '.' falls through to the symbol table and closes the number, so
                    // "3" starts a new mn.
                    if ((c == '.' || c == ',') && number && !dot)
                    {
                        destination.Append(c);
                        dot = true;
                        index++;
                        continue;
                    }

                    // The tables are built again for each character scanned. Within a table, the
                    // first entry that is a prefix of the remaining text wins, so entry order
                    // matters.
                    string[][] symbols = new string[][] {
                        new string[] { "(", null },
                        new string[] { ")", null },
                        new string[] { "[", null },
                        new string[] { "]", null },
                        new string[] { "{", null },
                        new string[] { "|", null },
                        new string[] { "}", null },
                        new string[] { ";", null },
                        new string[] { ",", null },
                        new string[] { ":", null },
                        new string[] { "&#x2026;", "horizontal ellipsis" },
                        new string[] { "&#x220B;", "contains as member" },
                        new string[] { "&#x2227;", "logical and" },
                        new string[] { "&#x2228;", "logical or" },
                        new string[] { "&#x2200;", "for all" },
                        new string[] { "&#x2203;", "there exists" },
                        new string[] { "&#x2204;", "there does not exist" },
                        new string[] { "&#x2208;", "element of" },
                        new string[] { "&#x2209;", "not an element of" },
                        new string[] { "&#x220C;", "does not contain as member" },
                        new string[] { "&#x2282;", "subset of" },
                        new string[] { "&#x2283;", "superset of" },
                        new string[] { "&#x2284;", "not a subset of" },
                        new string[] { "&#x2285;", "not a superset of" },
                        new string[] { "&#x2286;", "subset of or equal to" },
                        new string[] { "&#x2287;", "superset of or equal to" },
                        new string[] { "&#x2288;", "neither a subset of nor equal to" },
                        new string[] { "&#x2289;", "neither a superset of nor equal to" },
                        new string[] { "&#x2264;", "less-than or equal to" },
                        new string[] { "&#x2265;", "greater-than or equal to" },
                        new string[] { "&gt;", null },
                        new string[] { "&lt;", null },
                        new string[] { "&#x223C;", "tilde operator" },
                        new string[] { "&#x2262;", "not identical to" },
                        new string[] { "&#x2260;", "not equal to" },
                        new string[] { "=", null },
                        new string[] { "&#x221D;", "proportional to" },
                        new string[] { "&#x2225;", "parallel to" },
                        new string[] { "&#x2243;", "asymptotically equal to" },
                        new string[] { "&#x2261;", "identical to" },
                        new string[] { "&#x226A;", "much less-than" },
                        new string[] { "&#x226B;", "much greater-than" },
                        new string[] { "&#x2218;", "ring operator" },
                        new string[] { "&#x2190;", "leftwards arrow" },
                        new string[] { "&#x2191;", "upwards arrow" },
                        new string[] { "&#x2192;", "rightwards arrow" },
                        new string[] { "&#x2193;", "downwards arrow" },
                        new string[] { "&#x2194;", "left right arrow" },
                        new string[] { "&#x2195;", "up down arrow" },
                        new string[] { "&#x2196;", "north west arrow" },
                        new string[] { "&#x2197;", "north east arrow" },
                        new string[] { "&#x2198;", "south east arrow" },
                        new string[] { "&#x2199;", "south west arrow" },
                        new string[] { "&#x21D0;", "leftwards double arrow" },
                        new string[] { "&#x21D1;", "upwards double arrow" },
                        new string[] { "&#x21D2;", "rightwards double arrow" },
                        new string[] { "&#x21D3;", "downwards double arrow" },
                        new string[] { "&#x21D4;", "left right double arrow" },
                        new string[] { "&#x21D5;", "up down double arrow" },
                        new string[] { "+", null },
                        new string[] { "-", null },
                        new string[] { "&#x00B1;", "plus-minus sign" },
                        new string[] { "&#x2210;", "n-ary coproduct" },
                        new string[] { "&#x2211;", "n-ary summation" },
                        new string[] { "&#x222B;", "integral" },
                        new string[] { "&#x222C;", "double integral" },
                        new string[] { "&#x222D;", "triple integral" },
                        new string[] { "&#x222E;", "contour integral" },
                        new string[] { "&#x222F;", "surface integral" },
                        new string[] { "&#x2230;", "volume integral" },
                        new string[] { "&#x220F;", "n-ary product" },
                        new string[] { "&#x2229;", "intersection" },
                        new string[] { "&#x222A;", "union" },
                        new string[] { "*", null },
                        new string[] { ".", null },
                        new string[] { "&#x00D7;", "multiplication sign" },
                        new string[] { "&#x00B7;", "middle dot" },
                        new string[] { "%", null },
                        new string[] { "\\", null },
                        new string[] { "/", null },
                        new string[] { "&#x00F7;", "division sign" },
                        new string[] { "&#x2220;", "angle" },
                        new string[] { "&#x2202;", "partial differential" },
                        new string[] { "&#x2207;", "nabla" },
                        new string[] { "!", null },
                        new string[] { "@", null },
                        new string[] { "?", null },
                        new string[] { "&#x221A;", "square root" },
                        new string[] { "&amp;", null },
                        new string[] { "'", null },
                        new string[] { "_", null },
                        new string[] { "&#x2295;", "circled plus" },
                        new string[] { "&#x2296;", "circled minus" }, 
                        new string[] { "&#x2297;", "circled times" },
                        new string[] { "&#x2299;", "circled dot operator" },
                        new string[] { "&#x27E8;", "mathematical left angle bracket" },
                        new string[] { "&#x27E9;", "mathematical right angle bracket" },
                        new string[] { "&#x2252;", "approximately equal to or the image of" },
                        new string[] { "&#x2030;", "per mille sign" },
                        new string[] { "&#x22A5;", "up tack" },
                        new string[] { "&#x2205;", "empty set" },
                        new string[] { "&#x00AC;", "not sign" },
                        new string[] { "&#x21BC;", "leftwards harpoon with barb upwards" },
                        new string[] { "&#x21C0;", "rightwards harpoon with barb upwards" },
                        new string[] { "&#x21BD;", "leftwards harpoon with barb downwards" },
                        new string[] { "&#x21C1;", "rightwards harpoon with barb downwards" },
                        new string[] { "&#x21CB;", "leftwards harpoon over rightwards harpoon" },
                        new string[] { "&#x21CC;", "rightwards harpoon over leftwards harpoon" },
                        new string[] { "&#x2110;", "n-ary coproduct" },
                        new string[] { "&#x2226;", "not parallel to" },
                        new string[] { "&#x2244;", "not asymptotically equal to" },
                        new string[] { "&#x2245;", "approximately equal to" },
                        new string[] { "&#x2246;", "approximately but not actually equal to" },
                        new string[] { "&#x2247;", "neither approximately nor actually equal to" },
                        new string[] { "&#x2248;", "almost equal to" },
                        new string[] { "&#x2249;", "not almost equal to" },
                        new string[] { "&#x224A;", "almost equal or equal to" },
                        new string[] { "&#x226E;", "not less-than" },
                        new string[] { "&#x226F;", "not greater-than" },
                        new string[] { "&#x2270;", "not less-than nor equal to" },
                        new string[] { "&#x2271;", "not greater-than nor equal to" },
                        new string[] { "&#x22C9;", "left normal factor semidirect product" },
                        new string[] { "&#x22CA;", "right normal factor semidirect product" },
                        new string[] { "&#x22EE;", "vertical ellipsis" },
                        new string[] { "&#x2308;", "left ceiling" },
                        new string[] { "&#x2309;", "right ceiling" },
                        new string[] { "&#x230A;", "left floor" },
                        new string[] { "&#x230B;", "right floor" },
                        new string[] { "&#x25A1;", "white square" },
                        new string[] { "&#x25B3;", "white up-pointing triangle" },
                        new string[] { "&#x27E6;", "mathematical left white square bracket" },
                        new string[] { "&#x27E7;", "mathematical right white square bracket" },
                        new string[] { "&#x299E;", "angle with s inside" },
                        new string[] { "&#x2AFB;", "triple solidus binary relation" },
                        new string[] { "&#x22F0;", "up right diagonal ellipsis" },
                        new string[] { "&#x22F1;", "down right diagonal ellipsis" },
                        new string[] { "&#x2213;", "minor-or-plus sign" },
                        new string[] { "&#x2234;", "therefore" },
                        new string[] { "&#x2235;", "because" },
                        new string[] { "&#x2266;", "less-than over equal to" },
                        new string[] { "&#x2267;", "greater-than over equal to" },
                        new string[] { "&#x2312;", "arc" }
                    };

                    // Entries in this table are written as mtext instead of operators.
                    string[][] texts = new string[][] {
                        new string[] { "&#x20AC;", "euro sign" },
                        new string[] { "&#x00A5;", "yen sign" },
                        new string[] { "&#x00A2;", "cent sign" },
                        new string[] { "&#x00A3;", "pound sign" },
                        new string[] { "&#x20A9;", "won sign" },
                        new string[] { "#", null },
                        new string[] { "$", null },
                        new string[] { "&#x00A9;", "copyright sign" },
                        new string[] { "&#x2102;", "double-struck capital C" },
                        new string[] { "&#x2115;", "double-struck capital N" },
                        new string[] { "&#x211A;", "double-struck capital Q" },
                        new string[] { "&#x211D;", "double-struck capital R" },
                        new string[] { "&#x2124;", "double-struck capital Z" },
                        new string[] { "&#x1D53B;", "mathematical double-struck capital d" },
                        new string[] { "&#x2111;", "black-letter capital i" },
                        new string[] { "&#x211C;", "black-letter capital r" },
                        new string[] { "&#x2113;", "script small l" },
                        new string[] { "&#x2131;", "script capital F" },
                        new string[] { "&#x2112;", "script capital L" }
                    };

                    // Entries in this table are written as a single mi each, not merged into the
                    // pending run.
                    string[][] identifiers = new string[][] {
                        new string[] { "&#x221E;", "infinity" },
                        new string[] { "&#x210F;", "planck constant over two pi" },
                        new string[] { "&#x03B1;", "greek small letter alpha" },
                        new string[] { "&#x03B2;", "greek small letter beta" },
                        new string[] { "&#x03B3;", "greek small letter gamma" },
                        new string[] { "&#x03B4;", "greek small letter delta" },
                        new string[] { "&#x03B5;", "greek small letter epsilon" },
                        new string[] { "&#x03B7;", "greek small letter eta" },
                        new string[] { "&#x03B6;", "greek small letter zeta" },
                        new string[] { "&#x03B8;", "greek small letter theta" },
                        new string[] { "&#x03B9;", "greek small letter iota" },
                        new string[] { "&#x03BA;", "greek small letter kappa" },
                        new string[] { "&#x03BB;", "greek small letter lambda" },
                        new string[] { "&#x00B5;", "micro sign" },
                        new string[] { "&#x03BD;", "greek small letter nu" },
                        new string[] { "&#x03BE;", "greek small letter xi" },
                        new string[] { "&#x03C0;", "greek small letter pi" },
                        new string[] { "&#x03C1;", "greek small letter rho" },
                        new string[] { "&#x03C3;", "greek small letter sigma" },
                        new string[] { "&#x03C4;", "greek small letter tau" },
                        new string[] { "&#x03C5;", "greek small letter upsilon" },
                        new string[] { "&#x03D5;", "greek phi symbol" },
                        new string[] { "&#x03C6;", "greek small letter phi" },
                        new string[] { "&#x03C7;", "greek small letter chi" },
                        new string[] { "&#x03C8;", "greek small letter psi " },
                        new string[] { "&#x03C9;", "greek small letter omega" },
                        new string[] { "&#x0393;", "greek capital letter gamma" },
                        new string[] { "&#x0394;", "greek capital letter delta" },
                        new string[] { "&#x0398;", "greek capital letter theta" },
                        new string[] { "&#x039B;", "greek capital letter lambda" },
                        new string[] { "&#x039E;", "greek capital letter xi" },
                        new string[] { "&#x03A0;", "greek capital letter pi" },
                        new string[] { "&#x03A3;", "greek capital letter sigma" },
                        new string[] { "&#x03A5;", "greek capital letter upsilon" },
                        new string[] { "&#x03A6;", "greek capital letter phi" },
                        new string[] { "&#x03A9;", "greek capital letter omega" },
                        new string[] { "&#x03A8;", "greek capital letter psi" }
                    };

                    // The remaining escaped text from index on, which the table entries are
                    // matched against as prefixes.
                    string text = temp.ToString().Substring(index);

                    int i;
                    int length = symbols.Length;
                    // A linear search that stops at the first prefix match; i equal to length
                    // means no match.
                    for (i = 0 ; i < length ; i++) {
                        if (text.StartsWith(symbols[i][0])) {
                            break;
                        }
                    }

                    if (i < length) {
                        // Any pending run is written as one mi before the operator. For example,
                        // in "ab+", at '+', index is 2 and start is 2, so "ab" is taken from
                        // offset 0.
                        if (start > 0) {
                            StartElement("<mi> ");
                            // The run is the start characters that end just before index.
                            Append(temp.ToString(index - start, start));
                            EndElement(" </mi>\n");
                        }
                        // The operator is opened and closed on one line. The second column of the
                        // table, when present, is appended as an XML comment naming the symbol.
                        StartElement("<mo> ");
                        Append(symbols[i][0]);
                        // Entries with a null name get no comment, only the character itself.
                        if (symbols[i][1] != null) {
                            Append("<!--");
                            Append(symbols[i][1]);
                            Append("-->");
                        }
                        EndElement(" </mo>\n");
                        // The index skips the whole matched entity, for example 8 characters for
                        // "&#x2264;". This stops its digits from being read later as an <mn>.
                        index += symbols[i][0].Length;
                        start = 0;

                        continue;
                    }

                    // Operators are tried first, then texts, then identifiers; a string found in
                    // an earlier table is never looked up in a later one.
                    length = texts.Length;

                    for (i = 0 ; i < length ; i++) {
                        if (text.StartsWith(texts[i][0])) {
                            break;
                        }
                    }
                    // A text match flushes the pending run first, like an operator match, and then
                    // skips the matched characters.
                    if (i < length) {
                        if (start > 0) {
                            StartElement("<mi> ");
                            Append(temp.ToString(index - start, start));
                            EndElement(" </mi>\n");
                        }
                        // Opening and closing through the element methods also closes any number
                        // still open before the text.
                        StartElement("<mtext> ");
                        Append(texts[i][0]);
                        if (texts[i][1] != null) {
                            Append("<!--");
                            Append(texts[i][1]);
                            Append("-->");
                        }
                        EndElement(" </mtext>\n");
                        index += texts[i][0].Length;
                        start = 0;

                        continue;
                    }

                    // Identifiers are tried last, after both other tables have failed.
                    length = identifiers.Length;

                    for (i = 0 ; i < length ; i++) {
                        if (text.StartsWith(identifiers[i][0])) {
                            break;
                        }
                    }
                    // Identifier matches flush the pending run too, so "x" followed by a table
                    // letter gives two separate mi elements.
                    if (i < length) {
                        if (start > 0) {
                            StartElement("<mi> ");
                            Append(temp.ToString(index - start, start));
                            EndElement(" </mi>\n");
                        }
                        // The name, when present, is appended as a comment inside the mi, as for
                        // operators and texts.
                        StartElement("<mi> ");
                        Append(identifiers[i][0]);
                        if (identifiers[i][1] != null) {
                            Append("<!--");
                            Append(identifiers[i][1]);
                            Append("-->");
                        }
                        EndElement(" </mi>\n");
                        index += identifiers[i][0].Length;
                        start = 0;

                        continue;
                    }

                    // An unmatched character joins the pending run; for example, "sin" gives one
                    // mi containing "sin".
                    index++;
                    start++;
                }

                // A run still pending at the end of the text is written as a final mi.
                if (start > 0) {
                    StartElement("<mi> ");
                    Append(temp.ToString(index - start, start));
                    EndElement(" </mi>\n");
                }
            }
        }
    }
}
