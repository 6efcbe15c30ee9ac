/*
 * Called with a source object to initialize against.
 */
using System;

namespace com.elrevia.tormelin.gui.model {
	/** @\*promote\**/
	public interface WizardInitListener {
		void initialize(Object source);
	}
}
