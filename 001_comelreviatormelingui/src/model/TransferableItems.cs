/*
 * Wraps a list of view members for transfer, and at construction stores plain-text and HTML
 * renderings of their URLs in the base TransferableObject. getItemURL gives a file URL for new
 * files and folders, or an application URL for saved items. The link label comes from the type's
 * display template, or the primary display when the template is blank.
 */
using System;

namespace com.elrevia.tormelin.gui.model
{
	
	using System.IO;
	
	
	public class TransferableItems:TransferableObject
	{
		private IViewMembers m_items;

		
		/// <summary>
		/// The list serves as both the transfer source and the items to render.
		/// </summary>
		public TransferableItems(IViewMembers list):this(list, list)
		{
		}

		
		public TransferableItems(Object clipobject, IViewMembers list):base(clipobject)
		{
			m_items = null;
			m_items = list;
			try
			{
				// Text is built once here, so later changes to the list are not reflected.
				setupTextRepresentation();
			}
			catch (IOException)
			{
			}
		}

		
		public static String getItemURLDisplayName(com.tormelin.ViewMember item, com.tormelin.TormeLinClientOptions opts)
		{
			ItemDetailsHtmlModel model = new ItemDetailsHtmlModel();
			return getItemDisplay(opts, model, item);
		}

		/// <summary>
		/// New items that are neither files nor folders get null, and setupTextRepresentation then
		/// skips them.
		/// </summary>
		public static String getItemURL(com.tormelin.ViewMember item, com.tormelin.TormeLinClientOptions opts)
		{
			String s = null;
			com.tormelin.Type type = ((com.tormelin.TypedResource) item).getType();
			if (((com.tormelin.TypedResource) item).isNew())
			{
				if (SDKTypeUtils.isFile(type))
				{
					com.tormelin.File f = (com.tormelin.File) item;
					s = toURL(new FileInfo(f.getFullName()));
				}
				else if (SDKTypeUtils.isFolder(type))
				{
					com.tormelin.Folder f = (com.tormelin.Folder) item;
					s = toURL(new FileInfo(f.getPath()));
				}
			}
			else
			{
				bool useIdBasedURLs = ExtraPersonalOptions.getUseIdBasedURLs(opts, type, true);
				com.tormelin.Application app = ServerConnectionsModel.getDefault().getApplication();
				s = app.toTormeLinURL(item, useIdBasedURLs, false);
			}
			return s;
		}
		
		
		private void  setupTextRepresentation()
		{
			if (m_items == null)
				return ;
			int numberOfItems = m_items.size();
			System.Text.StringBuilder plainbuf = new System.Text.StringBuilder();
			System.Text.StringBuilder htmlbuf = new System.Text.StringBuilder();
			String eol = com.tormelin.util.Platform.getEOL();
			bool firstLine = true;
			com.tormelin.TormeLinClientOptions opts = com.tormelin.TormeLinClientOptions.getDefault();
			opts.reloadIfNeeded();
			// Items without a URL are skipped, and separators go only between written entries. For
			// three items whose middle one has no URL, the plain text is url1, EOL, url3. An empty
			// list still stores empty strings for both subtypes.
			for (int ii = 0; ii < numberOfItems; ii++)
			{
				com.tormelin.ViewMember item = m_items.getAt(ii);
				String s = getItemURL(item, opts);
				String display = getItemURLDisplayName(item, opts);
				if (s != null)
				{
					if (!firstLine)
					{
						plainbuf.Append(eol);
						htmlbuf.Append("<br>");
					}
					firstLine = false;
					plainbuf.Append(s);
					// The display text and the URL are HTML-escaped.
					System.String oneItem = "<a href=\"" + System.Net.WebUtility.HtmlEncode(s) + "\">" + com.elrevia.tormelin.gui.util.HTMLUtils.escape(display) + "</a>";
					htmlbuf.Append(oneItem);
				}
			}
			setTextRepresentation("plain", plainbuf.ToString());
			setTextRepresentation("html", htmlbuf.ToString());
		}
		
		private static System.String toURL(FileInfo file)
		{
			System.String path = file.FullName;
			bool isDir = System.IO.Directory.Exists(file.FullName);
			System.String urlPath = path;
			if (System.IO.Path.DirectorySeparatorChar != '/')
				urlPath = urlPath.Replace(System.IO.Path.DirectorySeparatorChar, '/');
			if (!(new System.Text.RegularExpressions.Regex("^" + "/")).IsMatch(urlPath))
				urlPath = '/' + urlPath;
			if (!(new System.Text.RegularExpressions.Regex("" + "/" + "$")).IsMatch(urlPath))
			{
				if (isDir)
					urlPath = urlPath + '/';
			}
			return "file://" + urlPath;
		}
		

		/// <summary>
		/// A null or blank template falls back to the item's primary display name.
		/// </summary>
		private static System.String getItemDisplay(com.tormelin.TormeLinClientOptions opts, ItemDetailsHtmlModel model, com.tormelin.ViewMember item)
		{
			System.String tmpl = ExtraPersonalOptions.getItemURLDisplayTemplate(opts, ((com.tormelin.TypedResource) item).getType());
			if (tmpl == null || tmpl.Trim().Length == 0)
				return SDKDisplayNames.getItemPrimaryDisplay(item);
			return model.generateItemText(item, tmpl, false);
		}
	}
}
