/*
 * Attaches a label to a folder or item revision picked from a label tree. doItemAction configures
 * an ItemLabelComponent for the revision, showing folder scope for folders and labels only for
 * other members, and opens it in an OK/Cancel dialog titled for attaching a label. The attach
 * itself happens in AttachLabelValidator.isValidInput, which calls attachFolder or attachItem and,
 * on success, tells the label component that its structure changed. doLabelAction does nothing.
 */
namespace com.elrevia.tormelin.gui.model.action
{
	public class LabelAttachOp : LabelTreeOperation
	{
		public LabelAttachOp()
		{
		}
		public override string getID()
		{
			return "tormelin.label.attach";
		}
		internal override bool applyToItem()
		{
			return true;
		}
		internal override bool allowWhenReadOnly()
		{
			return false;
		}
		internal override void doItemAction(com.elrevia.tormelin.gui.model.IItemLabels labelComponent, com.tormelin.ViewMember revision, ErrorHandler handler)
		{
			if (revision != null)
			{
				bool a = revision is com.tormelin.Folder;
				com.elrevia.tormelin.gui.ItemLabelComponent jc = new com.elrevia.tormelin.gui.ItemLabelComponent();
				jc.setView(revision.getView());
				jc.setShowFolderScope(a);
				jc.setShowLabelsOnly(!a);
				if (a)
				{
					jc.setFolder((com.tormelin.Folder)revision);
				}
				else
				{
					jc.setItem(revision);
				}
				InputValidator iv = new AttachLabelValidator(a, jc, labelComponent);
				// On .NET the validator is handed to the dialog. Otherwise the dialog gets no
				// validator, a custom trigger runs for files, and isValidInput is called directly
				// once the dialog returns.
				if (com.tormelin.util.Platform.isDotNET())
				{
					m_context.showOKCancel(jc, labelComponent, Res.getString(com.elrevia.tormelin.gui.model.action.ResIDs.ATTACH_A_LABEL_TITLE), iv);
				}
				else
				{
					m_context.showOKCancel(jc, labelComponent, Res.getString(com.elrevia.tormelin.gui.model.action.ResIDs.ATTACH_A_LABEL_TITLE), null);
					if (revision is com.tormelin.File)
					{
						try
						{
							string message = CustomTriggerUtil.invokeCustomTrigger(this, m_context, (com.tormelin.File)revision, jc.getSelectedLabel(), com.tormelin.File.Operation.ATTACH_LABEL, null, handler);
							// A non-empty message from the trigger is shown to the user as
							// information.
							if (message != null && message.Length > 0)
								m_context.showInformation(message);
						}
						catch (java.lang.IllegalStateException)
						{
							// An IllegalStateException from the trigger ends the method before
							// isValidInput runs, so no label is attached.
							return ;
						}
					}
					iv.isValidInput();
				}
			}
		}
		internal override void doLabelAction(com.elrevia.tormelin.gui.model.IItemLabels labelComponent, com.tormelin.Label lbl, ErrorHandler handler)
		{
		}
		public class AttachLabelValidator : InputValidator
		{
			public readonly bool m_isFolder;
			public readonly com.elrevia.tormelin.gui.ItemLabelComponent m_component;
			public readonly com.elrevia.tormelin.gui.model.IItemLabels m_labels;
			public AttachLabelValidator(bool isFolder, com.elrevia.tormelin.gui.ItemLabelComponent component, com.elrevia.tormelin.gui.model.IItemLabels labels)
			{
				m_isFolder = isFolder;
				m_component = component;
				m_labels = labels;
			}
			/// <summary>
			/// Returns true only when the attach succeeded, and structureChanged is called only in
			/// that case.
			/// </summary>
			public virtual bool isValidInput()
			{
				bool created = false;
				if (m_isFolder)
					created = m_component.attachFolder();
				else
					created = m_component.attachItem();
				if (created)
				{
					m_labels.structureChanged();
					return true;
				}
				return false;
			}
		}
	}
}
