/*
 * Resolves a tormelin address, either typed by the user or given by the caller, into a shortcut
 * object and navigates the desktop to it. performDesktopAction optionally prompts for the address,
 * and openURL resolves it through the application and then navigates. resolveURL turns deleted or
 * disembodied members into an earlier version once the user agrees. getShortcut maps each resolved
 * object kind to one of the nested shortcut classes, which expose the view, folder, type and
 * selection the desktop uses to position itself.
 */
namespace com.elrevia.tormelin.gui.model.action
{
    using com.tormelin;
    using com.tormelin.exceptions;
    using System;

    public class OpenURLOp : DesktopOperation
    {
        /// <summary>
        /// When prompting is on, this is cleared and replaced by the dialog text, so a preset
        /// address is only used when prompt is false.
        /// </summary>
        public string m_url;
        private bool m_prompt;
        public ShortcutContainer m_sc;
        private const string SHOW_ALL_FILTER_NAME_FILE = "<All Files By Status>";
        private const string SHOW_ALL_FILTER_NAME_TOPIC = "Show All";
        private const string SHOW_ALL_FILTER_NAME_OTHER = "<Show All>";
        private const string EMPTY = "";

        public OpenURLOp()
        {
            this.m_url = "";
            this.m_prompt = true;
            this.m_sc = null;
        }

        public OpenURLOp(string url, bool prompt)
        {
            this.m_url = "";
            this.m_prompt = true;
            this.m_sc = null;
            this.m_url = url;
            this.m_prompt = prompt;
        }

        /// <summary>
        /// Returns null when the application cannot resolve the address, after warning the user, or
        /// when the user declines to open an earlier version of a deleted or disembodied member.
        /// </summary>
        public virtual ShortcutContainer resolveURL(string url)
        {
            com.tormelin.Application application = ServerConnectionsModel.getDefault().getApplication();
            object o = application.resolve(url);
            if (o == null)
            {
                this.m_context.showWarning(Res.formatKey(ResIDs.PROBLEM_RESOLVING_URL, new object[] { url, Res.getString(ResIDs.ITEM_CANNOT_BE_FOUND) }));
                return null;
            }
            // Deleted is checked before disembodied, so a member that is both is handled as
            // deleted.
            if (o is ViewMember)
            {
                ViewMember vm = (ViewMember) o;
                if (vm.isDeleted())
                {
                    o = this.getUndeletedItem(vm, url);
                }
                else if (vm.isDisembodied())
                {
                    o = this.getUnMovedItem(vm, url);
                }
            }
            return getShortcut(o);
        }

        /// <summary>
        /// Checks run in the order project, view, folder, view member. Anything else, including
        /// null, yields null, and a null shortcut means openURL does not navigate.
        /// </summary>
        public static ShortcutContainer getShortcut(object obj)
        {
            if (obj is Project)
            {
                Project project = (Project) obj;
                return new ProjectShortcut(project);
            }
            if (obj is View)
            {
                View view = (View) obj;
                return new ViewShortcut(view);
            }
            if (obj is Folder)
            {
                Folder fold = (Folder) obj;
                return new FolderShortcut(fold);
            }
            if (obj is ViewMember)
            {
                ViewMember viewMember = (ViewMember) obj;
                return new ViewMemberShortcut(viewMember);
            }
            return null;
        }

        public override bool isEnabled(TormeLinDesktop desktop, ErrorHandler handler)
        {
            return true;
        }

        public override string getID()
        {
            return "tormelin.project.openurl";
        }

        public override void performDesktopAction(TormeLinDesktop desktop, ErrorHandler handler)
        {
            // flag means navigation should go ahead, flag2 means the new-window option was changed
            // for this run, and flag3 holds the stored value to put back.
            bool flag = true;
            bool flag2 = false;
            bool flag3 = false;
            if (this.m_prompt)
            {
                this.m_url = "";
                OpenURLComponent component = new OpenURLComponent(this.m_url);
                if (DialogUtils.showOKCancel(component, desktop, Res.getString(ResIDs.OPEN_URL_TITLE)))
                {
                    this.m_url = component.getText();
                    flag3 = ExtraPersonalOptions.getOpenURLinNewWindow(true);
                    // Example: with the stored option true and the box unchecked, num is 1, so
                    // false is written now and true is written back in the finally block. If the
                    // box matches the stored value, nothing is written.
                    int num = (component.getOpenURLInNewWindow() == flag3) ? 0 : 1;
                    flag2 = num != 0;
                    if (flag2)
                    {
                        ExtraPersonalOptions.setOpenURLinNewWindow(component.getOpenURLInNewWindow());
                    }
                }
                else
                {
                    flag = false;
                }
            }
            if (flag)
            {
                try
                {
                    this.openURL(desktop);
                }
                catch (Exception exception)
                {
                    // Exceptions that escape openURL are wrapped as a Throwable and reported
                    // through the handler rather than thrown to the caller.
                    java.lang.Throwable throwable = com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(exception);
                    handler.handleError(null, null, throwable, null, null, 0, 0, 1);
                }
                finally
                {
                    // Restores the user's saved preference whether navigation succeeded or failed.
                    if (flag2)
                    {
                        ExtraPersonalOptions.setOpenURLinNewWindow(flag3);
                    }
                }
            }
        }

        private void openURL(TormeLinDesktop desktop)
        {
            // SDK failures during resolution are shown as warnings and those during navigation as
            // errors, both through the logging context, so only other exceptions reach
            // performDesktopAction's handler.
            try
            {
                this.m_sc = this.resolveURL(this.m_url);
            }
            catch (SDKRuntimeException exception)
            {
                this.m_context.showWarning(Res.formatKey(ResIDs.PROBLEM_RESOLVING_URL, new object[] { this.m_url, exception.getMessage() }));
            }
            if (this.m_sc != null)
            {
                try
                {
                    desktop.navigate(this.m_sc, false);
                }
                catch (SDKRuntimeException exception2)
                {
                    this.m_context.showError(exception2);
                }
            }
        }

        /// <summary>
        /// For a disembodied member, takes the modification time, view and project of the first
        /// history entry and asks the user whether to open that version. If the user agrees, it
        /// opens the same view fixed at that time and finds the member there by type and ID.
        /// Returns null when the user declines or the member is not found.
        /// </summary>
        private ViewMember getUnMovedItem(ViewMember vm, string url)
        {
            ViewMemberCollection history = vm.getHistory();
            ViewMember member = (ViewMember) history.get(0);
            com.tormelin.util.DateTime time = ((TrackedObject) member).getModifiedTime();
            View view = member.getView();
            Project project = view.getProject();
            object[] objArray1 = new object[4];
            objArray1[0] = url;
            objArray1[1] = time.toLocalString();
            objArray1[2] = view.getProject().getName();
            objArray1[3] = view.getName();
            string msgToShow = Res.formatKey(ResIDs.OPEN_MOVED_URL, objArray1);
            if (!this.m_context.yesNoMessage(msgToShow, false, 0))
            {
                return null;
            }
            View view2 = project.findView(view.getID());
            ViewConfiguration configuration = ViewConfiguration.createFrom(time);
            View view3 = new View(view2, configuration);
            return view3.findViewMember((ViewMember.Type) vm.getType(), vm.getID());
        }

        /// <summary>
        /// Follows the same flow as getUnMovedItem, but the message also says when and by whom the
        /// member was deleted. The version opened is the one at the first history entry's
        /// modification time.
        /// </summary>
        private ViewMember getUndeletedItem(ViewMember vm, string url)
        {
            com.tormelin.util.DateTime deletedTime = vm.getDeletedTime();
            User deletedBy = vm.getDeletedBy();
            ViewMemberCollection history = vm.getHistory();
            ViewMember member = (ViewMember) history.get(0);
            com.tormelin.util.DateTime time2 = ((TrackedObject) member).getModifiedTime();
            View view = member.getView();
            Project project = view.getProject();
            object[] list1 = new object[6];
            list1[0] = url;
            list1[1] = deletedTime.toLocalString();
            list1[2] = deletedBy.getName();
            list1[3] = time2.ToString();
            list1[4] = project.getName();
            list1[5] = view.getName();
            string msgToShow = Res.formatKey(ResIDs.OPEN_DELETED_URL, list1);
            if (!this.m_context.yesNoMessage(msgToShow, false, 0))
            {
                return null;
            }
            View view2 = project.findView(view.getID());
            ViewConfiguration configuration = ViewConfiguration.createFrom(time2);
            View view3 = new View(view2, configuration);
            return view3.findViewMember((ViewMember.Type) vm.getType(), vm.getID());
        }

        /// <summary>
        /// Points at a project. Its view is the project's default view, fetched in refreshed form
        /// on every call.
        /// </summary>
        public class ProjectShortcut : AbstractShortcutContainer
        {
            public readonly Project m_project;

            public ProjectShortcut(Project project)
            {
                this.m_project = project;
            }

            public override View getView()
            {
                return SDKTypedResourceUtils.getRefreshedDefaultView(this.m_project);
            }
        }

        public class ViewShortcut : AbstractShortcutContainer
        {
            public readonly View m_view;

            public ViewShortcut(View view)
            {
                this.m_view = view;
            }

            public override View getView()
            {
                return this.m_view;
            }
        }

        public class FolderShortcut : AbstractShortcutContainer
        {
            public readonly Folder m_folder;

            public FolderShortcut(Folder folder)
            {
                this.m_folder = folder;
            }

            public override View getView()
            {
                return this.m_folder.getView();
            }

            public override Folder getFolder()
            {
                return this.m_folder;
            }
        }

        public class ViewMemberShortcut : AbstractShortcutContainer
        {
            public readonly ViewMember m_viewMember;

            public ViewMemberShortcut(ViewMember viewMember)
            {
                this.m_viewMember = viewMember;
            }

            public override View getView()
            {
                return this.m_viewMember.getView();
            }

            public override Folder getFolder()
            {
                // Only Item members have a parent folder, so other view members give null.
                return (this.m_viewMember is Item) ? ((Item) this.m_viewMember).getParentFolder() : null;
            }

            public override com.tormelin.Type getType()
            {
                return this.m_viewMember.getType();
            }

            public override IViewMembers getSelectedItems()
            {
                // The selection is a single-element list holding this member.
                return new ViewMemberList(this.m_viewMember);
            }
        }
    }
}
