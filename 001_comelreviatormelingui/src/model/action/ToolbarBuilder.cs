/*
 * Builds toolbars as named sub-bars. startSubBar and endSubBar bracket each sub-bar, named by the
 * string constants here. Buttons, toggles, menu buttons, separators, a filter chooser, search
 * fields and custom components are added in between.
 */
using System;
using com.elrevia.tormelin.gui.view;

namespace com.elrevia.tormelin.gui.model.action {
	/** @\*promote\**/
	public interface ToolbarBuilder {
		/// <summary>
		/// Sub-bar identifiers for startSubBar, removeSubBar and containsSubBar; each string acts
		/// as the key for one sub-bar.
		/// </summary>
		public const String PROJECT_IDENTIFIER = "ProjectIdentifier";
		public const String ITEM_IDENTIFIER = "ItemIdentifier";
		public const String CHART_IDENTIFIER = "ChartIdentifier";
		public const String EMBEDDED_EDITOR_IDENTIFIER = "EmbeddedEditorIdentifier";
		public const String PERSPECTIVE_IDENTIFIER = "PerspectiveIdentifier";
		public const String CHANGE_PACKAGE_IDENTIFIER = "ChangePackageIdentifier";
		public const String CP_DETAILS_IDENTIFIER = "CPDetailsIdentifier";
        void startSubBar(String identifier);
		void endSubBar();
		void removeSubBar(String identifier);
        bool containsSubBar(String identifier);
		void addButton(ActionInfo name, Shortcut shortcut, IconInfo icon, Operation op);
		void addToggleButton(ActionInfo name, Shortcut shortcut, IconInfo icon, ToggleOperation op);
		/// <summary>
		/// A link toggle takes two operations, one that creates the link and one that completes it.
		/// </summary>
		void addLinkToggleButton(ActionInfo name, Shortcut shortcut, IconInfo icon, LinkCreateOp createOp, LinkCompleteOp completeOp);
		void addFilterChooser();
		void addMenuButton(ActionInfo name, Shortcut shortcut, Operation op, IToolbarMenuContext menuContext);
		void addSeparator();
		void addCustomComponent(Object component);
		void setContext(Object context);
        void addSearchField(String identifier, Operation op, ViewPerspectiveContext cxt, String searchHintText);
	}
}
