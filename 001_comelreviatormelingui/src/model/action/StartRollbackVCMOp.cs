/*
 * Opens a rollback view-compare-merge session for a single selected, committed change package.
 * isEnabled and performAction share getSelectedChangePackage. When another user holds the lock,
 * performAction asks for confirmation before the session is created and shown.
 */
using System;

namespace com.elrevia.tormelin.gui.model.action
{
	using System.Runtime.CompilerServices;

	public class StartRollbackVCMOp : Operation
    {
        public StartRollbackVCMOp() {
        }
        public override String getID() => "tormelin.vcmsession.start";

        public override void  performAction(Object source, ErrorHandler handler) {
            StartRollbackVCMOp op = this;
            com.tormelin.ChangePackage
                cp = op.getSelectedChangePackage(source);
            TormeLinDesktop
                desktop = DialogUtils.getDesktop(source);

            if (desktop != null) {
                // When the package is locked by someone else, the locker's name is put into a
                // resource message. Cancelling that question ends the action before any session is
                // made.
                if (cp != null && ItemLockingModel.isLockedByAnotherUser(cp)) {
                    String
                        user = cp.getLocker().getName(),
                        message = Res.formatKey(ResIDs.CP_IS_LOCKED_PROMPT_RO, new Object[] { user });

                    if (!UserInput.okCancelQuestion(handler, message)) {
                        return;
                    }
                }

                com.tormelin.viewcomparemerge.Session
                    session = com.tormelin.viewcomparemerge.Session.forRollback(cp);
                // No earlier session exists here, so null is passed as the old one, unlike
                // RestartVCMOp, which passes the session from before its restart.
                DialogUtils.createVCMView(session, null, desktop, handler);

                if (cp != null) {
                    TormeLinLogger.getDefaultLogger().logMessage(getID() + " " + cp.getDisplayName());
                }
            }
        }

        /// <summary>
        /// Same rule as in RestartVCMOp: exactly one member must be selected and it must be a
        /// ChangePackage, otherwise the result is null.
        /// </summary>
        private com.tormelin.ChangePackage getSelectedChangePackage(Object source) {
            if (source is ItemContainer) {
                ItemContainer
                    ic = (ItemContainer)source;
                IViewMembers
                    items = ic.getSelectedItems();

                if (items.size() == 1) {
                    com.tormelin.ViewMember
                        vm = items.getAt(0);

                    if (vm is com.tormelin.ChangePackage) {
                        return (com.tormelin.ChangePackage)vm;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Enabled only for exactly one selected ChangePackage that is committed, the reverse of
        /// RestartVCMOp, which requires one that is not committed.
        /// </summary>
        public override bool isEnabled(Object source, ErrorHandler handler) {
            StartRollbackVCMOp op = this;
            com.tormelin.ChangePackage
                cp = op.getSelectedChangePackage(source);

            if (cp != null && cp.isCommitted()) {
                return true;
            }

            return false;
        }
    }
}
