/*
 * Edits a single Item through a Windows Forms Control: setItem binds the item, apply and reset
 * commit or discard edits, isDirty reports pending changes, and java.beans listeners hear property
 * changes.
 */
using System;
using System.Windows.Forms;
using java.beans;

namespace com.quavavio.tormelin.gui.basic
{
	/**@\*promote\**/
	public interface ItemEditor
	{
		Item getItem();
		void setItem(Item item);
		Control getComponent();
		bool apply();
		void reset();
		bool isDirty();
		void addPropertyChangeListener(PropertyChangeListener listener);
		void addPropertyChangeListener(String propertyName, PropertyChangeListener listener);
		void removePropertyChangeListener(PropertyChangeListener listener);
		void removePropertyChangeListener(String propertyName, PropertyChangeListener listener);
		void setReadOnly(bool @readonly);
		bool isReadOnly();
	}
}
