// Stands in for the full-text search server's query language: the part of the Lucene-style syntax
// the search plug-in sends (words, "phrases", field:term, AND / OR / NOT, && || ! + -, parentheses,
// * and ? wildcards; words side by side mean OR), matched against the words of one document.
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace fulltext
{
	/// <summary>A query the service cannot read; answered with a SOAP fault.</summary>
	internal sealed class QueryException : Exception
	{
		public QueryException(string message) : base(message)
		{
		}
	}

	/// <summary>The words of one searchable thing: all its text, and its text by field name.</summary>
	internal sealed class Document
	{
		private static readonly Regex WORD = new Regex(@"[\p{L}\p{N}]+");
		private readonly List<string> m_all = new List<string>();
		private readonly Dictionary<string, List<string>> m_fields = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);

		public static List<string> words(string text)
		{
			List<string> result = new List<string>();
			foreach (Match m in WORD.Matches(text ?? ""))
				result.Add(m.Value.ToLowerInvariant());
			return result;
		}

		/// <summary>Adds text under a field name (several field names may share it); it also
		/// counts as text of the document.</summary>
		public void add(string text, params string[] fieldNames)
		{
			List<string> w = words(text);
			if (w.Count == 0)
				return;
			m_all.AddRange(w);
			m_all.Add(null); // a phrase does not run across two texts
			foreach (string name in fieldNames)
			{
				if (name == null)
					continue;
				List<string> list;
				if (!m_fields.TryGetValue(name, out list))
					m_fields[name] = list = new List<string>();
				list.AddRange(w);
				list.Add(null);
			}
		}

		public List<string> field(string name)
		{
			if (name == null)
				return m_all;
			List<string> list;
			return m_fields.TryGetValue(name, out list) ? list : new List<string>();
		}
	}

	internal abstract class Query
	{
		/// <summary>How often the query matches the document; 0 when it does not match.</summary>
		public abstract int match(Document doc);

		public static Query parse(string text)
		{
			if (text == null || text.Trim().Length == 0)
				throw new QueryException("The query is empty.");
			Parser p = new Parser(text);
			Query q = p.orList();
			if (p.peek() != null)
				throw new QueryException("Unexpected \"" + p.peek() + "\" in the query.");
			return q;
		}

		/// <summary>Words in a row in one field (one word when the list holds one); * and ? in
		/// a word stand for any letters and one letter.</summary>
		private sealed class Phrase : Query
		{
			private readonly string m_field;
			private readonly Regex[] m_words;

			public Phrase(string field, List<string> words)
			{
				m_field = field;
				m_words = new Regex[words.Count];
				for (int i = 0; i < words.Count; i++)
					m_words[i] = new Regex("^" + Regex.Escape(words[i]).Replace(@"\*", ".*").Replace(@"\?", ".") + "$");
			}

			public override int match(Document doc)
			{
				List<string> w = doc.field(m_field);
				int count = 0;
				for (int start = 0; start + m_words.Length <= w.Count; start++)
				{
					int i = 0;
					while (i < m_words.Length && w[start + i] != null && m_words[i].IsMatch(w[start + i]))
						i++;
					if (i == m_words.Length)
						count++;
				}
				return count;
			}
		}

		/// <summary>Clauses joined by AND (all must match) or OR (one must); a negated clause
		/// must not match either way.</summary>
		private sealed class Bool : Query
		{
			public readonly bool m_all;
			public readonly List<Query> m_clauses = new List<Query>();
			public readonly List<Query> m_prohibited = new List<Query>();

			public Bool(bool all)
			{
				m_all = all;
			}

			public override int match(Document doc)
			{
				foreach (Query p in m_prohibited)
					if (p.match(doc) > 0)
						return 0;
				int sum = 0;
				foreach (Query c in m_clauses)
				{
					int m = c.match(doc);
					if (m == 0 && m_all)
						return 0;
					sum += m;
				}
				return sum;
			}
		}

		/// <summary>A negated clause while parsing; only a Bool holds it.</summary>
		private sealed class Not : Query
		{
			public readonly Query m_query;

			public Not(Query query)
			{
				m_query = query;
			}

			public override int match(Document doc)
			{
				return 0;
			}
		}

		private sealed class Parser
		{
			private readonly List<string> m_tokens = new List<string>();
			private int m_pos;

			public Parser(string text)
			{
				int i = 0;
				while (i < text.Length)
				{
					char c = text[i];
					if (char.IsWhiteSpace(c))
						i++;
					else if (c == '"')
					{
						int end = text.IndexOf('"', i + 1);
						if (end < 0)
							throw new QueryException("A quote in the query is not closed.");
						m_tokens.Add(text.Substring(i, end - i + 1));
						i = end + 1;
					}
					else if ("():!+-".IndexOf(c) >= 0)
					{
						m_tokens.Add(c.ToString());
						i++;
					}
					else if ((c == '&' || c == '|') && i + 1 < text.Length && text[i + 1] == c)
					{
						m_tokens.Add(c == '&' ? "AND" : "OR");
						i += 2;
					}
					else
					{
						int start = i;
						while (i < text.Length && !char.IsWhiteSpace(text[i]) && "():\"".IndexOf(text[i]) < 0)
							i++;
						m_tokens.Add(text.Substring(start, i - start));
					}
				}
			}

			public string peek()
			{
				return m_pos < m_tokens.Count ? m_tokens[m_pos] : null;
			}

			private string next()
			{
				string t = peek();
				if (t == null)
					throw new QueryException("The query ends too early.");
				m_pos++;
				return t;
			}

			/// <summary>Clauses side by side or joined by OR.</summary>
			public Query orList()
			{
				Bool b = new Bool(false);
				add(b, andList());
				while (peek() != null && peek() != ")")
				{
					if (peek() == "OR")
						next();
					add(b, andList());
				}
				return b.m_clauses.Count == 1 && b.m_prohibited.Count == 0 ? b.m_clauses[0] : b;
			}

			private Query andList()
			{
				Query first = unary();
				if (peek() != "AND")
					return first;
				Bool b = new Bool(true);
				add(b, first);
				while (peek() == "AND")
				{
					next();
					add(b, unary());
				}
				return b;
			}

			private static void add(Bool b, Query q)
			{
				if (q is Not)
					b.m_prohibited.Add(((Not) q).m_query);
				else
					b.m_clauses.Add(q);
			}

			private Query unary()
			{
				string t = peek();
				if (t == "NOT" || t == "!" || t == "-")
				{
					next();
					return new Not(unary());
				}
				if (t == "+")
				{
					next();
					return unary();
				}
				return primary(null);
			}

			private Query primary(string field)
			{
				string t = next();
				if (t == "AND" || t == "OR" || t == ")" || t == ":")
					throw new QueryException("Unexpected \"" + t + "\" in the query.");
				if (t == "(")
				{
					Query q = orList();
					if (next() != ")")
						throw new QueryException("A parenthesis in the query is not closed.");
					return field == null ? q : throw new QueryException("A field name must be followed by a word or a phrase.");
				}
				if (field == null && peek() == ":" && !t.StartsWith("\""))
				{
					next();
					return primary(t);
				}
				string text = t.StartsWith("\"") ? t.Substring(1, t.Length - 2) : t;
				List<string> words = new List<string>();
				foreach (Match m in Regex.Matches(text, @"[\p{L}\p{N}*?]+"))
					words.Add(m.Value.ToLowerInvariant());
				if (words.Count == 0)
					throw new QueryException("\"" + text + "\" holds no word to search for.");
				return new Phrase(field, words);
			}
		}
	}
}
