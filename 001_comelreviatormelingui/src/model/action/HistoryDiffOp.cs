/*
 * A history-window action that compares file contents. getValidItems splits a selection into
 * non-new files and skipped items, and isEnabled accepts one file that is neither missing nor new,
 * or two files with no unresolved merge. doBulkOperation compares a single revision with the local
 * working file, or two revisions with each other, older on the left. An IOException is rethrown
 * wrapped in NestedException.
 */
namespace com.elrevia.tormelin.gui.model.action
{
  using System;
  using com.tormelin;
  using File = com.tormelin.File;

  /**
* Action class for Diff operations.
*/
  public class HistoryDiffOp : BulkItemsOperation
  {


    /// <summary>
    /// Returns true for keepFocus.
    /// </summary>
    public override bool keepFocus() {
      return true;
    } //- keepFocus

    /**
    * Return true if the item is a file that is not new.
    */

    private bool isValid(ViewMember item)
    {
      // Valid means a non-null File that is not new.
      if (item == null) return false;
      return isNonNewFile(item);
    } //- isValid

    private bool isNonNewFile(ViewMember item)
    {
      if (item == null) return false;
      return !(((TypedResource) item).isNew()) && ((TypedResource) item) is File;
    }

    /**
    * Return the id of this operation.
    */
    public override System.String getID()
    {
      return "tormelin.history.comparecontents"; //$NON-NLS-1$
    }

    [com.ms.vjsharp.cor.JavaFlags(4)]
    public override IViewMembers getValidItems(IViewMembers list, ViewMemberList skipped) {
      // Each item goes to exactly one of the two lists: valid is returned, the rest are added to
      // the caller's skipped list.
      HistoryDiffOp op = this;
      ViewMemberList valid = new ViewMemberList();
      int count = list.size();
      for (int i = 0; i < count; i++) {
        com.tormelin.ViewMember item = list.getAt(i);
        if (op.isValid(item)) {
          ((TormeLinCollection) valid).add((Object) item);
        }
        else {
          ((TormeLinCollection) skipped).add((Object) item);
        }
      } //- for list.size()
      return valid;
    }

    [com.ms.vjsharp.cor.JavaFlags(4)]
    public override bool isEnabled(IViewMembers list) {
      // A null list, or any size other than one or two, is disabled.
      if (list == null) return false;
      int size = list.size();
      if (size == 1) {
        ViewMember vm = list.getAt(0);
        if ((vm is com.tormelin.File)) {
          com.tormelin.File file = (com.tormelin.File) vm;
          try {
            int statusID = file.getStatus().getID();
            // One file qualifies unless its status is MISSING or NEW; a status that cannot be read
            // disables the action.
            return !((statusID == com.tormelin.File.Status.MISSING.getID()) || (statusID == com.tormelin.File.Status.NEW.getID()));
          }
          catch (java.io.IOException)
          {
            return false;
          }
        }
        else {
          return false;
        }
      }
      else if (list.size() == 2) {

        // Two items must both be files, and neither may have an unresolved merge.
        return ((list.getAt(0) is com.tormelin.File)
            && ((list.getAt(1) is com.tormelin.File)
            && (!(FileUtils.isUnresolvedMerge((com.tormelin.File) list.getAt(0))))
            && (!(FileUtils.isUnresolvedMerge((com.tormelin.File) list.getAt(1))))));
      }
      else {
        return false;
      }
    } //- isEnabled

    [com.ms.vjsharp.cor.JavaFlags(4)]
    public override bool doBulkOperation(ItemContainer container, IViewMembers validItems, ErrorHandler h) {
      try {
        // Outside a history window nothing is compared and false is returned.
        if (!(container is IItemHistory)) return false;
        com.elrevia.tormelin.gui.model.IItemHistory hw = (com.elrevia.tormelin.gui.model.IItemHistory) container;
        com.tormelin.File sourceItem = null;
        com.tormelin.File targetItem = null;
        int validItemsSize = validItems.size();
        switch (validItemsSize) {
          case 1: {
                    // One selected revision is compared with the local copy of the window's source
                    // item, which must exist on disk.
                    sourceItem = (com.tormelin.File) hw.getSourceItem();
                    targetItem = (com.tormelin.File) validItems.getAt(0);
            int statusID = sourceItem.getStatus().getID();
            if (statusID == com.tormelin.File.Status.MISSING.getID()) {
              return false;
            } //- if missing, can't compare
                    // The last argument is true when a client auto-EOL setting exists.
                    m_context.diffLocalRemote(this, h, new java.io.File(sourceItem.getFullName()), targetItem, (FileUtils.getClientAutoEOL() != null) ? true : false);
            return true;
          }
          case 2: {
                    // Swaps when the second row is newer; for example modified times 45000.5 and
                    // 44999.0 swap so the 44999.0 revision is on the left.
                    sourceItem = (com.tormelin.File) validItems.getAt(1);
                    targetItem = (com.tormelin.File) validItems.getAt(0);

                    // Putting the older item on the left
                    if (sourceItem.getModifiedTime().toOATime() > targetItem.getModifiedTime().toOATime()) {
                      com.tormelin.File src = sourceItem;
                      sourceItem = targetItem;
                      targetItem = src;
                    }
                    m_context.diffRemote(this, h, sourceItem, targetItem, (FileUtils.getClientAutoEOL() != null) ? true : false);
            return true;
          }
          default: { return false; }
        } //- switch validItems
      }
      catch (java.io.IOException io) {
        // The IOException is wrapped so it leaves as a NestedException.
        throw new NestedException(io);
      }
    } //- doBulkOperation

    [com.ms.vjsharp.cor.JavaFlags(4)]
    public override IViewMembers[] segregate(IViewMembers selection) {
      IViewMembers[] components = new IViewMembers[1];
      // The whole selection is one group, so both rows of a pair reach one doBulkOperation call.
      components[0] = selection;
      return components;
    } //- segregate

  }

}
