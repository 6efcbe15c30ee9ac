/*
 * Gives the auto-refresh model access to the main window: the current view, the selected type, and
 * the folder, filter, query and scope of the pane showing a type, all read from the active MDI
 * child. executeRefresh hands a RefreshRunner to UIUtils.waitAndRun, which refreshes either the
 * component or the whole window for the active child. queueRefresh records the active child and
 * sets a flag. The RefreshTaskListener registered in the constructor clears that flag when a task
 * completes and notifies this object's listeners only if the same child is still active.
 */
using System;
using System.Windows.Forms;
using java.util;
using com.tormelin;
using com.elrevia.tormelin.gui.model;
using com.elrevia.tormelin.gui.model.action;

namespace com.elrevia.tormelin.gui
{
	public class TormeLinAutoRefresh : com.elrevia.tormelin.gui.model.AutoRefreshContext
	{
		private TestMain        m_form;
		private bool            m_isQueued;
		private System.Windows.Forms.Form m_activeForm;
		private ErrorHandler    m_handler;
		private Vector			m_listeners;

		public TormeLinAutoRefresh(TestMain form)
		{
			m_form = form;
			m_isQueued = false;
			m_activeForm = null;
			m_handler = new ErrorHandlerImpl(form);
			m_listeners = new Vector();

			// Each constructed instance registers its own listener with MessageFilterImpl.
			MessageFilterImpl.addTaskListener(new RefreshTaskListener(this));
		}

		public TestMain getForm()
		{
			return m_form;
		}

		private void fireTaskCompleted()
		{
			// Listeners are called in the order they were added.
			for (int i=0; i<m_listeners.size(); i++)
			{
				com.elrevia.tormelin.gui.model.TaskListener tl = (com.elrevia.tormelin.gui.model.TaskListener) m_listeners.elementAt(i);
				tl.taskCompleted();
			}
		}

		private ItemsPane getComponentForType(com.tormelin.Type type)
		{
			System.Windows.Forms.Form currentComponent = m_form.ActiveMdiChild;

			if (currentComponent != null)
			{
				// Every MDI child is expected to hold a ViewComponent as its first control, or the
				// cast throws; with no active child the result is null.
				ViewComponent vc = (ViewComponent) currentComponent.Controls[0];
				return vc.getComponentForType(type);
			}
			return null;
		}

		public void addTaskListener(com.elrevia.tormelin.gui.model.TaskListener l)
		{
			m_listeners.addElement(l);
		}
		public void removeTaskListener(com.elrevia.tormelin.gui.model.TaskListener l)
		{
			m_listeners.removeElement(l);
		}

		public void executeRefresh(bool componentRefresh)
		{
			bool refresh = componentRefresh;

			java.lang.Runnable task = new RefreshRunner(this, refresh);

			UIUtils.waitAndRun(m_form, task, null, false);
		}

		public com.tormelin.View getCurrentView()
		{
			return m_form.getActiveView();
		}

		public com.tormelin.Type getCurrentType()
		{
			System.Windows.Forms.Form currentComponent = m_form.ActiveMdiChild;

			if (currentComponent != null)
			{
				ViewComponent vc = (ViewComponent) currentComponent.Controls[0];
				ItemsPane selected = vc.getSelectedTypeViewer();
				return selected.getType();
			}

			return null;
		}
		public com.tormelin.Folder getFolderForType(com.tormelin.Type type)
		{
			ItemsPane viewer = this.getComponentForType(type);
			if (viewer != null)
				return viewer.getFolder();
			return null;
		}
		public com.tormelin.Filter getFilterForType(com.tormelin.Type type)
		{
			ItemsPane viewer = this.getComponentForType(type);
			if (viewer != null)
				return viewer.getFilter();
			return null;
		}
		public Query getQueryForType(com.tormelin.Type type)
		{
			ItemsPane viewer = this.getComponentForType(type);
			if (viewer != null)
				return viewer.getQuery();
			return null;
		}
		public bool isFullScopeForType(com.tormelin.Type type)
		{
			ItemsPane viewer = this.getComponentForType(type);
			if (viewer != null)
				return viewer.isFullScope();
			return false;
		}

		public void updateStatusBar()
		{
			m_form.updateStatusBar();
		}
		public void setDeferredRefresh(com.tormelin.Type type)
		{
			ItemsPane viewer = this.getComponentForType(type);
			if (viewer != null)
				viewer.forceRefreshOnSetFolder();

		}
		public bool isRunningTask()
		{

			return MessageFilterImpl.isRunningTask();
		}
		public void runTask(java.lang.Runnable runner)
		{
			UIUtils.invokeLater(m_form, runner);
		}

	
		/// <summary>
		/// The active child is remembered so that a later completion can be matched to the window
		/// the refresh was queued for.
		/// </summary>
		public void queueRefresh()
		{
			m_activeForm = m_form.ActiveMdiChild;
			m_isQueued = true;
		}
	
		public bool isRefreshQueued()
		{
			return m_isQueued;
		}
	
		/// <summary>
		/// No properties are kept per type: reads return null and writes are ignored.
		/// </summary>
		public PropertyCollection getProperties(com.tormelin.Type typ)
		{
			return null;
		}
	
		public void setProperties(com.tormelin.Type typ, PropertyCollection pc)
		{
	    }

		public class RefreshTaskListener : com.elrevia.tormelin.gui.model.TaskListener
		{
			private TormeLinAutoRefresh m_owner;

			public RefreshTaskListener(TormeLinAutoRefresh owner)
			{
				m_owner = owner;
			}

			public void taskStarted()
			{
			}

			public void taskCompleted()
			{
				// The flag is cleared on the first completed task whether or not listeners are
				// told. For example, if the refresh is queued with child A active and child B is
				// activated before completion, the flag and stored form are reset and no listener
				// hears of it.
				if (m_owner.m_isQueued)
				{
					m_owner.m_isQueued = false;
					System.Windows.Forms.Form active = m_owner.m_form.ActiveMdiChild;
					if (active == m_owner.m_activeForm)
						m_owner.fireTaskCompleted();
					m_owner.m_activeForm = null;
				}
			}
		}

		public class RefreshRunner : java.lang.Runnable
		{
			private TormeLinAutoRefresh m_owner;
			public readonly bool m_componentRefresh;

			public RefreshRunner(TormeLinAutoRefresh owner, bool componentRefresh)
			{
				m_owner = owner;
				m_componentRefresh = componentRefresh;
			}

			public void run()
			{
				System.Windows.Forms.Form active = m_owner.m_form.ActiveMdiChild;
				if (active != null)
				{
					ViewComponent vc = (ViewComponent) active.Controls[0];
					Operation op = null;
					// false runs WindowFullRefreshOp and true runs a WindowComponentRefreshOp
					// built with false. Either op acts on the form through the shared error
					// handler, and nothing runs when no MDI child is active.
					if (m_componentRefresh)
						op = new WindowComponentRefreshOp(false);
					else
						op = new WindowFullRefreshOp();
					op.performAction(m_owner.m_form, m_owner.m_handler,
						new DefaultOperationLoggingContext());
				}
			}
		}
	}
}
