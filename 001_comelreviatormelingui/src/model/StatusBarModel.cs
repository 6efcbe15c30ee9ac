/*
 * Builds the text and tooltips for status bar panes: server release, view configuration, locale,
 * and the process item of a view. The process item lookup is cached in static fields shared by
 * every caller. Each of the three process item getters first calls cacheProcessItemName. That
 * method rebuilds only when the cache flag is cleared, when the client options file's modification
 * time changes, or when the view's current process item and class IDs differ from the cached ones.
 * clearProcessItemCache forces the next call to rebuild, and a null view resets all cached values
 * to empty ones.
 */
using System;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;

namespace com.elrevia.tormelin.gui.model {
	
	
	/// <summary> StatusBarModel provides utility/wrapper methods for places where the StatusBar needs
	/// information.
	/// </summary>
	public class StatusBarModel {
        /// <summary>
        /// we used to use a blank string, but the status bar font can't even display
        /// a blank string, so the Status Bar grew in height.
        /// </summary>
		private const System.String EMPTY = " ";
		private const System.String EMPTY_STRING = "";

		/// <summary>
		/// False makes the next non-null cacheProcessItemName call rebuild. It is set true after
		/// each rebuild and cleared by clearProcessItemCache or by a null view.
		/// </summary>
		private static bool m_processItemCached = false;
		/// <summary>
		/// Modification time of the client options file taken at the last rebuild. A different
		/// value on a later call triggers a rebuild.
		/// </summary>
		private static long m_clientOptionsTimeStamp;
		/// <summary>
		/// Together with m_processClassID, -1 marks that no process item is cached. These are
		/// compared against the view's current IDs to detect a row change.
		/// </summary>
		private static int m_processItemID = - 1;
		private static int m_processClassID = - 1;
		private static System.String m_processItemName;
		private static System.String m_processToolTip;
		private static com.tormelin.Item m_processItem;
		
		/// <summary>
		/// A null server gives the single-space EMPTY, as the other text getters do. Otherwise the
		/// server build is formatted through a resource key.
		/// </summary>
		public static System.String getFormattedServerRelease(com.tormelin.Server server) {
			if (server == null)
				return StatusBarModel.EMPTY;

			System.Object[] tempObject;
			tempObject = new System.Object[] {server.getServerBuild()};
			return Res.formatKey(ResIDs.STATUS_BAR_SERVER_RELEASE_DISPLAY, tempObject);
		}

		/// <summary>
		/// Returns null for a null server, where the text getter above returns EMPTY.
		/// </summary>
		public static System.String getServerReleaseToolTip(com.tormelin.Server server) {
			if (server == null)
				return null;
			
			return server.getServerBuildDescription();
		}
		
		/// <summary>
		/// Returns the default client options file's lastModified, or 0 when getDefaultFile throws
		/// IOException. java.io.File also reports 0 for a missing file, and 0 is then compared like
		/// any other timestamp.
		/// </summary>
		private static long getClientOptionsTimeStamp() {
			try {
				java.io.File file = com.tormelin.TormeLinClientOptions.getDefaultFile();
				return file.lastModified();
			}
			catch (java.io.IOException ignore) {
			}
			return 0;
		}
		
		/// <summary>
		/// Checks the configuration kinds in a fixed order (tip, time, label, promotion state), and
		/// the first match wins. A configuration matching none of them, or any exception thrown
		/// while building the text, falls through to the server error text.
		/// </summary>
		public static System.String getViewConfigText(com.tormelin.View view) {
			if (view == null)
				return StatusBarModel.EMPTY;
			
			com.tormelin.ViewConfiguration vc = view.getConfiguration();
			try {
				if (vc.isTip()) {
					// Read-only views and recycle bins both get the read-only "current" text,
					// while other tip views get the plain one.
					if (view.isReadOnly() || view is com.tormelin.RecycleBin)
						return Res.getString((System.String) ResIDs.STATUS_BAR_RO_VIEW_CURRENT);
					else
						return Res.getString((System.String) ResIDs.STATUS_BAR_VIEW_CURRENT);
				}
				else if (vc.isTimeBased()) {
					
					System.Object[] tempObject2;
					tempObject2 = new System.Object[] {SDKDisplayNames.getTimeDisplay(vc.getTime())};
					return Res.formatKey((System.String) ResIDs.STATUS_BAR_RO_VIEW_AS_OF_DATE, tempObject2);
				}
				else if (vc.isLabelBased()) {
					int labelID = vc.getLabel().getID();
					com.tormelin.Type type = view.getServer().getTypes().LABEL;
					com.tormelin.Catalog catalog = type.getCatalog();
					// The catalog is refreshed for this one label ID just before the display name
					// is read from it. The promotion state branch below does the same.
					catalog.refreshIDs(new int[]{labelID});
					System.String labelName = SDKDisplayNames.getFromCatalog(labelID, type, false);
					
					System.Object[] tempObject3;
					tempObject3 = new System.Object[] {labelName};
					return Res.formatKey((System.String) ResIDs.STATUS_BAR_RO_VIEW_AS_OF_LABEL, tempObject3);
				}
				else if (vc.isPromotionStateBased()) {
					int psID = vc.getPromotionState().getID();
					com.tormelin.Type type = view.getServer().getTypes().PROMOTION_STATE;
					com.tormelin.Catalog catalog = type.getCatalog();
					catalog.refreshIDs(new int[]{psID});
					System.String psName = SDKDisplayNames.getFromCatalog(psID, type, false);
					
					System.Object[] tempObject4;
					tempObject4 = new System.Object[] {psName};
					return Res.formatKey((System.String) ResIDs.STATUS_BAR_RO_VIEW_AS_OF_PROMOTION_STATE, tempObject4);
				}
			}
			catch (System.Exception exx) {
			}
			return Res.getString((System.String) ResIDs.STATUS_BAR_SERVER_ERROR);
		}
		
		/// <summary>
		/// Each getter runs the cache check first, so the returned field matches the given view. A
		/// null view yields EMPTY text, an empty tooltip and a null item.
		/// </summary>
		public static System.String getProcessItemText(com.tormelin.View view) {
			cacheProcessItemName(view);
			return m_processItemName;
		}

		public static System.String getProcessItemToolTip(com.tormelin.View view) {
			cacheProcessItemName(view);
			return m_processToolTip;
		}
		
		public static com.tormelin.Item getProcessItem(com.tormelin.View view) {
			cacheProcessItemName(view);
			return m_processItem;
		}
		
		public static System.String getLocaleText() {
			java.util.Locale locale = java.util.Locale.getDefault();
			// The language code is upper-cased, so a default locale with language "en" shows "EN".
			return StringImpl.toUpperCase(locale.getLanguage());
		}

		public static System.String getLocaleToolTip() {
			java.util.Locale locale = java.util.Locale.getDefault();
			return locale.getDisplayName();
		}
		
		public static void  clearProcessItemCache() {
			// Only the flag is reset. The old fields stay until the next cacheProcessItemName call
			// rebuilds them before any getter reads them.
			m_processItemCached = false;
		}
		
		/// <summary>
		/// At some point, we noticed that Status Bar work was taking too long because
		/// change request row string was refetched once per second.
		/// This checks to make sure that the current row is still the same, and that the
		/// client options haven't changed, so that we can avoid expensive recalculating.
		/// </summary>
		public static void cacheProcessItemName(com.tormelin.View view) {
			if (view == null) {
				m_processItemCached = false;
				m_processItemID = -1;
				m_processClassID = -1;
				m_processItemName = EMPTY;
				m_processToolTip = EMPTY_STRING;
				m_processItem = null;
			}
			else {
				bool rebuild = false;
				// The timestamp is read on every non-null call, even when the cache is valid, so
				// an edited options file is noticed on the next call.
				long timestamp = getClientOptionsTimeStamp();
				
				if (m_processItemCached == false)
					rebuild = true;
				else if (m_clientOptionsTimeStamp != timestamp)
					rebuild = true;
				else {
					// If TypeNotFoundException is thrown here, rebuild stays false and the cached
					// values are kept.
					try {
						int itemID = ProcessItem.getProcessItemID(view);
						int classID = ProcessItem.getProcessClassID(view);
						
						// A rebuild happens when either ID differs. For example, cached 12/3
						// against a view now at 12/4 rebuilds.
						rebuild = ! ((itemID == m_processItemID && classID == m_processClassID) ? true : false);
					}
					catch (com.tormelin.exceptions.TypeNotFoundException tnfe) {
					}
				}

				if (rebuild) {
					com.tormelin.Item it = null;
					try {
						// A TypeNotFoundException leaves it null, which is handled like having no
						// process item.
						it = ProcessItem.getProcessItem(view);
					}
					catch (com.tormelin.exceptions.TypeNotFoundException tnfe) {
					}
					m_processItem = it;
					
					// The flag and timestamp are set even when no item was found. That empty
					// result is then cached, and later calls compare the view against -1 IDs.
					m_processItemCached = true;
					m_clientOptionsTimeStamp = timestamp;
					
					if (it == null) {
						m_processItemID = -1;
						m_processClassID = -1;
						m_processItemName = EMPTY;
						m_processToolTip = EMPTY_STRING;
					}
					else {
						m_processItemID = it.getItemID();
						m_processClassID = ((com.tormelin.TypedResource) it).getType().getClassID();
						m_processItemName = ProcessItem.getProcessItemName(it);
						m_processToolTip = ProcessItem.getProcessItemDisplay(it, view);
					}
				}
			}
		}
        [JavaFlags(4227077),JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
        public virtual  object MemberwiseClone()
        {
            com.ms.vjsharp.lang.ObjectImpl.clone(this);
            return base.MemberwiseClone();
        }
        [JavaFlags(4227073)]
        public override  string ToString()
        {
            return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
        }

	}
}
