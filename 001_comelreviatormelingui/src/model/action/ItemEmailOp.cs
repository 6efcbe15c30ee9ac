/*
 * Emails the selected items through a send-mail dialog. isEnabled allows it only outside merge
 * previews, when the first item's server has mail and no item is new. doBulkOperation reads the
 * server from the first item and collects its email users that are not deleted. It shows the
 * dialog and, on OK, passes the choices to EmailItemsModel.sendMail. getValidItems puts the
 * getValid(true) items into skipped and returns the getValid(false) ones.
 */
using System;
using java.io;
using java.util;
using com.tormelin;
using com.elrevia.tormelin.gui.model;
using com.tormelin.viewcomparemerge;

namespace com.elrevia.tormelin.gui.model.action
{
	public class ItemEmailOp : BulkItemsOperation
	{
		public override String getID()
		{
			return "tormelin.item.email";
		}

		/*protected*/ public override IViewMembers getValidItems(IViewMembers list, ViewMemberList skipped)
		{
			skipped.addAll(list.getValid(true));
			return list.getValid(false);
		}


		/*protected*/ public override bool isEnabled(IViewMembers items)
		{
			if (items.size() > 0)
			{
				if (items.getAt(0).getView() is MergePreview)
					return false;

				// The mail check uses the first item's server alone.
				Server s = items.getAt(0).getServer();
				if (!s.isMailAvailable())
					return (false);
				for (int i = 0; i < items.size(); i++)
				{
					ViewMember m = items.getAt(i);
					if (m.isNew())
						return (false);
				}
				return (true);
			}
			return false;
		}


		/*protected*/ public override bool doBulkOperation(ItemContainer container, IViewMembers validItems, ErrorHandler h)
		{
			if (validItems.size() > 0)
			{
				ViewMember first = validItems.getAt(0);
				Server server = first.getServer();
				// Attachments are offered only when the server revision level is at least 74 and
				// the item type has both AttachmentCount and AttachmentIDs.
				bool supportsAttachments = (server.getRevisionLevel() >= 74);
				supportsAttachments = supportsAttachments && first.getType().getProperties().find("AttachmentCount") != null && first.getType().getProperties().find("AttachmentIDs") != null;

				// Get users that are valid email recipients 
				server.refreshUsers();
				User[] allUsers = server.fetchEmailUsers();
				Vector emailUsers = new Vector();
				for (int i = 0; i < allUsers.Length; i++)
				{
					User user = allUsers[i];
					if (!user.isDeleted())
						emailUsers.addElement(user);
				}
				allUsers = new User[emailUsers.size()];
				emailUsers.copyInto(allUsers);

				// Show the dialog
				EmailItemsComponent emailComp = new EmailItemsComponent(allUsers);
				emailComp.setSupportsAttachments(supportsAttachments);
				emailComp.setSubject(EmailItemsModel.generateSubject(validItems));
				// Stays null when the container is not a ShortcutContainer, and is passed to
				// sendMail that way.
				ShortcutContainer sc = null;
				if (container is ShortcutContainer)
					sc = (ShortcutContainer)container;

				// Cancel returns false without sending. An IOException while sending is shown to
				// the user and also gives false.
				if (m_context.showOKCancel(emailComp, emailComp, container, Res.getString(ResIDs.SEND_MAIL_DIALOG_TITLE), (InputValidator)null))
				{
					try
					{
						EmailItemsModel.sendMail(validItems, emailComp.isHTMLItems(),
							emailComp.getToUsers(), emailComp.getCCUsers(),
							emailComp.isCopyMyself(), emailComp.isAttachShortcut(), emailComp.isSendAttachments(),
							emailComp.getSubject(), emailComp.getBody(), sc);
						return true;
					}
					catch (java.io.IOException e)
					{
						m_context.showError(e);
						return false;
					}
				}
			}
			return false;
		}


		/*protected*/ public override IViewMembers[] segregate(IViewMembers selection)
		{
			// All items form one group.
			return new IViewMembers[] { selection };
		}
	}
}
