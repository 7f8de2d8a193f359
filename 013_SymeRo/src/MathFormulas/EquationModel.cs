/*
 * Models a formula as a tree of nodes that measure, place and draw themselves with WPF text and
 * geometry. EditorControl owns an EquationRoot; typed text, keys and toolbar commands go down the
 * chain of ActiveChild links to the node under the caret. Each change is followed by AdjustView,
 * which measures the tree bottom-up (CalculateSize), places it top-down (Arrange) and redraws.
 * Rows hold text pieces and structures side by side, structures hold fixed RowContainers, and
 * RowContainers stack rows, so nesting can go to any depth. Structures.Create turns a command into
 * a structure, and OftenList keeps saved formulas in eight tabbed lists.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace SymeRo.MathFormulas
{
    /// <summary>What a formula toolbar button or a stored formula item asks the editor to do.</summary>
    public enum CommandType
    {
        /// <summary>
        /// del and enter are not structures: HandleUserCommand turns them into the Backspace and
        /// Enter keys.
        /// </summary>
        None, Text, ShowBox, HideBox, SquareRoot, nRoot, DivRegular, DivSlanted, DivTopBottom, DivHorizontal,
        LeftBracket, RightBracket, LeftRightBracket, LeftRightBracket1, LeftRightBracket2, LeftRightBracket3, LeftRightBracket4,
        Sub, Super, SubAndSuper, SignComposite, SignSubSuper, SignBottomTop, del, enter
    }

    /// <summary>One toolbar command: its type, parameter (position, sign, brackets), image and text.</summary>
    public class CommandDetails
    {
        public CommandType CommandType { get; set; }
        /// <summary>
        /// Structures.Create reads this as a BracketSignType for a one-sided bracket, a two-element
        /// BracketSignType array for a pair, or an object array of Position and SignCompositeSymbol
        /// for a big operator; any other value falls back to a default.
        /// </summary>
        public object CommandParam { get; set; }
        public Image Image { get; set; }
        /// <summary>
        /// The same text is inserted for Text commands and shown as the button's tooltip.
        /// </summary>
        public string UnicodeString { get; set; }
    }

    /// <summary>
    /// A node of the equation tree. Each node lays itself out (CalculateSize: Width, Height and
    /// RefY, the distance from its top to its text baseline) and draws itself at Left/Top.
    /// </summary>
    public abstract class EquationBase
    {
        public EquationBase ParentEquation { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
        /// <summary>
        /// RefY lets siblings of different heights share one baseline: a row places each child so
        /// that child.Top + child.RefY is the same for all of them.
        /// </summary>
        public double RefY { get; set; }
        /// <summary>
        /// Left and Top are absolute positions in the EditorControl's drawing space, set by
        /// Arrange; DrawEquation draws there without any further offset.
        /// </summary>
        public double Left { get; set; }
        public double Top { get; set; }
        public double FontSize { get; set; }

        protected EquationBase(EquationBase parent)
        {
            ParentEquation = parent;
            // A node starts with its parent's font size (24 at the root); parents overwrite it on
            // every CalculateSize, so this value only matters until the first layout.
            FontSize = parent == null ? 24 : parent.FontSize;
        }

        /// <summary>
        /// CalculateSize must run before Arrange, because placing reads the sizes and RefY that it
        /// sets.
        /// </summary>
        public abstract void CalculateSize();
        public abstract void DrawEquation(DrawingContext dc);
        public virtual void ConsumeText(string text) { }
        /// <summary>Handles a key; false when the key leaves this node (e.g. Right at its end).</summary>
        public virtual bool ConsumeKey(Key key) { return false; }

        /// <summary>Places the node and its children with its top-left at (left, top).</summary>
        public virtual void Arrange(double left, double top)
        {
            Left = left;
            Top = top;
        }

        /// <summary>
        /// All text uses the Cambria Math typeface in black with the current culture; the returned
        /// FormattedText supplies the width, height and baseline that every layout relies on.
        /// </summary>
        internal static FormattedText Format(string text, double size)
        {
            return new FormattedText(text, CultureInfo.CurrentCulture, FlowDirection.LeftToRight,
                new Typeface("Cambria Math"), size, Brushes.Black);
        }
    }

    /// <summary>Typed text of a row.</summary>
    public class TextEquation : EquationBase
    {
        /// <summary>
        /// Starts empty so a new row has a place to type into.
        /// </summary>
        public string Text { get; set; } = string.Empty;

        public TextEquation(EquationBase parent) : base(parent) { }

        public override void ConsumeText(string text) { Text += text; }

        public override void CalculateSize()
        {
            // An empty piece is measured as "0" so it keeps the height and baseline of a line of
            // text but takes no width; a row holding only empty text therefore keeps its height.
            FormattedText ft = Format(Text.Length == 0 ? "0" : Text, FontSize);
            // Trailing spaces count toward the width, so a typed space moves the next item to the
            // right.
            Width = Text.Length == 0 ? 0 : ft.WidthIncludingTrailingWhitespace;
            Height = ft.Height;
            RefY = ft.Baseline;
        }

        public override void DrawEquation(DrawingContext dc)
        {
            if (Text.Length > 0)
                dc.DrawText(Format(Text, FontSize), new Point(Left, Top));
        }
    }

    /// <summary>A node holding others; input goes to its ActiveChild.</summary>
    public abstract class EquationContainer : EquationBase
    {
        /// <summary>
        /// The list order is the visual order: left to right in a row, top to bottom in a row
        /// container.
        /// </summary>
        public List<EquationBase> childEquations { get; } = new List<EquationBase>();
        /// <summary>
        /// ActiveChild is the caret's path: each container points at one child, and following these
        /// links from the root reaches the text piece that receives typing.
        /// </summary>
        public virtual EquationBase ActiveChild { get; set; }

        protected EquationContainer(EquationBase parent) : base(parent) { }

        public override void ConsumeText(string text)
        {
            // With no active child, typed text is dropped.
            if (ActiveChild != null) ActiveChild.ConsumeText(text);
        }

        public override void DrawEquation(DrawingContext dc)
        {
            // Children draw at their own absolute positions, so the container only forwards the
            // call.
            foreach (EquationBase child in childEquations)
                child.DrawEquation(dc);
        }
    }

    /// <summary>One line of an equation: text pieces and structures side by side on one baseline.</summary>
    public class EquationRow : EquationContainer
    {
        /// <summary>
        /// A row always starts with one empty text piece as its active child, so typing works at
        /// once.
        /// </summary>
        public EquationRow(EquationBase parent) : base(parent)
        {
            TextEquation text = new TextEquation(this);
            childEquations.Add(text);
            ActiveChild = text;
        }

        /// <summary>Moves the caret behind the last item of the row.</summary>
        public void MoveToEnd()
        {
            // If the row ends in a structure, an empty text piece is appended first so the caret
            // can sit after it; text pieces stand before and after every structure in a row.
            if (!(childEquations[childEquations.Count - 1] is TextEquation))
                childEquations.Add(new TextEquation(this));
            ActiveChild = childEquations[childEquations.Count - 1];
        }

        /// <summary>Inserts a structure at the caret (or inside the structure being edited) and returns it.</summary>
        public EquationBase GetExecute(CommandType type, object param)
        {
            // When the caret is inside a structure, the command goes to the row container that
            // structure is editing, which is how structures nest; if the structure's active child
            // is not a row container, nothing is inserted and null comes back.
            if (ActiveChild is EquationContainer)
                return ((EquationContainer)ActiveChild).ActiveChild is RowContainer
                    ? ((RowContainer)((EquationContainer)ActiveChild).ActiveChild).GetExecute(type, param)
                    : null;
            EquationBase item = Structures.Create(this, type, param);
            if (item == null) return null;
            // The structure goes right after the current text piece, with a new empty text piece
            // after it, so [text] becomes [text, structure, text] and the alternation holds.
            int index = childEquations.IndexOf(ActiveChild) + 1;
            childEquations.Insert(index, item);
            childEquations.Insert(index + 1, new TextEquation(this));
            // The caret moves into the new structure, whose first inner container is already
            // active.
            ActiveChild = item;
            return item;
        }

        public override bool ConsumeKey(Key key)
        {
            // index is the caret's position in this row and is used to step to its neighbours.
            int index = childEquations.IndexOf(ActiveChild);
            if (ActiveChild is EquationContainer)
            {
                // The structure gets the key first; the row only handles a key the structure
                // cannot use, such as Right past its last container.
                if (ActiveChild.ConsumeKey(key)) return true;
                // index + 1 and index - 1 always exist here, because a structure has a text piece
                // on each side.
                if (key == Key.Right) { ActiveChild = childEquations[index + 1]; return true; }
                if (key == Key.Left) { ActiveChild = childEquations[index - 1]; return true; }
                if (key == Key.Back)
                {
                    // Backspace at the start of a structure removes the whole structure.
                    childEquations.RemoveAt(index);
                    // After the removal, the text pieces that were on either side now stand next
                    // to each other, and Merge joins them: "a" [√] "b" becomes "ab", with the
                    // caret at its end.
                    Merge(index - 1);
                    return true;
                }
                return false;
            }
            // Outside a structure the active child is a text piece, and the caret is always at its
            // end, because ConsumeText appends and Back removes the last character.
            TextEquation text = (TextEquation)ActiveChild;
            switch (key)
            {
                case Key.Back:
                    if (text.Text.Length > 0) { text.Text = text.Text.Substring(0, text.Text.Length - 1); return true; }
                    // An empty piece with a structure before it hands Back to that structure: the
                    // key deletes inside the structure's current container, and once that
                    // container's row cannot delete further, this row removes the whole structure.
                    if (index > 0) { ActiveChild = childEquations[index - 1]; return ConsumeKey(Key.Back); }
                    // At the start of a row, Back is passed up, where the row container may join
                    // this line to the one above.
                    return false;
                case Key.Left:
                    // Left enters the structure before this text piece at its last inner
                    // container.
                    if (index > 0) { ActiveChild = childEquations[index - 1]; ((EquationContainer)ActiveChild).ActiveChild = LastInner((EquationContainer)ActiveChild); return true; }
                    return false;
                case Key.Right:
                    // Right only moves the caret when a structure follows; at the end of the row
                    // the key goes up to the parent.
                    if (index < childEquations.Count - 1) { ActiveChild = childEquations[index + 1]; return true; }
                    return false;
            }
            return false;
        }

        /// <summary>
        /// Inner containers keep the order the structure's constructor added them in, so the last
        /// one is, for example, an nRoot's index or a fraction's denominator.
        /// </summary>
        private static EquationBase LastInner(EquationContainer structure)
        {
            return structure.childEquations[structure.childEquations.Count - 1];
        }

        /// <summary>Joins the text pieces at index and index+1 after a structure between them was removed.</summary>
        private void Merge(int index)
        {
            // Both casts rely on the alternation: the two neighbours of a removed structure are
            // text pieces.
            TextEquation first = (TextEquation)childEquations[index];
            TextEquation second = (TextEquation)childEquations[index + 1];
            first.Text += second.Text;
            childEquations.RemoveAt(index + 1);
            ActiveChild = first;
        }

        public override void CalculateSize()
        {
            // above is the greatest height over the baseline and below the greatest depth under
            // it, across all children; a text with RefY 20 and height 28 next to a fraction with
            // RefY 30 and height 50 gives above 30, below 20 and height 50.
            double above = 0, below = 0, width = 0;
            foreach (EquationBase child in childEquations)
            {
                // Children take the row's font size before they are measured, so a size set higher
                // up reaches every node.
                child.FontSize = FontSize;
                child.CalculateSize();
                above = Math.Max(above, child.RefY);
                below = Math.Max(below, child.Height - child.RefY);
                width += child.Width;
            }
            // An empty row is still half the font size wide (12 at size 24), so its dotted box
            // stays visible.
            Width = Math.Max(width, FontSize * 0.5);
            Height = above + below;
            RefY = above;
        }

        public override void Arrange(double left, double top)
        {
            base.Arrange(left, top);
            double x = left;
            foreach (EquationBase child in childEquations)
            {
                // Each child's top is shifted so that its baseline lands on the row's: top + RefY
                // - child.RefY.
                child.Arrange(x, top + RefY - child.RefY);
                x += child.Width;
            }
        }

        public override void DrawEquation(DrawingContext dc)
        {
            base.DrawEquation(dc);
            // An empty row shows a dotted box, so that the place to type into is visible.
            if (childEquations.Count == 1 && ((TextEquation)childEquations[0]).Text.Length == 0)
                dc.DrawRectangle(null, new Pen(Brushes.Gray, 1) { DashStyle = DashStyles.Dot }, new Rect(Left, Top + 2, Width, Math.Max(0, Height - 4)));
        }
    }

    /// <summary>Lines of an equation stacked top to bottom (Enter starts a new line).</summary>
    public class RowContainer : EquationContainer
    {
        /// <summary>
        /// A row container always holds at least one row, created here and made active.
        /// </summary>
        public RowContainer(EquationBase parent) : base(parent)
        {
            EquationRow row = new EquationRow(this);
            childEquations.Add(row);
            ActiveChild = row;
        }

        /// <summary>
        /// The scale is applied by the owning structure when it sets this container's font size.
        /// </summary>
        public RowContainer(EquationBase parent, double fontScale) : this(parent)
        {
            Scale = fontScale;
        }

        /// <summary>Font size of this container against its parent's (limits and scripts are smaller).</summary>
        public double Scale { get; set; } = 1;

        /// <summary>
        /// The cast holds because a row container's children are only rows.
        /// </summary>
        private EquationRow ActiveRow { get { return (EquationRow)ActiveChild; } }

        public EquationBase GetExecute(CommandType type, object param)
        {
            return ActiveRow.GetExecute(type, param);
        }

        public override bool ConsumeKey(Key key)
        {
            // Enter inserts a new empty row after the current one and moves the caret into it; the
            // current row keeps all of its content.
            if (key == Key.Enter)
            {
                EquationRow row = new EquationRow(this);
                childEquations.Insert(childEquations.IndexOf(ActiveChild) + 1, row);
                ActiveChild = row;
                return true;
            }
            // Other keys go to the current row first; the rest of this method only handles what
            // the row passes up.
            if (ActiveRow.ConsumeKey(key)) return true;
            int index = childEquations.IndexOf(ActiveChild);
            if (key == Key.Back && index > 0 && childEquations.Count > 1)
            {
                // Backspace at the start of a line joins it to the line above.
                EquationRow above = (EquationRow)childEquations[index - 1];
                // MoveToEnd makes sure the line above ends in a text piece, and that piece takes
                // in the first text piece of the joined line: lines "ab" and "cd" become "abcd".
                above.MoveToEnd();
                TextEquation end = (TextEquation)above.ActiveChild;
                TextEquation start = (TextEquation)ActiveRow.childEquations[0];
                end.Text += start.Text;
                // The joined line's remaining items, from its first structure on, move over with
                // their parent set to the line above; the alternation holds because that line ends
                // in text and these items begin with a structure.
                for (int i = 1; i < ActiveRow.childEquations.Count; i++)
                {
                    ActiveRow.childEquations[i].ParentEquation = above;
                    above.childEquations.Add(ActiveRow.childEquations[i]);
                }
                childEquations.RemoveAt(index);
                // The caret stays on the joined text piece, which MoveToEnd made active in the
                // line above.
                ActiveChild = above;
                return true;
            }
            // Right and Left move between lines here only when the row has not used them.
            if (key == Key.Right && index < childEquations.Count - 1) { ActiveChild = childEquations[index + 1]; return true; }
            if (key == Key.Left && index > 0) { ActiveChild = childEquations[index - 1]; return true; }
            return false;
        }

        public override void CalculateSize()
        {
            double width = 0, height = 0;
            foreach (EquationBase row in childEquations)
            {
                row.FontSize = FontSize;
                row.CalculateSize();
                // Width is that of the widest row, and height is the sum of all rows.
                width = Math.Max(width, row.Width);
                height += row.Height;
            }
            Width = width;
            Height = height;
            // A single row keeps its own baseline; several rows put the baseline 0.3 of the font
            // size below their middle, so two rows of height 30 at size 24 give 30 + 7.2 = 37.2.
            RefY = childEquations.Count == 1 ? childEquations[0].RefY : height / 2 + FontSize * 0.3;
        }

        public override void Arrange(double left, double top)
        {
            base.Arrange(left, top);
            double y = top;
            foreach (EquationBase row in childEquations)
            {
                // Rows are left-aligned and stacked with no gap between them.
                row.Arrange(left, y);
                y += row.Height;
            }
        }
    }

    /// <summary>The tree's root inside an EditorControl; its ActiveChild is the equation being edited.</summary>
    public class EquationRoot : EquationContainer
    {
        /// <summary>
        /// The root has no parent, so it starts at the default font size of 24.
        /// </summary>
        public EquationRoot() : base(null)
        {
            RowContainer main = new RowContainer(this);
            childEquations.Add(main);
            base.ActiveChild = main;
        }

        /// <summary>
        /// Assigning a node that the root does not hold replaces the whole content with it and
        /// makes the root its parent.
        /// </summary>
        public override EquationBase ActiveChild
        {
            get { return base.ActiveChild; }
            set
            {
                base.ActiveChild = value;
                if (value != null && !childEquations.Contains(value))
                {
                    childEquations.Clear();
                    childEquations.Add(value);
                    value.ParentEquation = this;
                }
            }
        }

        /// <summary>
        /// Every key is followed by a new layout, whether or not a node used it.
        /// </summary>
        public override bool ConsumeKey(Key key)
        {
            bool done = ActiveChild != null && ActiveChild.ConsumeKey(key);
            CalculateSize();
            return done;
        }

        public override void CalculateSize()
        {
            // A root with no active child keeps its old sizes, and nothing is placed.
            if (ActiveChild == null) return;
            ActiveChild.FontSize = FontSize;
            ActiveChild.CalculateSize();
            // The equation is placed 5 units in from the control's top-left corner; AdjustView
            // adds 10 to the sizes to cover this margin on both sides.
            ActiveChild.Arrange(5, 5);
            RefY = ActiveChild.RefY;
        }

        public override void DrawEquation(DrawingContext dc)
        {
            // Only the active child is drawn.
            if (ActiveChild != null) ActiveChild.DrawEquation(dc);
        }
    }

    /// <summary>
    /// A structure (root, fraction, brackets, scripts, big operator): fixed inner containers,
    /// the first of which takes input when it is inserted.
    /// </summary>
    public abstract class EquationStructure : EquationContainer
    {
        protected EquationStructure(EquationBase parent) : base(parent) { }

        /// <summary>
        /// Inner containers are created in constructor order, and the first one becomes active; the
        /// scale is stored so CalculateSize can shrink the container, for example 0.6 at size 24
        /// gives 14.4.
        /// </summary>
        protected RowContainer Inner(double scale = 1)
        {
            RowContainer row = new RowContainer(this, scale);
            childEquations.Add(row);
            if (ActiveChild == null) ActiveChild = row;
            return row;
        }

        public override bool ConsumeKey(Key key)
        {
            // The active inner container gets the key first; Left and Right then move between
            // inner containers in the order they were added, and leave the structure at either
            // end.
            if (ActiveChild.ConsumeKey(key)) return true;
            int index = childEquations.IndexOf(ActiveChild);
            if (key == Key.Right && index < childEquations.Count - 1) { ActiveChild = childEquations[index + 1]; return true; }
            if (key == Key.Left && index > 0) { ActiveChild = childEquations[index - 1]; return true; }
            return false;
        }

        public override void CalculateSize()
        {
            foreach (EquationBase child in childEquations)
            {
                RowContainer row = child as RowContainer;
                // Only inner row containers are scaled, and their size is recomputed from this
                // structure's size each time, so scales multiply down the tree without piling up
                // on repeat: a script inside a script at size 24 comes to 24 × 0.6 × 0.6 = 8.64.
                child.FontSize = FontSize * (row == null ? 1 : row.Scale);
                child.CalculateSize();
            }
            // Layout runs only after all children are measured, because it positions them from
            // their sizes.
            Layout();
        }

        /// <summary>Sets Width, Height, RefY and the children's offsets (relative to this node).</summary>
        protected abstract void Layout();

        /// <summary>
        /// Offsets are relative to the structure's own top-left corner and are turned into absolute
        /// positions in Arrange.
        /// </summary>
        private readonly Dictionary<EquationBase, Point> offsets = new Dictionary<EquationBase, Point>();

        protected void Place(EquationBase child, double x, double y) { offsets[child] = new Point(x, y); }

        public override void Arrange(double left, double top)
        {
            base.Arrange(left, top);
            foreach (EquationBase child in childEquations)
            {
                Point p;
                // A child without an offset gets the default Point (0,0) and lands at the
                // structure's corner.
                offsets.TryGetValue(child, out p);
                child.Arrange(left + p.X, top + p.Y);
            }
        }

        /// <summary>
        /// Line thickness grows with the font size, 1.2 at size 24, but never goes below 1.
        /// </summary>
        protected Pen LinePen { get { return new Pen(Brushes.Black, Math.Max(1, FontSize / 20)); } }

        protected void DrawSign(DrawingContext dc, string sign, double size, double x, double y)
        {
            // x and y are relative to the structure's top-left corner.
            dc.DrawText(Format(sign, size), new Point(Left + x, Top + y));
        }
    }

    public class SquareRoot : EquationStructure
    {
        public RowContainer insideEquation { get; }
        public SquareRoot(EquationBase parent) : base(parent) { insideEquation = Inner(); }

        protected override void Layout()
        {
            // The radical sign takes 0.6 of the font size in width (14.4 at 24), and the content
            // sits 4 units lower to leave room for the overline.
            double sign = FontSize * 0.6;
            Width = insideEquation.Width + sign + 2;
            Height = insideEquation.Height + 4;
            RefY = insideEquation.RefY + 4;
            Place(insideEquation, sign, 4);
        }

        public override void DrawEquation(DrawingContext dc)
        {
            double sign = FontSize * 0.6;
            var g = new StreamGeometry();
            using (var c = g.Open())
            {
                // The sign is an open, unfilled polyline: a short tick at 0.6 of the height, down
                // to the bottom, up to just under the top, then across over the content to the
                // right edge.
                c.BeginFigure(new Point(Left, Top + Height * 0.6), false, false);
                c.LineTo(new Point(Left + sign * 0.3, Top + Height * 0.55), true, false);
                c.LineTo(new Point(Left + sign * 0.55, Top + Height), true, false);
                c.LineTo(new Point(Left + sign * 0.9, Top + 1), true, false);
                c.LineTo(new Point(Left + Width, Top + 1), true, false);
            }
            dc.DrawGeometry(null, LinePen, g);
            base.DrawEquation(dc);
        }
    }

    public class nRoot : EquationStructure
    {
        public RowContainer insideEquation { get; }
        public RowContainer nthRootEquation { get; }
        public nRoot(EquationBase parent) : base(parent)
        {
            insideEquation = Inner();
            // The index is a second container at 0.6 size; because it is added last, Left from the
            // text after the root lands in it first.
            nthRootEquation = Inner(0.6);
        }

        protected override void Layout()
        {
            double sign = FontSize * 0.6;
            double index = nthRootEquation.Width;
            Width = index + insideEquation.Width + sign + 2;
            // Height fits either the content with its 4-unit overline gap or the index raised over
            // 40% of the content's height, whichever is taller.
            Height = Math.Max(insideEquation.Height + 4, nthRootEquation.Height + insideEquation.Height * 0.4);
            // The content sits at the bottom, so any extra height from a tall index goes above it.
            double top = Height - insideEquation.Height;
            RefY = top + insideEquation.RefY;
            Place(nthRootEquation, 0, 0);
            Place(insideEquation, index + sign, top);
        }

        public override void DrawEquation(DrawingContext dc)
        {
            double sign = FontSize * 0.6, x = Left + nthRootEquation.Width;
            // The overline runs 3 units above the content's top.
            double top = Top + Height - insideEquation.Height - 3;
            var g = new StreamGeometry();
            using (var c = g.Open())
            {
                c.BeginFigure(new Point(x - sign * 0.2, Top + Height * 0.65), false, false);
                c.LineTo(new Point(x + sign * 0.3, Top + Height * 0.6), true, false);
                c.LineTo(new Point(x + sign * 0.55, Top + Height), true, false);
                c.LineTo(new Point(x + sign * 0.9, top), true, false);
                c.LineTo(new Point(Left + Width, top), true, false);
            }
            dc.DrawGeometry(null, LinePen, g);
            base.DrawEquation(dc);
        }
    }

    /// <summary>A fraction: numerator over a line over denominator.</summary>
    public class DivRegular : EquationStructure
    {
        public RowContainer topEquation { get; }
        public RowContainer bottomEquation { get; }
        public DivRegular(EquationBase parent) : this(parent, 1) { }
        protected DivRegular(EquationBase parent, double scale) : base(parent)
        {
            topEquation = Inner(scale);
            bottomEquation = Inner(scale);
        }

        protected override void Layout()
        {
            // gap is 0.15 of the font size (3.6 at 24); it is added on both sides of the width and
            // twice between numerator and denominator, where the line is drawn.
            double gap = FontSize * 0.15;
            Width = Math.Max(topEquation.Width, bottomEquation.Width) + gap * 2;
            Height = topEquation.Height + bottomEquation.Height + gap * 2;
            // The baseline is 0.3 of the font size below the line, so the fraction line sits above
            // the baseline of the text beside it.
            RefY = topEquation.Height + gap + FontSize * 0.3;
            // Both parts are centred in the width: a numerator of 20 and a denominator of 50 at
            // size 24 give a width of 57.2 and a numerator offset of 18.6.
            Place(topEquation, (Width - topEquation.Width) / 2, 0);
            Place(bottomEquation, (Width - bottomEquation.Width) / 2, topEquation.Height + gap * 2);
        }

        public override void DrawEquation(DrawingContext dc)
        {
            // This is the middle of the gap under the numerator.
            double y = Top + topEquation.Height + FontSize * 0.15;
            dc.DrawLine(LinePen, new Point(Left, y), new Point(Left + Width, y));
            base.DrawEquation(dc);
        }
    }

    /// <summary>A smaller fraction for inline use.</summary>
    public class DivTopBottom : DivRegular
    {
        /// <summary>
        /// The same fraction with both parts at 0.8 size.
        /// </summary>
        public DivTopBottom(EquationBase parent) : base(parent, 0.8) { }
    }

    /// <summary>A fraction written top-left, slash, bottom-right.</summary>
    public class DivSlanted : EquationStructure
    {
        public RowContainer topEquation { get; }
        public RowContainer bottomEquation { get; }
        public DivSlanted(EquationBase parent) : base(parent)
        {
            topEquation = Inner(0.8);
            bottomEquation = Inner(0.8);
        }

        protected override void Layout()
        {
            double slash = FontSize * 0.4;
            Width = topEquation.Width + slash + bottomEquation.Width;
            // The denominator starts at 60% of the numerator's height, so the two overlap
            // vertically by 40% of the numerator's height, and the slash spans the full height.
            Height = topEquation.Height * 0.6 + bottomEquation.Height;
            RefY = Height * 0.6;
            Place(topEquation, 0, 0);
            Place(bottomEquation, topEquation.Width + slash, Height - bottomEquation.Height);
        }

        public override void DrawEquation(DrawingContext dc)
        {
            double x = Left + topEquation.Width;
            // The slash rises from bottom-left to top-right across 0.4 of the font size, between
            // the two parts.
            dc.DrawLine(LinePen, new Point(x, Top + Height), new Point(x + FontSize * 0.4, Top));
            base.DrawEquation(dc);
        }
    }

    /// <summary>Bracket signs as characters (left and right forms alternate in BracketSignType).</summary>
    internal static class BracketText
    {
        /// <summary>
        /// Of indexes this string by the numeric value of BracketSignType, so each enum value maps
        /// to the character at that position.
        /// </summary>
        private const string Signs = "(){}[]⟨⟩||⟦⟧‖‖⌈⌉⌊⌋";
        public static string Of(BracketSignType type) { return Signs[(int)type].ToString(); }
    }

    /// <summary>Content with a left bracket only.</summary>
    public class LeftBracket : EquationStructure
    {
        public RowContainer insideEq { get; }
        protected BracketSignType left;
        /// <summary>
        /// right stays null for a one-sided bracket; the pair subclasses set it.
        /// </summary>
        protected BracketSignType? right;

        public LeftBracket(EquationBase parent, BracketSignType sign) : base(parent)
        {
            insideEq = Inner();
            left = sign;
        }

        /// <summary>
        /// The bracket grows with the content: it is the font size, or 0.9 of the content's height
        /// if that is larger.
        /// </summary>
        private double SignSize { get { return Math.Max(FontSize, insideEq.Height * 0.9); } }
        /// <summary>
        /// The width is measured on the left sign and used for the right sign as well.
        /// </summary>
        private double SignWidth { get { return Format(BracketText.Of(left), SignSize).WidthIncludingTrailingWhitespace; } }

        protected override void Layout()
        {
            double w = SignWidth;
            Width = insideEq.Width + w * (right.HasValue ? 2 : 1);
            // Height is at least that of a round bracket at the sign size, and the content is
            // centred vertically within it.
            Height = Math.Max(insideEq.Height, Format("(", SignSize).Height);
            RefY = insideEq.RefY + (Height - insideEq.Height) / 2;
            Place(insideEq, w, (Height - insideEq.Height) / 2);
        }

        public override void DrawEquation(DrawingContext dc)
        {
            DrawSign(dc, BracketText.Of(left), SignSize, 0, 0);
            if (right.HasValue)
                DrawSign(dc, BracketText.Of(right.Value), SignSize, Width - SignWidth, 0);
            base.DrawEquation(dc);
        }
    }

    /// <summary>Content between a pair of brackets (|x| here; the numbered kinds hold other pairs).</summary>
    public class LeftRightBracket : LeftBracket
    {
        /// <summary>
        /// signs[0] is the left sign and signs[1] the right one; Pair makes sure there are two.
        /// </summary>
        public LeftRightBracket(EquationBase parent, BracketSignType[] signs) : base(parent, signs[0]) { right = signs[1]; }
    }

    public class LeftRightBracket1 : LeftRightBracket
    {
        public LeftRightBracket1(EquationBase parent, BracketSignType[] signs) : base(parent, signs) { }
    }

    public class LeftRightBracket2 : LeftRightBracket
    {
        public LeftRightBracket2(EquationBase parent, BracketSignType[] signs) : base(parent, signs) { }
    }

    public class LeftRightBracket3 : LeftRightBracket
    {
        public LeftRightBracket3(EquationBase parent, BracketSignType[] signs) : base(parent, signs) { }
    }

    /// <summary>A superscript (Position.Super) or subscript beside the text before it.</summary>
    public class SubSuperBase : EquationStructure
    {
        public RowContainer rowContainer { get; }
        public Position Position { get; }

        public SubSuperBase(EquationBase parent, Position position) : base(parent)
        {
            // The script is drawn at 0.6 size.
            rowContainer = Inner(0.6);
            Position = position;
        }

        protected override void Layout()
        {
            Width = rowContainer.Width + 1;
            // shift is 0.45 of the font size (10.8 at 24).
            double shift = FontSize * 0.45;
            Height = rowContainer.Height + shift;
            if (Position == Position.Sub)
            {
                // A subscript keeps the baseline at 0.8 of the font size and lowers the script by
                // 0.6 of shift; at size 24 with a script RefY of 12, the script's top is 19.2 - 12
                // + 6.48 = 13.68.
                RefY = FontSize * 0.8;
                Place(rowContainer, 1, RefY - rowContainer.RefY + shift * 0.6);
                // Height grows when the lowered script reaches further down than shift plus its
                // own height.
                Height = Math.Max(Height, RefY - rowContainer.RefY + shift * 0.6 + rowContainer.Height);
            }
            else
            {
                // A superscript sits at the top, with the baseline shift below the script's
                // baseline, so the script rises above the text beside it.
                RefY = rowContainer.RefY + shift;
                Place(rowContainer, 1, 0);
            }
        }
    }

    public class Sub : SubSuperBase
    {
        public Sub(EquationBase parent) : base(parent, Position.Sub) { }
    }

    public class SubAndSuper : EquationStructure
    {
        public RowContainer superEquation { get; }
        public RowContainer subEquation { get; }

        public SubAndSuper(EquationBase parent) : base(parent)
        {
            superEquation = Inner(0.6);
            subEquation = Inner(0.6);
        }

        protected override void Layout()
        {
            Width = Math.Max(superEquation.Width, subEquation.Width) + 1;
            // The superscript sits over the subscript with no gap, and the baseline is 0.3 of the
            // font size below the superscript.
            Height = superEquation.Height + subEquation.Height;
            RefY = superEquation.Height + FontSize * 0.3;
            Place(superEquation, 1, 0);
            Place(subEquation, 1, superEquation.Height);
        }
    }

    /// <summary>The big operator of a sign structure.</summary>
    public class StaticSign
    {
        public SignCompositeSymbol Symbol { get; set; }
        /// <summary>
        /// The operator is chosen by the numeric value of SignCompositeSymbol, used as an index
        /// into this string.
        /// </summary>
        private const string Signs = "∑∏∐⋂⋃∫∬∭∮∯∰∲∳";
        public string Text { get { return Signs[(int)Symbol].ToString(); } }
    }

    /// <summary>A big operator before its operand.</summary>
    public class SignSimple : EquationStructure
    {
        public RowContainer mainEquation { get; }
        public StaticSign sign { get; } = new StaticSign();

        public SignSimple(EquationBase parent, SignCompositeSymbol symbol) : base(parent)
        {
            mainEquation = Inner();
            sign.Symbol = symbol;
        }

        /// <summary>
        /// Big operators are drawn at 1.4 times the font size (33.6 at 24).
        /// </summary>
        protected FormattedText SignText { get { return Format(sign.Text, FontSize * 1.4); } }

        protected override void Layout()
        {
            FormattedText ft = SignText;
            Width = ft.WidthIncludingTrailingWhitespace + mainEquation.Width;
            // The sign and the operand share one baseline; the height is the baseline plus the
            // deeper of the two parts below it.
            RefY = Math.Max(ft.Baseline, mainEquation.RefY);
            Height = RefY + Math.Max(ft.Height - ft.Baseline, mainEquation.Height - mainEquation.RefY);
            Place(mainEquation, ft.WidthIncludingTrailingWhitespace, RefY - mainEquation.RefY);
        }

        public override void DrawEquation(DrawingContext dc)
        {
            dc.DrawText(SignText, new Point(Left, Top + RefY - SignText.Baseline));
            base.DrawEquation(dc);
        }
    }

    /// <summary>A big operator with its limits at its right, top and bottom.</summary>
    public class SignSubSuper : EquationStructure
    {
        public RowContainer mainEquation { get; }
        public RowContainer superEquation { get; }
        public RowContainer subEquation { get; }
        public StaticSign sumSign { get; } = new StaticSign();

        public SignSubSuper(EquationBase parent, SignCompositeSymbol symbol) : base(parent)
        {
            mainEquation = Inner();
            superEquation = Inner(0.5);
            subEquation = Inner(0.5);
            sumSign.Symbol = symbol;
        }

        protected override void Layout()
        {
            FormattedText ft = Format(sumSign.Text, FontSize * 1.4);
            double signW = ft.WidthIncludingTrailingWhitespace;
            double limits = Math.Max(superEquation.Width, subEquation.Width);
            // The sign starts halfway down the upper limit, so the upper limit sits at the sign's
            // top right and the lower limit at its bottom right.
            double signTop = superEquation.Height * 0.5;
            RefY = Math.Max(signTop + ft.Baseline, mainEquation.RefY);
            // Height covers the sign with half the lower limit below it, or the operand, whichever
            // reaches lower.
            Height = Math.Max(signTop + ft.Height + subEquation.Height * 0.5, RefY + mainEquation.Height - mainEquation.RefY);
            Width = signW + limits + mainEquation.Width + 2;
            Place(superEquation, signW, 0);
            Place(subEquation, signW, Height - subEquation.Height);
            // The operand follows the wider of the two limits, after a 2-unit gap.
            Place(mainEquation, signW + limits + 2, RefY - mainEquation.RefY);
        }

        public override void DrawEquation(DrawingContext dc)
        {
            FormattedText ft = Format(sumSign.Text, FontSize * 1.4);
            dc.DrawText(ft, new Point(Left, Top + RefY - ft.Baseline));
            base.DrawEquation(dc);
        }
    }

    /// <summary>A big operator with its limits above and below it.</summary>
    public class SignBottomTop : EquationStructure
    {
        public RowContainer mainEquation { get; }
        public RowContainer topEquation { get; }
        public RowContainer bottomEquation { get; }
        public StaticSign sign { get; } = new StaticSign();

        public SignBottomTop(EquationBase parent, SignCompositeSymbol symbol) : base(parent)
        {
            mainEquation = Inner();
            topEquation = Inner(0.5);
            bottomEquation = Inner(0.5);
            sign.Symbol = symbol;
        }

        protected override void Layout()
        {
            FormattedText ft = Format(sign.Text, FontSize * 1.4);
            // The sign and its limits share a column as wide as the widest of the three, and each
            // is centred in it.
            double column = Math.Max(ft.WidthIncludingTrailingWhitespace, Math.Max(topEquation.Width, bottomEquation.Width));
            // The baseline leaves room for the whole upper limit above the sign.
            RefY = Math.Max(topEquation.Height + ft.Baseline, mainEquation.RefY);
            double signTop = RefY - ft.Baseline;
            Height = Math.Max(signTop + ft.Height + bottomEquation.Height, RefY + mainEquation.Height - mainEquation.RefY);
            Width = column + mainEquation.Width + 2;
            Place(topEquation, (column - topEquation.Width) / 2, signTop - topEquation.Height);
            Place(bottomEquation, (column - bottomEquation.Width) / 2, signTop + ft.Height);
            Place(mainEquation, column + 2, RefY - mainEquation.RefY);
        }

        public override void DrawEquation(DrawingContext dc)
        {
            FormattedText ft = Format(sign.Text, FontSize * 1.4);
            double column = Math.Max(ft.WidthIncludingTrailingWhitespace, Math.Max(topEquation.Width, bottomEquation.Width));
            dc.DrawText(ft, new Point(Left + (column - ft.WidthIncludingTrailingWhitespace) / 2, Top + RefY - ft.Baseline));
            base.DrawEquation(dc);
        }
    }

    /// <summary>Makes the structure a command asks for.</summary>
    internal static class Structures
    {
        public static EquationBase Create(EquationRow row, CommandType type, object param)
        {
            switch (type)
            {
                case CommandType.SquareRoot: return new SquareRoot(row);
                case CommandType.nRoot: return new nRoot(row);
                case CommandType.DivRegular:
                // DivHorizontal builds the same fraction as DivRegular.
                case CommandType.DivHorizontal: return new DivRegular(row);
                case CommandType.DivTopBottom: return new DivTopBottom(row);
                case CommandType.DivSlanted: return new DivSlanted(row);
                // A one-sided bracket uses the parameter if it is a BracketSignType, and a left
                // round bracket otherwise.
                case CommandType.LeftBracket: return new LeftBracket(row, param is BracketSignType ? (BracketSignType)param : BracketSignType.LeftRound);
                case CommandType.LeftRightBracket: return new LeftRightBracket(row, Pair(param, BracketSignType.LeftBar));
                case CommandType.LeftRightBracket1: return new LeftRightBracket1(row, Pair(param, BracketSignType.LeftRound));
                case CommandType.LeftRightBracket2: return new LeftRightBracket2(row, Pair(param, BracketSignType.LeftSquare));
                case CommandType.LeftRightBracket3:
                // LeftRightBracket4 builds the same class as LeftRightBracket3.
                case CommandType.LeftRightBracket4: return new LeftRightBracket3(row, Pair(param, BracketSignType.LeftCurly));
                case CommandType.Sub: return new Sub(row);
                case CommandType.Super: return new SubSuperBase(row, Position.Super);
                case CommandType.SubAndSuper: return new SubAndSuper(row);
                case CommandType.SignComposite:
                case CommandType.SignSubSuper:
                case CommandType.SignBottomTop:
                    object[] p = param as object[];
                    // A parameter array gives both the layout and the symbol; without one, the
                    // command type picks the layout and the symbol is the integral.
                    Position position = p != null ? (Position)p[0] : type == CommandType.SignSubSuper ? Position.SubSuper : type == CommandType.SignBottomTop ? Position.BottomTop : Position.None;
                    SignCompositeSymbol symbol = p != null ? (SignCompositeSymbol)p[1] : SignCompositeSymbol.Integral;
                    if (position == Position.SubSuper) return new SignSubSuper(row, symbol);
                    if (position == Position.BottomTop) return new SignBottomTop(row, symbol);
                    // Position.None, any other position, and SignComposite without a parameter all
                    // give a sign with no limits.
                    return new SignSimple(row, symbol);
            }
            // Commands that are not structures give null, and GetExecute then inserts nothing.
            return null;
        }

        private static BracketSignType[] Pair(object param, BracketSignType left)
        {
            BracketSignType[] pair = param as BracketSignType[];
            // Only a two-element array is used as given; otherwise the pair is the default left
            // sign and the value after it, for example LeftRound and LeftRound + 1.
            return pair != null && pair.Length == 2 ? pair : new[] { left, left + 1 };
        }
    }

    /// <summary>
    /// The formula editing surface: draws its equation tree, takes typed text and keys, and
    /// carries out the formula toolbar's commands at the caret.
    /// </summary>
    public class EditorControl : Control
    {
        public EquationRoot equationRoot { get; } = new EquationRoot();
        /// <summary>
        /// When IsEdit is false, keys and typing after loading are ignored, and the underline is
        /// not drawn.
        /// </summary>
        public bool IsEdit { get; set; } = true;
        private bool showOverbar = true;

        public EditorControl()
        {
            Focusable = true;
            Background = Brushes.Transparent;
            // The empty root is measured once so it has sizes before anything is typed.
            equationRoot.CalculateSize();
        }

        public void ShowOverbar(bool show)
        {
            showOverbar = show;
            InvalidateVisual();
        }

        public void ConsumeText(string text)
        {
            // Text is refused when editing is off, except before the control is loaded, when it is
            // still taken.
            if (!IsEdit && IsLoaded) return;
            equationRoot.ConsumeText(text);
            AdjustView();
        }

        /// <summary>Inserts the structure a command names at the caret and returns it.</summary>
        public EquationBase GetBaseHandle(CommandDetails commandDetails)
        {
            RowContainer row = equationRoot.ActiveChild as RowContainer;
            // Without a row container at the root, nothing is inserted and null comes back.
            EquationBase item = row == null ? null : row.GetExecute(commandDetails.CommandType, commandDetails.CommandParam);
            AdjustView();
            return item;
        }

        /// <summary>A toolbar button: text goes in as typed, del and enter act as their keys, others insert a structure.</summary>
        public void HandleUserCommand(CommandDetails commandDetails)
        {
            switch (commandDetails.CommandType)
            {
                case CommandType.Text:
                    ConsumeText(commandDetails.UnicodeString);
                    break;
                case CommandType.del:
                    equationRoot.ConsumeKey(Key.Back);
                    break;
                case CommandType.enter:
                    equationRoot.ConsumeKey(Key.Enter);
                    break;
                case CommandType.None:
                // These commands do nothing in the editor.
                case CommandType.ShowBox:
                case CommandType.HideBox:
                case CommandType.RightBracket:
                    break;
                default:
                    GetBaseHandle(commandDetails);
                    break;
            }
            // AdjustView runs here even after ConsumeText or GetBaseHandle have run it, so the
            // keys sent for del and enter also resize and redraw the control.
            AdjustView();
            // Focus goes back to the editor, so the keyboard keeps typing into the formula after a
            // button click.
            Focus();
        }

        /// <summary>Lays the equation out again and sizes the control to it.</summary>
        public void AdjustView()
        {
            equationRoot.CalculateSize();
            EquationBase main = equationRoot.ActiveChild;
            if (main != null)
            {
                // The extra 10 units cover the 5-unit margin set in EquationRoot.CalculateSize, on
                // both sides.
                MinWidth = main.Width + 10;
                MinHeight = main.Height + 10;
            }
            InvalidateVisual();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (!IsEdit) return;
            // Back, Left and Right are marked handled even when the tree did not use them, so they
            // are not passed on to other handlers.
            if (equationRoot.ConsumeKey(e.Key) || e.Key == Key.Back || e.Key == Key.Left || e.Key == Key.Right)
                e.Handled = true;
            AdjustView();
        }

        protected override void OnTextInput(TextCompositionEventArgs e)
        {
            // Control characters, such as the backspace character from text input, are skipped
            // here; OnKeyDown handles those keys.
            if (!IsEdit || string.IsNullOrEmpty(e.Text) || char.IsControl(e.Text[0])) return;
            ConsumeText(e.Text);
            e.Handled = true;
        }

        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            // A click gives the editor keyboard focus, which OnKeyDown and OnTextInput need.
            Focus();
            base.OnMouseDown(e);
        }

        protected override void OnRender(DrawingContext dc)
        {
            // The transparent background is painted over the whole control, so clicks anywhere on
            // it reach OnMouseDown.
            dc.DrawRectangle(Background, null, new Rect(0, 0, ActualWidth, ActualHeight));
            equationRoot.DrawEquation(dc);
            EquationBase main = equationRoot.ActiveChild;
            // The light underline is drawn 3 units below the equation, across the control's width
            // or the equation's width plus 10, whichever is wider.
            if (showOverbar && IsEdit && main != null)
                dc.DrawLine(new Pen(Brushes.LightGray, 1), new Point(0, main.Top + main.Height + 3), new Point(Math.Max(ActualWidth, main.Width + 10), main.Top + main.Height + 3));
        }
    }

    /// <summary>A formula toolbar button; a click hands its command to the formula window.</summary>
    public class EditorToolBarButton : Button
    {
        public CommandDetails CommandDetails { get; }
        public ImageSource normalSource { get; set; }
        public ImageSource overSource { get; set; }
        public ImageSource pressedSource { get; set; }

        public EditorToolBarButton(CommandDetails commandDetails)
        {
            CommandDetails = commandDetails;
            ToolTip = commandDetails.UnicodeString;
            Content = commandDetails.Image;
        }

        protected override void OnClick()
        {
            base.OnClick();
            // The command is only handed on inside a FormulasMain window; elsewhere the click does
            // nothing more.
            FormulasMain window = Window.GetWindow(this) as FormulasMain;
            if (window != null)
                window.HandleToolBarCommand(CommandDetails);
        }
    }

    /// <summary>A grid of toolbar buttons with the given columns and rows (0: as many as needed).</summary>
    public class ButtonPanel : System.Windows.Controls.Primitives.UniformGrid
    {
        public ButtonPanel(int columns, int rows)
        {
            Columns = columns;
            // With Rows set to 0, the UniformGrid works out the number of rows from the columns
            // and the number of buttons.
            Rows = rows;
        }
    }

    /// <summary>The saved formulas, one list for each of the eight groups; a double click reopens one.</summary>
    public class OftenList : UserControl
    {
        public StackPanel sp1 { get; } = new StackPanel();
        public StackPanel sp2 { get; } = new StackPanel();
        public StackPanel sp3 { get; } = new StackPanel();
        public StackPanel sp4 { get; } = new StackPanel();
        public StackPanel sp5 { get; } = new StackPanel();
        public StackPanel sp6 { get; } = new StackPanel();
        public StackPanel sp7 { get; } = new StackPanel();
        public StackPanel sp8 { get; } = new StackPanel();

        private readonly TabControl tabs = new TabControl();

        public OftenList()
        {
            // There are always eight panels, shown in tabs headed 1 to 8.
            StackPanel[] panels = { sp1, sp2, sp3, sp4, sp5, sp6, sp7, sp8 };
            for (int i = 0; i < panels.Length; i++)
                tabs.Items.Add(new TabItem { Header = (i + 1).ToString(), Content = new ScrollViewer { Content = panels[i] } });
            // The chosen tab's index is stored in a shared setting, skipping the -1 that occurs
            // while nothing is selected.
            tabs.SelectionChanged += (s, e) => { if (tabs.SelectedIndex >= 0) DrawView_CommonLib.CommonVariable.saveindex = tabs.SelectedIndex; };
            // Selecting the first tab here also sets the shared index to 0 through the handler
            // above.
            tabs.SelectedIndex = 0;
            Content = tabs;
        }

        /// <summary>Adds a saved formula and a separator under it (delStackPanel removes the two together).</summary>
        public void AddChildren(ScrollViewer formula, int index)
        {
            StackPanel[] panels = { sp1, sp2, sp3, sp4, sp5, sp6, sp7, sp8 };
            // An index outside 0 to 7 is ignored.
            if (index < 0 || index >= panels.Length) return;
            panels[index].Children.Add(formula);
            panels[index].Children.Add(new Separator());
        }
    }
}
