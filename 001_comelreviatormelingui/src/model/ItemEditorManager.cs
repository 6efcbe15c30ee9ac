/*
 * Routes requests to edit items into an editor window, through a pluggable factory and two
 * optional validaters held in static fields. A registered factory is asked first and
 * DefaultEditorFactory serves as the fallback, both when picking an editor for one item and when
 * opening the edit window. Before any window opens, the embedded validater and then the license
 * validater may veto the request. The first validater registered of each kind stays in place. Bulk
 * edits bypass the registered factory and go straight to the default factory.
 */
using System;
using com.ms.vjsharp.lang;
using com.tormelin;

namespace com.elrevia.tormelin.gui.model
{

	public class ItemEditorManager
	{
		/// <summary>
		/// Null until registerEditorFactory is called, and while it is null only defaultFactory is
		/// used.
		/// </summary>
		private static com.elrevia.tormelin.gui.model.ItemEditorFactory editorFactory;
		/// <summary>
		/// Each validater slot is filled at most once by registerValidater. A null slot means that
		/// check is skipped.
		/// </summary>
		private static com.elrevia.tormelin.gui.model.ItemEditorManager.IValidater embeddedValidater;
		private static com.elrevia.tormelin.gui.model.ItemEditorManager.IValidater licenseValidater;
		/// <summary>
		/// Fallback used whenever editorFactory is missing or declines the request.
		/// </summary>
		public static com.elrevia.tormelin.gui.model.ItemEditorFactory defaultFactory = new DefaultEditorFactory();
		private ItemEditorManager()
		{
		}
		
		public static void registerValidater(com.elrevia.tormelin.gui.model.ItemEditorManager.IValidater validater, bool isForLicense)
		{
			// Only the first validater of each kind is kept. Later registrations are ignored once
			// a slot is filled.
			if (isForLicense)
			{
				if (com.elrevia.tormelin.gui.model.ItemEditorManager.licenseValidater == null)
				{
					com.elrevia.tormelin.gui.model.ItemEditorManager.licenseValidater = validater;
				}
			}
			else
			{
				if (com.elrevia.tormelin.gui.model.ItemEditorManager.embeddedValidater == null)
				{
					com.elrevia.tormelin.gui.model.ItemEditorManager.embeddedValidater = validater;
				}
			}
		}
		public static void registerEditorFactory(com.elrevia.tormelin.gui.model.ItemEditorFactory factory)
		{
			// Replaces any earlier factory. Passing null goes back to using the default factory
			// alone.
			com.elrevia.tormelin.gui.model.ItemEditorManager.editorFactory = factory;
		}
		public static com.elrevia.tormelin.gui.model.ItemEditorFactory getDefaultFactory()
		{
			return com.elrevia.tormelin.gui.model.ItemEditorManager.defaultFactory;
		}
		
		public static com.elrevia.tormelin.gui.model.IItemEditor getEditor(com.tormelin.ViewMember item)
		{
			com.elrevia.tormelin.gui.model.IItemEditor editor = null;
			// A null from the registered factory falls through to the default one, so a custom
			// factory can handle only some item types. The result is still null when neither
			// factory knows the item.
			if (com.elrevia.tormelin.gui.model.ItemEditorManager.editorFactory != null)
			{
				editor = com.elrevia.tormelin.gui.model.ItemEditorManager.editorFactory.getEditor(item);
			}
			if (editor == null)
			{
				editor = com.elrevia.tormelin.gui.model.ItemEditorManager.defaultFactory.getEditor(item);
			}
			return editor;
		}
		
		public static void editItem(object component, com.tormelin.ViewMember item)
		{
			// Wraps the single item in a one-element list and edits it at index 0 with every flag
			// off.
			ItemEditorManager.editItems(component, new com.elrevia.tormelin.gui.model.ViewMemberList(item), 0, false, false, false, false);
		}
		public static void editItems(object component, com.elrevia.tormelin.gui.model.IViewMembers list, int firstItemIndex, bool forceReadOnly)
		{
			// Discards the handled result that the full overload returns.
			ItemEditorManager.editItems(component, list, firstItemIndex, false, forceReadOnly, false, false);
		}
		
		public static bool editItems(object component, com.elrevia.tormelin.gui.model.IViewMembers list, int firstItemIndex, bool singleSelect, bool forceReadOnly, bool forceEmbedded, bool forceDialog)
		{
		    DialogUtils.initializeEditors();
			bool wasHandled = false;
			bool valid = true;
			// A null or empty list opens nothing and reports false.
			if (list == null || list.size() == 0)
			{
				return false;
			}
			if (!forceReadOnly)
			{
				// Only the first item's type is checked, and a restricted type makes the whole
				// list read-only. Example: if item 0 is restricted and item 1 is not, both open
				// read-only.
				forceReadOnly = SDKTypeUtils.isRestrictedType(((com.tormelin.TypedResource) list.getAt(0)).getType());
			}
			// forceDialog skips only the embedded validater. The license check still runs.
			if (!forceDialog && com.elrevia.tormelin.gui.model.ItemEditorManager.embeddedValidater != null)
			{
				valid = com.elrevia.tormelin.gui.model.ItemEditorManager.embeddedValidater.isValid(component, list, firstItemIndex, singleSelect, forceReadOnly, forceEmbedded);
			}
			// The license validater runs only if the embedded one passed, so a veto from either
			// one ends the edit with false.
			if (valid && com.elrevia.tormelin.gui.model.ItemEditorManager.licenseValidater != null)
			{
				valid = com.elrevia.tormelin.gui.model.ItemEditorManager.licenseValidater.isValid(component, list, firstItemIndex, singleSelect, forceReadOnly, forceEmbedded);
			}
			if (valid)
			{
				// singleSelect, forceEmbedded and forceDialog reach only the validaters. The
				// factories receive just the list, the index and the read-only flag.
				if (com.elrevia.tormelin.gui.model.ItemEditorManager.editorFactory != null)
				{
					wasHandled = com.elrevia.tormelin.gui.model.ItemEditorManager.editorFactory.editInWindow(component, list, firstItemIndex, forceReadOnly);
				}
				// If the registered factory returns false, the default factory gets the same
				// request.
				if (!wasHandled)
				{
					wasHandled = com.elrevia.tormelin.gui.model.ItemEditorManager.defaultFactory.editInWindow(component, list, firstItemIndex, forceReadOnly);
				}
			}
			return wasHandled;
		}

		public static bool bulkEditItems(object component, com.elrevia.tormelin.gui.model.IViewMembers list, int firstItemIndex, bool singleSelect, bool forceReadOnly, bool forceEmbedded, bool forceDialog)
		{
		    DialogUtils.initializeEditors();
			bool wasHandled = false;
			bool valid = true;
			// Unlike editItems, the first item's type does not make the list read-only here; only
			// the passed flag counts.
			if (list == null || list.size() < 1)
			{
				return false;
			}
			if (!forceDialog && com.elrevia.tormelin.gui.model.ItemEditorManager.embeddedValidater != null)
			{
				valid = com.elrevia.tormelin.gui.model.ItemEditorManager.embeddedValidater.isValid(component, list, firstItemIndex, singleSelect, forceReadOnly, forceEmbedded);
			}
			if (valid && com.elrevia.tormelin.gui.model.ItemEditorManager.licenseValidater != null)
			{
				valid = com.elrevia.tormelin.gui.model.ItemEditorManager.licenseValidater.isValid(component, list, firstItemIndex, singleSelect, forceReadOnly, forceEmbedded);
			}
			if (valid && !wasHandled)
			{
				// The registered factory is never consulted for bulk edits.
				wasHandled = com.elrevia.tormelin.gui.model.ItemEditorManager.defaultFactory.bulkEditInWindow(component, list, firstItemIndex, forceReadOnly);
			}
			return wasHandled;
		}

		public virtual object MemberwiseClone()
		{
			ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
		
		public override string ToString()
		{
			return ObjectImpl.jloToString(this);
		}
		public class DefaultEditorFactory : com.elrevia.tormelin.gui.model.ItemEditorFactory
		{
			
			public virtual bool editInWindow(object w, com.elrevia.tormelin.gui.model.IViewMembers items, int first, bool forceReadOnly)
			{
				// The editor is chosen from the item at index first, but the dialog still receives
				// the whole list.
				com.tormelin.ViewMember item = items.getAt(first);
				com.elrevia.tormelin.gui.model.IItemEditor editor = null;
				try
				{
					editor = this.getEditor(item);
				}
				catch (System.Exception _e)
				{
                    java.lang.Throwable e; 
                    {
                        e = com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(_e);
					    // A failure while choosing an editor is shown to the user with a single OK
					    // option and leaves editor null. The method then returns false instead of
					    // throwing.
					    com.elrevia.tormelin.gui.model.ErrorHandler eh = com.elrevia.tormelin.gui.DialogUtils.createErrorHandler(w);
					    eh.handleError(null, null, e, null, new com.elrevia.tormelin.gui.model.ErrorHandlerOption[]{com.elrevia.tormelin.gui.model.ErrorHandlerOption.OK}, 0, 0, 1);
                    }
                }
				if (editor != null)
				{
					// The final false opens the dialog in single-item mode, while bulkEditInWindow
					// passes true.
					com.elrevia.tormelin.gui.ItemEditorDialog.createItemEditorDialog(w, editor, items, first, forceReadOnly, false);
					return true;
				}
				return false;
			}
			
			/// <summary>
			/// Opens the bulk editor in the item dialog's bulk mode, where OK writes the changed
			/// fields to every item of the list. Returns false when there is no editor.
			/// </summary>
			public virtual bool bulkEditInWindow(object w, com.elrevia.tormelin.gui.model.IViewMembers vms, int first, bool forceReadOnly)
			{
				com.tormelin.ViewMember item = vms.getAt(0);
				com.elrevia.tormelin.gui.model.IItemEditor editor = null;
				try
				{
					// getBulkEditor looks at item 0 only, whatever first is.
					editor = this.getBulkEditor(vms);
				}
				catch (System.Exception _e)
				{
                    java.lang.Throwable e; 
                    {
                        e = com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(_e);
					    com.elrevia.tormelin.gui.model.ErrorHandler eh = com.elrevia.tormelin.gui.DialogUtils.createErrorHandler(w);
					    eh.handleError(null, null, e, null, new com.elrevia.tormelin.gui.model.ErrorHandlerOption[]{com.elrevia.tormelin.gui.model.ErrorHandlerOption.OK}, 0, 0, 1);
                    }
				}
				if (editor != null)
				{
					com.elrevia.tormelin.gui.ItemEditorDialog.createItemEditorDialog(w, editor, vms, first, forceReadOnly, true);
					return true;
				}
				return false;
			}
			
			public virtual com.elrevia.tormelin.gui.model.IItemEditor getEditor(com.tormelin.ViewMember item)
			{
				com.elrevia.tormelin.gui.model.IItemEditor editor = null;
				com.elrevia.tormelin.gui.model.CustomItemEditor customEditor;
				// The custom editor is tried first, so it takes an item ahead of any built-in type
				// check, and a new instance is made on each call. The type checks after it run in
				// order, and the first match wins.
				if ((customEditor = new com.elrevia.tormelin.gui.model.CustomItemEditor()).canEditItem(item))
					editor = customEditor;
				else if (item is com.tormelin.File)
					editor = new com.elrevia.tormelin.gui.FileItemEditor();
				else if (item is com.tormelin.ChangeRequest)
					editor = new com.elrevia.tormelin.gui.CRItemEditor();
				else if (item is com.tormelin.Folder)
					editor = new com.elrevia.tormelin.gui.FolderItemEditor();
				else if (item is com.tormelin.Task)
					editor = new com.elrevia.tormelin.gui.TaskItemEditor();
				else if (item is com.tormelin.Topic)
					editor = new com.elrevia.tormelin.gui.TopicItemEditor();
				else if (item is com.tormelin.ChangePackage)
					editor = new com.elrevia.tormelin.gui.ChangePackageEditor();
				else if (item is com.tormelin.Requirement)
					editor = new com.elrevia.tormelin.gui.RequirementItemEditor();
                else if (item is com.tormelin.Sprint)
                    editor = new com.elrevia.tormelin.gui.SprintItemEditor();
                else if (item is com.tormelin.Story)
                    editor = new com.elrevia.tormelin.gui.StoryItemEditor();
                // Null when the custom editor declines and the item matches no listed type.
                // editInWindow then returns false.
                return editor;

			}
			

			/// <summary>
			/// The items are of one type, so the editor of the first one serves them all.
			/// </summary>
			public virtual com.elrevia.tormelin.gui.model.IItemEditor getBulkEditor(com.elrevia.tormelin.gui.model.IViewMembers vms)
			{
				return this.getEditor(vms.getAt(0));
			}
			public DefaultEditorFactory() : base()
			{
			}

			public virtual object MemberwiseClone()
			{
				ObjectImpl.clone(this);
				return base.MemberwiseClone();
			}
			
			public override string ToString()
			{
				return ObjectImpl.jloToString(this);
			}
		}
		public interface IValidater
		{
			/// <summary>
			/// Returning false stops the edit, and editItems or bulkEditItems then return false
			/// without opening a window.
			/// </summary>
			bool isValid(object component, com.elrevia.tormelin.gui.model.IViewMembers list, int firstItemIndex, bool singleSelect, bool forceReadOnly, bool forceEmbedded);
		}
	}
}
