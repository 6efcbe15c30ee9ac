// Stands in for the server SDK's server: its audit log. Each add, change, removal, move and share
// of an item is kept as an Audit item in the folder it happened in (the client's Audit tab lists
// them): the event, the item's description, object id and type ("Item", "ObjectID", "ClassName")
// and, for moves and shares, the folder ("Item 2", "ObjectID2", "ClassName2").
using com.tormelin.store;

namespace com.tormelin
{
	public partial class Audit
	{
		/// <summary>Writes an audit entry for an action on an item (not for audit entries
		/// themselves); <paramref name="other"/> is the folder a move or share went to.</summary>
		internal static void record(ViewMember item, string evt, ViewMember other)
		{
			if (!(item is Item) || item is Audit || item.m_record == null || item.isFromHistory())
				return;
			Repository r = item.repo();
			Server server = item.getServer();
			lock (Repository.sync)
			{
				int folder = item.m_record.num("Parent");
				if (folder == 0 && !(item is Folder))
					return;
				Record obj = r.create(ViewMember.OBJECT, "Audit");
				obj.set("CreatedTime", System.DateTime.UtcNow);
				obj.set("CreatedUserID", server.userID());
				obj.set(ViewMember.ORIGIN_VIEW, item.m_record.num("View"));
				obj.set(ViewMember.ROOT, obj.id);
				obj.set(ViewMember.DOT_PREFIX, "1.");
				obj.set("Event", evt);
				describe(obj, "", item);
				if (other != null)
					describe(obj, "2", other);
				r.addRevision(obj, server.userID(), null);
				Record member = r.createMember("Audit", obj);
				member.set("View", item.m_record.num("View"));
				member.set("Parent", folder == 0 ? item.m_record.id : folder);
				member.set("Object", obj.id);
				member.set("CreatedTime", System.DateTime.UtcNow);
				member.set("CreatedUserID", server.userID());
			}
		}

		private static void describe(Record obj, string n, ViewMember item)
		{
			obj.set(n.Length == 0 ? "Item" : "Item " + n, item.getDisplayName());
			obj.set("ObjectID" + n, item.getObjectID());
			obj.set("ClassName" + n, item.getType().getName());
		}
	}
}
