// Stand-in for the server SDK (com.tormelin.diff): a line/element diff (shortest edit script) and a
// three-way text merge that marks conflicts, written from the client's calls.
using System;
using System.Collections.Generic;

namespace com.tormelin.diff
{
	/// <summary>An indexed run of elements (lines or words) a diff compares.</summary>
	public interface Sequence
	{
		object get(int index);
		int getSize();
	}

	/// <summary>Compares two elements of a sequence by their text.</summary>
	public class StringCompare
	{
		public StringCompare()
		{
		}

		public virtual bool isEqual(object a, object b)
		{
			return string.Equals(a == null ? null : a.ToString(), b == null ? null : b.ToString(), StringComparison.Ordinal);
		}
	}

	public class DiffException : java.lang.Exception
	{
		public DiffException(string message) : base(message)
		{
		}

		public DiffException(string message, System.Exception cause) : base(message, cause)
		{
		}
	}

	/// <summary>
	/// One changed block: source elements [m_sourceStart, m_sourceStart + m_sourceLength) become
	/// target elements [m_targetStart, m_targetStart + m_targetLength); positions are 0-based here.
	/// </summary>
	internal class Edit
	{
		internal int m_sourceStart;
		internal int m_sourceLength;
		internal int m_targetStart;
		internal int m_targetLength;

		internal Edit(int sourceStart, int sourceLength, int targetStart, int targetLength)
		{
			m_sourceStart = sourceStart;
			m_sourceLength = sourceLength;
			m_targetStart = targetStart;
			m_targetLength = targetLength;
		}
	}

	/// <summary>The changed blocks of a diff, in order.</summary>
	public class EditCollection
	{
		internal List<Edit> m_edits = new List<Edit>();

		internal int size()
		{
			return m_edits.Count;
		}

		internal Edit get(int index)
		{
			return m_edits[index];
		}
	}

	public class TormeLinDiff
	{
		public TormeLinDiff()
		{
		}

		/// <summary>Finds the shortest edit script turning source into target (Myers' algorithm).</summary>
		public virtual EditCollection diff(Sequence source, Sequence target, StringCompare compare)
		{
			if (source == null || target == null)
				throw new DiffException("diff needs two sequences");
			if (compare == null)
				compare = new StringCompare();
			int n = source.getSize();
			int m = target.getSize();
			bool[] sourceKept = new bool[n];
			bool[] targetKept = new bool[m];
			markCommon(source, target, compare, sourceKept, targetKept);
			EditCollection edits = new EditCollection();
			int i = 0, j = 0;
			while (i < n || j < m)
			{
				if (i < n && j < m && sourceKept[i] && targetKept[j])
				{
					i++;
					j++;
					continue;
				}
				int si = i, sj = j;
				while (i < n && !sourceKept[i])
					i++;
				while (j < m && !targetKept[j])
					j++;
				edits.m_edits.Add(new Edit(si, i - si, sj, j - sj));
			}
			return edits;
		}

		private static void markCommon(Sequence a, Sequence b, StringCompare compare, bool[] aKept, bool[] bKept)
		{
			int n = a.getSize();
			int m = b.getSize();
			int max = n + m;
			int offset = max + 1;
			int[] v = new int[2 * max + 3];
			List<int[]> trace = new List<int[]>();
			int found = -1;
			for (int d = 0; d <= max && found < 0; d++)
			{
				int[] saved = new int[2 * d + 1];
				Array.Copy(v, offset - d, saved, 0, saved.Length);
				trace.Add(saved);
				for (int k = -d; k <= d; k += 2)
				{
					int x;
					if (k == -d || (k != d && v[offset + k - 1] < v[offset + k + 1]))
						x = v[offset + k + 1];
					else
						x = v[offset + k - 1] + 1;
					int y = x - k;
					while (x < n && y < m && compare.isEqual(a.get(x), b.get(y)))
					{
						x++;
						y++;
					}
					v[offset + k] = x;
					if (x >= n && y >= m)
					{
						found = d;
						break;
					}
				}
			}
			// Walks the trace back from the end, marking the diagonal (equal) moves.
			int cx = n, cy = m;
			for (int d = found; d > 0; d--)
			{
				int[] pv = trace[d];
				int k = cx - cy;
				int prevK;
				if (k == -d || (k != d && pv[k - 1 + d] < pv[k + 1 + d]))
					prevK = k + 1;
				else
					prevK = k - 1;
				int prevX = pv[prevK + d];
				int prevY = prevX - prevK;
				while (cx > prevX && cy > prevY)
				{
					cx--;
					cy--;
					aKept[cx] = true;
					bKept[cy] = true;
				}
				cx = prevX;
				cy = prevY;
			}
			while (cx > 0 && cy > 0)
			{
				cx--;
				cy--;
				aKept[cx] = true;
				bKept[cy] = true;
			}
		}
	}

	/// <summary>
	/// Walks an edit list and reports each run to the subclass, with 1-based positions into the
	/// source and target sequences.
	/// </summary>
	public abstract class EditListWriter
	{
		public abstract void start();
		public abstract void unchangedLines(int sourceStart, int targetStart, int length);
		public abstract void replaceLines(int sourceStart, int sourceLen, int targetStart, int targetLen);
		public abstract void insertLines(int sourceStart, int targetStart, int length);
		public abstract void deleteLines(int sourceStart, int targetStart, int length);
		public abstract void finish();

		public virtual void write(EditCollection edits, int sourceSize, int targetSize)
		{
			start();
			int i = 0, j = 0;
			for (int e = 0; e < edits.size(); e++)
			{
				Edit edit = edits.get(e);
				if (edit.m_sourceStart > i)
					unchangedLines(i + 1, j + 1, edit.m_sourceStart - i);
				if (edit.m_sourceLength > 0 && edit.m_targetLength > 0)
					replaceLines(edit.m_sourceStart + 1, edit.m_sourceLength, edit.m_targetStart + 1, edit.m_targetLength);
				else if (edit.m_sourceLength > 0)
					deleteLines(edit.m_sourceStart + 1, edit.m_targetStart + 1, edit.m_sourceLength);
				else if (edit.m_targetLength > 0)
					insertLines(edit.m_sourceStart + 1, edit.m_targetStart + 1, edit.m_targetLength);
				i = edit.m_sourceStart + edit.m_sourceLength;
				j = edit.m_targetStart + edit.m_targetLength;
			}
			if (sourceSize > i)
				unchangedLines(i + 1, j + 1, sourceSize - i);
			finish();
		}
	}

	/// <summary>Three-way merge of text files: changes on either side against the common ancestor.</summary>
	public class TormeLinMerge
	{
		public const string CONFLICT_START = "<<<<<<< ";
		public const string CONFLICT_SEPARATOR = "=======";
		public const string CONFLICT_END = ">>>>>>> ";

		private com.tormelin.File.EOLFormat m_eol;

		/// <summary>A file taking part in a merge, with the encoding its text is in.</summary>
		public class FileDetails
		{
			internal java.io.File m_file;
			internal com.tormelin.util.Encoding m_encoding;

			public FileDetails(java.io.File file, com.tormelin.util.Encoding encoding)
			{
				m_file = file;
				m_encoding = encoding;
			}

			internal System.Text.Encoding getTextEncoding()
			{
				if (m_encoding == null)
					return new System.Text.UTF8Encoding(false);
				try
				{
					return m_encoding.toSystem();
				}
				catch (System.ArgumentException)
				{
					return new System.Text.UTF8Encoding(false);
				}
			}

			internal string getPath()
			{
				return m_file.getAbsolutePath();
			}
		}

		private class Lines
		{
			internal List<string> m_lines = new List<string>();
			internal string m_eol;
		}

		private class LineSequence : Sequence
		{
			private List<string> m_lines;

			internal LineSequence(List<string> lines)
			{
				m_lines = lines;
			}

			public object get(int index)
			{
				return m_lines[index];
			}

			public int getSize()
			{
				return m_lines.Count;
			}
		}

		public TormeLinMerge()
		{
		}

		public virtual void setEOL(com.tormelin.File.EOLFormat eol)
		{
			m_eol = eol;
		}

		/// <summary>
		/// Merges the changes of mine and theirs against the common ancestor into output. Returns
		/// true when some block was changed differently on both sides; such a block is written with
		/// both versions between conflict markers.
		/// </summary>
		public virtual bool merge(FileDetails mine, FileDetails ancestor, FileDetails theirs, FileDetails output)
		{
			Lines mineLines = read(mine);
			Lines baseLines = read(ancestor);
			Lines theirLines = read(theirs);
			int[] mineMatch = match(baseLines.m_lines, mineLines.m_lines);
			int[] theirMatch = match(baseLines.m_lines, theirLines.m_lines);

			List<string> result = new List<string>();
			bool conflicts = false;
			int b = 0, a = 0, t = 0;
			int n = baseLines.m_lines.Count;
			while (b < n || a < mineLines.m_lines.Count || t < theirLines.m_lines.Count)
			{
				if (b < n && mineMatch[b] == a && theirMatch[b] == t)
				{
					result.Add(baseLines.m_lines[b]);
					b++;
					a++;
					t++;
					continue;
				}
				// The next ancestor line both sides kept closes this changed block.
				int nb = b;
				while (nb < n && (mineMatch[nb] < 0 || theirMatch[nb] < 0))
					nb++;
				int na = nb < n ? mineMatch[nb] : mineLines.m_lines.Count;
				int nt = nb < n ? theirMatch[nb] : theirLines.m_lines.Count;
				List<string> baseBlock = baseLines.m_lines.GetRange(b, nb - b);
				List<string> mineBlock = mineLines.m_lines.GetRange(a, na - a);
				List<string> theirBlock = theirLines.m_lines.GetRange(t, nt - t);
				List<string> around = insertedAround(mineBlock, baseBlock, theirBlock) ?? insertedAround(theirBlock, baseBlock, mineBlock);
				if (sameLines(mineBlock, baseBlock))
					result.AddRange(theirBlock);
				else if (sameLines(theirBlock, baseBlock) || sameLines(mineBlock, theirBlock))
					result.AddRange(mineBlock);
				else if (around != null)
					result.AddRange(around);
				else
				{
					conflicts = true;
					result.Add(CONFLICT_START + mine.m_file.getName());
					result.AddRange(mineBlock);
					result.Add(CONFLICT_SEPARATOR);
					result.AddRange(theirBlock);
					result.Add(CONFLICT_END + theirs.m_file.getName());
				}
				b = nb;
				a = na;
				t = nt;
			}

			string eol = outputEOL(mineLines.m_eol);
			System.Text.StringBuilder text = new System.Text.StringBuilder();
			foreach (string line in result)
				text.Append(line).Append(eol);
			System.IO.File.WriteAllText(output.getPath(), text.ToString(), output.getTextEncoding());
			return conflicts;
		}

		private string outputEOL(string found)
		{
			if (m_eol == com.tormelin.File.EOLFormat.FIXED_CR)
				return "\r";
			if (m_eol == com.tormelin.File.EOLFormat.FIXED_CRLF)
				return "\r\n";
			if (m_eol == com.tormelin.File.EOLFormat.FIXED_LF)
				return "\n";
			if (m_eol == com.tormelin.File.EOLFormat.PLATFORM || found == null)
				return System.Environment.NewLine;
			return found;
		}

		/// <summary>When one side kept the ancestor's block and only added lines after (or before)
		/// it, while the other side changed that block, the added lines go after (or before) the
		/// other side's change; otherwise null.</summary>
		private static List<string> insertedAround(List<string> side, List<string> baseBlock, List<string> other)
		{
			int n = baseBlock.Count, extra = side.Count - n;
			if (n == 0 || extra <= 0)
				return null;
			List<string> merged = new List<string>();
			if (sameLines(side.GetRange(0, n), baseBlock) && !(other.Count >= n && sameLines(other.GetRange(0, n), baseBlock)))
			{
				merged.AddRange(other);
				merged.AddRange(side.GetRange(n, extra));
				return merged;
			}
			if (sameLines(side.GetRange(extra, n), baseBlock) && !(other.Count >= n && sameLines(other.GetRange(other.Count - n, n), baseBlock)))
			{
				merged.AddRange(side.GetRange(0, extra));
				merged.AddRange(other);
				return merged;
			}
			return null;
		}

		private static bool sameLines(List<string> x, List<string> y)
		{
			if (x.Count != y.Count)
				return false;
			for (int i = 0; i < x.Count; i++)
				if (!string.Equals(x[i], y[i], StringComparison.Ordinal))
					return false;
			return true;
		}

		/// <summary>For each ancestor line, the index of the line it stays as on the other side, or -1.</summary>
		private static int[] match(List<string> ancestor, List<string> other)
		{
			int[] result = new int[ancestor.Count];
			for (int i = 0; i < result.Length; i++)
				result[i] = -1;
			EditCollection edits = new TormeLinDiff().diff(new LineSequence(ancestor), new LineSequence(other), new StringCompare());
			int s = 0, o = 0;
			for (int e = 0; e <= edits.size(); e++)
			{
				int nextSource = e < edits.size() ? edits.get(e).m_sourceStart : ancestor.Count;
				while (s < nextSource)
					result[s++] = o++;
				if (e < edits.size())
				{
					Edit edit = edits.get(e);
					s = edit.m_sourceStart + edit.m_sourceLength;
					o = edit.m_targetStart + edit.m_targetLength;
				}
			}
			return result;
		}

		private static Lines read(FileDetails details)
		{
			if (details == null || details.m_file == null)
				throw new DiffException("merge needs four files");
			string path = details.getPath();
			if (!System.IO.File.Exists(path))
				throw new DiffException("file not found: " + path);
			string text = System.IO.File.ReadAllText(path, details.getTextEncoding());
			Lines lines = new Lines();
			int start = 0;
			for (int i = 0; i < text.Length; i++)
			{
				char ch = text[i];
				if (ch != '\r' && ch != '\n')
					continue;
				string eol = (ch == '\r' && i + 1 < text.Length && text[i + 1] == '\n') ? "\r\n" : ch.ToString();
				if (lines.m_eol == null)
					lines.m_eol = eol;
				lines.m_lines.Add(text.Substring(start, i - start));
				i += eol.Length - 1;
				start = i + 1;
			}
			if (start < text.Length)
				lines.m_lines.Add(text.Substring(start));
			return lines;
		}
	}
}
