/*
 * A toolbar toggle button that runs a two-step link operation: if the context's link support shows
 * no link in progress it runs the create operation, and otherwise it runs the complete operation.
 * buttonClicked passes an ActionRunnable to UIUtils.waitAndRun, and that runnable calls back into
 * actionPerformed, which picks the operation. fixEnablement reads the same link state to set
 * Enabled from the chosen operation's isEnabled, and it shows the button checked while a link is
 * in progress. Both operations and an ILinkSupport context are needed; without them a click does
 * nothing and the button is shown disabled.
 */
using System;
namespace com.elrevia.tormelin.gui
{
	
	public class LinkOpToolbarButton:ToggleOpToolbarButton
	{
		public override void  buttonClicked()
		{
			// With any precondition missing the click is ignored, which matches the disabled state
			// fixEnablement sets in that case.
			if (m_createOp != null && m_completeOp != null && m_context is com.elrevia.tormelin.gui.model.ILinkSupport)
			{
				java.lang.Runnable runnable = new LinkOpToolbarButton.ActionRunnable(this);
				// The parent stays null unless the context is itself a Control.
				System.Windows.Forms.Control parent = null;
				if (m_context is System.Windows.Forms.Control)
					parent = (System.Windows.Forms.Control) m_context;
				UIUtils.waitAndRun(parent, runnable, (System.Windows.Forms.Control) null, false);
			}
		}
		/// <summary>
		/// The base class gets null for its operation, so this class keeps the two link operations
		/// in its own fields.
		/// </summary>
		public LinkOpToolbarButton(com.elrevia.tormelin.gui.model.action.ActionInfo info, com.elrevia.tormelin.gui.model.action.Shortcut shortcut, com.elrevia.tormelin.gui.view.IconInfo icon, com.elrevia.tormelin.gui.model.action.LinkCreateOp createOp, com.elrevia.tormelin.gui.model.action.LinkCompleteOp completeOp, System.Object context, com.elrevia.tormelin.gui.model.ErrorHandler h):base(info, shortcut, icon, null, context, h)
		{
			m_createOp = null;
			m_completeOp = null;
			m_createOp = createOp;
			m_completeOp = completeOp;
		}
		[com.ms.vjsharp.cor.JavaFlags(32)]
		[com.ms.vjsharp.cor.InnerAttribute]
		[com.ms.vjsharp.cor.JavaInterfaces("1;java/lang/Runnable;")]
		public class ActionRunnable:java.lang.Runnable
		{
			public virtual void  run()
			{
				// The runnable passes itself as the sender.
				owner.actionPerformed(this);
			}
			public ActionRunnable(LinkOpToolbarButton a)
			{
				owner = a;
				if (((object) a) == null)
					com.ms.vjsharp.lang.ObjectImpl.getClass(a);
			}
			[com.ms.vjsharp.cor.JavaFlags(4227077)]
			[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
			public virtual System.Object MemberwiseClone()
			{
				com.ms.vjsharp.lang.ObjectImpl.clone(this);
				return base.MemberwiseClone();
			}
			[com.ms.vjsharp.cor.JavaFlags(4227073)]
			public override System.String ToString()
			{
				return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
			}
			[com.ms.vjsharp.cor.JavaFlags(32770)]
			[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
			private LinkOpToolbarButton owner;
		}
		
		override public void  actionPerformed(System.Object sender)
		{
			// Enabled is checked again so a disabled button never performs an operation, even when
			// reached through the runnable.
			if (this.Enabled && m_createOp != null && m_completeOp != null && m_context is com.elrevia.tormelin.gui.model.ILinkSupport)
			{
				com.elrevia.tormelin.gui.model.LinkSupport linkSupport = ((com.elrevia.tormelin.gui.model.ILinkSupport) m_context).getLinkSupport();
				// A started link means this click finishes it; otherwise the click begins one.
				// Each call gets a new DefaultOperationLoggingContext.
				if (linkSupport.isLinkStarted())
					m_completeOp.performAction(m_context, this.m_handler, (com.elrevia.tormelin.gui.model.action.OperationLoggingContext) new com.elrevia.tormelin.gui.model.action.DefaultOperationLoggingContext());
				else
					m_createOp.performAction(m_context, this.m_handler, (com.elrevia.tormelin.gui.model.action.OperationLoggingContext) new com.elrevia.tormelin.gui.model.action.DefaultOperationLoggingContext());
			}
		}
		
		public override void  fixEnablement()
		{
			// Both flags start false, so the button ends disabled and unchecked when the
			// preconditions fail.
			bool enabled = false;
			bool is_Renamed = false;
			try
			{
				if (m_createOp != null && m_completeOp != null && m_context is com.elrevia.tormelin.gui.model.ILinkSupport)
				{
					com.elrevia.tormelin.gui.model.LinkSupport linkSupport = ((com.elrevia.tormelin.gui.model.ILinkSupport) m_context).getLinkSupport();
					if (linkSupport.isLinkStarted())
					{
						// isEnabled is reached through a cast to ItemOperation; the catch below
						// receives any exception this raises.
						enabled = ((com.elrevia.tormelin.gui.model.action.ItemOperation) m_completeOp).isEnabled(m_context, this.m_handler);
						is_Renamed = true;
					}
					else
					{
						enabled = ((com.elrevia.tormelin.gui.model.action.ItemOperation) m_createOp).isEnabled(m_context, this.m_handler);
						is_Renamed = false;
					}
				}
			}
			catch (System.Exception t)
			{
				com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(t);
			}
			// These are assigned after the try, so they are still applied when the checks were
			// skipped.
			this.Enabled = enabled;
			this.Checked = is_Renamed;
		}
		private com.elrevia.tormelin.gui.model.action.LinkCreateOp m_createOp;
		private com.elrevia.tormelin.gui.model.action.LinkCompleteOp m_completeOp;
	}
}
