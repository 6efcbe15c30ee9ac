/*
 * Wraps a string as an indexed sequence for the diff engine. In word mode the string is split on
 * CR, LF, tab and space with empty pieces dropped, and each token gets one trailing space. In line
 * mode lines are read with BufferedReader, which strips the line terminators. get is 0-based, and
 * add always throws, so the contents are fixed by the constructor.
 */
using System;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using com.tormelin.diff;

namespace com.elrevia.tormelin.gui.model {
	[JavaInterfaces("1;com/tormelin/diff/Sequence;")]
	public class StringSequence : com.tormelin.diff.Sequence {
		private const System.String TOKENS = "\r\n\t ";
		
		private System.Collections.ArrayList m_chars;
		
		[JavaThrownExceptions("1;java/io/IOException;")]
		public StringSequence(System.String src, bool words) {
			m_chars = new System.Collections.ArrayList();
			if (words)
				sequenceWords(src);
			else
				sequenceLines(src);
		}
		
		public virtual bool add(System.Object o) {
			// Always throws, so items are only ever added by the constructor.
			throw new java.lang.RuntimeException("why is this being called?");
		}
		
		public virtual System.Object get(int index) {
			return m_chars[index];
		}
		
		public virtual int getSize() {
			return m_chars.Count;
		}
		
		private void  sequenceWords(System.String src) {
			// For example, "a  b\n" gives "a " and "b ": the separators are lost, and every token
			// ends with exactly one space.
			System.String[] tokens = src.Split(TOKENS.ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
			
			for (System.Collections.IEnumerator iter = tokens.GetEnumerator(); iter.MoveNext(); ) {
				System.String token = (System.String) iter.Current;
				m_chars.Add(token + " ");
			}
		}
		
		[JavaThrownExceptions("1;java/io/IOException;")]
		private void  sequenceLines(System.String src) {
			java.io.StringReader stringReader = new java.io.StringReader(src);
			java.io.BufferedReader bufferedReader = new java.io.BufferedReader(stringReader);
			System.String line;
			// readLine strips "\n", "\r\n" or "\r", so stored lines carry no terminator.
			while ((line = bufferedReader.readLine()) != null) {
				m_chars.Add(line);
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
