/*
 * Turns an AnalyzerDocument into SVG text. Format switches the thread to the invariant culture and
 * works on a copy taken from Acquire. Format_ first walks the document to get the ink bounding box
 * and an average arrow size, then writes, in paint order, the root element with a fitting
 * transform, the original ink, the recognized text lines, the shapes, the table lines and the
 * closing tags. All text passes through one OutputState, which indents each line by nesting depth,
 * so each SvgStartElement needs a matching SvgEndElement. The shape list is walked twice, once to
 * size arrows and once to draw.
 */
using System;
using System.Globalization;
using System.Security;
using System.Text;
using System.Threading;

using com.gardetix.analyzer;
using com.gardetix.engine;
using com.gardetix.shape;
using com.gardetix.text;

namespace com.gardetix.edk.dotNET.analyzer
{
  /// <summary>
  /// Export an AnalyzerDocument to an SVG document.
  /// </summary>
  public class DocumentToSVG
  {
    /// <summary>
    /// A structure defining the export configuration.
    /// </summary>
    public struct DocumentConfig
    {
      /// <summary>
      /// Specify the width of the output document.
      /// If set to zero, the output computed is automatically computed from the height.
      /// </summary>
      public float docWidth;

      /// <summary>
      /// Specify the height of the output document.
      /// If set to zero, the output computed is automatically computed from the width.
      /// </summary>
      public float docHeight;

      /// <summary>
      /// Specify a margin to apply around the output document, to give some
      /// extra blank space around the content. The margin is a factor applied
      /// to the larger of the width and height of the ink bounding box.
      /// </summary>
      public float docMargin;

      /// <summary>
      /// Define the color of the strokes.
      /// </summary>
      public string strokeColor;

      /// <summary>
      /// Define the width of the strokes.
      /// </summary>
      public float strokeWidth;

      /// <summary>
      /// Define the text height multiplying factor. This can be used to
      /// correct text rendering depending on the font in use.
      /// </summary>
      public float textHeightFactor;

      /// <summary>
      /// Flag indicating whether the original digital ink should be displayed.
      /// </summary>
      public bool displayOriginalInk;

      /// <summary>
      /// Define the color of the original digital ink strokes.
      /// </summary>
      public string originalInkColor;

      /// <summary>
      /// Define the multiplying factor between the size of the arrow and the
      /// shape-recognized decorator line width.
      /// </summary>
      public float arrowShapeFactor;

      /// <summary>
      /// Define the multiplying factor between the size of the arrow and the
      /// average line length, in order to scale to the average size of the
      /// decorated shapes.
      /// </summary>
      public float arrowSizeFactor;
    }

    /// <summary>
    /// Define a class to store the output SVG document.
    /// </summary>
    private sealed class OutputState
    {
      /// <summary>
      /// Return the resulting SVG document.
      /// </summary>
      /// <returns>a string containing the resulting SVG document</returns>
      public override string ToString()
      {
        // The buffer only grows, so this can be called at any time to get the text written so far.
        return destination.ToString();
      }

      /// <summary>
      /// The first line of input is written at the current depth, and only lines after it are
      /// indented one more level.
      /// </summary>
      internal void SvgStartElement(string input)
      {
        SvgAppend(input);
        indent++;
      }

      /// <summary>
      /// The depth drops before writing, so a closing tag that starts a line lines up with its
      /// opening tag.
      /// </summary>
      internal void SvgEndElement(string input)
      {
        --indent;
        SvgAppend(input);
      }

      /// <summary>
      /// Indentation is added lazily, when the first non-newline character after a newline arrives.
      /// Empty lines therefore get no trailing spaces, and a depth change between calls takes
      /// effect at the next line. For example, at indent 2 with INDENT_SPACES 2, a new line gets 4
      /// leading spaces.
      /// </summary>
      internal void SvgAppend(string input)
      {
        for (int i = 0; i < input.Length; i++)
        {
          char a = input[i];
          if (a == '\n')
          {
            destination.Append(a);
            startOfLine = true;
          }
          else
          {
            if (startOfLine)
            {
              for (int j = 0; j < indent * INDENT_SPACES; j++)
              {
                destination.Append(' ');
              }
              startOfLine = false;
            }
            destination.Append(a);
          }
        }
      }

      /// <summary>
      /// Starts false, so the very first line gets no indent; indent is still 0 at that point
      /// anyway.
      /// </summary>
      private bool startOfLine;
      /// <summary>
      /// If this goes negative, the indent loop runs zero times and lines get no leading spaces.
      /// </summary>
      private int indent;
      private StringBuilder destination = new StringBuilder();
    }

    /// <summary>
    /// SVG bounding box
    /// </summary>
    class BoundingBox
    {
      /// <summary>
      /// BoundingBox constructor.
      /// </summary>
      /// <param name="xmin">the minimal X coordinate</param>
      /// <param name="ymin">the minimal Y coordinate</param>
      /// <param name="xmax">the maximal X</param>
      /// <param name="ymax">the maximal Y</param>
      public BoundingBox(float xmin, float ymin, float xmax, float ymax)
      {
        this.xmin = xmin;
        this.ymin = ymin;
        this.xmax = xmax;
        this.ymax = ymax;
      }

      /// <summary>
      /// For a document with no ink points the box stays inverted, with xmin at float.MaxValue and
      /// xmax at float.MinValue.
      /// </summary>
      public float xmin, ymin;
      public float xmax, ymax;
    }

    /// <summary>
    /// Return an SVG document containing the ink strokes and recognized
    /// entities of the given document. This can be used to export the document
    /// to a graphics file.
    /// </summary>
    /// <param name="document">the document to be exported</param>
    /// <param name="config">the export configuration</param>
    /// <returns>a string containing the resulting SVG document</returns>
    public static string Format(AnalyzerDocument document, DocumentConfig config)
    {
      OutputState state = new OutputState();
      // The caller's culture is saved so it can be put back even if export throws.
      CultureInfo previousCulture = Thread.CurrentThread.CurrentCulture;
      // Numbers are joined into the SVG by string concatenation, which formats floats with the
      // current culture; the invariant culture gives "1.5" rather than "1,5", which SVG needs.
      Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
      try
      {
        // The copy returned by Acquire is disposed when the using block ends, after all rendering
        // is done.
        using (AnalyzerDocument target = document.Acquire())
        {
          Format_(target, state, config);
        }
      }
      finally
      {
        // Runs on success and on exception, so the thread never keeps the invariant culture.
        Thread.CurrentThread.CurrentCulture = previousCulture;
      }
      // The text is already fully built here, so the restored culture has no effect on it.
      return state.ToString();
    }

    private static void Format_(AnalyzerDocument document, OutputState state, DocumentConfig config)
    {
      // Only raw ink points are measured; recognized text, shapes and tables are placed relative
      // to this box but do not enlarge it.
      BoundingBox boundingBox = computeInkBoundingBox(document, state);
      // Must run before renderShapes, because every arrow marker is sized from this value.
      float decorationLength = computeDecorationLength(document, state, config);

      // Later elements paint over earlier ones, so ink is at the bottom and table lines on top.
      renderStart(state, config, boundingBox);
      renderInk(document, state, config);
      renderText(document, state, config);
      renderShapes(document, state, config, decorationLength);
      renderTables(document, state);
      renderEnd(state);
    }

    private static void renderStart(OutputState state, DocumentConfig config, BoundingBox boundingBox)
    {
      svgStart(state, config, boundingBox);
    }

    private static void renderEnd(OutputState state)
    {
      svgEnd(state);
    }

    private static void renderInk(AnalyzerDocument document, OutputState state, DocumentConfig config)
    {
      uint strokeCount = document.StrokeCount;
      // The ink group is always written; when displayOriginalInk is false it uses display="none",
      // which keeps the strokes in the file but hides them.
      state.SvgStartElement("<g stroke=\"" + config.originalInkColor + "\" display=\"");
      if (config.displayOriginalInk)
      {
        state.SvgAppend("inherit");
      }
      else
      {
        state.SvgAppend("none");
      }
      state.SvgAppend("\"");
      state.SvgAppend("> <!-- original ink strokes -->\n");
      for (uint i = 0; i < strokeCount; i++)
      {
        float[] inkX = document.GetStrokeXAt(i);
        float[] inkY = document.GetStrokeYAt(i);
        int pointCount = inkX.Length;
        // markerIndex -1 and both marker flags false make svgPath write a plain polyline without
        // any defs.
        svgPath(document, state, config, inkX, inkY, pointCount, -1, 0f, false, 0f, false, 0f, false);
      }
      state.SvgEndElement("</g>\n");
    }

    private static void renderText(AnalyzerDocument document, OutputState state, DocumentConfig config)
    {
      uint textLineCount = document.TextLineCount;
      for (uint i = 0; i < textLineCount; i++)
      {
        AnalyzerTextLine textLine = document.GetTextLineAt(i);
        uint uCount = textLine.UnderlineCount;
        AnalyzerTextLineData a = textLine.Data;
        RecognitionResult recognitionResult = textLine.GetResult();
        CandidateIterator candidateIterator = recognitionResult.Candidates;
        // Only the first candidate's label is drawn; a line with no candidate writes nothing but
        // is still disposed below.
        if (!candidateIterator.AtEnd)
        {
          string label = candidateIterator.GetLabel();

          // With no underlines the label is written as one text element; otherwise it is split
          // into tspans.
          if (uCount == 0)
          {
            svgText(state, config, a.topLeftPoint.x, a.baselinePos, a.width, a.textHeight, label);
          }
          else
          {
            // Each underline's data is copied out before its object is disposed, so the array
            // stays usable afterwards.
            AnalyzerUnderlineData[] underlines = new AnalyzerUnderlineData[uCount];
            for (uint j = 0; j < uCount; j++)
            {
              AnalyzerUnderline analyzerUnderline = textLine.GetUnderlineAt(j);
              AnalyzerUnderlineData b = analyzerUnderline.Data;
              underlines[j] = b;
              analyzerUnderline.Dispose();
            }
            svgUnderlinedText(state, config, a.topLeftPoint.x, a.baselinePos, a.width, a.textHeight, underlines, label);
          }
        }
        // Objects are disposed in reverse order of how they were obtained, and this happens
        // whether or not a label was written.
        candidateIterator.Dispose();
        recognitionResult.Dispose();
        textLine.Dispose();
      }
    }

    private static void renderShapes(AnalyzerDocument document, OutputState state, DocumentConfig config, float decorationLength)
    {
      uint segmentCount = document.ShapeCount;
      int markerCounter = 0;
      for (uint i = 0; i < segmentCount; i++)
      {
        AnalyzerShape analyzerShape = document.GetShapeAt(i);
        ShapeSegment segment = analyzerShape.GetSegment();
        // Only the top candidate at index 0 of each segment is used.
        ShapeCandidate candidate = segment.GetCandidateAt(0);
        // A rejected segment is drawn as the raw ink of the strokes it covers.
        if (candidate is ShapeRejected)
        {
          uint j = segment.InkRangeCount;
          if (j > 0)
          {
            ShapeInkRange[] ranges = new ShapeInkRange[j];
            for (uint k = 0; k < j; k++)
            {
              ShapeInkRange range = segment.GetInkRangeAt(k);
              ranges[k] = range;
            }
            // svgStroke reads only each range's Stroke index, so whole strokes are drawn, not just
            // the spans the ranges cover.
            svgStroke(document, state, ranges);
          }
        }
        else if (candidate is ShapeRecognized)
        {
          ShapeRecognized shapeRecognized = (ShapeRecognized) candidate;
          uint primitiveCount = shapeRecognized.PrimitiveCount;
          for (uint primitiveIndex = 0; primitiveIndex < primitiveCount; primitiveIndex++)
          {
            ShapePrimitive primitive = shapeRecognized.GetPrimitiveAt(primitiveIndex);
            // This builds the unique part of the marker ids for this primitive. It counts every
            // recognized primitive across all segments, so for example the sixth one gets 5, and
            // the ids are arrowStart5 and arrowEnd5.
            int markerIndex = markerCounter++;
            if (primitive is ShapeLine)
            {
              // A plain line carries no decoration, so it goes through svgLine with no markers.
              ShapeLineData sl = ((ShapeLine) primitive).Data;
              AnalyzerPointData p0 = new AnalyzerPointData { x = (sl.p1).x, y = (sl.p1).y };
              AnalyzerPointData p1 = new AnalyzerPointData { x = (sl.p2).x, y = (sl.p2).y };
              svgLine(document, state, p0, p1);
            }
            else if (primitive is ShapeDecoratedLine)
            {
              ShapeDecoratedLineData dsl = ((ShapeDecoratedLine) primitive).Data;
              AnalyzerPointData p0 = new AnalyzerPointData { x = (dsl.line.p1).x, y = (dsl.line.p1).y };
              AnalyzerPointData p1 = new AnalyzerPointData { x = (dsl.line.p2).x, y = (dsl.line.p2).y };
              // Tangent angles come in radians and are turned into degrees for the marker orient
              // attribute; for example, π/2 becomes 90.
              svgDecoratedLine(document, state, config, p0, p1, markerIndex, decorationLength,
                dsl.p1Decoration == DecorationType.ARROW_HEAD,
                ((ShapeDecoratedLine) primitive).P1TangentAngle * 180 / (float) Math.PI,
                dsl.p2Decoration == DecorationType.ARROW_HEAD,
                ((ShapeDecoratedLine) primitive).P2TangentAngle * 180 / (float) Math.PI);
            }
            else if (primitive is ShapeEllipticArc)
            {
              ShapeEllipticArcData sea = ((ShapeEllipticArc) primitive).Data;
              AnalyzerPointData c = new AnalyzerPointData { x = (sea.center).x, y = (sea.center).y };
              // A sweep of at least 2π is drawn as a closed figure: a circle if both radii are
              // equal, otherwise an ellipse rotated by the orientation in degrees.
              if (Math.Abs(sea.sweepAngle) >= 2 * Math.PI)
              {
                if (sea.minRadius == sea.maxRadius)
                {
                  svgCircle(state, config, c, sea.minRadius);
                }
                else
                {
                  svgEllipse(state, config, c, sea.maxRadius, sea.minRadius, sea.orientation * 180 / (float) Math.PI);
                }
              }
              else
              {
                // A partial arc is written as an SVG arc between its two end points. The large-arc
                // flag is 1 when |sweep| > π and the sweep flag is 1 when sweep ≥ 0; for example,
                // a sweep of -3π/2 gives flags 1 and 0.
                AnalyzerPointData p0 = GetEllipsePoint(c, sea.minRadius, sea.maxRadius, sea.orientation, sea.startAngle);
                AnalyzerPointData p1 = GetEllipsePoint(c, sea.minRadius, sea.maxRadius, sea.orientation, sea.startAngle + sea.sweepAngle);
                svgArc(state, p0, p1, sea.maxRadius, sea.minRadius, sea.orientation * 180 / (float) Math.PI,
                    (Math.Abs(sea.sweepAngle) > (float) Math.PI) ? 1 : 0, (sea.sweepAngle >= 0) ? 1 : 0);
              }
            }
            else if (primitive is ShapeDecoratedEllipticArc)
            {
              ShapeDecoratedEllipticArcData dsea = ((ShapeDecoratedEllipticArc) primitive).Data;
              AnalyzerPointData c = new AnalyzerPointData { x = dsea.arc.center.x, y = dsea.arc.center.y };
              // A full decorated arc uses the same circle or ellipse output as a plain one, so its
              // decorations are not drawn.
              if (Math.Abs(dsea.arc.sweepAngle) >= 2 * Math.PI)
              {
                if (dsea.arc.minRadius == dsea.arc.maxRadius)
                {
                  svgCircle(state, config, c, dsea.arc.minRadius);
                }
                else
                {
                  svgEllipse(state, config, c, dsea.arc.maxRadius, dsea.arc.minRadius, dsea.arc.orientation * 180 / (float) Math.PI);
                }
              }
              else
              {
                AnalyzerPointData p0 = GetEllipsePoint(c, dsea.arc.minRadius, dsea.arc.maxRadius, dsea.arc.orientation, dsea.arc.startAngle);
                AnalyzerPointData p1 = GetEllipsePoint(c, dsea.arc.minRadius, dsea.arc.maxRadius, dsea.arc.orientation, dsea.arc.startAngle + dsea.arc.sweepAngle);
                // Passes the same arc flags as the undecorated case plus marker data; markerIndex
                // keeps the arrow ids of this primitive apart from all others.
                svgDecoratedArc(state, config, p0, p1, dsea.arc.maxRadius, dsea.arc.minRadius, dsea.arc.orientation * 180 / (float) Math.PI,
                    (Math.Abs(dsea.arc.sweepAngle) > (float) Math.PI) ? 1 : 0, (dsea.arc.sweepAngle >= 0) ? 1 : 0, markerIndex, decorationLength,
                dsea.firstDecoration == DecorationType.ARROW_HEAD,
                ((ShapeDecoratedEllipticArc) primitive).FirstTangentAngle * 180 / (float) Math.PI,
                dsea.lastDecoration == DecorationType.ARROW_HEAD,
                ((ShapeDecoratedEllipticArc) primitive).LastTangentAngle * 180 / (float) Math.PI);
              }
            }
            // Each primitive is disposed inside the loop; the candidate, segment and shape follow
            // after all primitives.
            primitive.Dispose();
          }
        }
        candidate.Dispose();
        segment.Dispose();
        analyzerShape.Dispose();
      }
    }

    private static void renderTables(AnalyzerDocument document, OutputState state)
    {
      uint tableCount = document.TableCount;
      for (uint i = 0; i < tableCount; i++)
      {
        AnalyzerTable table = document.GetTableAt(i);
        uint lineCount = table.LineCount;
        for (uint j = 0; j < lineCount; j++)
        {
          AnalyzerLine line = table.GetLineAt(j);
          AnalyzerLineData ld = line.Data;

          // Each table line becomes a two-point path with the root stroke style and no markers.
          svgLine(document, state, ld.p1, ld.p2);
          line.Dispose();
        }
        table.Dispose();
      }
    }

    private static void svgStart(OutputState state, DocumentConfig config, BoundingBox boundingBox)
    {
      // Written with SvgStartElement so the lines below are indented one level; together with the
      // group opened at the end of this method, that gives two levels that svgEnd closes.
      state.SvgStartElement("<?xml version=\"1.0\" standalone=\"no\"?>\n");
      state.SvgAppend("<!DOCTYPE svg PUBLIC \"-//W3C//DTD SVG 1.1//EN\" \"http://www.w3.org/Graphics/SVG/1.1/DTD/svg11.dtd\">\n");
      state.SvgAppend("<svg xmlns=\"http://www.w3.org/2000/svg\" version=\"1.1\"\n");
      // The root sets stroke color, stroke width and fill none for everything inside, so paths and
      // shapes are outlines unless they set their own fill.
      state.SvgAppend("  stroke=\"" + config.strokeColor + "\" fill=\"none\" stroke-width=\"" + config.strokeWidth + "\">\n\n");

      float xMin = boundingBox.xmin;
      float yMin = boundingBox.ymin;
      float width = boundingBox.xmax - xMin;
      float height = boundingBox.ymax - yMin;

      // The margin is a fraction of the larger side and is added to all four sides. For example, a
      // 200×100 box with docMargin 0.1 gives m = 20, xMin and yMin reduced by 20, and a 240×140
      // area.
      if (config.docMargin > 0f)
      {
        float v = width > height ? width : height;
        float m = v * config.docMargin;
        xMin -= m;
        yMin -= m;
        width += 2 * m;
        height += 2 * m;
      }

      float scale = 1f;
      float translateX = -xMin;
      float translateY = -yMin;
      // With both sizes set, the smaller ratio is used so the whole area fits, and the leftover
      // space on the other axis is split evenly in user units. For example, with a 240×140 area
      // and a 480×480 document, heightScale is 2 and widthScale is about 3.43, so scale is 2 and
      // translateY grows by (480/2 − 140)/2 = 50.
      if (config.docWidth > 0 && config.docHeight > 0)
      {
        float heightScale = config.docWidth / width;
        float widthScale = config.docHeight / height;
        if (heightScale < widthScale)
        {
          scale = heightScale;
          translateY += ((config.docHeight / scale) - height) / 2;
        }
        else if (widthScale < heightScale)
        {
          scale = widthScale;
          translateX += ((config.docWidth / scale) - width) / 2;
        }
        else
        {
          scale = heightScale;
        }
      }
      else if (config.docWidth > 0)
      {
        scale = config.docWidth / width;
      }
      else if (config.docHeight > 0)
      {
        scale = config.docHeight / height;
      }
      // In SVG the rightmost transform applies to points first, so a point p becomes scale·(p +
      // translate), and (xMin, yMin) lands at the origin.
      state.SvgStartElement("<g transform=\"scale(" + scale + ") translate(" + translateX + "," + translateY + ")\">\n");
    }

    private static void svgEnd(OutputState state)
    {
      // Closes the transform group from svgStart and then the root, bringing the depth back down
      // by two.
      state.SvgEndElement("</g>\n");
      state.SvgEndElement("</svg>\n");
    }

    private static void svgStroke(AnalyzerDocument document, OutputState state, ShapeInkRange[] ranges)
    {
      uint numStrokes = document.StrokeCount;
      for (uint i = 0; i < ranges.Length; ++i)
      {
        float[] inkXs = document.GetStrokeXAt((uint) ranges[i].Stroke);
        float[] inkYs = document.GetStrokeYAt((uint) ranges[i].Stroke);
        int numPoints = inkXs.Length;
        // A null config means no marker can be written; the flags are false anyway.
        svgPath(document, state, null, inkXs, inkYs, numPoints, -1, 0f, false, 0f, false, 0f, false);
      }
    }

    private static void svgText(OutputState state, DocumentConfig config, float left, float baseline, float width, float textHeight, string label)
    {
      // textLength stretches or squeezes the label to the recognized line width. Fill is set
      // explicitly because the root sets fill none, and stroke-width 1 overrides the root value.
      state.SvgStartElement("<text x=\"" + left + "\" y=\"" + baseline + "\" textLength=\"" + width + "\" "
          + "font-size=\"" + textHeight * config.textHeightFactor + "\" fill=\"" + config.strokeColor + "\" stroke-width=\"1\">");
      // SecurityElement.Escape replaces <, >, &, " and ' with XML entities so any label stays
      // well-formed.
      state.SvgAppend(SecurityElement.Escape(label));
      state.SvgEndElement("</text>\n");
    }

    /// <summary>
    /// Splits the label into alternating plain and underlined tspans. It expects underlines ordered
    /// by firstCharacter, with lastCharacter inclusive and all indices inside the label; otherwise
    /// Substring throws ArgumentOutOfRangeException.
    /// </summary>
    private static void svgUnderlinedText(OutputState state, DocumentConfig config, float left, float baseline, float width, float textHeight, AnalyzerUnderlineData[] underlines, string label)
    {
      int uCount = underlines.Length;
      int labelLength = label.Length;

      state.SvgStartElement("<text x=\"" + left + "\" y=\"" + baseline + "\" textLength=\"" + width + "\" "
          + "font-size=\"" + textHeight * config.textHeightFactor + "\" fill=\"" + config.strokeColor + "\" stroke-width=\"1\">\n");

      // Plain text before the first underline. For example, "hello world" with one underline over
      // 6..10 first writes "hello " with length 6.
      int nonEmptySize = uCount > 0 ? (int) underlines[0].firstCharacter : labelLength;
      if (nonEmptySize > 0)
      {
        state.SvgStartElement("<tspan>");
        state.SvgAppend(SecurityElement.Escape(label.Substring(0, nonEmptySize)));
        state.SvgEndElement("</tspan>\n");
      }

      for (int i = 0; i < uCount; i++)
      {
        // An underline with the same first and last character as the one before it is skipped, so
        // the same span is not written twice.
        if (i <= 0 || underlines[i].firstCharacter != underlines[i - 1].firstCharacter || underlines[i].lastCharacter != underlines[i - 1].lastCharacter)
        {
          state.SvgStartElement("<tspan text-decoration=\"underline\">");
          // The length is inclusive of both ends; 6..10 gives 5 characters, "world".
          state.SvgAppend(SecurityElement.Escape(label.Substring((int) underlines[i].firstCharacter, (int)(underlines[i].lastCharacter - underlines[i].firstCharacter) + 1)));
          state.SvgEndElement("</tspan>\n");

          // The gap runs from just after this underline to the next underline's start, or to the
          // end of the label. In the example the gap is 11 − 11 = 0, so no trailing tspan is
          // written.
          nonEmptySize = i < uCount - 1 ? (int) underlines[i + 1].firstCharacter : labelLength;
          nonEmptySize -= (int) underlines[i].lastCharacter + 1;
          if (nonEmptySize > 0)
          {
            state.SvgStartElement("<tspan>");
            state.SvgAppend(SecurityElement.Escape(label.Substring((int) underlines[i].lastCharacter + 1, nonEmptySize)));
            state.SvgEndElement("</tspan>\n");
          }
        }
      }
      state.SvgEndElement("</text>\n");
    }

    private static void svgLine(AnalyzerDocument document, OutputState state, AnalyzerPointData startPoint, AnalyzerPointData endPoint)
    {
      // A line is a two-point path with a null config, so it never gets markers.
      svgPath(document, state, null, new[] { startPoint.x, endPoint.x }, new[] { startPoint.y, endPoint.y }, 2, -1, 0f, false, 0f, false, 0f, false);
    }

    private static void svgDecoratedLine(AnalyzerDocument document, OutputState state, DocumentConfig config, AnalyzerPointData startPoint, AnalyzerPointData endPoint, int markerIndex, float decorationLength, bool hasStartMarker, float startMarkerAngle, bool hasEndMarker, float endMarkerAngle)
    {
      // Unlike svgLine, this passes config so svgPath can write marker definitions just before the
      // path.
      svgPath(document, state, config, new[] { startPoint.x, endPoint.x }, new[] { startPoint.y, endPoint.y }, 2, markerIndex, decorationLength, hasStartMarker, startMarkerAngle, hasEndMarker, endMarkerAngle, false);
    }

    private static void svgCircle(OutputState state, DocumentConfig config, AnalyzerPointData center, float r)
    {
      state.SvgStartElement("<circle cx=\"" + center.x + "\" cy=\"" + center.y + "\" r=\"" + r + "\"");
      state.SvgEndElement(" />\n");
    }

    private static void svgEllipse(OutputState state, DocumentConfig config, AnalyzerPointData center, float rx, float ry, float orientation)
    {
      // rx is the major radius along the unrotated x-axis; rotate(angle, cx, cy) turns the ellipse
      // about its own center.
      state.SvgStartElement("<ellipse cx=\"" + center.x + "\" cy=\"" + center.y + "\" rx=\"" + rx + "\" ry=\"" + ry + "\" transform=\"rotate(" + orientation + "," + center.x + "," + center.y + ")\"");
      state.SvgEndElement(" />\n");
    }

    private static void svgArc(DocumentToSVG.OutputState state, AnalyzerPointData startPoint,
        AnalyzerPointData endPoint, float rx, float ry, float phi, int fA, int fS)
    {
      // Uses the SVG arc command: move to the start, then rx, ry, the x-axis rotation in degrees,
      // the large-arc and sweep flags, and the end point. The renderer works out the center from
      // these values.
      state.SvgStartElement("<path d=\"M " + startPoint.x + " " + startPoint.y
          + " A " + rx + " " + ry + " " + phi + " " + fA + " " + fS
          + " " + endPoint.x + " " + endPoint.y + "\"");
      state.SvgEndElement(" />\n");
    }

    private static void svgDecoratedArc(DocumentToSVG.OutputState state, DocumentConfig config, AnalyzerPointData startPoint,
        AnalyzerPointData endPoint, float rx, float ry, float phi, int fA, int fS, int markerIndex, float decorationLength,
        bool hasStartMarker, float startMarkerAngle, bool hasEndMarker, float endMarkerAngle)
    {
      // svgMarker is called unconditionally here; it writes nothing when both flags are false.
      svgMarker(state, config, markerIndex, decorationLength, hasStartMarker, startMarkerAngle, hasEndMarker, endMarkerAngle);
      state.SvgStartElement("<path d=\"M " + startPoint.x + " " + startPoint.y
      + " A " + rx + " " + ry + " " + phi + " " + fA + " " + fS
      + " " + endPoint.x + " " + endPoint.y + "\"");
      if (hasStartMarker)
      {
        // These ids must match those written by svgMarker for the same markerIndex.
        state.SvgAppend(" marker-start=\"url(#arrowStart" + markerIndex + ")\"");
      }
      if (hasEndMarker)
      {
        state.SvgAppend(" marker-end=\"url(#arrowEnd" + markerIndex + ")\"");
      }
      state.SvgEndElement(" />\n");
    }

    private static void svgPath(AnalyzerDocument document, OutputState state, DocumentConfig? config, float[] x, float[] y, int pointCount, int markerIndex, float decorationLength, bool hasStartMarker, float startMarkerAngle, bool hasEndMarker, float endMarkerAngle, bool closePath)
    {
      // Marker definitions go just before the path that uses them, inside the same group.
      if (hasStartMarker || hasEndMarker)
      {
        svgMarker(state, config, markerIndex, decorationLength, hasStartMarker, startMarkerAngle, hasEndMarker, endMarkerAngle);
      }

      state.SvgStartElement("<path d=\"M " + x[0] + " " + y[0]);
      // A one-point stroke gets a second point 1 unit to the right, so it draws a short visible
      // segment instead of a path of one point.
      if (pointCount == 1)
      {
        float xl = x[0] + 1;
        state.SvgAppend(" L " + xl + " " + y[0]);
      }
      else
      {
        for (int i = 1; i < pointCount; i++)
        {
          state.SvgAppend(" L " + x[i] + " " + y[i]);
        }
      }
      // Every call shown passes false, so no path is closed with Z.
      if (closePath)
      {
        state.SvgAppend(" Z");
      }
      state.SvgAppend("\"");
      // The url references reuse markerIndex, so each path points only at the markers defined for
      // its own primitive.
      if (hasStartMarker)
      {
        state.SvgAppend(" marker-start=\"url(#arrowStart" + markerIndex + ")\"");
      }
      if (hasEndMarker)
      {
        state.SvgAppend(" marker-end=\"url(#arrowEnd" + markerIndex + ")\"");
      }
      state.SvgEndElement(" />\n");
    }

    private static void svgMarker(OutputState state, DocumentConfig? config, int markerIndex, float decorationLength, bool hasStartMarker, float startMarkerAngle, bool hasEndMarker, float endMarkerAngle)
    {
      if (!hasStartMarker && !hasEndMarker)
      {
        return;
      }
      // Size factors and fill color come from config, so without it no definitions are written.
      if (!config.HasValue)
      {
        return;
      }
      state.SvgStartElement("<defs>\n");
      if (hasStartMarker)
      {
        // With L = decorationLength and S = L·arrowShapeFactor, the marker box is S×S and the
        // point (S, L) sits on the path end. For example, L = 10 and factor 2 give viewBox 0 0 20
        // 20 with refX 20 and refY 10.
        state.SvgStartElement("<marker id=\"arrowStart" + markerIndex + "\"\n");
        state.SvgAppend("refX=\"" + decorationLength * config.Value.arrowShapeFactor + "\" refY=\"" + decorationLength + "\"\n");
        // The orient value is the fixed tangent angle in degrees, not "auto", so the arrow follows
        // the recognized tangent rather than the drawn segment.
        state.SvgAppend("orient=\"" + startMarkerAngle + "\"\n");
        state.SvgAppend("viewBox=\"0 0 " + decorationLength * config.Value.arrowShapeFactor + " " + decorationLength * config.Value.arrowShapeFactor + "\"\n");
        // userSpaceOnUse sizes the marker in drawing units, so it does not grow with stroke width.
        state.SvgAppend("markerUnits=\"userSpaceOnUse\"\n");
        state.SvgAppend("markerWidth=\"" + decorationLength * config.Value.arrowShapeFactor + "\" markerHeight=\"" + decorationLength * config.Value.arrowShapeFactor + "\"\n");
        state.SvgAppend("overflow=\"visible\">\n");
        state.SvgStartElement("<path d=\"M 0," + decorationLength * config.Value.arrowShapeFactor + " " + decorationLength * config.Value.arrowShapeFactor + "," + decorationLength + " 0,0 " + decorationLength + "," + decorationLength + " 0," + decorationLength * config.Value.arrowShapeFactor + " z\"\n");
        // The matrix maps (x, y) to (2S − x, S − y), turning the arrow half a turn for the start
        // end; for example, (0, 0) moves to (2S, S).
        state.SvgAppend("transform=\"matrix(-1,0,0,-1," + (decorationLength * config.Value.arrowShapeFactor * 2) + "," + decorationLength * config.Value.arrowShapeFactor + ")\"\n");
        state.SvgAppend("style=\"fill-rule:evenodd;stroke-width:1;fill:" + config.Value.strokeColor + "\"\n");
        state.SvgEndElement("/>\n");
        state.SvgEndElement("</marker>\n");
      }
      if (hasEndMarker)
      {
        state.SvgStartElement("<marker id=\"arrowEnd" + markerIndex + "\"\n");
        state.SvgAppend("refX=\"" + decorationLength * config.Value.arrowShapeFactor + "\" refY=\"" + decorationLength + "\"\n");
        state.SvgAppend("orient=\"" + endMarkerAngle + "\"\n");
        state.SvgAppend("viewBox=\"0 0 " + decorationLength * config.Value.arrowShapeFactor + " " + decorationLength * config.Value.arrowShapeFactor + "\"\n");
        state.SvgAppend("markerUnits=\"userSpaceOnUse\"\n");
        state.SvgAppend("markerWidth=\"" + decorationLength * config.Value.arrowShapeFactor + "\" markerHeight=\"" + decorationLength * config.Value.arrowShapeFactor + "\"\n");
        state.SvgAppend("overflow=\"visible\">\n");
        state.SvgStartElement("<path d=\"M 0," + decorationLength * config.Value.arrowShapeFactor + " " + decorationLength * config.Value.arrowShapeFactor + "," + decorationLength + " 0,0 " + decorationLength + "," + decorationLength + " 0," + decorationLength * config.Value.arrowShapeFactor + " z\"\n");
        // The end arrow keeps its geometry unchanged with an identity matrix.
        state.SvgAppend("transform=\"matrix(1,0,0,1,0,0)\"\n");
        state.SvgAppend("style=\"fill-rule:evenodd;stroke-width:1;fill:" + config.Value.strokeColor + "\"\n");
        state.SvgEndElement("/>\n");
        state.SvgEndElement("</marker>\n");
      }
      state.SvgEndElement("</defs>\n");
    }

    private static BoundingBox computeInkBoundingBox(AnalyzerDocument document, OutputState state)
    {
      float xMin;
      float yMin;
      float xMax;
      float yMax;

      uint numStrokes = document.StrokeCount;

      // The sentinels make the first point set all four bounds; with no points the box stays
      // inverted.
      xMin = yMin = float.MaxValue;
      xMax = yMax = float.MinValue;


      for (uint i = 0; i < numStrokes; ++i)
      {
        IFloatStroke stroke = document.GetStrokeAt(i);
        int numPoints = stroke.PointCount;
        for (int j = 0; j < numPoints; ++j)
        {
          if (xMin > stroke.GetX(j))
          {
            xMin = stroke.GetX(j);
          }
          if (yMin > stroke.GetY(j))
          {
            yMin = stroke.GetY(j);
          }

          if (xMax < stroke.GetX(j))
          {
            xMax = stroke.GetX(j);
          }
          if (yMax < stroke.GetY(j))
          {
            yMax = stroke.GetY(j);
          }
        }
      }

      return new BoundingBox(xMin, yMin, xMax, yMax);
    }

    private static float computeDecorationLength(AnalyzerDocument document, OutputState state, DocumentConfig config)
    {
      // Averages the straight distance between end points of every decorated line and decorated
      // arc among top candidates, then scales it. For example, lengths 30 and 50 with
      // arrowSizeFactor 0.1 give 40 × 0.1 = 4.
      float totalLength = 0f;
      float count = 0f;

      uint segmentCount = document.ShapeCount;
      for (uint i = 0; i < segmentCount; i++)
      {
        AnalyzerShape analyzerShape = document.GetShapeAt(i);
        ShapeSegment segment = analyzerShape.GetSegment();
        ShapeCandidate candidate = segment.GetCandidateAt(0);
        if (candidate is ShapeRecognized)
        {
          ShapeRecognized shapeRecognized = (ShapeRecognized) candidate;
          uint primitiveCount = shapeRecognized.PrimitiveCount;
          for (uint primitiveIndex = 0; primitiveIndex < primitiveCount; primitiveIndex++)
          {
            ShapePrimitive primitive = shapeRecognized.GetPrimitiveAt(primitiveIndex);
            if (primitive is ShapeDecoratedLine)
            {
              ShapeDecoratedLineData dsl = ((ShapeDecoratedLine) primitive).Data;
              AnalyzerPointData p0 = new AnalyzerPointData { x = (dsl.line.p1).x, y = (dsl.line.p1).y };
              AnalyzerPointData p1 = new AnalyzerPointData { x = (dsl.line.p2).x, y = (dsl.line.p2).y };
              float lineLength = GetDistance(p0, p1);
              count++;
              totalLength += lineLength;
            }
            else if (primitive is ShapeDecoratedEllipticArc)
            {
              ShapeDecoratedEllipticArcData dsea = ((ShapeDecoratedEllipticArc) primitive).Data;
              AnalyzerPointData c = new AnalyzerPointData { x = dsea.arc.center.x, y = dsea.arc.center.y };
              AnalyzerPointData p0 = GetEllipsePoint(c, dsea.arc.minRadius, dsea.arc.maxRadius, dsea.arc.orientation, dsea.arc.startAngle);
              AnalyzerPointData p1 = GetEllipsePoint(c, dsea.arc.minRadius, dsea.arc.maxRadius, dsea.arc.orientation, dsea.arc.startAngle + dsea.arc.sweepAngle);
              count++;
              // A chord is used for arcs too, so a full decorated arc adds a length near zero to
              // the average.
              totalLength += GetDistance(p0, p1);
            }
            primitive.Dispose();
          }
        }
        candidate.Dispose();
        segment.Dispose();
        analyzerShape.Dispose();
      }
      if (count > 0f)
      {
        // The result is 0 when there are no decorated primitives; in that case no arrow marker is
        // written, so a zero size is never used.
        return (totalLength / count) * config.arrowSizeFactor;
      }
      return 0f;
    }

    private static float GetDistance(AnalyzerPointData p1, AnalyzerPointData p2)
    {
      // Plain Euclidean distance between the two points.
      return (float) Math.Sqrt((p1.x - p2.x) * (p1.x - p2.x) + (p1.y - p2.y) * (p1.y - p2.y));
    }

    /// <summary>
    /// Finds the point on a rotated ellipse whose direction from the center, in the ellipse's own
    /// unrotated frame, is `angle`. It solves tan t = (max/min)·tan(angle) for the parametric angle
    /// t, using Atan2 to keep the quadrant, then rotates by orientation and moves to the center.
    /// For example, with radii 2 and 1 and an angle of 45°, t is about 63.4° and the local point is
    /// about (0.894, 0.894). With equal radii, t equals angle.
    /// </summary>
    private static AnalyzerPointData GetEllipsePoint(AnalyzerPointData center, float minRadius, float maxRadius, float orientation, float angle)
    {
      double vx = Math.Sin(angle) / minRadius;
      double vy = Math.Cos(angle) / maxRadius;
      double vAngle = Math.Atan2(vx, vy);
      AnalyzerPointData ret = new AnalyzerPointData
      {
        x = (float) (center.x
                   + maxRadius * Math.Cos(vAngle) * Math.Cos(orientation)
                   - minRadius * Math.Sin(vAngle) * Math.Sin(orientation)),
        y = (float) (center.y
                   + maxRadius * Math.Cos(vAngle) * Math.Sin(orientation)
                   + minRadius * Math.Sin(vAngle) * Math.Cos(orientation))
      };
      return ret;
    }

    /// <summary>
    /// Spaces written per nesting level by OutputState.SvgAppend.
    /// </summary>
    private static int INDENT_SPACES = 2;
  }
}
