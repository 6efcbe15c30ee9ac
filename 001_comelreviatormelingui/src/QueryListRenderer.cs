using System;
namespace com
{
	namespace elrevia
	{
		namespace tormelin
		{
			namespace gui
			{
				/// <summary> An implementation of ListRenderer to work query icons.
				/// 
				/// 
				/// </summary>
				[com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/tormelin/gui/ListRenderer;")]
				public class QueryListRenderer : ListRenderer
				{
					public const System.String EMPTY = "";
					
					/// <summary> Default constructor</summary>
					public QueryListRenderer()
					{
					}
					
					/// <summary> Allows us to get query-specific icons, a query has two states, public
					/// or non-public.</summary>
					public virtual com.elrevia.tormelin.gui.view.IconInfo getIcon(System.Object item)
					{
						// Public and non-public queries get different icons. Anything that is not
						// a Query gets no icon.
						if (item is com.tormelin.Query)
						{
							com.tormelin.Query q = (com.tormelin.Query) item;
							if (q.isPublic())
								return com.elrevia.tormelin.gui.view.FilterQueryIcons.getPublicIcon();
							return com.elrevia.tormelin.gui.view.FilterQueryIcons.getPrivateIcon();
						}
						return null;
					}
					
					/// <summary> Renders the name of a query; anything else gets empty text.
					/// 
					/// </summary>
					/// <param name="item"> Query
					/// </param>
					/// <returns> String
					/// </returns>
					public virtual System.String getDisplayText(System.Object item)
					{
						// Anything that is not a Query renders as empty text, never null.
						if (item is com.tormelin.Query)
						{
							com.tormelin.Query q = (com.tormelin.Query) item;
							return q.getName();
						}
						return EMPTY;
					}
				}
			}
		}
	}
}
