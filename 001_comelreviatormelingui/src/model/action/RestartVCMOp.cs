/*
 * Restarts a view-compare-merge session for the current source, either the session behind an open
 * merge view or one built from a single selected change package. isEnabled and performAction share
 * private helpers: getSession and getChangePackage pull candidates from the source, the two
 * isRestartable overloads filter them, and the getRestartable helpers return null when a candidate
 * fails its checks. performAction tries the open session first. It falls back to the selected
 * change package only when that session is missing or fails its checks.
 */
using System;

namespace com.elrevia.tormelin.gui.model.action
{
	using System.Runtime.CompilerServices;

	public class RestartVCMOp : Operation
    {
        public override String getID() => "tormelin.vcmsession.restart";

        /// <summary>
        /// Does nothing when no desktop can be found for the source. Each branch logs the operation
        /// ID, with the session description or the package display name, only after the work has
        /// been handed to DialogUtils.
        /// </summary>
        public override void  performAction(Object source, ErrorHandler handler) {
            RestartVCMOp op = this;
            TormeLinDesktop
                desktop = DialogUtils.getDesktop(source);

            if (desktop != null) {
                com.tormelin.viewcomparemerge.Session
                    session = op.getRestartableSession(source);

                if (session != null) {
                    DialogUtils.restartVCMSession(session, desktop, handler);
                    TormeLinLogger.getDefaultLogger().logMessage(getID() + " " + session.getDescription());
                }
                else {
                    com.tormelin.ChangePackage
                        cp = op.getRestartableCP(source);

                    if (cp != null) {
                        // open() is called before restart(), so oldSession is taken ahead of the
                        // restart. createVCMView then receives the new session first and the old
                        // one second.
                        com.tormelin.ChangeSession
                            oldSession = cp.open(),
                            newSession = cp.restart();

                        DialogUtils.createVCMView(newSession, oldSession, desktop, handler);
                        TormeLinLogger.getDefaultLogger().logMessage(getID() + " " + cp.getDisplayName());
                    }
                }
            }
        }

        /// <summary>
        /// When the open merge view's session has a change package, the package rules alone decide,
        /// even if the session would fail its own checks. A session without a package is judged by
        /// the session rules. With no merge view at all, the single selected package of the source
        /// is judged.
        /// </summary>
        public override bool isEnabled(Object source, ErrorHandler handler) {
            RestartVCMOp op = this;
            com.tormelin.viewcomparemerge.Session
                session = op.getSession(source);

            if (session != null) {
                com.tormelin.ChangePackage
                    cp = session.getChangePackage();

                if (cp != null) {
                    return op.isRestartable(cp);
                }

                return op.isRestartable(session);
            }

            return op.isRestartable(op.getChangePackage(source));
        }

        private com.tormelin.viewcomparemerge.Session getSession(Object source) {
            com.tormelin.viewcomparemerge.MergePreview
                vcm = DialogUtils.getVCMView(source);

            return vcm != null ? vcm.getSession() : null;
        }

        /// <summary>
        /// A session qualifies only if it is not committed, not a rollback session and not
        /// read-only, and its VCMSessionData has a frame; null gives false.
        /// </summary>
        private bool isRestartable(com.tormelin.viewcomparemerge.Session session) {
            return session != null && !session.isCommitted() && !session.isRollbackSession() &&
                   !session.isReadOnly() && VCMSessionData.getData(session).m_frame != null;
        }

        private com.tormelin.viewcomparemerge.Session getRestartableSession(Object source) {
            RestartVCMOp op = this;
            com.tormelin.viewcomparemerge.Session
                session = op.getSession(source);

            return !op.isRestartable(session) ? null : session;
        }

        /// <summary>
        /// Returns a package only when the source is an ItemContainer with exactly one selected
        /// member and that member is a ChangePackage. Zero or several selections, or a member that
        /// is not a package, give null.
        /// </summary>
        private com.tormelin.ChangePackage getChangePackage(Object source) {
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
        /// A package qualifies when it exists, is neither new nor committed, is not a check-in
        /// package still in state NEW, and is not locked by another user. For example, a check-in
        /// package in state NEW returns false before the lock is ever checked.
        /// </summary>
        private bool isRestartable(com.tormelin.ChangePackage cp) {
            if (cp != null && !cp.isNew() && !cp.isCommitted()) {
                if (com.tormelin.ChangePackage.SessionType.CHECKIN.Equals(cp.getSessionType()) &&
                    com.tormelin.ChangePackage.State.NEW.Equals(cp.getState())) {
                    return false;
                }

                if (!ItemLockingModel.isLockedByAnotherUser(cp)) {
                    return true;
                }
            }

            return false;
        }

        private com.tormelin.ChangePackage getRestartableCP(Object source) {
            RestartVCMOp op = this;
            com.tormelin.ChangePackage
                cp = op.getChangePackage(source);

            return !op.isRestartable(cp) ? null : cp;
        }

        public RestartVCMOp() {
        }
    }
}
