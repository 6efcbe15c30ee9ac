/*
 * Shows the shares of an item in a tree, building each label from the share's project, view path,
 * optional folder path, catalog name and dot notation. The ViewMember given to the constructor is
 * the item being compared against: its type feeds the catalog lookup, and its ID decides whether a
 * share node is CURRENT_REF or OTHER_REF.
 */
using System;
using com.tormelin;
using com.elrevia.tormelin.gui.model;

namespace com.elrevia.tormelin.gui.view
{
	public class ReferenceTreeView : TreeNodeView
	{
		private const String EMPTY_STRING = "";
		private const String PROJECT_DELIM = "::";
		private const String FOLDER_DELIM = "\\";
		private const String COMMA_SPACE = ", ";
		
		public static readonly String CURRENT_REF = "current";
		public static readonly String OTHER_REF = "other";
		
		private ViewMember m_itemContext;
		
		public ReferenceTreeView(ViewMember context)
		{
			m_itemContext = null;
			
			// get context to compare against
			m_itemContext = context;
		}
		
		public virtual String getText(Object userObject)
		{
			if (userObject != null && userObject is Share)
			{
				Share share = (Share) userObject;
				
				System.Text.StringBuilder buf = new System.Text.StringBuilder();
				
				// For a share in project P, view path V and folder F, the text reads like
				// P::V::F\Name, 1.2; when the folder path is null or empty, the F\ part is left
				// out.
				buf.Append(share.getProjectName());
				buf.Append(PROJECT_DELIM);
				
				buf.Append(share.getViewPath());
				buf.Append(PROJECT_DELIM);
				
				String folderPath = share.getFolderPath();
				if (folderPath != null && !folderPath.Equals(EMPTY_STRING))
				{
					buf.Append(folderPath);
					buf.Append(FOLDER_DELIM);
				}
				
				buf.Append(SDKDisplayNames.getFromCatalog(share.getObjectID(), m_itemContext.getType(), false));
				
				buf.Append(COMMA_SPACE);
				buf.Append(share.getDotNotation());
				
				if (share.isDeleted())
				{
					return Res.formatKey(ResIDs.ITEM_REFERENCE_DELETED, new Object[] {buf.ToString()});
				}
				else
				{
					return buf.ToString();
				}
			}
			
			return EMPTY_STRING;
		}
		
		public virtual bool isBold(Object userObject)
		{
			if (userObject != null && userObject is Share)
			{
				Share share = (Share) userObject;
				
				return share.isRelated();
			}
			
			return false;
		}
		
		public virtual Object getNodeType(Object userObject)
		{
			if (userObject != null && m_itemContext != null)
			{
				if (userObject is Share)
				{
					Share share = (Share) userObject;
					
					// The share's item ID property is read as a boxed Integer, unboxed, and
					// compared with the context item's ID.
					int iD = ((java.lang.Integer) share.getValue(share.getProperties().ITEM_ID)).intValue();
					if (iD != m_itemContext.getID())
						return OTHER_REF;
					else
						return CURRENT_REF;
				}
			}
			
			return null;
		}
	}
}
