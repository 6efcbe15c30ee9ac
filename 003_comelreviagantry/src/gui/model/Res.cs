/*
 * Looks up localized UI text by the keys in ResIDs, which this class extends. The ResourceManager
 * and the resource set for the default locale's language are built once, on the first lookup, and
 * kept in static fields.
 */
namespace com.elrevia.gantry.gui.model {
    public class Res : ResIDs {
        private static System.Resources.ResourceSet resourceSet = null;
        private static System.Resources.ResourceManager manager;
        /// <summary>
        /// Uses only the language part of the Java default locale: en_US becomes en, and a locale
        /// without an underscore is used whole. tryParents is false, so this set holds only that
        /// culture's own entries.
        /// </summary>
        private static System.Resources.ResourceSet getResourceSet() {
            if (resourceSet == null) {
                Res res = new Res();
                System.Type resType = res.GetType();
                manager = new System.Resources.ResourceManager("com.elrevia.gantry.gui.model.Res", resType.Assembly);
                java.util.Locale defLoc = java.util.Locale.getDefault();
                string defLocText = defLoc.ToString();
                int underscoreIndex = com.ms.vjsharp.lang.StringImpl.indexOf(defLocText, "_");
                if (underscoreIndex >= 0) defLocText = com.ms.vjsharp.lang.StringImpl.substring(defLocText, 0, underscoreIndex);
                resourceSet = manager.GetResourceSet(new System.Globalization.CultureInfo(defLocText), true, false);
            }
            return resourceSet;
        }

        private Res() {
        }

        public static string getString(string key) {
            if (key == null) return ""; // an unassigned ResIDs key has no text
            System.Resources.ResourceSet inner = getResourceSet();
            string val = null;
            if (inner != null) val = inner.GetString(key);
            // Falls back to the manager, which searches parent cultures, and finally to the key
            // itself, so a missing entry shows its key instead of null.
            if (val == null) val = manager.GetString(key);
            if (val == null) val = key;
            return val;
        }

        public static string formatKey(string key, object[] args) {
            return java.text.MessageFormat.format(getString(key), args);
        }

        public static com.elrevia.tormelin.gui.model.action.ActionInfo getActionInfo(string key) {
            string name = getString(key);
            // The tooltip text is stored under the same key with _tooltip appended.
            string tt = getString(key + "_tooltip");
            return new com.elrevia.tormelin.gui.model.action.ActionInfo(name, tt);
        }
    }
}
