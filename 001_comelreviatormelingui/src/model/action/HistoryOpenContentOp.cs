/*
 * A history-window action that opens one file revision in the program the system assigns to it.
 * performSingleItemAction creates a temporary file whose name is built from the file name and its
 * revision, writes the revision there through a forced CheckoutManager run that leaves the working
 * file's status unchanged, and launches that file. The temporary file is marked for deletion when
 * the process exits. isEnabled accepts exactly one selected File with no unresolved merge.
 */
namespace com.elrevia.tormelin.gui.model.action
{
  using System;
  using com.tormelin;
  using com.elrevia.tormelin.gui.util;
  using com.elrevia.tormelin.gui.view;

    /**
    * Action class for opening the content of a file revision.
    */
    public class HistoryOpenContentOp : MultiItemsOperation
    {
        private const String EMPTY = "";       //$NON-NLS-1$
        /// <summary>
        /// The two characters used by getTempFileName and getTempFileExtension to build the
        /// temporary file name.
        /// </summary>
        private const char UNDER_SCORE = '_';  //$NON-NLS-1$
        private const char DOT = '.';          //$NON-NLS-1$


        public HistoryOpenContentOp()
        {
        }

        [com.ms.vjsharp.cor.JavaFlags(4)]
        public override bool isEnabledForROView()
        {
            return true;
        }

        [com.ms.vjsharp.cor.JavaFlags(4)]
        public override bool isItemEnabled(com.tormelin.ViewMember item)
        {
            // Only a File that is not new qualifies.
            if (((com.tormelin.TypedResource)item).isNew())
                return false;

            if (!(item is com.tormelin.File))
                return false;

            return true;
        } //- isItemEnabled

        /**
        * Return the id of this operation.
        */
        public override System.String getID()
        {
            return "tormelin.history.opencontent"; //$NON-NLS-1$
        }

        [com.ms.vjsharp.cor.JavaFlags(4)]
        public override System.String getSkippedMessage()
        {
            return null;
        } //- getSkippedMessage

        /**
        * Return the operation name.
        */
        public override System.String getOperationDisplayName()
        {
            return EMPTY; //$NON-NLS-1$
        } //- getOperationDisplayName

        /**
        * Return the display name of the item.
        */
        public override System.String getItemDisplayName(com.tormelin.ViewMember item)
        {
            return item.ToString();
        } //- getItemDisplayName

        [com.ms.vjsharp.cor.JavaFlags(4)]
        public override bool actionStarted(com.elrevia.tormelin.gui.model.ItemContainer c, com.elrevia.tormelin.gui.model.ErrorHandler h)
        {
            return true;
        }

        [com.ms.vjsharp.cor.JavaFlags(4)]
        public override void actionEnded(com.elrevia.tormelin.gui.model.ItemContainer c, com.elrevia.tormelin.gui.model.action.PostItemsOpEvent @event, com.elrevia.tormelin.gui.model.ErrorHandler h)
        {
        }

        [com.ms.vjsharp.cor.JavaFlags(4)]
        public override bool isEnabled(com.elrevia.tormelin.gui.model.ItemContainer c, com.elrevia.tormelin.gui.model.ErrorHandler h)
        {
            IViewMembers list = c.getSelectedItems();
            if (c.getSelectedItems().size() == 1)
            {
                com.tormelin.ViewMember vm = list.getAt(0);
                // A single selected File qualifies unless it has an unresolved merge; any other
                // selection size is disabled.
                return (vm is com.tormelin.File) && !FileUtils.isUnresolvedMerge((com.tormelin.File)vm);
            }
            else {
                return false;
            }
        } //- isEnabled

        [com.ms.vjsharp.cor.JavaFlags(4)]
        public override int performSingleItemAction(com.tormelin.ViewMember item, bool last, com.elrevia.tormelin.gui.model.ItemContainer container, com.elrevia.tormelin.gui.model.action.OperationControl progress, com.elrevia.tormelin.gui.model.ErrorHandler h)
        {
            try
            {
                // Returns 1 when the item is not a File, before any temporary file is made.
                if (item == null || !(item is com.tormelin.File)) return 1;
                com.tormelin.File theItem = (com.tormelin.File)item;
                java.io.File openfile;

                // The name and extension helpers below give the temporary file's prefix and
                // suffix; deleteOnExit removes it when the process exits.
                openfile = new java.io.File(com.elrevia.tormelin.gui.util.RuntimeEnvironment.createTempFile(getTempFileName(theItem), getTempFileExtension(theItem)));
                openfile.deleteOnExit();


                // When checking out, do fix EOLs if needed. Optionally
                String eol = FileUtils.getClientAutoEOL();
                CheckoutOptions options =
                    new CheckoutOptions(theItem.getView());
                options.setLockType(ViewMember.LockType.UNCHANGED);
                // The written copy gets the current time as its timestamp, regardless of the
                // client setting History Check Out reads.
                options.setTimeStampNow(true);
                options.setEOLFormat(eol == null ? null : com.tormelin.File.EOLFormat.PLATFORM);
                FileUtils.setCheckoutEOLChars(options, eol);
                // Status is not updated because only a temporary copy is written; force lets the
                // write go to a path that may already exist.
                options.setUpdateStatus(false);
                options.setForceCheckout(true);
                CheckoutManager cm = theItem.getView().createCheckoutManager();
                cm.setOptions(options);
                // checkoutTo writes to the temporary file rather than to the file's own location.
                cm.checkoutTo(theItem, openfile);
                cm.commit();
                // New revision checked out, update folder icons
                com.elrevia.tormelin.gui.view.ItemPropertyIcons.folderStates.clear();
                // History properties are cleared before launching, so a launch failure does not
                // leave them stale.
                SDKDisplayNames.clearHistoryClientProperties();

                //now open the temporary file with its default program
                com.elrevia.tormelin.gui.util.RuntimeEnvironment.launchFile(openfile, h);

                return OperationComponent.END;

            }
            catch (java.io.IOException io)
            {
                if (h != null)
                    m_context.showError(io);
                // IOException is shown only when a handler exists, and the item ends with 1.
                return 1;
            }
        } //- performSingleItemAction

        private String getTempFileExtension(com.tormelin.File stFile)
        {
            String result = stFile.getExtension();
            // A non-empty extension gets a leading dot, "txt" giving ".txt"; an empty one stays
            // empty.
            if (result.Length > 0) result = DOT + result;
            return result;
        }

        private String getTempFileName(com.tormelin.File stFile)
        {
            String name = stFile.getName();
            // Every dot in the revision becomes an underscore, "1.12" giving "1_12".
            String version = stFile.getDotNotation().ToString().Replace(DOT, UNDER_SCORE);

            // Cut the name off at its first ., if any
            if (name.IndexOf(DOT) >= 0)
                name = name.Substring(0, name.IndexOf(DOT));
            // The name is cut at its first dot, so "report.final.txt" at revision 1.12 gives the
            // prefix "report_1_12_".
            return name + UNDER_SCORE + version + UNDER_SCORE;
        }

        [com.ms.vjsharp.cor.JavaFlags(4)]
        public override bool useProgressDialog()
        {
            // Returns false for useProgressDialog.
            return false;
        } //- useProgressDialog
    }
}
