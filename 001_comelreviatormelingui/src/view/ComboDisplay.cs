/*
 * Wraps one object for a combo box so that its shown text comes from ToString, which picks a
 * readable name by the object's type.
 */
using System;

namespace com.elrevia.tormelin.gui.view {
	public class ComboDisplay {
		const string EMPTY = "";
		Object m_object;
		public ComboDisplay(Object @object) {
		m_object = null;
			m_object = @object;
		}

		public virtual Object getObject() => m_object;


	public override string ToString()
	{
		// A null object shows as an empty string. Promotion states and labels show their name,
		// properties show their display name, and anything else shows its own ToString.
		if (m_object != null)
		{
			if (m_object is com.tormelin.PromotionState) return ((com.tormelin.PromotionState)m_object).getName();

			if (m_object is com.tormelin.Label) return ((com.tormelin.Label)m_object).getName();

			if (m_object is com.tormelin.Property) return ((com.tormelin.Property)m_object).getDisplayName();

			return m_object.ToString();
		}
		else
		{
			return EMPTY;
		}
	}
	}
}
