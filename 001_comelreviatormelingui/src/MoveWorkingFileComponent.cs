namespace com.elrevia.tormelin.gui
{
	using Folder = com.tormelin.Folder;
	using File = com.tormelin.File;
	using ViewMember = com.tormelin.ViewMember;
	using SDKTypeUtils = com.elrevia.tormelin.gui.model.SDKTypeUtils;
	using IViewMembers = com.elrevia.tormelin.gui.model.IViewMembers;

	/// <summary>
	/// The UI component that is used by the dialog box <code>MoveWorkingFileDlg</code>.<p>
	/// 
	/// This component has an line of text which indicates whether the source file
	/// is the same width the the target folder.  If the source file is different
	/// from the target folder, a check box appears giving the user the option to
	/// to move the local file during the move process.
	/// </summary>
	public class MoveWorkingFileComponent : System.Windows.Forms.UserControl
	{
		public MoveWorkingFileComponent(ViewMember target, IViewMembers items, bool sourceAndTargetSameView)
		{
			init(items);
		}

		/// <returns> <code>true</code> iff the user specified that they want to move
		///         the working file. </returns>
		public virtual bool isMoveLocalFile()
		{
			return m_moveLocalChk.Checked;
		}

		/// <summary>
		/// Called from constructor.
		/// </summary>
		private void init(IViewMembers items)
		{
			FormLayoutEngine formLayoutEngine;
			// The first item decides the kind of move, so a mixed selection is labelled as folders
			// or files according to that item alone; an empty list is not handled here.
			ViewMember member = items.getAt(0);
			bool wf_present = false;

			m_moveLocalChk = new System.Windows.Forms.CheckBox();
			m_moveLocalChk.Name = "m_moveLocalChk";

			m_area = ButtonFactory.createTextBoxNote(this);
			m_area.Name = "m_area";

			if (member is Folder)
			{
				wf_present = true;
				m_moveLocalChk.Text = Res.getActionInfo(ResIDs.FOLDER_TREE_MOVE_LOCAL_FOLDER_CHECK_ACTION).getText();
				if (items.size() > 1)
				{

					m_area.Text = Res.getString(ResIDs.FOLDER_TREE_MOVE_FOLDERS_CONFIRM_MSG);
				}
				else
				{
					m_area.Text = Res.formatKey(ResIDs.FOLDER_TREE_MOVE_FOLDER_CONFIRM_MSG, new object[] {((Folder)member).getName()});
				}
			}
			else if (member is File)
			{
				m_moveLocalChk.Text = Res.getActionInfo(ResIDs.FOLDER_TREE_MOVE_LOCAL_FILE_CHECK_ACTION).getText();

				// For files the check box appears only if at least one selected file still has a
				// local copy, that is, a status other than missing.
				wf_present = canMove(items);
				string fileName = ((File)member).getName();
				m_area.Text = Res.formatKey(ResIDs.FOLDER_TREE_MOVE_FILES_CONFIRM_MSG, new object[] {fileName});
			}

			Controls.Add(m_moveLocalChk);
			Controls.Add(m_area);

			// The check box starts ticked whenever it is shown, so moving the local copy is the
			// default.
			m_moveLocalChk.Checked = wf_present;
			m_moveLocalChk.Visible = wf_present;
			// The text area stretches down to the check box with a 9 pixel gap when the box is
			// shown, otherwise to the bottom of the form.
			string constraints = "m_area.left=form.left,m_area.top=form.top,m_area.right=form.right,";
			if (wf_present)
			{
				constraints += "m_moveLocalChk.left=form.left,m_moveLocalChk.bottom=form.bottom,m_area.bottom=m_moveLocalChk.top-9";
			}
			else
			{
				constraints += "m_area.bottom=form.bottom";
			}

			formLayoutEngine = new FormLayoutEngine();
            formLayoutEngine.setConstraints(constraints);
			formLayoutEngine.SetEnabled(this, true);
		}

		private bool canMove(IViewMembers list)
		{
			for (int i = 0; i < list.size(); i++)
			{
				ViewMember vm = list.getAt(i);
				if (SDKTypeUtils.isFile(vm.getType()) == true)
				{
					try
					{
						// A file whose status cannot be read is treated as having no local copy
						// and the scan moves on to the next item.
						if (((File)vm).getStatus().getID() != File.Status.MISSING.getID())
						{
							return true;
						}
					}
					catch (java.io.IOException e)
					{
					}
					;
				}
			}
			return false;
		}

		private bool isAllNew(IViewMembers list)
		{
			try
			{
				for (int i = 0; i < list.size(); i++)
				{
					// Every item is cast to File, so a folder in the list raises a cast error
					// instead of returning false.
					int status = ((File)list.getAt(i)).getStatus().getID();
					if (status != File.Status.NEW.getID())
					{
						return false;
					}
				}
			}
			catch (java.io.IOException e)
			{
				return false;
			}
			;
			return true;
		}

		public virtual bool canMove()
		{
			return true;
		}

		private System.Windows.Forms.CheckBox m_moveLocalChk;
		private System.Windows.Forms.TextBox m_area;
	}
}
