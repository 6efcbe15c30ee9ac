/*
 * Combo box model for a view member's catalog value. The choices are every ID in the catalog of
 * the member's type, and each ID is shown by its catalog display name for that type. Item and
 * property can be given at construction or set later.
 */
using System;

namespace com{
	namespace elrevia{
		namespace tormelin{
			namespace gui{
				namespace model
				{
					public class BasicPropertyEditorModel : ComboPropertyEditorModel
					{
						private com.tormelin.Property m_prop;
						private com.tormelin.ViewMember m_item; // = null
						public BasicPropertyEditorModel()
						{
						}
						/// <summary>
						/// initialValue and the sort flag go to the base model; this overload
						/// passes false for sorting.
						/// </summary>
						public BasicPropertyEditorModel(com.tormelin.ViewMember item, com.tormelin.Property prop, int initialValue) : base(initialValue, false)
						{
							this.m_prop = prop;
							m_item = item;
						}
						
						public BasicPropertyEditorModel(com.tormelin.ViewMember item, com.tormelin.Property prop, int initialValue, bool sort) : base(initialValue, sort)
						{
							this.m_prop = prop;
							m_item = item;
						}
						
						public virtual void  setItem(com.tormelin.ViewMember item)
						{
							this.m_item = item;
						}
						
						public virtual void  setProperty(com.tormelin.Property prop)
						{
							this.m_prop = prop;
						}
						
						public virtual com.tormelin.Property getProperty()
						{
							return m_prop;
						}
						
						public virtual com.tormelin.ViewMember getItem()
						{
							return m_item;
						}
						public override int[] getAllPossibleValues()
						{
							// The catalog comes from the item's type, not from m_prop, so an item
							// must be set before the choices or display names are read.
							com.tormelin.Catalog catalog = m_item.getType().getCatalog();
							return catalog.getAllIDs();
						}
						
						public override System.String getValueDisplay(int value)
						{
							return SDKDisplayNames.getFromCatalog(value, m_item.getType(), false);
						}
					}
				}
			}
		}
	}
}
