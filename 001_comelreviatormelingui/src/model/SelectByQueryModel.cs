/*
 * Lists a type's queries for selection. After refreshing the type's filters and queries, it puts
 * private queries first and public ones after, each group in the type's own order. A disconnected
 * server gives an empty array.
 */
using System;
namespace com.elrevia.tormelin.gui.model
{
	
	public class SelectByQueryModel
	{
		public static com.tormelin.Query[] getAllQueries(com.tormelin.Type type)
		{
			com.tormelin.Server server = type.getServer();
			if (!server.isConnected())
				return new com.tormelin.Query[0];

			type.refreshFiltersAndQueries();
			com.tormelin.Query[] pubQuerys = getQuerys(type.getQueries(), true);
			com.tormelin.Query[] prvQuerys = getQuerys(type.getQueries(), false);
			com.tormelin.Query[] result = new com.tormelin.Query[pubQuerys.Length + prvQuerys.Length];
			for (int i = 0; i < prvQuerys.Length; i++)
				result[i] = prvQuerys[i];
			for (int i = 0; i < pubQuerys.Length; i++)
				result[i + prvQuerys.Length] = pubQuerys[i];
			return result;
		}


		/// <summary>
		/// Keeps the queries whose public flag equals pub, in their original order.
		/// </summary>
		private static com.tormelin.Query[] getQuerys(com.tormelin.Query[] allQuerys, bool pub)
		{
			java.util.Vector v = new java.util.Vector();
			for (int i = 0; i < allQuerys.Length; i++)
				if (allQuerys[i].isPublic() == pub)
					v.addElement(allQuerys[i]);
			com.tormelin.Query[] querys = new com.tormelin.Query[v.size()];
			v.copyInto(querys);
			return querys;
		}
	}
}
