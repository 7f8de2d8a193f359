/*
 * Converts a MusicScore into a MusicXML partwise document returned as a string. Format acquires
 * the score and walks it part by part and element by element. Bars, notes, rests and chords are
 * written as they arrive, while clefs, key signatures and time signatures are held back and
 * flushed together as one attributes block. All writers append to a shared OutputState. It indents
 * the text by element depth, tracks the open measure and the pending attributes, remembers the
 * chord whose notes are being written, and numbers open slurs. Objects fetched from the model are
 * disposed once their data has been written.
 */
using System;
using com.gardetix.music;
using System.Text;
using System.Collections.Generic;

namespace com.gardetix.edk.dotNET.music
{
	/// <summary>
	/// A utility class that can convert a music score to MusicXML.
	/// </summary>
	public sealed class ScoreToMusicXML
	{
		/// <summary>
		/// Formats the specified score.
		/// </summary>
		/// <param name="score">The score.</param>
		/// <returns>The XML MusicXML description of the music score.</returns>
		public static string Format(MusicScore score)
		{
			// A fresh OutputState per call keeps the buffer, indent depth, measure, attribute and
			// slur bookkeeping apart between calls.
			OutputState state = new OutputState();
			// The acquired score is released in the finally block, so it is disposed whether
			// formatting completes or throws.
			score = score.Acquire();
			try
			{
				FormatScore(score, state);
			}
			finally
			{
				score.Dispose();
			}
			return state.ToString();
		}

		static void FormatScore(MusicScore score, OutputState state)
		{
			// The prolog lines use Append rather than StartElement, so the indent depth is still
			// zero when the root element opens.
			state.Append("<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n");
            state.Append("<!DOCTYPE score-partwise PUBLIC \"-//Recordare//DTD MusicXML 1.0 Partwise//EN\"\n");
            state.Append("                                \"http://www.musicxml.org/dtds/partwise.dtd\">\n");
            
			state.StartElement("<score-partwise version=\"3.0\">\n");
			state.StartElement("<part-list>\n");
			// Part ids are built from the zero-based index as P1, P2 and so on. The second loop
			// builds the same ids, so each part element matches its score-part entry.
			for (int i = 0; i < score.PartCount; ++i)
			{
				state.StartElement("<score-part id=\"P");
				state.Append(Convert.ToString(i + 1));
				state.Append("\">\n");
				state.Append("<part-name></part-name>\n");
				state.EndElement("</score-part>\n");
			}
			state.EndElement("</part-list>\n");

			for (int i = 0; i < score.PartCount; ++i)
			{
				state.StartElement("<part id=\"P");
				state.Append(Convert.ToString(i + 1));
				state.Append("\">\n");
				MusicPart part = score.GetPartAt(i);
				// Measure numbering restarts for every part; the pre-increment in FormatPart makes
				// each part's first measure number 1.
				state.measureNumber = 0;
				FormatPart(part, state);
				part.Dispose();
				state.EndElement("</part>\n");
			}
			state.EndElement("</score-partwise>\n");
		}

		/// <summary>
		/// Streams one part's elements into numbered measures. A measure closes when FormatBar
		/// writes a right barline, or when the part ends.
		/// </summary>
		static void FormatPart(MusicPart part, OutputState state)
		{
			for (int i = 0; i < part.ElementCount; ++i)
			{
				// Measures open lazily, before the first element that arrives while none is open.
				// That happens at the start of the part and after every right barline.
				if (!state.measure)
				{
					state.StartElement("<measure number=\"");
					state.Append(Convert.ToString(++state.measureNumber));
					state.Append("\">\n");
					state.measure = true;
				}
				MusicElement element = part.GetElementAt(i);

				// handle attributes: clef, key signature and time signature
				if (element is MusicClef || element is MusicKeySignature || element is MusicTimeSignature)
				{
					state.attributes = true;
				}
				else
				{
					// Bars are left out because FormatBar flushes pending attributes itself. It
					// must first read the pending flag to choose the barline side.
					if (!(element is MusicBar) && state.attributes)
					{
						// format attributes before a new bar
						state.FormatAttributes();
					}
				}

				if (element is MusicBar)
				{
					FormatBar((MusicBar)element, state);
				}
				else
					if (element is MusicClef)
				{
					// The Acquire keeps the clef usable after element.Dispose below.
					// FormatAttributes writes and disposes it later.
					state.clef = (MusicClef)element.Acquire();
				}
				else
					if (element is MusicKeySignature)
				{
					state.keySignature = (MusicKeySignature)element.Acquire();
				}
				else
					if (element is MusicTimeSignature)
				{
					state.timeSignature = (MusicTimeSignature)element.Acquire();
				}
				else
					if (element is MusicNote)
				{
					FormatNote((MusicNote)element, false, state);
				}
				else
					if (element is MusicRest)
				{
					FormatRest((MusicRest)element, state);
				}
				else
					if (element is MusicChord)
				{
					FormatChord((MusicChord)element, state);
				}
				// Each element is disposed after dispatch whatever its type. Anything needed later
				// is held through its own Acquire.
				element.Dispose();
			}

			// Attributes still pending when the part ends are written into the last measure rather
			// than dropped.
			if (state.attributes)
			{
				state.FormatAttributes();
			}

			// Closes a measure left open when the part does not end with a right barline. The
			// reset makes the next part start a fresh measure.
			if (state.measure)
			{
				state.EndElement("</measure>\n");
				state.measure = false;
			}
		}

		/// <summary>
		/// Sorts the decorations of a bar, note, rest or chord into ornaments, technical marks,
		/// articulations and fermatas, then writes the groups in that order. Any other element type
		/// gives a count of zero and writes nothing. Symbols outside the four groups are dropped.
		/// </summary>
		static void FormatDecorations(MusicElement element, OutputState state)
		{
			List<Decoration> fermatas = new List<Decoration>();
			List<Decoration> ornaments = new List<Decoration>();
			List<Decoration> articulations = new List<Decoration>();
			List<Decoration> technicals = new List<Decoration>();

			int count = 0;

			if (element is MusicBar)
			{
				count = ((MusicBar)element).DecorationCount;
			}
			else
				if (element is MusicNote)
			{
				count = ((MusicNote)element).DecorationCount;
			}
			else
				if (element is MusicRest)
			{
				count = ((MusicRest)element).DecorationCount;
			}
			else
				if (element is MusicChord)
			{
				count = ((MusicChord)element).DecorationCount;
			}

			// Each decoration's symbol and placement are copied into a Decoration value, so the
			// MusicDecoration can be disposed inside the loop.
			for (int i = 0; i < count; ++i)
			{
				MusicDecoration decoration = null;
				if (element is MusicBar)
				{
					decoration = ((MusicBar)element).GetDecorationAt(i);
				}
				else
					if (element is MusicNote)
				{
					decoration = ((MusicNote)element).GetDecorationAt(i);
				}
				else
					if (element is MusicRest)
				{
					decoration = ((MusicRest)element).GetDecorationAt(i);
				}
				else
					if (element is MusicChord)
				{
					decoration = ((MusicChord)element).GetDecorationAt(i);
				}
				MusicDecorationSymbol symbol = decoration.Symbol;
				MusicPlacement placement = decoration.Placement;

				if (symbol == MusicDecorationSymbol.NORMAL_FERMATA ||
					symbol == MusicDecorationSymbol.ANGLED_FERMATA ||
					symbol == MusicDecorationSymbol.SQUARE_FERMATA)
				{
					fermatas.Add(new Decoration(symbol, placement));
				}
				else
					if (symbol == MusicDecorationSymbol.ACCENT ||
						symbol == MusicDecorationSymbol.STACCATO ||
						symbol == MusicDecorationSymbol.TENUTO ||
						symbol == MusicDecorationSymbol.STACCATISSIMO ||
						symbol == MusicDecorationSymbol.STRONG_ACCENT_UP)
				{
					articulations.Add(new Decoration(symbol, placement));
				}
				else
						if (symbol == MusicDecorationSymbol.MORDENT ||
							symbol == MusicDecorationSymbol.TRILL_MARK ||
							symbol == MusicDecorationSymbol.INVERTED_MORDENT ||
							symbol == MusicDecorationSymbol.INVERTED_TURN ||
							symbol == MusicDecorationSymbol.TURN)
				{
					ornaments.Add(new Decoration(symbol, placement));
				}
				else
							if (symbol == MusicDecorationSymbol.UP_BOW ||
								symbol == MusicDecorationSymbol.STOPPED ||
								symbol == MusicDecorationSymbol.DOWN_BOW)
				{
					technicals.Add(new Decoration(symbol, placement));
				}

				decoration.Dispose();
			}

			// Indexed by the placement cast to int: 0 writes above and 1 writes below.
			string[] placements = { "above", "below" };

			// ornaments
			if (ornaments.Count != 0)
			{
				string[] symbols =
				{
					"mordent", // MUSIC_DECORATION_SYMBOL_MORDENT
                    "trill-mark", // MUSIC_DECORATION_SYMBOL_TREMBLEMENT
                    "inverted-mordent", // MUSIC_DECORATION_SYMBOL_INVERTED_MORDENT
                    "inverted-turn", // MUSIC_DECORATION_SYMBOL_INVERTED_TURN
                    "turn" // MUSIC_DECORATION_SYMBOL_TURN
                };

				state.StartElement("<ornaments>\n");
				for (int i = 0; i < ornaments.Count; ++i)
				{
					Decoration ornament = ornaments[i];
					state.Append("<");
					// The name is found by offset from MORDENT, so the five ornament symbols must
					// be consecutive enum values in this table's order. For example, a symbol two
					// past MORDENT gives index 2, inverted-mordent.
					state.Append(symbols[(int)ornament.symbol - (int)MusicDecorationSymbol.MORDENT]);
					state.Append(" placement=\"");
					state.Append(placements[(int)ornament.placement]);
					state.Append("\"/>\n");
				}
				state.EndElement("</ornaments>\n");
			}

			// technicals
			if (technicals.Count != 0)
			{
				string[] symbols =
				{
					"up-bow",
					"stopped",
					"down-bow",
				};

				state.StartElement("<technical>\n");
				for (int i = 0; i < technicals.Count; ++i)
				{
					Decoration technical = technicals[i];
					state.Append("<");
					// Same offset scheme from UP_BOW: one past UP_BOW writes stopped, two past
					// writes down-bow.
					state.Append(symbols[(int)technical.symbol - (int)MusicDecorationSymbol.UP_BOW]);
					state.Append(" placement=\"");
					state.Append(placements[(int)technical.placement]);
					state.Append("\"/>\n");
				}
				state.EndElement("</technical>\n");
			}

			// articulations
			if (articulations.Count != 0)
			{
                string[] symbols =
                {
                    "accent", // MUSIC_DECORATION_SYMBOL_ACCENT
                    "staccato", // MUSIC_DECORATION_SYMBOL_STACCATO
                    "tenuto", // MUSIC_DECORATION_SYMBOL_TENUTO
                    "staccatissimo", // MUSIC_DECORATION_SYMBOL_STACCATISSIMO
                    "strong-accent" // MUSIC_DECORATION_SYMBOL_MARCATO
				};
				state.StartElement("<articulations>\n");
				for (int i = 0; i < articulations.Count; ++i)
				{
					Decoration articulation = articulations[i];
					state.Append("<");
					// Offset from ACCENT; STRONG_ACCENT_UP must sit four past ACCENT to reach
					// strong-accent.
					state.Append(symbols[(int)articulation.symbol - (int)MusicDecorationSymbol.ACCENT]);
					state.Append(" placement=\"");
					state.Append(placements[(int)articulation.placement]);
					state.Append("\"/>\n");
				}
				state.EndElement("</articulations>\n");
			}

			// fermatas
			if (fermatas.Count != 0)
			{
				string[] types = { "upright", "inverted" };
                string[] shapes =
                {
                    "normal", // MUSIC_DECORATION_SYMBOL_CROWN_M
                    "angled", // MUSIC_DECORATION_SYMBOL_CROWN_R
                    "square"  // MUSIC_DECORATION_SYMBOL_CROWN_S
                };

				// Fermatas are written one by one with no group element. Placement picks the type,
				// so above gives upright and below gives inverted. The offset from NORMAL_FERMATA
				// picks the shape.
				for (int i = 0; i < fermatas.Count; ++i)
				{
					Decoration fermata = fermatas[i];
					state.Append("<fermata type=\"");
					state.Append(types[(int)fermata.placement]);
					state.Append("\">");
					state.Append(shapes[(int)fermata.symbol - (int)MusicDecorationSymbol.NORMAL_FERMATA]);
					state.Append("</fermata>\n");
				}
			}
		}

		/// <summary>
		/// Writes a barline. Unless it is a left barline, it also closes the current measure.
		/// </summary>
		static void FormatBar(MusicBar bar, OutputState state)
		{
			string[] styles = { "regular", "dotted", "light-light", "light-heavy", "heavy-light" };
			string[] directions = { "none", "forward", "backward" };

			MusicBarStyle style = bar.Style;
			MusicBarRepeatDirection direction = bar.RepeatDirection;

			// The side is computed before the flush, because FormatAttributes clears the pending
			// flag. A heavy-light forward repeat that follows pending attributes becomes the left
			// barline of the current measure, which stays open for the notes after it.
			bool left = state.attributes && style == MusicBarStyle.HEAVY_LIGHT && direction == MusicBarRepeatDirection.FORWARD;
			if (state.attributes)
			{
				// Flushing first keeps the attributes ahead of the barline inside the measure.
				state.FormatAttributes();
			}

			if (left)
			{
				state.StartElement("<barline location=\"left\">\n");
			}
			else
			{
				state.StartElement("<barline location=\"right\">\n");
			}

			state.Append("<bar-style>");
			// The style index comes straight from the enum value, so the table order must follow
			// MusicBarStyle.
			state.Append(styles[(int)style]);
			state.Append("</bar-style>\n");
			// A repeat is written only for forward or backward, so the none entry of the table is
			// never output.
			if (direction != MusicBarRepeatDirection.NONE)
			{
				state.Append("<repeat direction=\"");
				state.Append(directions[(int)direction]);
				state.Append("\"/>\n");
			}

			// Bar decorations, such as a fermata over the bar, are written inside the barline
			// element.
			FormatDecorations(bar, state);

			state.EndElement("</barline>\n");
			if (!left)
			{
				// Clearing the flag lets FormatPart open the next numbered measure at the next
				// element.
				state.EndElement("</measure>\n");
				state.measure = false;
			}
		}

		/// <summary>
		/// The clef sign is picked by the Symbol index. Line and octave change are always written,
		/// even when they are zero.
		/// </summary>
		static void FormatClef(MusicClef clef, OutputState state)
		{
			string[] lines = 
			{
				"G",
				"F",
				"C",
				"TAB",
				"percussion"
			};

			state.StartElement("<clef>\n");
			state.StartElement("<sign>");
			state.Append(lines[(int)clef.Symbol]);
			state.EndElement("</sign>\n");
			state.StartElement("<line>");
			state.Append(Convert.ToString(clef.Line));
			state.EndElement("</line>\n");
			state.StartElement("<clef-octave-change>");
			state.Append(Convert.ToString(clef.Octave));
			state.EndElement("</clef-octave-change>\n");
			state.EndElement("</clef>\n");
		}

		static void FormatKeySignature(MusicKeySignature signature, OutputState state)
		{
			MusicKeySignatureData signatureData = signature.Signature;

			state.StartElement("<key>\n");
			// Cancel is written only when nonzero. The mode is written as major whatever the
			// signature data holds.
			if (signatureData.cancel != 0)
			{
				state.Append("<cancel>");
				state.Append(Convert.ToString(signatureData.cancel));
				state.Append("</cancel>\n");
			}
			
			state.Append("<fifths>");
			state.Append(Convert.ToString(signatureData.fifths));
			state.Append("</fifths>\n");
			state.Append("<mode>major</mode>\n");
			state.EndElement("</key>\n");
		}

		/// <summary>
		/// Common and cut time write fixed 4/4 and 2/2 together with a symbol attribute. Normal
		/// time takes the beats and beat type from the label text of the top and bottom
		/// annotations.
		/// </summary>
		static void FormatTimeSignature(MusicTimeSignature signature, OutputState state)
		{
			string[] symbols =
			{
				"normal", // MUSIC_TIME_SIGNATURE_TYPE_SYMBOL
                "common", // MUSIC_TIME_SIGNATURE_TYPE_COMMON
                "cut" // MUSIC_TIME_SIGNATURE_TYPE_CUT
			};

			MusicTimeSignatureType type = signature.Type;
			if (type == MusicTimeSignatureType.COMMON)
			{
				state.StartElement("<time symbol=\"");
				state.Append(symbols[(int)type]);
				state.Append("\">\n");
				state.Append("<beats>4</beats>\n");
				state.Append("<beat-type>4</beat-type>\n");
			}
			else
				if (type == MusicTimeSignatureType.ALLA_BREVE)
			{
				state.StartElement("<time symbol=\"");
				state.Append(symbols[(int)type]);
				state.Append("\">\n");
				state.Append("<beats>2</beats>\n");
				state.Append("<beat-type>2</beat-type>\n");
			}
			else
					if (type == MusicTimeSignatureType.NORMAL)
			{
				state.StartElement("<time>\n");
				MusicAnnotation annotation = signature.Top;
				state.Append("<beats>");
				// The label text goes in unchanged, so the beats element holds whatever the top
				// annotation shows.
				state.Append(annotation.GetLabel());
				state.Append("</beats>\n");
				annotation.Dispose();
				annotation = signature.Bottom;
				state.Append("<beat-type>");
				state.Append(annotation.GetLabel());
				state.Append("</beat-type>\n");
				annotation.Dispose();
			}
			// The one closing tag serves all three branches, each of which opened a time element.
			state.EndElement("</time>\n");
		}

		/// <summary>
		/// Dots come only from notes and rests; any other element writes none. A dot count of 2
		/// writes two dot elements.
		/// </summary>
		static void FormatDots(MusicElement element, OutputState state)
		{
			MusicDots dots = null;
			if (element is MusicNote)
			{
				dots = ((MusicNote)element).Dots;
			}
			else
				if (element is MusicRest)
			{
				dots = ((MusicRest)element).Dots;
			}
			if (dots != null)
			{
				for (int i = 0; i < dots.Count; ++i)
				{
					state.Append("<dot/>\n");
				}
				dots.Dispose();
			}
		}

		/// <summary>
		/// Stems come from notes or chords. For chord notes FormatNote passes the chord, so every
		/// note in the chord shows the chord's stem direction.
		/// </summary>
		static void FormatStem(MusicElement element, OutputState state)
		{
			MusicStem stem = null;
			if (element is MusicNote)
			{
				stem = ((MusicNote)element).Stem;
			}
			else
				if (element is MusicChord)
			{
				stem = ((MusicChord)element).Stem;
			}
			if (stem != null)
			{
				// Indexed by stem type: the first five entries read up and the last five read
				// down.
				string[] directions =
				{
					"up", // MUSIC_STEM_UP_8
                    "up", // MUSIC_STEM_UP_4
                    "up", // MUSIC_STEM_UP_2
                    "up", // MUSIC_STEM_UP_1
                    "up", // MUSIC_STEM_UP_BAR
                    "down", // MUSIC_STEM_DOWN_8
                    "down", // MUSIC_STEM_DOWN_4
                    "down", // MUSIC_STEM_DOWN_2
                    "down", // MUSIC_STEM_DOWN_1
                    "down" // MUSIC_STEM_DOWN_BAR
                };
				state.Append("<stem>");
				state.Append(Convert.ToString(directions[(int)stem.Type]));
				state.Append("</stem>\n");
				stem.Dispose();
			}
		}

		/// <summary>
		/// Writes stop slurs before start slurs. A number freed by a slur ending on this element
		/// can then be reused by one starting on it.
		/// </summary>
		static void FormatSlurs(MusicElement element, OutputState state)
		{
			string[] placements = { "above", "below" };

			int stops = 0;
			int starts = 0;

			if (element is MusicNote)
			{
				stops = ((MusicNote)element).StopSlurCount;
				starts = ((MusicNote)element).StartSlurCount;
			}
			else
				if (element is MusicRest)
			{
				stops = ((MusicRest)element).StopSlurCount;
				starts = ((MusicRest)element).StartSlurCount;
			}
			else
					if (element is MusicChord)
			{
				stops = ((MusicChord)element).StopSlurCount;
				starts = ((MusicChord)element).StartSlurCount;
			}

			for (int i = 0; i < stops; ++i)
			{
				MusicSlur slur = null;
				if (element is MusicNote)
				{
					slur = ((MusicNote)element).GetStopSlurAt(i);
				}
				else
					if (element is MusicRest)
				{
					slur = ((MusicRest)element).GetStopSlurAt(i);
				}
				else
						if (element is MusicChord)
				{
					slur = ((MusicChord)element).GetStopSlurAt(i);
				}
				state.Append("<slur type=\"stop\" number=\"");
				// The slot index is zero-based and the MusicXML number is one-based. Slot 0 is
				// written as number 1.
				state.Append(Convert.ToString(state.LookupSlur(slur, false) + 1));
				state.Append("\" placement=\"");
				state.Append(placements[(int)slur.Placement]);
				state.Append("\"/>\n");
				slur.Dispose();
			}
			for (int i = 0; i < starts; ++i)
			{
				MusicSlur slur = null;
				if (element is MusicNote)
				{
					slur = ((MusicNote)element).GetStartSlurAt(i);
				}
				else
					if (element is MusicRest)
				{
					slur = ((MusicRest)element).GetStartSlurAt(i);
				}
				else
						if (element is MusicChord)
				{
					slur = ((MusicChord)element).GetStartSlurAt(i);
				}

				state.Append("<slur type=\"start\" number=\"");
				state.Append(Convert.ToString(state.LookupSlur(slur, true) + 1));
				state.Append("\" placement=\"");
				state.Append(placements[(int)slur.Placement]);
				state.Append("\"/>\n");
				slur.Dispose();
			}
		}

		static void FormatTimeModification(MusicElement element, OutputState state)
		{
			string[] types = 
			{ 
				"unknown", // MUSIC_TIME_MODIFICATION_TYPE_UNKNOWN
                "whole", // MUSIC_TIME_MODIFICATION_TYPE_WHOLE,
                "half", // MUSIC_TIME_MODIFICATION_TYPE_HALF,
                "quarter", // MUSIC_TIME_MODIFICATION_TYPE_QUARTER,
                "eighth", // MUSIC_TIME_MODIFICATION_TYPE_EIGHTH,
                "16th", // MUSIC_TIME_MODIFICATION_TYPE_16TH,
                "32nd", // MUSIC_TIME_MODIFICATION_TYPE_32ND,
                "64th" // MUSIC_TIME_MODIFICATION_TYPE_64TH,
			};

			// Starts with no value, so elements other than notes and rests write no
			// time-modification. A triplet stored as actual 3 and normal 2 writes those two
			// numbers.
			MusicTimeModificationData? timeModification = new MusicTimeModificationData?();
			if (element is MusicNote)
			{
				timeModification = ((MusicNote)element).TimeModification;
			}
			else
				if (element is MusicRest)
			{
				timeModification = ((MusicRest)element).TimeModification;
			}
			if (timeModification.HasValue)
			{
				state.StartElement("<time-modification>\n");
				state.Append("<actual-notes>");
				state.Append(Convert.ToString(timeModification.Value.actual));
				state.Append("</actual-notes>\n");
				state.Append("<normal-notes>");
				state.Append(Convert.ToString(timeModification.Value.normal));
				state.Append("</normal-notes>\n");
				// Normal-type and normal-dot are written only for a known type, so the unknown
				// entry of the table is never output.
				if (timeModification.Value.type != MusicTimeModificationType.UNKNOWN)
				{
					state.Append("<normal-type>");
					state.Append(types[(int)timeModification.Value.type]);
					state.Append("</normal-type>\n");
					for (int j = 0; j < timeModification.Value.dots; ++j)
					{
						state.Append("<normal-dot/>\n");
					}
				}
				state.EndElement("</time-modification>\n");
			}
		}

		/// <summary>
		/// Writes one tuplet start or stop mark. The bracket is shown when the tuplet has any
		/// bracket. Both numbers are shown when the number label contains a colon, as in 3:2;
		/// otherwise only the actual number, which includes the case of no annotation.
		/// </summary>
		static void FormatTuplet(MusicTuplet element, string type, OutputState state)
		{
			string[] placements = { "above", "below" };

			state.Append("<tuplet type=\"");
			state.Append(type);
			state.Append("\" ");
			state.Append("placement=\"");
			state.Append(placements[(int)element.Placement]);
			state.Append("\" ");
			if (element.BracketCount > 0)
			{
				state.Append("bracket=\"yes\" ");
			}
			else
			{
				state.Append("bracket=\"no\" ");
			}
			MusicAnnotation annotation = element.Number;
			if (annotation != null && annotation.GetLabel().IndexOf(":") != -1)
			{
				state.Append("show-number=\"both\"");
			}
			else
			{
				state.Append("show-number=\"actual\"");
			}
			if (annotation != null)
				annotation.Dispose();

			state.Append("/>\n");
		}

		/// <summary>
		/// Spaces per nesting level; a depth of 3 indents a line by 6 spaces.
		/// </summary>
		static int INDENT_SPACES = 2;

		/// <summary>
		/// Ticks per quarter note. The same constant is written as divisions and passed to
		/// GetDuration, so durations and divisions agree.
		/// </summary>
		static int DIVISIONS = 480;

		/// <summary>
		/// Writes one note element. chordTag is true for the second and later notes of a chord.
		/// Those notes get a chord marker and skip the chord-wide beams, slurs, tuplets and
		/// decorations, which go only on the first note.
		/// </summary>
		static void FormatNote(MusicNote note, bool chordTag, OutputState state)
		{
			string[] types = { "whole", "half", "quarter", "eighth", "16th", "32nd", "64th" };

			state.StartElement("<note>\n");
			if (chordTag)
			{
				state.Append("<chord/>\n");
			}
			MusicPitchData pitch = note.Pitch;
			// Pitchless notes skip the pitch element. The step is built as 'A' plus the step value
			// minus one, so a step value of 3 writes C.
			if (pitch.step != MusicPitchStep.UNKNOWN)
			{
				state.StartElement("<pitch>\n");
				state.Append("<step>");
				state.Append(Convert.ToString((char)((int)'A' + (int)pitch.step - 1)));
				state.Append("</step>\n");
				// Alter is written only when nonzero, so natural notes carry no alter element.
				if (pitch.alteration != 0)
				{
					state.Append("<alter>");
					state.Append(Convert.ToString(pitch.alteration));
					state.Append("</alter>\n");
				}
				state.Append("<octave>");
				state.Append(Convert.ToString(pitch.octave));
				state.Append("</octave>\n");
				state.EndElement("</pitch>\n");
			}

			int duration = note.GetDuration(DIVISIONS);
			state.Append("<duration>");
			state.Append(Convert.ToString(duration));
			state.Append("</duration>\n");

			// Each tie is read once and used twice: as a tie element here and as a tied notation
			// below. It is disposed at the end.
			MusicTie stopTie = note.StopTie;
			if (stopTie != null)
			{
				state.Append("<tie type=\"stop\"/>\n");
			}
			MusicTie startTie = note.StartTie;
			if (startTie != null)
			{
				state.Append("<tie type=\"start\"/>\n");
			}
			// Every note and rest is written in voice 1.
			state.Append("<voice>1</voice>\n");
			state.Append("<type>");
			state.Append(types[(int)note.Type]);
			state.Append("</type>\n");

			FormatDots(note, state);

			MusicAccidental accidental = note.Accidental;
			if (accidental != null)
			{
				string[] types2 =
				{
					"natural", // MUSIC_ACCIDENTAL_TYPE_NATURAL
                    "sharp", // MUSIC_ACCIDENTAL_TYPE_SHARP
                    "double-sharp", // MUSIC_ACCIDENTAL_TYPE_DOUBLE_SHARP
                    "flat", // MUSIC_ACCIDENTAL_TYPE_FLAT
                    "flat-flat" // MUSIC_ACCIDENTAL_TYPE_DOUBLE_FLAT
                };
				state.Append("<accidental>");
				state.Append(Convert.ToString(types2[(int)accidental.Type]));
				state.Append("</accidental>\n");
				accidental.Dispose();
			}

			FormatTimeModification(note, state);
			// Inside a chord the stem comes from the chord, not from the individual note.
			if (state.chord != null)
			{
				FormatStem(state.chord, state);
			}
			else
			{
				FormatStem(note, state);
			}

			int slurStartCount = 0;
			int slurEndCount = 0;
			int decorationCount = 0;
			MusicArpeggiate arpeggiate = null;
            MusicTuplet startTuplet = null;
            MusicTuplet stopTuplet = null;
			if (state.chord != null)
			{
				// The chord's arpeggiate is written on every note of the chord, not only the
				// first.
				arpeggiate = state.chord.Arpeggiate;
			}

			// Beams, slur counts, tuplets and decoration counts are gathered only for a single
			// note or the first note of a chord. They then appear once per chord.
			if (!chordTag)
			{
				string[] beams = { "begin", "continue", "end", "forward hook", "backward hook" };

				if (state.chord != null)
				{
					for (int i = 0; i < state.chord.BeamTypeCount; ++i)
					{
						// The beam number is the zero-based beam level plus one.
						state.Append("<beam number=\"");
						state.Append(Convert.ToString(i + 1));
						state.Append("\">");
						state.Append(beams[(int)state.chord.GetBeamTypeAt(i)]);
						state.Append("</beam>\n");
					}
				}
				else
				{
					for (int i = 0; i < note.BeamTypeCount; ++i)
					{
						state.Append("<beam number=\"");
						state.Append(Convert.ToString(i + 1));
						state.Append("\">");
						state.Append(beams[(int)note.GetBeamTypeAt(i)]);
						state.Append("</beam>\n");
					}
				}

				if (state.chord != null)
				{
					slurStartCount = state.chord.StartSlurCount;
					slurEndCount = state.chord.StopSlurCount;
					decorationCount = state.chord.DecorationCount;
					startTuplet = state.chord.StartTuplet;
					stopTuplet = state.chord.StopTuplet;
				}
				else
				{
					slurStartCount = note.StartSlurCount;
					slurEndCount = note.StopSlurCount;
					decorationCount = note.DecorationCount;
					startTuplet = note.StartTuplet;
					stopTuplet = note.StopTuplet;
				}
			}

			// This condition must match the one before the closing tag, so the notations element
			// and its indent stay balanced.
			if (stopTie != null || startTie != null || slurStartCount != 0 || slurEndCount != 0 || decorationCount != 0 || arpeggiate != null ||
                startTuplet != null || stopTuplet != null)
			{
				state.StartElement("<notations>\n");
			}

			string[] placements = { "above", "below" };

			if (stopTie != null)
			{
				state.Append("<tied type=\"stop\" placement=\"");
				state.Append(placements[(int)stopTie.Placement]);
				state.Append("\"/>\n");
			}
			if (startTie != null)
			{
				state.Append("<tied type=\"start\" placement=\"");
				state.Append(placements[(int)startTie.Placement]);
				state.Append("\"/>\n");
			}

			// <slur/> elements

			if (!chordTag)
			{
				if (state.chord != null)
				{
					FormatSlurs(state.chord, state);
				}
				else
				{
					FormatSlurs(note, state);
				}
			}

            // <tuplet/> elements

            if (startTuplet != null)
            {
                FormatTuplet(startTuplet, "start", state);
            }

            if (stopTuplet != null)
            {
                FormatTuplet(stopTuplet, "stop", state);
            }

			// decorations

			if (!chordTag)
			{
				if (state.chord != null)
				{
					FormatDecorations(state.chord, state);
				}
				else
				{
					FormatDecorations(note, state);
				}
			}

			// arpeggiates

			if (arpeggiate != null)
			{
				// Arpeggiate types other than these four write nothing.
				switch (arpeggiate.Type)
				{
					case MusicArpeggiateType.NORMAL:
						state.Append("<arpeggiate/>\n");
						break;
					case MusicArpeggiateType.UP:
						state.Append("<arpeggiate direction=\"up\"/>\n");
						break;
					case MusicArpeggiateType.DOWN:
						state.Append("<arpeggiate direction=\"down\"/>\n");
						break;
					case MusicArpeggiateType.NON_ARPEGGIATE:
						state.Append("<non-arpeggiate/>\n");
						break;
				}
			}

			// Same condition as the opening tag, evaluated on values that have not changed since
			// then.
			if (stopTie != null || startTie != null || slurStartCount != 0 || slurEndCount != 0 || decorationCount != 0 || arpeggiate != null ||
                startTuplet != null || stopTuplet != null)
			{
				state.EndElement("</notations>\n");
			}

			// Disposed only after the notations are written, because the writers above still read
			// their placement and type.
			if (arpeggiate != null)
				arpeggiate.Dispose();

			if (stopTie != null)
				stopTie.Dispose();

			if (startTie != null)
				startTie.Dispose();

            if (startTuplet != null)
                startTuplet.Dispose();

            if (stopTuplet != null)
                stopTuplet.Dispose();

			state.EndElement("</note>\n");
		}

		/// <summary>
		/// Writes a rest as a pitchless note with the same duration, voice, type, dot and
		/// time-modification layout, but no ties, stem, beams or accidental. Its own slurs, tuplets
		/// and decorations are always written.
		/// </summary>
		static void FormatRest(MusicRest rest, OutputState state)
		{
			string[] types = { "whole", "half", "quarter", "eighth", "16th", "32nd", "64th" };

			state.StartElement("<note>\n");

			state.Append("<rest/>\n");

			int duration = rest.GetDuration(DIVISIONS);
			state.Append("<duration>");
			state.Append(Convert.ToString(duration));
			state.Append("</duration>\n");

			state.Append("<voice>1</voice>\n");
			state.Append("<type>");
			state.Append(types[(int)rest.Type]);
			state.Append("</type>\n");

			FormatDots(rest, state);

			FormatTimeModification(rest, state);

            MusicTuplet startTuplet = rest.StartTuplet;
            MusicTuplet stopTuplet = rest.StopTuplet;
			int slurStartCount = rest.StartSlurCount;
			int slurEndCount = rest.StopSlurCount;
			int decorationCount = rest.DecorationCount;

			// The counts are read before writing, so notations opens only when some content is
			// expected, and the matching condition below closes it.
			if (slurStartCount != 0 || slurEndCount != 0 || decorationCount != 0 || startTuplet != null || stopTuplet != null)
			{
				state.StartElement("<notations>\n");
			}

			FormatSlurs(rest, state);

            if (startTuplet != null)
            {
                FormatTuplet(startTuplet, "start", state);
            }

            if (stopTuplet != null)
            {
                FormatTuplet(stopTuplet, "stop", state);
            }

			FormatDecorations(rest, state);

			if (slurStartCount != 0 || slurEndCount != 0 || decorationCount != 0 || startTuplet != null || stopTuplet != null)
			{
				state.EndElement("</notations>\n");
			}

			state.EndElement("</note>\n");

            // The tuplets are disposed after the note is closed, since FormatTuplet read them
            // while writing the notations.
            if (startTuplet != null)
                startTuplet.Dispose();

            if (stopTuplet != null)
                stopTuplet.Dispose();
		}


		/// <summary>
		/// Writes each chord note as its own note element. state.chord is set for the length of the
		/// loop so FormatNote reads stem, beams, slurs, tuplets, decorations and arpeggiate from
		/// the chord. Index 0 is written without the chord marker. The reset stops later single
		/// notes from reading this chord.
		/// </summary>
		static void FormatChord(MusicChord chord, OutputState state)
		{
			state.chord = chord;
			for (int i = 0; i < chord.NoteCount; ++i)
			{
				MusicNote note = chord.GetNoteAt(i);
				FormatNote(note, i != 0, state);
				note.Dispose();
			}
			state.chord = null;
		}

		/// <summary>
		/// Carries all mutable output state for one Format call: the text buffer, indent depth, the
		/// open measure, pending attributes, the chord being written and the open slurs. Its fields
		/// persist across parts, except the measure number, which restarts at 1 for each part.
		/// </summary>
		sealed class OutputState
		{
			/// <summary>
			/// Accumulates the whole document; ToString returns it once formatting is done.
			/// </summary>
			StringBuilder destination = new StringBuilder();
			public override string ToString()
			{
				return destination.ToString();
			}

			/// <summary>
			/// A list index is the slur number minus one. Null entries are free slots that the next
			/// starting slur may reuse.
			/// </summary>
			internal List<MusicSlur> slurs = new List<MusicSlur>();

			/// <summary>
			/// Set after each newline. Indentation is added only when the next non-newline
			/// character arrives, using the depth at that moment.
			/// </summary>
			bool startOfLine;
			int indent;

			/// <summary>
			/// Appends first and then deepens, so the opening tag sits at the outer depth and its
			/// children one level in.
			/// </summary>
			internal void StartElement(string input)
			{
				Append(input);
				indent++;
			}
			/// <summary>
			/// Decrements before appending, so the closing tag lines up with its opening tag.
			/// </summary>
			internal void EndElement(string input)
			{
				indent--;
				Append(input);
			}

			/// <summary>
			/// Indents line by line. At depth 2, appending "&lt;a&gt;\n" after a newline writes
			/// four spaces, then "&lt;a&gt;", then the newline. Text without a newline continues
			/// the current line unindented.
			/// </summary>
			internal void Append(string input)
			{
				for (int i = 0; i < input.Length; i++)
				{
					char ch = input[i];
					if (ch == '\n')
					{
						destination.Append(ch);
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
						destination.Append(ch);
					}
				}
			}

			/// <summary>
			/// True while a measure element is open and not yet closed.
			/// </summary>
			internal bool measure;

			/// <summary>
			/// Number of the last measure opened in the current part.
			/// </summary>
			internal int measureNumber;
			/// <summary>
			/// True while collected clef, key or time signature elements wait to be written.
			/// </summary>
			internal bool attributes;

			/// <summary>
			/// Held signature elements, each acquired by FormatPart; null when none of that kind is
			/// pending.
			/// </summary>
			internal MusicKeySignature keySignature;
			internal MusicTimeSignature timeSignature;
			internal MusicClef clef;

			/// <summary>
			/// The chord being written by FormatChord; null outside that loop.
			/// </summary>
			internal MusicChord chord;

			/// <summary>
			/// Writes divisions, then the key, time and clef if held, disposing each after writing
			/// it. Divisions are written on every flush. Clearing the fields and the flag leaves
			/// nothing pending for the next flush.
			/// </summary>
			public void FormatAttributes()
			{
				StartElement("<attributes>\n");
				
				Append("<divisions>");
				Append(Convert.ToString(DIVISIONS));
				Append("</divisions>\n");
				
				if (keySignature != null)
				{
					ScoreToMusicXML.FormatKeySignature(keySignature, this);
					keySignature.Dispose();
				}
				if (timeSignature != null)
				{
					ScoreToMusicXML.FormatTimeSignature(timeSignature, this);
					timeSignature.Dispose();
				}
				if (clef != null)
				{
					ScoreToMusicXML.FormatClef(clef, this);
					clef.Dispose();
				}
				
				EndElement("</attributes>\n");
				attributes = false;
				keySignature = null;
				timeSignature = null;
				clef = null;
			}

			/// <summary>
			/// For a start, takes the first free slot or appends a new one, keeps an acquired
			/// reference and returns the zero-based index. For a stop, finds the first open slur
			/// with the same number of input ranges, each equal in order. It disposes that slur,
			/// frees its slot and returns its index, or -1 when none matches. For example, A starts
			/// in slot 0, B in slot 1, A stops, then C reuses slot 0.
			/// </summary>
			public int LookupSlur(MusicSlur slur, bool start)
			{
				if (start)
				{
					for (int i = 0; i < slurs.Count; ++i)
					{
						if (slurs[i] == null)
						{
							slurs[i] = slur.Acquire();
							return i;
						}
					}
					slurs.Add(slur.Acquire());
					return (slurs.Count - 1);
				}
				else
				{
					for (int i = 0; i < slurs.Count; ++i)
					{
						if (slurs[i] != null)
						{
							MusicSlur ownSlur = slurs[i];
							int count = ownSlur.InputRangeCount;
							if (count == slur.InputRangeCount)
							{
								int j;
								for (j = 0; j < count; ++j)
								{
									if (!ownSlur.GetInputRangeAt(j).Equals(slur.GetInputRangeAt(j)))
									{
										break;
									}
								}
								if (j == count)
								{
									ownSlur.Dispose();
									slurs[i] = null;
									return i;
								}
							}
						}
					}
				}
				return (-1);
			}
		}

		/// <summary>
		/// Holds a decoration's symbol and placement by value, so they outlive the disposed
		/// MusicDecoration while the groups are written.
		/// </summary>
		struct Decoration
		{
			public MusicDecorationSymbol symbol;
			public MusicPlacement placement;

			public Decoration(MusicDecorationSymbol symbol, MusicPlacement placement)
			{
				this.symbol = symbol;
				this.placement = placement;
			}
		}
	}
}
