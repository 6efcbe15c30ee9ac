/*
 * Hands out the embedded editor button icons (compare, close all, ok, cancel, apply, reset) as
 * indexes 0 to 5 of one image file. Every call builds a new IconInfo.
 */
namespace com.elrevia.tormelin.gui.view {
	public class EmbeddedEditorIcons {
		const string EMBEDDED_EDITOR_ICONS_FILE = "embeddededitoricons.gif";

		public static IconInfo getCompareIcon() => new IconInfo(EMBEDDED_EDITOR_ICONS_FILE, 0);

		public static IconInfo getCloseAllIcon() => new IconInfo(EMBEDDED_EDITOR_ICONS_FILE, 1);

		public static IconInfo getOkIcon() => new IconInfo(EMBEDDED_EDITOR_ICONS_FILE, 2);

		public static IconInfo getCancelIcon() => new IconInfo(EMBEDDED_EDITOR_ICONS_FILE, 3);

		public static IconInfo getApplyIcon() => new IconInfo(EMBEDDED_EDITOR_ICONS_FILE, 4);

		public static IconInfo getResetIcon() => new IconInfo(EMBEDDED_EDITOR_ICONS_FILE, 5);

		public EmbeddedEditorIcons() {}
	}
}
