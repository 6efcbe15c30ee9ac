/*
 * Holds one searchable type as fetched from the server: display name, ID and icon URL, set only by
 * the constructor and never changed afterwards. ToString returns the display name, so list
 * controls show it, while GantrySearchModel matches and saves types by the ID.
 */
namespace com.elrevia.gantry.gui.model {
    public class GantryTypeContext {
        private const string EMPTY = "";
        private string m_display;
        private string m_gantryID;
        private string m_iconURL;
        public GantryTypeContext(string displayName, string gantryID, string iconURL) {
            m_display = EMPTY;
            m_gantryID = null;
            m_iconURL = null;
            m_display = displayName;
            m_gantryID = gantryID;
            m_iconURL = iconURL;
        }
        public virtual string getDisplayName() {
            return m_display;
        }
        public virtual string getGantryID() {
            return m_gantryID;
        }
        public virtual string getIconURL() {
            return m_iconURL;
        }
        public override string ToString() {
            return getDisplayName();
        }
    }
}
