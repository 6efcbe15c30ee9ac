// Stands in for the server SDK: the client's "refresh required" questions (asked by its automatic
// refresh). A connection remembers what it last read of a project, view, folder list, item list,
// schema or filter list as a signature of the records involved (ids and change stamps); the answer
// is true when the records now give another signature, until the client reads them again.
using System.Collections;
using com.tormelin.store;

namespace com.tormelin
{
	public partial class Server
	{
		private readonly Hashtable m_readMarks = new Hashtable();

		/// <summary>Records what was read under a key.</summary>
		internal void markRead(string key, long signature)
		{
			lock (m_readMarks)
				m_readMarks[key] = signature;
		}

		/// <summary>True when the signature differs from the one last read under the key; the
		/// first question only records it.</summary>
		internal bool changedSince(string key, long signature)
		{
			lock (m_readMarks)
			{
				object last = m_readMarks[key];
				if (last == null)
					m_readMarks[key] = signature;
				return last != null && (long) last != signature;
			}
		}

		/// <summary>A signature of records: their ids and stamps (for view members, their
		/// objects' too).</summary>
		internal static long signature(Repository repo, IEnumerable records)
		{
			long h = 17;
			lock (Repository.sync)
				foreach (Record r in records)
				{
					h = h * 31 + r.id;
					h = h * 31 + r.stamp;
					if (r.kind == ViewMember.KIND)
					{
						Record obj = repo.get(r.num("Object"));
						if (obj != null)
							h = h * 31 + obj.stamp;
					}
				}
			return h;
		}
	}

	public partial class Folder
	{
		/// <summary>The member records of a type below this folder to a depth (0: this folder,
		/// -1: all below), deleted ones included; the folders walked count too.</summary>
		private ArrayList itemRecords(Item.Type type, int depth)
		{
			ArrayList result = new ArrayList();
			ArrayList level = new ArrayList();
			level.Add(m_record);
			for (int d = 0; level.Count > 0; d++)
			{
				ArrayList next = new ArrayList();
				foreach (Record f in level)
					foreach (Record m in repo().find(KIND, "Parent", f.id))
					{
						bool folder = Schema.isA(repo(), m.type, "Folder");
						if (Schema.isA(repo(), m.type, type.getName()) || folder)
							result.Add(m);
						if (folder && !m.flag("Deleted") && (depth < 0 || d < depth))
							next.Add(m);
					}
				level = next;
			}
			return result;
		}

		private string itemsKey(Item.Type type, int depth)
		{
			return "items:" + m_record.id + ":" + type.getName() + ":" + depth;
		}

		/// <summary>Records this folder's items of a type (to a depth) as read now.</summary>
		internal void markItemsRead(Item.Type type, int depth)
		{
			if (m_record != null)
				m_server.markRead(itemsKey(type, depth), Server.signature(repo(), itemRecords(type, depth)));
		}
	}
}
