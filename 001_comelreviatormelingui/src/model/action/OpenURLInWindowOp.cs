using System;
using com.tormelin;
namespace com.elrevia.tormelin.gui.model.action
{
	
	
	public class OpenURLInWindowOp:OpenURLOp
	{
		private const string EMPTY = "";
		
		public OpenURLInWindowOp(System.String url) : base(url, false)
		{
		}
		
		/// <summary> Resolves the given URL and returns the shortcut to the item at the
		/// specified URL.
		/// </summary>
		public override ShortcutContainer resolveURL(System.String url)
		{
			// Resolution always goes through the default connection model's application.
			com.tormelin.Application app = ServerConnectionsModel.getDefault().getApplication();
			object res = app.resolve(url);
			// Null means no item was found: the user is warned and callers receive null, so they
			// must handle a missing shortcut.
			if (res == null)
			{
				m_context.showWarning(Res.formatKey(ResIDs.PROBLEM_RESOLVING_URL, new System.Object[]{url, Res.getString(ResIDs.ITEM_CANNOT_BE_FOUND)}));
				return null;
			}
			return OpenURLOp.getShortcut(res);
		}
	}
}
