/*
 * Edits a folder's working-directory settings and its user visibility. setFolder must be called
 * first: it records whether an alternate path fragment existed and what it was, and
 * updateWorkingDirs compares the caller's choices against that record. Alternate paths are written
 * to the default TormeLinClientOptions and saved, per view for a root folder and per folder
 * otherwise. The default path fragment is set on the folder itself, and only that change is
 * reported through the return value.
 */
using System;
using com.elrevia.tormelin.gui.util;
using com.elrevia.tormelin.gui.view;
using com.tormelin;

using Folder = com.tormelin.Folder;
using File = com.tormelin.File;

namespace com.elrevia.tormelin.gui.model
{
	
	public class FolderPropertiesModel
	{
        private const System.String EMPTY = "";
		
		
		private Folder m_folder;
	  
	  // original alt settings
	  private bool m_wasAltSpecified;
		private System.String m_wasAltValue;
		
		public FolderPropertiesModel()
		{
			this.m_wasAltSpecified = false;
			this.m_wasAltValue = null;
		}
		
		public virtual void  setFolder(Folder folder)
		{
			this.m_folder = folder;
			this.m_wasAltSpecified = folder.getAlternatePathFragment() != null;
			this.m_wasAltValue = folder.getAlternatePathFragment();
		}
		
		public virtual Folder getFolder()
		{
			return m_folder;
        }

        /// <summary>
        /// Returns true only when the default path fragment changed; alternate-path changes go to
        /// the options and return false. A disembodied folder is left untouched. If an alternate
        /// existed and is kept, it is rewritten only when the text differs. If it existed and is
        /// cleared, it is disabled and the default is then compared. If it did not exist, it is
        /// enabled when requested; otherwise only the default is compared.
        /// </summary>
        public virtual bool updateWorkingDirs(bool setAlternate, System.String alternate, System.String def)
        {
            if (m_folder.isDisembodied())
                return false;
            bool dirty = false;
            if (m_wasAltSpecified)
            {
                if (setAlternate)
                {
                    // alternate is dereferenced here, so it must be non-null whenever setAlternate
                    // is true and an alternate already existed.
                    if (!alternate.Equals(m_wasAltValue))
                        this.setAlternate(alternate, true);
                }
                else
                {
                    this.setAlternate(null, false);
                    if (!m_folder.isDisembodied() && !m_folder.getDefaultPathFragment().Equals(def))
                    {
                        m_folder.setDefaultPathFragment(def);
                        dirty = true;
                    }
                }
            }
            else if (setAlternate)
                this.setAlternate(alternate, true);
            else if (!m_folder.isDisembodied() && !def.Equals(m_folder.getDefaultPathFragment()))
            {
                m_folder.setDefaultPathFragment(def);
                dirty = true;
            }

            return dirty;
        }
		
		private void  setAlternate(System.String alternate, bool enabled)
		{
			com.tormelin.TormeLinClientOptions options = com.tormelin.TormeLinClientOptions.getDefault();
			// Options are reloaded before any change and saved at the end, so these edits are
			// applied on top of the latest stored options.
			options.reloadIfNeeded();
            // want the changes to be completely unnoted
            ItemPropertyIcons.folderStates.clear();
            // A root folder (one with no parent) stores its alternate-path settings under its
            // view; any other folder stores them under itself.
            if (m_folder.getParentFolder() == null)
			{
				options.setViewAlternatePathEnabled(m_folder.getView(), enabled);
				if (enabled)
				{
					m_folder.setAlternatePathFragment(alternate);
					options.setViewAlternatePath(m_folder.getView(), alternate);
				}
				else
					m_folder.setAlternatePathFragment(null);
			}
			else
			{
				options.setFolderAlternatePathEnabled(m_folder, enabled);
				if (enabled)
				{
					m_folder.setAlternatePathFragment(alternate);
					options.setFolderAlternatePath(m_folder, alternate);
				}
				else
					m_folder.setAlternatePathFragment(null);
			}
			options.save();
        }

        public virtual void updateUserVisible(bool setVisible)
        {
            // Options are reloaded, written and saved only when the visibility actually changes.
            if (m_folder.getUserVisible() != setVisible)
            {
                com.tormelin.TormeLinClientOptions options = com.tormelin.TormeLinClientOptions.getDefault();
                options.reloadIfNeeded();
                m_folder.setUserVisible(setVisible);
                options.setFolderUserVisible(m_folder, setVisible);
                options.save();
            }
        }
    }
}
