namespace com.elrevia.tormelin.gui.model.action
{
  using System;
  using com.tormelin;
  using com.elrevia.tormelin.gui.util;

  /**
 * Action class for selecting the change package of a file revision.
 */
  public class HistoryChangePackageRevisionOp : MultiItemsOperation
  {
    private const System.String EMPTY = ""; //$NON-NLS-1$

    /// <summary>
    /// Revisions can be looked up in read-only views too, since this action changes nothing.
    /// </summary>
    [com.ms.vjsharp.cor.JavaFlags(4)]
    public override bool isEnabledForROView() {
      return true;
    }

    [com.ms.vjsharp.cor.JavaFlags(4)]
    public override bool isItemEnabled(com.tormelin.ViewMember item) {
      // New items have no history and so no change package; only files are looked up.
      if (((TypedResource)item).isNew()) return false;
      if (!(item is com.tormelin.File)) return false;
      return true;
    } //- isItemEnabled

    /**
     * Return the id of this operation.
     */
    public override System.String getID()
    {
      return "tormelin.history.changepackagerevision"; //$NON-NLS-1$
    }

    [com.ms.vjsharp.cor.JavaFlags(4)]
    public override System.String getSkippedMessage() {
      return null;
    } //- getSkippedMessage

    /**
    * Return the operation name.
    */
    public override System.String getOperationDisplayName()
    {
      return EMPTY;
    } //- getOperationDisplayName

    /**
    * Return the display name of the item.
    */
    public override System.String getItemDisplayName(com.tormelin.ViewMember item)
    {
      return ((TypedResource)item).ToString();
    } //- getItemDisplayName

    [com.ms.vjsharp.cor.JavaFlags(4)]
    public override bool actionStarted(com.elrevia.tormelin.gui.model.ItemContainer c, com.elrevia.tormelin.gui.model.ErrorHandler h) {
      return true;
    }

    [com.ms.vjsharp.cor.JavaFlags(4)]
    public override void actionEnded(com.elrevia.tormelin.gui.model.ItemContainer c, com.elrevia.tormelin.gui.model.action.PostItemsOpEvent @event, com.elrevia.tormelin.gui.model.ErrorHandler h) {
    }

    [com.ms.vjsharp.cor.JavaFlags(4)]
    public override bool isEnabled(com.elrevia.tormelin.gui.model.ItemContainer c, com.elrevia.tormelin.gui.model.ErrorHandler h) {
      IViewMembers list = c.getSelectedItems();
      if (c.getSelectedItems().size() == 1) {
        com.tormelin.ViewMember vm = list.getAt(0);
        // Enabled only for exactly one file revision that comes from history and is not shown in a
        // merge preview.
        return (vm is com.tormelin.File) && (vm.getView() is com.tormelin.viewcomparemerge.MergePreview) == false && ((VersionedObject) vm).isFromHistory();
      } else {
        return false;
      }
    }

    [com.ms.vjsharp.cor.JavaFlags(4)]
    public override int performSingleItemAction(com.tormelin.ViewMember item, bool last, com.elrevia.tormelin.gui.model.ItemContainer container, com.elrevia.tormelin.gui.model.action.OperationControl progress, com.elrevia.tormelin.gui.model.ErrorHandler h) {
      // Returns 1 when the item is not a file or the container is not a history window.
      if (item == null || !(item is com.tormelin.File)) return 1;
      if (!(container is com.elrevia.tormelin.gui.model.IItemHistory)) return 1;
      com.elrevia.tormelin.gui.model.IItemHistory hw = (com.elrevia.tormelin.gui.model.IItemHistory)container;
      com.tormelin.File f = (com.tormelin.File)item;
      // The rows are ordered newest first, so the row after the selected one is the previous
      // revision. If the selected row is last, or is not found, f stays the selected revision and
      // only the change that produced it is searched.
      IViewMembers theEntireWindowsContents = hw.getAllItems();
      com.tormelin.ViewMember[] _items = (com.tormelin.ViewMember[])theEntireWindowsContents.toArray(new com.tormelin.ViewMember[0]);
      for (int i = 0; i < _items.Length; i++) {
        if (f == _items[i]) {
          if (i + 1 < _items.Length) {
            f = (com.tormelin.File)_items[i + 1];
            break;
          }
        }
      }

      // Fills the change package cache before any change is asked for its package.
      item.getView().getChangePackages().getCache().populate();

      //first of all, we'll search to see if the history item just after us is our changePackage source
      //remember that the latest item is on top
      com.tormelin.ChangeCollection changesColln = com.tormelin.Change.findSource(f);
      string message = null;
      com.tormelin.ChangePackage cp = null;
      com.tormelin.Change[] changes = (com.tormelin.Change[])((TormeLinCollection)changesColln).toArray(new com.tormelin.Change[0]);
      // A change matches only if it belongs to the same view and its source version equals f's dot
      // notation. The first matching change that has a package is selected, and the search stops
      // there.
      for (int i = 0; i < changes.Length; i++) {
          if (f != item && changes[i].getView()!=null) {
              if (changes[i].getView().getID() == ((com.tormelin.ViewMember)f).getView().getID()) {
                  if (changes[i].getSourceVersion().Equals(((com.tormelin.ViewMember)f).getDotNotation())) {
                      cp = changes[i].getChangePackage();
                      if (cp != null && isListed(cp)) {
                          LinkSelectItemOp.selectInView(cp, DialogUtils.getDesktop(null), this.m_context);
                          return OperationComponent.END;
                      }
                  }
              }
          }
      }

      //didn't find it as a source, so lets look for it as a destination
      if (cp == null) {
        changesColln = com.tormelin.Change.findTarget(f);
        changes = (com.tormelin.Change[])((TormeLinCollection)changesColln).toArray(new com.tormelin.Change[0]);
        for (int i = 0; i < changes.Length; i++) {
          if (changes[i].getView() != null) {
            if (changes[i].getView().getID() == ((com.tormelin.ViewMember)f).getView().getID()) {
              // Same rules as the source search, but compared against the target version.
              if (changes[i].getTargetVersion().Equals(((com.tormelin.ViewMember)f).getDotNotation())) {
                cp = changes[i].getChangePackage();
                if (cp != null && isListed(cp)) {
                  LinkSelectItemOp.selectInView(cp, DialogUtils.getDesktop(null), this.m_context);
                  return OperationComponent.END;
                }
              }
            }
          }
        }
      } //- if cp==null

      // Reached when neither search found a package the client lists. This is reported as
      // information and still ends normally.
      message = Res.getString(ResIDs.ERROR_NO_CHANGE_PACKAGE_TO_SELECT_INFO_MSG);
      m_context.showInformation(getValidHandler(progress, h), message);
      return OperationComponent.END;
    } //- performSingleItemAction

    /// <summary>
    /// A package can be shown only where the client lists its type: as a tab of the component
    /// order, which the project windows follow.
    /// </summary>
    private static bool isListed(com.tormelin.ChangePackage cp) {
      com.tormelin.Type[] listed = ComponentOrderModel.getComponentOrder(cp.getServer());
      for (int i = 0; i < listed.Length; i++) {
        if (listed[i].getName().Equals(cp.getType().getName())) return true;
      }
      return false;
    }

    [com.ms.vjsharp.cor.JavaFlags(4)]
    public override bool useProgressDialog() {
      return false;
    }
  }
}
