/*
 * Turns diff edit callbacks into two HTML strings, a left one for the source and a right one for
 * the target. prepare must supply both sequences, and start must create the builders before any
 * callback or getter runs. Unchanged items are escaped as they are, deletions are struck through
 * in red on the left, and insertions are shown in green on the right. In line mode each line ends
 * with "<br>\n", and replaced lines are paired and re-diffed word by word through a nested
 * word-based writer. In word mode no breaks are added, and a replaced run is wrapped in blue.
 */
using System;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;

namespace com.elrevia.tormelin.gui.model {
	
	
	public class StringDiffWriter : com.tormelin.diff.EditListWriter {
		private const System.String HTML_STRIKE_RED = "<strike color=red>";
		private const System.String HTML_FONT_GREEN = "<font color=green>";
		private const System.String HTML_STRIKE_CLOSE = "</strike>";
		private const System.String HTML_FONT_CLOSE = "</font>";
		private const System.String HTML_LT = "&lt;";
		private const System.String HTML_AMP = "&amp;";
		private const System.String HTML_GT = "&gt;";
		private const System.String HTML_FONT_BLUE = "<font color=blue>";
		
		private System.Text.StringBuilder m_left;
		private System.Text.StringBuilder m_right;
		/// <summary>
		/// Set by prepare. The callbacks receive 1-based start positions, and each read subtracts 1
		/// to index these 0-based sequences.
		/// </summary>
		private com.tormelin.diff.Sequence m_sourceLeft = null;
		private com.tormelin.diff.Sequence m_sourceRight = null;
		/// <summary>
		/// When true, items are words: no "&lt;br&gt;\n" is added after them, and replaced runs are
		/// colored blue instead of being re-diffed.
		/// </summary>
		private bool m_wordbased = false;
		
		public StringDiffWriter(bool wordbased) {
			m_wordbased = wordbased;
		}
		
		/// <summary>
		/// m_left and m_right stay null until start has run.
		/// </summary>
		public virtual System.String getLeft() {
			return m_left.ToString();
		}
		
		public virtual System.String getRight() {
			return m_right.ToString();
		}
		
		public virtual void  prepare(com.tormelin.diff.Sequence left, com.tormelin.diff.Sequence right) {
			m_sourceLeft = left;
			m_sourceRight = right;
		}
		
		[JavaThrownExceptions("1;java/io/IOException;")]
		public override void  start() {
			// Fresh builders are created on each start, so earlier output from the same writer is
			// dropped.
			m_left = new System.Text.StringBuilder();
			m_right = new System.Text.StringBuilder() ;
		}
		
		[JavaThrownExceptions("1;java/io/IOException;")]
		public override void  unchangedLines(int sourceStart, int targetStart, int length) {
			
			for (int i = 0; i < length; ++i) {
				// With sourceStart 3 and i 0, this reads element 2, the third item.
				writeEscaped(System.Convert.ToString(m_sourceLeft.get(i + sourceStart - 1)), m_left);
				if (! m_wordbased)
					m_left.Append("<br>\n");
			}
			
			for (int i = 0; i < length; ++i) {
				writeEscaped(System.Convert.ToString(m_sourceRight.get(i + targetStart - 1)), m_right);
				if (! m_wordbased)
					m_right.Append("<br>\n");
			}
		}
		
		[JavaThrownExceptions("1;java/io/IOException;")]
		public override void  replaceLines(int sourceStart, int sourceLen, int targetStart, int targetLen) {
			
			try {
				int charLen = targetLen >= sourceLen?sourceLen:targetLen;
				int maxLen = targetLen >= sourceLen?targetLen:sourceLen;
				if (m_wordbased) {
					m_left.Append(HTML_FONT_BLUE);
					m_right.Append(HTML_FONT_BLUE);
				}
				for (int i = 0; i < maxLen; i++) {
					// Word mode never pairs items, so its whole replaced run goes through the else
					// branch inside the blue span.
					if ((i < charLen) && ! m_wordbased) {
						//	 process strings
						System.String strLeft = System.Convert.ToString(m_sourceLeft.get(i + sourceStart - 1));
						System.String strRight = System.Convert.ToString(m_sourceRight.get(i + targetStart - 1));
						
						// The true flag splits each paired line into words, so the nested diff
						// marks changes at word level.
						StringSequence sseqLeft = new StringSequence(strLeft, true);
						StringSequence sseqRight = new StringSequence(strRight, true);
						com.tormelin.diff.TormeLinDiff diff = new com.tormelin.diff.TormeLinDiff();
						
						com.tormelin.diff.EditCollection editCollection = diff.diff(sseqLeft, sseqRight, new com.tormelin.diff.StringCompare());
						// A word-based writer adds no "<br>" between words, and StringSequence
						// drops line breaks, so a trailing "<br>" is added to each paired line here.
						StringDiffWriter strDiff = new StringDiffWriter(true);
						strDiff.prepare(sseqLeft, sseqRight);
						strDiff.write(editCollection, sseqLeft.getSize(), sseqRight.getSize());
						
						System.String left = strDiff.getLeft();
						m_left.Append(left);
						m_left.Append("<br>\n");
						
						System.String right = strDiff.getRight();
						m_right.Append(right);
						m_right.Append("<br>\n");
					}
					else {
						// Lines past the shorter side go only to the column that has them: the
						// left when i < sourceLen, the right when i < targetLen.
						if (i < sourceLen) {
							writeEscaped(System.Convert.ToString(m_sourceLeft.get(i + sourceStart - 1)), m_left);	 
							
						if (! m_wordbased) 
							m_left.Append("<br>\n");
						}	
						if (i < targetLen) {
							writeEscaped(System.Convert.ToString(m_sourceRight.get(i + targetStart - 1)), m_right);	 
							
							if (! m_wordbased) 
								m_right.Append("<br>\n");
						}			
					}
				}
				if (m_wordbased) {
					m_left.Append(HTML_FONT_CLOSE);
					m_right.Append(HTML_FONT_CLOSE);
				}
			}
			catch (com.tormelin.diff.DiffException ex) {
				// A DiffException from the nested word diff is rethrown wrapped in a
				// NestedException.
				throw new NestedException(ex.getMessage(), ex);
			}
		}
		
		[JavaThrownExceptions("1;java/io/IOException;")]
		public override void  insertLines(int sourceStart, int targetStart, int length) {
			
			// The whole inserted block sits in one green span on the right. The left side gets
			// nothing for it.
			m_right.Append(HTML_FONT_GREEN);
			for (int i = 0; i < length; ++i) {
				writeEscaped(System.Convert.ToString(m_sourceRight.get(i + targetStart - 1)), m_right);
				if (! m_wordbased)
					m_right.Append("<br>\n");
			}
			m_right.Append(HTML_FONT_CLOSE);
		}
		
		[JavaThrownExceptions("1;java/io/IOException;")]
		public override void  deleteLines(int sourceStart, int targetStart, int length) {
			// The whole deleted block sits in one red strike span on the left. The right side gets
			// nothing for it.
			m_left.Append(HTML_STRIKE_RED);
			for (int i = 0; i < length; ++i) {
				writeEscaped(System.Convert.ToString(m_sourceLeft.get(i + sourceStart - 1)), m_left);	 
				if (! m_wordbased) 
					m_left.Append("<br>\n");
			}
			m_left.Append(HTML_STRIKE_CLOSE);
		}
		
		[JavaThrownExceptions("1;java/io/IOException;")]
		public override void  finish() {
			
		}
		
		/// <summary>
		/// Escapes &lt;, &gt; and &amp; as entities and turns line ends into "&lt;br&gt;". "\r\n"
		/// and a lone "\n" each give one "&lt;br&gt;"; a lone "\r" gives one only when an ordinary
		/// character follows. For example, "a\r\nb" gives "a&lt;br&gt;b": '\r' sets prevCR, then
		/// '\n' writes "&lt;br&gt;" and clears it. A '\r' at the very end of the text produces no
		/// "&lt;br&gt;".
		/// </summary>
		private static void  writeEscaped(System.String rawText, System.Text.StringBuilder output) {
			int n = StringImpl.length(rawText);
			bool prevCR = false;
			for (int i = 0; i < n; i++) {
				char ch = StringImpl.charAt(rawText, i);
				
				switch (ch) {
					case '\r': 
						prevCR = true;
						continue;
						
					case '\n': 
						//  "<br>" goes at the end of the line, and we've already seen 0 or 1 '\r's
						output.Append("<br>");
						prevCR = false;
						continue;
						
					case '>': 
						output.Append(HTML_GT);
						continue;
						
					case '<': 
						output.Append(HTML_LT);
						continue;
						
					case '&': 
						output.Append(HTML_AMP);
						continue;
						
					default: 
						if (prevCR) {
							output.Append("<br>");
							prevCR = false;
						}
						output.Append(ch);
						continue;
						
				}
			}
		}

        [JavaFlags(4227077),JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
        public virtual  object MemberwiseClone()
        {
            com.ms.vjsharp.lang.ObjectImpl.clone(this);
            return base.MemberwiseClone();
        }
        [JavaFlags(4227073)]
        public override  string ToString()
        {
            return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
        }
	}
}
