/*
 * Builds a Windows Forms panel that gathers check-in options for the files of a view and hands
 * them to the host through getter methods: the comment, lock state, force and delete-working-file
 * flags, a linked process item, and a revision label. A second control, shown in its own OK/Cancel
 * dialog, holds the end-of-line, character set, encoding and change-request options. The
 * constructor lays out the controls and applies project and client defaults; setItems must supply
 * the files before the compare button, the advanced dialog or validation is used, because all of
 * them read m_items. The fields m_processItem, m_processRO and m_processRules decide whether the
 * finish and editor boxes are enabled, and every path that changes them recomputes those boxes.
 * isValidInputMessage also resolves the typed or chosen revision label, so it must run before
 * getRevisionLabel reflects the current choice.
 */
namespace com.elrevia.tormelin.gui
{
    using System;
    using System.Windows.Forms;
    using System.Drawing;
    
    using com.elrevia.tormelin.gui.model;
    using com.elrevia.tormelin.gui.model.action;
    
    using com.ms.vjsharp.cor;
    using com.ms.vjsharp.lang;
    using com.tormelin;
    using ProcessItem = com.elrevia.tormelin.gui.model.ProcessItem;
    
    /// <summary>
    /// A component for displaying only the model options found in a CheckinFileModel.
    /// </summary>
    [JavaInterfaces("2;com/elrevia/tormelin/gui/model/action/CheckinContext;com/elrevia/tormelin/gui/model/InputValidator;")] 
    public class CheckinFileComponent : FormLayoutControl, CheckinContext, InputValidator
    {
    		////////////////////////////////////////////////////////////////
			// Constants
			////////////////////////////////////////////////////////////////

			/** An empty string constant. */
			private const String EMPTY_STRING = "";

			/// <summary>
			/// Name of the integer property that isRequirementDisabled reads from a Requirement
			/// item; a value of 1 marks the item as disabled.
			/// </summary>
			private const String REQ_DISABLED = "Disabled";
			
			////////////////////////////////////////////////////////////////
			// Variables
			////////////////////////////////////////////////////////////////
#region System
			String[] m_comments = null;
			
			/// <summary>
			/// Create the component for the given view.
			/// </summary>
			/// <param name="view">View holding the files to check in.</param>
			public CheckinFileComponent(com.tormelin.View view)
			{
				// If either settings lookup throws, the exception is swallowed and
				// m_markUnlockedFilesRO keeps its default of false; the flag is true when either
				// the project or the client asks for it.
				try
				{
					m_markUnlockedFilesRO = (FileUtils.getProjectMarkUnlockedFilesReadOnly(view.getProject()) || FileUtils.getClientMarkUnlockedFilesReadOnly());
				}
				catch (System.Exception)
				{
				}
				
				// These fields must be set before InitializeAdvanced runs, because it reads the
				// FILE type's properties through m_server.
				m_view = view;
				m_server = view.getServer();
				m_project = view.getProject();
				m_handler = new ErrorHandlerImpl(this);
				
				// The designer controls are created first, then the advanced controls; both sets
				// must exist before setConstraints and setTabOrder refer to them by name.
				InitializeComponent();
				InitializeAdvanced();
				
				// Each clause pins one control edge to the form or to another control, with an
				// optional pixel offset; for example "txtDesc.bottom=form.25%" ends the comment
				// box a quarter of the way down the form. removeCommentPanel replaces this set
				// with one that has no comment controls.
				setConstraints("lblDesc.left=form.left, " +
					"lblDesc.top=form.top," +
					
					"txtDesc.left=lblDesc.left+12," +
					"txtDesc.top=lblDesc.bottom," +
					"txtDesc.bottom=form.25%," +
					"txtDesc.right=form.right," +
					
					"chkPrompt.left=txtDesc.left," +
					"chkPrompt.top=txtDesc.bottom+6," +
					
					"compareBtn.right=txtDesc.right," +
					"compareBtn.top=chkPrompt.top," +
					"compareBtn.bottom=chkPrompt.bottom," +
					
					"lblLock.left=form.left," +
					"lblLock.top=chkPrompt.bottom+12," +
					
					"unlockedRadio.left=form.left+12," +
					"unlockedRadio.top=lblLock.bottom+6," +
					
					"exclusiveRadio.left=unlockedRadio.right," +
					"exclusiveRadio.top=unlockedRadio.top," +
					
					"nonExclusiveRadio.left=exclusiveRadio.right," +
					"nonExclusiveRadio.top=exclusiveRadio.top," +
					
					"keepRadio.left=nonExclusiveRadio.right," +
					"keepRadio.top=nonExclusiveRadio.top," +
					
					"chkForce.left=form.left," +
					"chkForce.top=unlockedRadio.bottom+12," +
					"chkDeleteWorking.left=chkForce.right+12, " +
					"chkDeleteWorking.top=unlockedRadio.bottom+12, " +
					
					"chkLinkAndPin.left=form.left," +
					"chkLinkAndPin.top=chkForce.bottom+12," +
					
					"selectProcessBtn.right=form.right," +
					"selectProcessBtn.top=chkLinkAndPin.bottom+6," +
					
					"txtProcess.left=chkLinkAndPin.left+12," +
					"txtProcess.top=selectProcessBtn.top," +
					"txtProcess.right=selectProcessBtn.left-6," +
					"selectProcessBtn.bottom=txtProcess.bottom," +
					
					"chkFinish.left=txtProcess.left," +
					"chkFinish.top=txtProcess.bottom," +
					
					"chkShowEditor.left=txtProcess.left," +
					"chkShowEditor.top=chkFinish.bottom," +
					
					"lblRevision.left=form.left, " +
					"lblRevision.top=chkShowEditor.bottom+12, " +
					"cmbRevision.left=lblRevision.right+6, " +
					"cmbRevision.top=chkShowEditor.bottom+12, " +
					"cmbRevision.right=form.right-6," +
					
					"chkMoveRev.left=form.left+12, " +
					"chkMoveRev.top=cmbRevision.bottom, " +
					
					"advancedBtn.left=form.left," +
					"advancedBtn.top=chkMoveRev.bottom+12");
				
				// The names here must match the Name values given to the controls, since the tab
				// order is resolved by name.
				TabOrder.setTabOrder("lblDesc, txtDesc, chkPrompt, compareBtn, lblLock, unlockedRadio, " +
					"exclusiveRadio, nonExclusiveRadio, keepRadio, chkForce, chkDeleteWorking, " +
					"chkLinkAndPin, selectProcessBtn, txtProcess, chkFinish, chkShowEditor, " +
					"lblRevision, cmbRevision, chkMoveRev, advancedBtn", this);
				
				// Fills the revision combo before the defaults are applied.
				initLabelInfo();
				
				// At this point m_processRules still holds its field default of false, so these
				// lines set up the state with no process rules; initDefaults later applies the
				// project's real rule through setProcessRules.
				chkLinkAndPin.Checked = m_processRules;
				chkLinkAndPin.Enabled = !m_processRules;
				selectProcessBtn.Enabled = m_processRules;
				// Both boxes depend on a linked process item; m_processItem is still null here, so
				// they start disabled.
				chkFinish.Enabled = (chkLinkAndPin.Checked && !(getProcessItem() == null));
				chkShowEditor.Enabled = (chkLinkAndPin.Checked && !(getProcessItem() == null));
				// Keep-current is the starting lock choice; initDefaults replaces it with the
				// client's default lock when that lookup succeeds.
				keepRadio.Checked = true;
				
				// The comment box is limited to the maximum length of the file Description
				// property; isValidInputMessage checks the same limit again for new files.
				com.tormelin.TextProperty descProp = (com.tormelin.TextProperty)m_server.getTypes().FILE.getProperties().find("Description");
				txtDesc.MaxLength = descProp.getMaxLength();
				
				// Moving an existing label starts checked but disabled; selectionChanged enables
				// it only once the revision text names an existing label.
				chkMoveRev.Checked = true;
				chkMoveRev.Enabled = false;
				// End-of-line conversion stays disabled until setItems finds at least one file
				// that is not binary.
				chkPerformEOL.Enabled = false;
				
				// Runs last, so the defaults override the constructor's initial control states.
				initDefaults();
			}
			
			/// <summary>
			/// Apply the default settings of the client and the project.
			/// </summary>
			private void initDefaults()
			{
				// If any lookup or setter throws, the remaining steps are skipped and the earlier
				// values stay in place.
				try
				{
					int lockStatus = FileUtils.getDefaultCheckinLock();
					Project project = m_view.getProject();
					bool processRules = ProcessItem.requiresProcessRules(project);
					bool requiresComment = FileUtils.requiresCheckinComment(project);
					Item processItem = ProcessItem.getProcessItem(m_view);
					
					// The process item is set before setProcessRules, because setProcessRules
					// reads getProcessItem and m_processRO to decide whether the finish and editor
					// boxes are enabled.
					setProcessItem(processItem);
					setUpdateStatus(true);
					setLockStatus(lockStatus);
					setProcessRules(processRules);
					setRequiresComment(requiresComment);
				}
				catch (System.Exception)
				{
				}
			}
			
			/// <summary>
			/// Set the force checkin property on the component.
			/// </summary>
			public virtual void  setForceCheckin()
			{
			}
			
			/// <summary>
			/// Display the pertinent information for the process item.
			/// </summary>
			/// <param name="processItem">Process item to be displayed.</param>
			public virtual void  setProcessItem(Item processItem)
			{
				// Stored before the display update so getProcessItem returns the new item; null is
				// accepted and clears the link.
				m_processItem = processItem;
				if (processItem != null)
				{
					// Only Requirement items can be disabled. m_processRO also blocks these boxes
					// when the link checkbox is toggled.
					if (processItem.getType() is Requirement.Type)
					{
						// For any other item type, and for null, m_processRO keeps whatever value
						// it already had.
						m_processRO = isRequirementDisabled(processItem);
						if (m_processRO)
						{
						    chkFinish.Enabled = false;
						    chkShowEditor.Enabled = false;
						}
					}
				}
				// The display text and tooltip are refreshed for null as well, through the
				// ProcessItem helpers.
				txtProcess.Text = ProcessItem.getProcessItemDisplay(processItem, m_view);
				m_processToolTip.SetToolTip(txtProcess, ProcessItem.getFullProcessToolTip(processItem, false));
			}
			
			/// <summary>
			/// Set the items to use for validation.
			/// </summary>
			/// <param name="items">Items in the context.</param>
			public virtual void  setItems(IViewMembers items)
			{
				// The model receives the items only if initCRs has already created it; otherwise
				// initCRs passes them itself the next time it runs.
				m_items = items;
				if (m_model != null)
					m_model.setItems(m_items);
				
				// m_items must not be null here, since size is called on it directly.
				int itemCount = m_items.size();
				bool showEOL = true;
				
				// Check if all items are binary
				for (int i = 0; showEOL && i < itemCount; ++i)
				{
					// The loop stops at the first File that is not binary. Members that are not
					// File objects leave showEOL unchanged, so an empty list, or one holding only
					// binary files or no File members at all, keeps the EOL option disabled.
					ViewMember member = m_items.getAt(i);
					if (member is File)
					{
						File file = (File) member;
						showEOL = FileDiffUtils.isBinary(file);
					}
				}
				// Enable/disable the line-ending options
				chkPerformEOL.Enabled = !showEOL;
			}
			
			/// <summary>
			/// Set whether process rules are required to be followed.
			/// </summary>
			/// <param name="processRules">True if process rules are required.</param>
			public virtual void  setProcessRules(bool processRules)
			{
				// Setting chkLinkAndPin.Checked below raises its CheckedChanged handler whenever
				// the value changes, which also updates selectProcessBtn and clears the finish and
				// editor boxes if they become disabled.
				m_processRules = processRules;
				
				// Linking is forced on when the rules require it, and also turned on when a
				// process item is already chosen.
				chkLinkAndPin.Checked = (processRules || getProcessItem() != null);
				chkFinish.Enabled = (chkLinkAndPin.Checked && !m_processRO && !(getProcessItem() == null));
				chkShowEditor.Enabled = (chkLinkAndPin.Checked && !m_processRO && !(getProcessItem() == null));
			}
			
			/// <summary>
			/// Returns the flag last passed to setProcessRules, which is false until one is
			/// applied.
			/// </summary>
			public virtual bool getProcessRules()
			{
				return m_processRules;
			}

			/// <summary>
			/// Comments supplied here are used by getReason only after removeCommentPanel has
			/// hidden the comment box.
			/// </summary>
			public virtual void  setComments(String[] comments)
			{
					m_comments = comments;
            }
			
			/// <summary>
			/// Set whether we should show status when checking in.
			/// </summary>
			/// <param name="updateStatus">True to show status.</param>
			public virtual void  setUpdateStatus(bool updateStatus)
			{
				// Only stored and returned by getUpdateStatus; initDefaults sets it to true.
				m_updateStatus = updateStatus;
			}
			
			/// <summary>
			/// Get the reason from the user interface.
			/// </summary>
			/// <returns>(String, null) The reason, null if none.</returns>
			public virtual String getReason()
			{
					// While the comment box is shown, a checked prompt box means the reason will
					// be asked for later, so null is returned instead of the typed text.
					if (m_commentShowing)
					{
						if (chkPrompt.Checked)
							return null;
						else
							return txtDesc.Text;
					}
					else if (m_comments != null)
					{
						// With the comment box hidden, a supplied array yields its first entry
						// only when every entry is non-empty; for example {"fix", ""} yields an
						// empty string, while {"fix", "tidy"} yields "fix". An empty array also
						// yields an empty string.
						if (m_comments.Length == 0)
						{
							return EMPTY_STRING;
						}
						for (int i = 0; i < m_comments.Length; i++)
						{
							String str = m_comments[i];
							if (str == null || str.Length == 0)
								return EMPTY_STRING;
						}
						return m_comments[0];
					}
					// Null is returned when the comment box is hidden and no comments were
					// supplied.
					return null;
			}
			
			public virtual String getChangePackageName()
			{
					return EMPTY_STRING;
			}
			
			/// <summary>
			/// Get the force checkin setting from the user interface.
			/// </summary>
			/// <returns>True if we should force checkin.</returns>
			public virtual bool getForceCheckin()
			{
				// Read straight from the checkbox, so the value reflects the user's current
				// choice.
				return chkForce.Checked;
			}
			
			/// <summary>
			/// Gets whether an existing promotion level should be moved, updated with the newest version.
			/// </summary>
			/// <returns>True if we should move the promotion level.</returns>
			public virtual bool getMoveLabelIfAssigned()
			{
				// This box is disabled unless the revision text matches an existing label, but its
				// checked state is returned either way.
				return chkMoveRev.Checked;
			}

			/// <summary>
			/// Get the lock status from the user interface.
			/// </summary>
			/// <returns>(int) One of the ViewMember.LockType values indicating whether the file should be locked.</returns>
			public virtual int getLockStatus()
			{
				// The radio buttons form one group, so at most one is checked; if none are, the
				// result falls back to UNCHANGED, the same as keep-current.
				if (unlockedRadio.Checked)
					return ViewMember.LockType.UNLOCKED.getID();
				else if (exclusiveRadio.Checked)
					return ViewMember.LockType.EXCLUSIVE.getID();
				else if (nonExclusiveRadio.Checked)
					return ViewMember.LockType.NON_EXCLUSIVE.getID();
				else
					return ViewMember.LockType.UNCHANGED.getID();
			}
			
			/// <summary>
			/// Set whether or not the comment is required.
			/// </summary>
			/// <param name="required">True if required.</param>
			public virtual void  setRequiresComment(bool required)
			{
				// isValidInputMessage uses this flag to require a non-empty reason unless the
				// prompt box is checked.
				m_requiresComment = required;
			}
			
			/// <summary>
			/// Ask if we require comment text.
			/// </summary>
			/// <returns>(boolean) True if the comment is required.</returns>
			public virtual bool getRequiresComment()
			{
				return m_requiresComment;
			}
			
			/// <summary>
			/// Remove the comment panel from the interface.
			/// </summary>
			public virtual void  removeCommentPanel()
			{
				// After this, getReason takes its reason from the array given to setComments
				// instead of from the text box.
				m_commentShowing = false;
				
				// The comment controls are only hidden, not removed, so their constraints are
				// dropped from the layout below and lblLock moves to the top of the form.
				lblDesc.Visible = false;
				txtDesc.Visible = false;
				chkPrompt.Visible = false;
				compareBtn.Visible = false;

				// The same layout as in the constructor, without the comment rows; lblLock is now
				// anchored at form.top.
				setConstraints("lblLock.left=form.left," +
					"lblLock.top=form.top," +
					
					"unlockedRadio.left=form.left+12," +
					"unlockedRadio.top=lblLock.bottom+6," +
					
					"exclusiveRadio.left=unlockedRadio.right," +
					"exclusiveRadio.top=unlockedRadio.top," +
					
					"nonExclusiveRadio.left=exclusiveRadio.right," +
					"nonExclusiveRadio.top=exclusiveRadio.top," +
					
					"keepRadio.left=nonExclusiveRadio.right," +
					"keepRadio.top=nonExclusiveRadio.top," +
					
					"chkForce.left=form.left," +
					"chkForce.top=unlockedRadio.bottom+12," +
					"chkDeleteWorking.left=chkForce.right+12, " +
					"chkDeleteWorking.top=unlockedRadio.bottom+12, " +
					
					"chkLinkAndPin.left=form.left," +
					"chkLinkAndPin.top=chkForce.bottom+12," +
					
					"selectProcessBtn.right=form.right," +
					"selectProcessBtn.top=chkLinkAndPin.bottom+6," +
					
					"txtProcess.left=chkLinkAndPin.left+12," +
					"txtProcess.top=selectProcessBtn.top," +
					"txtProcess.right=selectProcessBtn.left-6," +
					"selectProcessBtn.bottom=txtProcess.bottom," +
					
					"chkFinish.left=txtProcess.left," +
					"chkFinish.top=txtProcess.bottom," +
					
					"chkShowEditor.left=txtProcess.left," +
					"chkShowEditor.top=chkFinish.bottom," +

					"lblRevision.left=form.left, "+
                    "lblRevision.top=chkShowEditor.bottom+12, " +
                    "cmbRevision.left=lblRevision.right+6, " +
                    "cmbRevision.top=chkShowEditor.bottom+12, "+

                    "chkMoveRev.left=form.left+12, "+
                    "chkMoveRev.top=cmbRevision.bottom, " +

					"advancedBtn.left=form.left," +
					"advancedBtn.top=chkMoveRev.bottom+12");

				// The tab order leaves out the hidden comment controls.
				TabOrder.setTabOrder("lblLock, " +
										 "unlockedRadio, " +
										 "exclusiveRadio, " +
										 "nonExclusiveRadio, " +
										 "keepRadio, " +
										 "chkForce, " +
										 "chkDeleteWorking, " +
										 "chkLinkAndPin, " +
										 "selectProcessBtn, " +
										 "txtProcess, " +
										 "chkFinish, " +
										 "chkShowEditor, " +
										 "lblRevision, " +
                                         "cmbRevision, " +
                                         "chkMoveRev, " +
										 "advancedBtn"
									 , this);
			}
			
			/// <summary>
			/// Set whether to prompt for the reason.
			/// </summary>
			/// <param name="promptReason">True for prompting.</param>
			public virtual void  setPromptForReason(bool promptReason)
			{
				// Setting the box raises chkPrompt_CheckedChanged, which disables the comment text
				// while prompting is on.
				chkPrompt.Checked = promptReason;
			}
			
			/// <summary>
			/// Set the lock status for the files.
			/// </summary>
			/// <param name="lock">One of the ViewMember.LockType values.</param>
			public virtual void  setLockStatus(int  @lock)
			{
				// Any id that matches none of the known lock types selects keep-current, the same
				// as UNCHANGED.
				if (@lock == ViewMember.LockType.UNLOCKED.getID())
					unlockedRadio.Checked = true;
				else if (@lock == ViewMember.LockType.EXCLUSIVE.getID())
					exclusiveRadio.Checked = true;
				else if (@lock == ViewMember.LockType.NON_EXCLUSIVE.getID())
					nonExclusiveRadio.Checked = true;
				else if (@lock == ViewMember.LockType.UNCHANGED.getID())
					keepRadio.Checked = true;
				else
					keepRadio.Checked = true;
			}
			
			/// <summary>
			/// Get the Revision Label to assign.
			/// </summary>
			/// <returns>(Label) Revision Label to assign.</returns>
			public virtual com.tormelin.Label getRevisionLabel()
			{
				// This value is assigned only by isValidInputMessage, so it is null until
				// validation has run, and it keeps its last value if a later validation returns
				// before reaching the revision step.
				return m_revisionLabel;
			}
			
			/// <summary>
			/// Get the Build Label to assign.
			/// </summary>
			/// <returns>(Label) Build Label to assign.</returns>
			public virtual com.tormelin.Label getBuildLabel()
			{
				return null;
			}
			
			/// <summary>
			/// Get the working file deletion setting after checkin.
			/// </summary>
			/// <returns>True if we should delete the working files.</returns>
			public virtual bool getDeleteWorkingFiles()
			{
				// Read directly from the checkbox at the time of the call.
				return chkDeleteWorking.Checked;
			}
			
			/// <summary>
			/// Get the end-of-line format from the UI.
			/// </summary>
			/// <returns>(File.EOLFormat) The end-of-line format selected by the user, null if no change specified.</returns>
			public virtual File.EOLFormat getEOLFormat()
			{
				// When the box is unchecked, null is returned, which means no end-of-line change.
				if (chkPerformEOL.Checked == false)
						return null;
				
				// The combo's selected value is compared with the EOLFormat ids; any id other than
				// the three fixed formats maps to CLIENT_DEFINED.
				int index = cmbEOLCharacter.getSelectedValue();
					
				File.EOLFormat format = null;

				if (index == File.EOLFormat.FIXED_CR.getID())
					format = File.EOLFormat.FIXED_CR;
				else if (index == File.EOLFormat.FIXED_CRLF.getID())
					format = File.EOLFormat.FIXED_CRLF;
				else if (index == File.EOLFormat.FIXED_LF.getID())
					format = File.EOLFormat.FIXED_LF;
				else
					format = File.EOLFormat.CLIENT_DEFINED;

				return format;
			}
			
			/// <summary>
			/// Enable or disable the EOL character options.
			/// </summary>
			/// <param name="enabled">True to enable the options.</param>
			public virtual void enableEOLOptions(bool enabled)
			{
				// Lets the caller override the enable state that setItems worked out from the file
				// types.
				chkPerformEOL.Enabled = enabled;
			}
			
			/// <summary>
			/// Get the character set from the UI.
			/// </summary>
			/// <returns>(File.CharacterSet) The character set selected by the user.</returns>
			public virtual File.CharacterSet getCharacterSet()
			{
				// Null is returned when the box is unchecked, and also when the selected id
				// matches none of the three character sets.
				if (chkCharacterSet.Checked == false)
					return null;
				
				File.CharacterSet set = null;
				int index = cmbCharacterSet.getSelectedValue();
				if (index == File.CharacterSet.BINARY.getID())
					set = File.CharacterSet.BINARY;
				else if (index == File.CharacterSet.ASCII.getID())
					set = File.CharacterSet.ASCII;
				else if (index == File.CharacterSet.UNICODE.getID())
					set = File.CharacterSet.UNICODE;
				
				return set;
			}
			
			/// <summary>
			/// Get whether the status should be updated.
			/// </summary>
			/// <returns>True if the status should be updated.</returns>
			public virtual bool getUpdateStatus()
			{
				// Holds the value last set through setUpdateStatus.
				return m_updateStatus;
			}
			
			/// <summary>
			/// Get the process item that was chosen from the browse.
			/// </summary>
			/// <returns>(Item) The process item to be linked.</returns>
			public virtual Item getProcessItem()
			{
				// Holds the item from setProcessItem or from the select dialog, and may be null.
				return m_processItem;
			}
			
			/// <summary>
			/// Gets whether we should link the process item to the process.
			/// </summary>
			/// <returns>(boolean) True if we should link the process item.</returns>
			public virtual bool getLinkProcessItem()
			{
				// Linking is reported from the checkbox even when no process item has been chosen;
				// isValidInputMessage checks that case through FileUtils.verifyProcessItemMessage.
				return chkLinkAndPin.Checked;
			}
			
			/// <summary>
			/// Gets whether we should mark it as fixed.
			/// </summary>
			/// <returns>(boolean) True if we should mark it as fixed.</returns>
			public virtual bool getMarkProcessItemFixed()
			{
				// The box is cleared whenever it is disabled, so a disabled box never reports
				// true.
				return chkFinish.Checked;
			}
			
			/// <summary>
			/// Gets whether we should show the process item properties editor.
			/// </summary>
			/// <returns>(boolean) True if we should show the process item properties editor.</returns>
			public virtual bool getShowEditor()
			{
				// Like chkFinish, the box is cleared whenever it becomes disabled.
				return chkShowEditor.Checked;
			}
			
			/// <summary>
			/// Called to initialize the list of CRs.
			/// </summary>
			private void  initCRs()
			{
				// The model is created once and reused; items and server data are reloaded each
				// time the advanced dialog opens.
				if (m_model == null)
				{
					m_model = new CheckinFileModel();
				}
				
				m_model.setItems(m_items);
				m_model.initFromServer(m_server);
				
				// The grid lists change requests linked to the current items but not assigned to
				// them, taken from the CHANGE_REQUEST type's columns.
				ProcessItemInfo info = new ProcessItemInfo(m_view.getProject());
				info.initFromType(m_server.getTypes().CHANGE_REQUEST);
				info.setItems(m_items);
				info.setLinked(true);
				info.setAssigned(false);
				
				// The info, columns, items and linked values are all set before updateGrid redraws
				// the table.
				markCRsTable.setInfo(info);
				markCRsTable.setColumnInfo(info.getColumns());
				markCRsTable.setItemList(info.getLinkedItems());
				markCRsTable.setLinkedValues(info.getLinkedInfo());
				markCRsTable.updateGrid();
			}
			
			/// <summary>
			/// Get the requested CRs to be marked as fixed.
			/// </summary>
			/// <returns>(ChangeRequest[]) The list of CRs to be marked as fixed.</returns>
			public virtual ChangeRequest[] getMarkAsFixed()
			{
				// When marking is off, null is returned instead of an empty array.
				if (chkMarkCRsFixed != null && chkMarkCRsFixed.Checked)
				{
					IViewMembers requests = markCRsTable.getSelectedItems();
					// The array is rebuilt on each call from the grid's current selection, and
					// every selected item is cast to ChangeRequest.
					m_crArray = new ChangeRequest[requests.size()];
					for (int i = 0; i < requests.size(); i++)
					{
						m_crArray[i] = (ChangeRequest) requests.getAt(i);
					}
					return m_crArray;
				}
				else
					return null;
			}
			
			/// <summary>
			/// Get the encoding of the file.
			/// </summary>
			/// <returns>(com.tormelin.util.Encoding) The encoding of the file.</returns>
			public virtual com.tormelin.util.Encoding getFileEncoding()
			{
				// The encoding comes straight from the advanced chooser; no checkbox gates it.
				return cmbEncoding.getSelectedEncoding();
			}
			
			
			/// <summary>
			/// Determine if unlocked files should be marked read-only after an operation.
			/// </summary>
			public virtual bool getMarkUnlockedFilesReadOnly()
			{
				// Computed once in the constructor from the project and client settings.
				return m_markUnlockedFilesRO;
			}
#endregion System
#region Visual Studio
			
			/// <summary>
			/// Clean up any resources being used.
			/// </summary>
            protected override void Dispose( bool disposing )
			{
				// Only releases managed resources when called from Dispose rather than from a
				// finalizer.
				if( disposing )
				{
					if(components != null)
					{
						components.Dispose();
					}

					// The advanced dialog is not a child of this control, so it is disposed here
					// explicitly.
					advancedDialog.Dispose();
				}
				// The base call disposes the child controls added to Controls.
				base.Dispose( disposing );
			}
			
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void  InitializeComponent()
		{
				this.lblDesc = new System.Windows.Forms.Label();
				this.txtDesc = new com.elrevia.tormelin.gui.TormeLinRichTextBox();
				this.chkPrompt = new System.Windows.Forms.CheckBox();
				this.lblLock = new System.Windows.Forms.Label();
				this.unlockedRadio = new System.Windows.Forms.RadioButton();
				this.exclusiveRadio = new System.Windows.Forms.RadioButton();
				this.nonExclusiveRadio = new System.Windows.Forms.RadioButton();
				this.keepRadio = new System.Windows.Forms.RadioButton();
				this.chkLinkAndPin = new System.Windows.Forms.CheckBox();
				this.txtProcess = new com.elrevia.tormelin.gui.TormeLinRichTextBox();
				this.m_processToolTip = new System.Windows.Forms.ToolTip();
				this.selectProcessBtn = new System.Windows.Forms.Button();
				this.chkFinish = new System.Windows.Forms.CheckBox();
				this.chkShowEditor = new System.Windows.Forms.CheckBox();
				this.advancedBtn = new System.Windows.Forms.Button();
				this.compareBtn = new System.Windows.Forms.Button();
				this.chkForce = new System.Windows.Forms.CheckBox();
				this.SuspendLayout();

				// lblDesc
				this.lblDesc.Location = new System.Drawing.Point(8, 8);
				this.lblDesc.Name = "lblDesc";
				this.lblDesc.Size = new System.Drawing.Size(88, 16);
				this.lblDesc.TabIndex = 0;
				this.lblDesc.Text = Res.getString(ResIDs.CHECKIN_CONTEXT_COMMENT_BORDER);
				
				// txtDesc
				this.txtDesc.Location = new System.Drawing.Point(24, 32);
				this.txtDesc.Multiline = true;
				this.txtDesc.Name = "txtDesc";
				this.txtDesc.Size = new System.Drawing.Size(352, 64);
				this.txtDesc.TabIndex = 1;
				this.txtDesc.Text = "";
				
				// chkPrompt
				this.chkPrompt.Location = new System.Drawing.Point(24, 104);
				this.chkPrompt.Name = "chkPrompt";
				this.chkPrompt.Size = new System.Drawing.Size(288, 16);
				this.chkPrompt.TabIndex = 2;
				this.chkPrompt.Text = Res.getActionInfo(ResIDs.CHECKIN_CONTEXT_PROMPT_FOR_COMMENT_CHECKBOX_ACTION).getText();
				this.chkPrompt.CheckedChanged += new System.EventHandler(this.chkPrompt_CheckedChanged);
				
				// lblLock
				this.lblLock.Location = new System.Drawing.Point(24, 136);
				this.lblLock.Name = "lblLock";
				this.lblLock.Size = new System.Drawing.Size(88, 16);
				this.lblLock.TabIndex = 3;
				this.lblLock.Text = Res.getString(ResIDs.CHECKIN_CONTEXT_MY_LOCK_STATUS_BORDER);
				
				// unlockedRadio
				this.unlockedRadio.Location = new System.Drawing.Point(40, 160);
				this.unlockedRadio.Name = "unlockedRadio";
				this.unlockedRadio.Size = new System.Drawing.Size(72, 16);
				this.unlockedRadio.TabIndex = 4;
				this.unlockedRadio.Text = Res.getActionInfo(ResIDs.CHECKIN_CONTEXT_UNLOCK_RADIO_ACTION).getText();
				
				// exclusiveRadio
				this.exclusiveRadio.Location = new System.Drawing.Point(120, 160);
				this.exclusiveRadio.Name = "exclusiveRadio";
				this.exclusiveRadio.Size = new System.Drawing.Size(72, 16);
				this.exclusiveRadio.TabIndex = 5;
				this.exclusiveRadio.Text = Res.getActionInfo(ResIDs.CHECKIN_CONTEXT_EXCLUSIVE_RADIO_ACTION).getText();
				
				// nonExclusiveRadio
				this.nonExclusiveRadio.Location = new System.Drawing.Point(200, 160);
				this.nonExclusiveRadio.Name = "nonExclusiveRadio";
				this.nonExclusiveRadio.Size = new System.Drawing.Size(96, 16);
				this.nonExclusiveRadio.TabIndex = 6;
				this.nonExclusiveRadio.Text = Res.getActionInfo(ResIDs.CHECKIN_CONTEXT_NON_EXCLUSIVE_RADIO_ACTION).getText();
				
				// keepRadio
				this.keepRadio.Location = new System.Drawing.Point(280, 160);
				this.keepRadio.Name = "keepRadio";
				this.keepRadio.Size = new System.Drawing.Size(96, 16);
				this.keepRadio.TabIndex = 7;
				this.keepRadio.Text = Res.getActionInfo(ResIDs.CHECKIN_CONTEXT_KEEP_CURRENT_RADIO_ACTION).getText();
				
				// chkLinkAndPin
				this.chkLinkAndPin.Location = new System.Drawing.Point(24, 184);
				this.chkLinkAndPin.Name = "chkLinkAndPin";
				this.chkLinkAndPin.Size = new System.Drawing.Size(160, 16);
				this.chkLinkAndPin.TabIndex = 8;
				this.chkLinkAndPin.Text = Res.getActionInfo(ResIDs.CHECKIN_CONTEXT_LINK_PROCESS_CHECKBOX_ACTION).getText();
				this.chkLinkAndPin.CheckedChanged += new System.EventHandler(this.chkLinkAndPin_CheckedChanged);
				
				// txtProcess
				this.txtProcess.BackColor = System.Drawing.SystemColors.Control;
				this.txtProcess.ReadOnly = true;
				this.txtProcess.Location = new System.Drawing.Point(40, 208);
				this.txtProcess.Name = "txtProcess";
				this.txtProcess.Size = new System.Drawing.Size(224, 20);
				this.txtProcess.TabIndex = 9;
				this.txtProcess.Text = "";
				
				this.m_processToolTip.SetToolTip(this.txtProcess, "");
				
				// selectProcessBtn
				this.selectProcessBtn.Location = new System.Drawing.Point(280, 208);
				this.selectProcessBtn.Name = "selectProcessBtn";
				this.selectProcessBtn.Size = new System.Drawing.Size(56, 24);
				this.selectProcessBtn.TabIndex = 10;
				this.selectProcessBtn.Text = Res.getActionInfo(ResIDs.CHECKIN_CONTEXT_SELECT_BUTTON_ACTION).getText();
				this.selectProcessBtn.Click += new System.EventHandler(this.selectProcessBtn_Click);
				
				// chkFinish
				this.chkFinish.Location = new System.Drawing.Point(40, 232);
				this.chkFinish.Name = "chkFinish";
				this.chkFinish.Size = new System.Drawing.Size(296, 16);
				this.chkFinish.TabIndex = 11;
				this.chkFinish.Text = Res.getActionInfo(ResIDs.CHECKIN_CONTEXT_MARK_PROCESS_FIXED_CHECKBOX_ACTION).getText();
				
				// chkShowEditor
				this.chkShowEditor.Location = new System.Drawing.Point(40, 232);
				this.chkShowEditor.Name = "chkShowEditor";
				this.chkShowEditor.Size = new System.Drawing.Size(296, 16);
				this.chkShowEditor.TabIndex = 11;
				this.chkShowEditor.Text = Res.getActionInfo(ResIDs.CHECKIN_CONTEXT_SHOW_PROPERTIES_CHECKBOX_ACTION).getText();
				
				// advancedBtn
				this.advancedBtn.Location = new System.Drawing.Point(24, 256);
				this.advancedBtn.Name = "advancedBtn";
				this.advancedBtn.Size = new System.Drawing.Size(80, 24);
				this.advancedBtn.TabIndex = 12;
				this.advancedBtn.Text = Res.getActionInfo(ResIDs.ADVANCED_BUTTON_ACTION).getText();
				this.advancedBtn.Click += new System.EventHandler(this.advancedBtn_Click);
				
				// compareBtn
				this.compareBtn.Location = new System.Drawing.Point(312, 104);
				this.compareBtn.Name = "compareBtn";
				this.compareBtn.Size = new System.Drawing.Size(64, 24);
				this.compareBtn.TabIndex = 13;
				this.compareBtn.Text = Res.getActionInfo(ResIDs.CHECKIN_CONTEXT_COMPARE_BUTTON_ACTION).getText();
				this.compareBtn.Click += new System.EventHandler(this.compareBtn_Click);
				
				// chkForce
				this.chkForce.Location = new System.Drawing.Point(272, 176);
				this.chkForce.Name = "chkForce";
				this.chkForce.Size = new System.Drawing.Size(104, 16);
				this.chkForce.TabIndex = 14;
				this.chkForce.Text = Res.getActionInfo(ResIDs.CHECKIN_CONTEXT_FORCE_CHECKBOX_ACTION).getText();

				this.chkDeleteWorking = new System.Windows.Forms.CheckBox();
				this.chkDeleteWorking.Name = "chkDeleteWorking";
				this.chkDeleteWorking.Text = Res.getActionInfo(ResIDs.CHECKIN_CONTEXT_DELETE_WORKING_FILES_CHECKBOX_ACTION).getText();

				this.lblRevision = new System.Windows.Forms.Label();
				this.lblRevision.Name = "lblRevision";
				this.lblRevision.Text = Res.getActionInfo(ResIDs.ADVANCED_REVISION_LABEL_ACTION).getText();
				this.lblRevision.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

                this.cmbRevision = new System.Windows.Forms.ComboBox();
                this.cmbRevision.Name = "cmbRevision";
                this.cmbRevision.MaxLength = 64;
                this.cmbRevision.SelectionChangeCommitted += new System.EventHandler(this.selectionChanged);
                this.cmbRevision.TextChanged += new System.EventHandler(this.selectionChanged);
                
                this.chkMoveRev = new System.Windows.Forms.CheckBox();
                this.chkMoveRev.Name = "chkMoveRev";
                this.chkMoveRev.Text = Res.getActionInfo(ResIDs.CHECKIN_CONTEXT_MOVE_LABEL_CHECKBOX_ACTION).getText();

                this.Controls.Add(this.chkForce);
				this.Controls.Add(this.lblRevision);
                this.Controls.Add(this.cmbRevision);
                this.Controls.Add(this.chkMoveRev);
				this.Controls.Add(this.chkDeleteWorking);
				this.Controls.Add(this.compareBtn);
				this.Controls.Add(this.advancedBtn);
				this.Controls.Add(this.chkFinish);
				this.Controls.Add(this.chkShowEditor);
				this.Controls.Add(this.selectProcessBtn);
				this.Controls.Add(this.txtProcess);
				this.Controls.Add(this.chkLinkAndPin);
				this.Controls.Add(this.nonExclusiveRadio);
				this.Controls.Add(this.exclusiveRadio);
				this.Controls.Add(this.unlockedRadio);
				this.Controls.Add(this.keepRadio);
				this.Controls.Add(this.lblLock);
				this.Controls.Add(this.chkPrompt);
				this.Controls.Add(this.txtDesc);
				this.Controls.Add(this.lblDesc);
				this.Name = "CheckinFileComponent";
				this.Size = new System.Drawing.Size(470, 425);
				this.ResumeLayout(false);
			
			}

		/// <summary>
		/// Creates the advanced controls inside a separate UserControl that advancedDialog hosts;
		/// the caller must set m_server first.
		/// </summary>
		private void InitializeAdvanced()
		{
			// Setup EOL
            this.chkPerformEOL = new System.Windows.Forms.CheckBox();
            // Toggling this box enables the EOL combo through chkPerformEOL_CheckedChanged.
            this.chkPerformEOL.Name = "chkPerformEOL";
            this.chkPerformEOL.Text = Res.getActionInfo(ResIDs.CHECKIN_CONTEXT_EOL_CHARACTER_CHECKBOX_ACTION).getText();
            this.chkPerformEOL.CheckedChanged += new System.EventHandler(this.chkPerformEOL_CheckedChanged);

			// The EOL and Charset property definitions of the FILE type provide the choices shown
			// in the two combos.
			com.tormelin.Type type = m_server.getTypes().FILE;
			Property prop = type.getProperties().find("EOL");

			this.cmbEOLCharacter = new com.elrevia.tormelin.gui.ComboPropertyEditor();
			// The combo defaults to the FIXED_CRLF id, which getEOLFormat maps to FIXED_CRLF when
			// the box is checked.
			this.cmbEOLCharacter.setModel(new com.elrevia.tormelin.gui.model.EnumPropertyEditorModel(prop, File.EOLFormat.FIXED_CRLF.getID()));
			this.cmbEOLCharacter.Name = "cmbEOLCharacter";
			// Stays disabled until chkPerformEOL is checked.
			this.cmbEOLCharacter.Enabled = false;
		
			// Setup character set
			this.chkCharacterSet = new System.Windows.Forms.CheckBox();
			// Toggling this box enables cmbCharacterSet.
			this.chkCharacterSet.Name = "chkCharacterSet";
			this.chkCharacterSet.Text = Res.getActionInfo(ResIDs.SET_FILE_TYPE_ACTION).getText();
			this.chkCharacterSet.CheckedChanged += new System.EventHandler(this.chkCharacterSet_CheckedChanged);

			// The same FILE type is reused to look up the Charset property.
			prop = type.getProperties().find("Charset");

			this.cmbCharacterSet = new com.elrevia.tormelin.gui.ComboPropertyEditor();
			// Defaults to the ASCII id.
			this.cmbCharacterSet.setModel(new com.elrevia.tormelin.gui.model.EnumPropertyEditorModel(prop, File.CharacterSet.ASCII.getID()));
			this.cmbCharacterSet.Name = "cmbCharacterSet";
			// Stays disabled until chkCharacterSet is checked.
			this.cmbCharacterSet.Enabled = false;
			
			this.lblEncoding = new System.Windows.Forms.Label();
			this.lblEncoding.Name = "lblEncoding";
			this.lblEncoding.Text = Res.getActionInfo(ResIDs.CHECKOUT_FILE_ENCODING_LABEL).getText();
			this.lblEncoding.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			
			// getFileEncoding reads its selection directly.
			this.cmbEncoding = new com.elrevia.tormelin.gui.EncodingChooser();
			this.cmbEncoding.Name = "cmbEncoding";
			
			// Its text is assigned in setAdvancedLayout according to whether the change-request
			// section is shown.
			this.showCRsBtn = new System.Windows.Forms.Button();
			this.showCRsBtn.Name = "showCRsBtn";
			// Each click flips m_showCRs and lays out the dialog again.
			this.showCRsBtn.Click += new System.EventHandler(this.showCRsBtn_Click);
			
			// getMarkAsFixed returns selections from markCRsTable only while this box is checked.
			this.chkMarkCRsFixed = new System.Windows.Forms.CheckBox();
			this.chkMarkCRsFixed.Name = "chkMarkCRsFixed";
			this.chkMarkCRsFixed.Text = Res.getActionInfo(ResIDs.CHECKIN_CONTEXT_MARK_CRS_FIXED_CHECKBOX_ACTION).getText();
			
			this.markCRsLabel = new System.Windows.Forms.Label();
			this.markCRsLabel.Name = "markCRsLabel";
			this.markCRsLabel.Text = Res.getActionInfo(ResIDs.CHECKIN_CONTEXT_CRS_LINKED_LABEL_ACTION).getText();
			
			// Multi-select lets the user mark several change requests at once.
			this.markCRsTable = new com.elrevia.tormelin.gui.LinkedItemGrid();
			this.markCRsTable.setMultiSelect(true);
			this.markCRsTable.Name = "markCRsTable";
			// The starting size is replaced by the layout constraints when the change-request
			// section is expanded.
			this.markCRsTable.Size = new System.Drawing.Size(400, 300);
			
			// Create the control
			
			this.advancedControl = new System.Windows.Forms.UserControl();
			// The layout constraints in setAdvancedLayout refer to these controls by name, so all
			// of them must be added before that call.
			this.advancedControl.Controls.Add(this.chkPerformEOL);
			this.advancedControl.Controls.Add(this.cmbEOLCharacter);
			this.advancedControl.Controls.Add(this.chkCharacterSet);
			this.advancedControl.Controls.Add(this.cmbCharacterSet);
			this.advancedControl.Controls.Add(this.lblEncoding);
			this.advancedControl.Controls.Add(this.cmbEncoding);
			this.advancedControl.Controls.Add(this.showCRsBtn);
			this.advancedControl.Controls.Add(this.chkMarkCRsFixed);
			this.advancedControl.Controls.Add(this.markCRsLabel);
			this.advancedControl.Controls.Add(this.markCRsTable);
			
			// Create the dialog
			
			this.advancedDialog = new OkCancelDialog(Res.getString(ResIDs.ADVANCED_OPTIONS_DIALOG_TITLE));
			// m_showCRs starts true, so the first layout has the change-request section collapsed.
			setAdvancedLayout();
		}
		
		/// <summary>
		/// Fills the revision combo with an empty first entry, which means no label, followed by
		/// the names of the non-frozen labels; for example two labels A and B give the items "",
		/// "A" and "B".
		/// </summary>
		private void initLabelInfo()
		{
			// Kept in a field so the label objects stay available after the combo has been filled.
			this.m_nonFrozenRevisionLabels = FileUtils.getNonFrozenRevisionLabels(this.m_view);

			// The array is one longer than the label list to make room for the empty first entry.
			String[] levels = new String[this.m_nonFrozenRevisionLabels.Length+1];
			levels[0] = "";
			this.cmbRevision.Items.Add(levels[0]);
			for (int i=0; i<this.m_nonFrozenRevisionLabels.Length; ++i)
			{
				// Labels are added in the order FileUtils returns them.
				levels[i+1] = this.m_nonFrozenRevisionLabels[i].getName();
				this.cmbRevision.Items.Add(levels[i+1]);
			}
		}
	
			/// <summary>
			/// Ask if we're currently in a valid input state.
			/// </summary>
			/// <returns>(String, NULL) A message to display if we are not, or NULL if everything is valid.</returns>
			public virtual String isValidInputMessage()
			{
				// The reason is required only when the user is not choosing to be prompted for it;
				// with the box hidden and no comments, getReason returns null and this check fails
				// unless prompting is checked.
				if (m_requiresComment)
				{
					String s = getReason();
					if (chkPrompt.Checked == false)
					{
						if (s == null || s.Length == 0)
						{
							return Res.getString(ResIDs.CHECKIN_CONTEXT_REASON_REQUIRED_WARNING_MSG);
						}
					}
				}

				// The length limit is checked only when at least one item is new, and only when
				// the Description property sets a positive maximum; a maximum of 0 or less means
				// no limit.
				if (hasNewFiles())
				{
					String s = getReason();
					if (s != null)
					{
						com.tormelin.TextProperty prop = (com.tormelin.TextProperty)m_server.getTypes().FILE.getProperties().find("Description");
						int maxLength = prop.getMaxLength();
						if (maxLength > 0)
						{
							if (s.Length > maxLength)
							{
								// The message includes the maximum length, boxed as a Java Integer
								// for the formatter.
								return Res.formatKey(ResIDs.CHECKIN_CONTEXT_REASON_TOO_LONG_WARNING_MSG, new object[] { new java.lang.Integer(maxLength) });
							}
						}
					}
				}

				// The process item is verified whenever the rules require it or the user asked to
				// link one.
				if (m_processRules || getLinkProcessItem())
				{
					// The helper returns null when the item is acceptable, or a message to show
					// otherwise.
					String processValid = FileUtils.verifyProcessItemMessage(getProcessItem(), m_view.getProject(), getLinkProcessItem(), m_processRules);
					if (processValid != null)
					{
						return processValid;
					}
				}

                // Check Promotion Level
                String revText = (String)cmbRevision.SelectedItem ?? cmbRevision.Text;
                // When no item is selected, SelectedItem is null and the typed text is used
                // instead; an empty result clears the label.
                if (revText != null && !revText.ToString().Equals(""))
                {
                    // The label is built from the text here during validation, so getRevisionLabel
                    // reflects the current choice only after this method has run through to the
                    // end.
                    m_revisionLabel = FileUtils.createRevisionLabel(revText.ToString(), m_view);
                }
                else
                {
                    // An empty entry, such as the leading blank item, means no revision label.
                    m_revisionLabel = null;
                }

				// Null signals that every check passed.
				return null;
			}

			/// <summary>
			/// The input is valid when isValidInputMessage finds nothing; otherwise its message is shown.
			/// </summary>
			public virtual bool isValidInput()
			{
				// All checks, and the revision label assignment, happen inside
				// isValidInputMessage.
				String message = isValidInputMessage();
				if (message != null)
				{
					// The first failing message is shown through the error handler before false is
					// returned.
					m_handler.handleMessage(null, message, null, 0, 0, 1);
					return false;
				}
				return true;
			}

			/// <summary>
			/// Lets the caller lock the prompt choice; the checked state itself is left as it is.
			/// </summary>
			public virtual void enablePromptForReason(bool enabled)
			{
				chkPrompt.Enabled = enabled;
			}

			/// <summary>
			/// Returns true as soon as one member is new; an empty list returns false.
			/// </summary>
			private bool hasNewFiles()
			{
				// m_items must have been set through setItems before this runs.
				for (int i=0; i<m_items.size(); ++i)
				{
					ViewMember member = m_items.getAt(i);
					if (member.isNew())
					{
						return true;
					}
				}

				return false;
			}
			
			/// <summary>
			/// Any integer value other than 1 counts as enabled.
			/// </summary>
			private bool isRequirementDisabled(Item item)
			{
                // Reads the property named by REQ_DISABLED from the item's own type.
                int disabled = item.getIntegerValue(item.getType().getProperties().find(REQ_DISABLED));
				return (disabled == 1) ? true : false;
			}

            /// <summary>
            /// Runs on both typing and list selection, enabling the move box only when the text
            /// exactly equals an existing non-empty item; the comparison is case-sensitive, so
            /// "beta" does not match an item "Beta".
            /// </summary>
            private void selectionChanged(object sender, EventArgs e)
            {
                // The combo text is read once and compared against every item in turn.
                String text = cmbRevision.Text;
                bool textInItems = false;

                // The blank first item is never matched, because empty text is excluded before
                // comparing.
                System.Collections.IEnumerator myEnumerator = cmbRevision.Items.GetEnumerator();
                while (myEnumerator.MoveNext())
                    if (!text.Equals("") && text.Equals(myEnumerator.Current.ToString()))
                    {
                        textInItems = true;
                        break;
                    }

                // A typed name that matches no item, which would create a new label, leaves the
                // move option disabled.
                chkMoveRev.Enabled = textInItems;
            }
			
			/// <summary>
			/// Refreshes the change-request data, opens the advanced dialog modally, and on cancel
			/// restores the saved checkbox states.
			/// </summary>
			private void  advancedBtn_Click(System.Object sender, System.EventArgs e)
			{
				// The change-request grid is reloaded on every opening, so it reflects the current
				// items.
				this.initCRs();
				
				// Store the data in case the user wants to undo their changes
				bool oldEOL = this.chkPerformEOL.Checked;
				// Only the EOL and mark-fixed checkbox states are saved for restoring on cancel.
				bool oldCRStatus = false;
				if (this.chkMarkCRsFixed != null)
					oldCRStatus = this.chkMarkCRsFixed.Checked;
				
				// Display the options
				this.m_showCRs = true;
				// Each opening starts with the change-request section collapsed.
				this.setAdvancedLayout();
				// ShowDialog blocks until the dialog closes, so the OK check below sees the final
				// result.
				this.advancedDialog.ShowDialog(this);
				
				// Take the new data if they hit ok, else use the old data
				if (this.advancedDialog.getIsOK() == false)
				{
					// Restoring the EOL box raises its handler, which also puts the EOL combo's
					// enabled state back.
					this.chkPerformEOL.Checked = oldEOL;
					if (this.chkMarkCRsFixed != null)
						this.chkMarkCRsFixed.Checked = oldCRStatus;
				}
			}
			
			/// <summary>
			/// Toggles between the collapsed and expanded change-request section.
			/// </summary>
			private void  showCRsBtn_Click(System.Object sender, System.EventArgs e)
			{
				// The flag is true while the change-request section is collapsed.
				this.m_showCRs = !this.m_showCRs;
				this.setAdvancedLayout();
			}
			
			/// <summary>
			/// Lays out the advanced control in one of two states chosen by m_showCRs, sets the
			/// toggle button text to match, and resizes the dialog to fit.
			/// </summary>
			private void  setAdvancedLayout()
			{
				// The change-request controls are visible only when the section is expanded.
				this.chkMarkCRsFixed.Visible = !this.m_showCRs;
				this.markCRsLabel.Visible = !this.m_showCRs;
				this.markCRsTable.Visible = !this.m_showCRs;
				
				// Layout is suspended while the constraints and size change, then resumed once at
				// the end.
				this.advancedDialog.SuspendLayout();
				
				int height;
				String bText, constraints;
				// These tab stops are shared by both states; the change-request controls are added
				// only when the section is expanded.
				String tabs = "chkCharacterSet, cmbCharacterSet, cmbEncoding, showCRsBtn";
				// The shared part of the constraints ends with a trailing comma so that one of the
				// state-specific sets below can be appended directly.
				constraints = "chkPerformEOL.top=form.top," + 
					"chkPerformEOL.left=form.left," + 
					"cmbEOLCharacter.top=chkPerformEOL.top," + 
					"cmbEOLCharacter.left=chkPerformEOL.right+6," + 
					
					"chkCharacterSet.top=chkPerformEOL.bottom+12," + 
					"chkCharacterSet.left=form.left," + 
					
					"cmbCharacterSet.top=chkCharacterSet.top," + 
					"cmbCharacterSet.left=chkCharacterSet.right+6," + 

                    "lblEncoding.top=chkCharacterSet.bottom+12," +
                    "lblEncoding.left=form.left," + 

                    "cmbEncoding.top=lblEncoding.top,"+
                    "cmbEncoding.left=lblEncoding.right+6,"+

					"showCRsBtn.left=form.left," + 
					"showCRsBtn.top=lblEncoding.bottom+12,";
				// The EOL controls are placed first in the tab order.
				tabs = "chkPerformEOL, cmbEOLCharacter, " + tabs;
				
				// When collapsed, the change-request controls are squeezed to zero size at the
				// form's top-left corner and the control is 145 pixels high.
				if (this.m_showCRs)
				{
					// Height used for the collapsed state.
					height = 145;
					// In this state the button offers to show the change requests.
					bText = ResIDs.CHECKIN_CONTEXT_SHOW_CRS_BUTTON_ACTION;
					constraints =  constraints + 
						"chkMarkCRsFixed.left=form.left," + 
						"chkMarkCRsFixed.right=form.left," + 
						"chkMarkCRsFixed.top=form.top," + 
						"chkMarkCRsFixed.bottom=form.top," + 
						
						"markCRsLabel.left=form.left," + 
						"markCRsLabel.right=form.left," + 
						"markCRsLabel.top=form.top," + 
						"markCRsLabel.bottom=form.top," + 
						
						"markCRsTable.left=form.left," + 
						"markCRsTable.right=form.left," + 
						"markCRsTable.top=form.top," + 
						"markCRsTable.bottom=form.top";
				}
				else
				{
					// The expanded state makes room for the grid, which stretches to the
					// bottom-right of the 400-pixel-high control.
					height = 400;
					bText = ResIDs.CHECKIN_CONTEXT_HIDE_CRS_BUTTON_ACTION;
					// The change-request controls are tabbable only while visible.
					tabs =  tabs + ", chkMarkCRsFixed, markCRsLabel, markCRsTable";
					constraints =  constraints + 
						"chkMarkCRsFixed.left=form.left," + 
						"chkMarkCRsFixed.top=showCRsBtn.bottom+12," + 
						
						"markCRsLabel.left=form.left," + 
						"markCRsLabel.top=chkMarkCRsFixed.bottom+12," + 
						
						"markCRsTable.left=form.left," + 
						"markCRsTable.top=markCRsLabel.bottom+6," + 
						"markCRsTable.right=form.right," + 
						"markCRsTable.bottom=form.bottom";
				}
				
				// bText holds a resource id, and its text is looked up here.
				this.showCRsBtn.Text = Res.getActionInfo(bText).getText();
				// The engine must have the constraints before it is attached to the advanced
				// control.
				this.m_engine.setConstraints(constraints);
				this.m_engine.SetEnabled(this.advancedControl, true);
				TabOrder.setTabOrder(tabs, this.advancedControl);
				// The width stays at 425; only the height changes between the two states.
				this.advancedControl.Size = new System.Drawing.Size(425, height);
				// The control is added to the dialog's centre area while the dialog's layout is
				// still suspended.
				this.advancedDialog.addCenterControlWithoutSuspending(this.advancedControl);
				this.advancedDialog.ResumeLayout(true);
				// The client area is fitted to the preferred size after the layout resumes.
				this.advancedDialog.ClientSize = this.advancedDialog.getPreferredSize();
			}
			
			/// <summary>
			/// The comment text is editable only while the user is not asking to be prompted later.
			/// </summary>
			private void  chkPrompt_CheckedChanged(System.Object sender, System.EventArgs e)
			{
				txtDesc.Enabled = !chkPrompt.Checked;
			}
			
			/// <summary>
			/// The EOL combo follows its checkbox; getEOLFormat ignores it while unchecked.
			/// </summary>
			private void  chkPerformEOL_CheckedChanged(System.Object sender, System.EventArgs e)
			{
				cmbEOLCharacter.Enabled = chkPerformEOL.Checked;
			}
		
			/// <summary>
			/// The character set combo follows its checkbox.
			/// </summary>
			private void  chkCharacterSet_CheckedChanged(System.Object sender, System.EventArgs e)
			{
				cmbCharacterSet.Enabled = chkCharacterSet.Checked;
			}
		
			/// <summary>
			/// Raised both by the user and by code that sets chkLinkAndPin.Checked, such as
			/// setProcessRules.
			/// </summary>
			private void  chkLinkAndPin_CheckedChanged(System.Object sender, System.EventArgs e)
			{
				// Choosing an item is allowed only while linking is on.
				bool enabled = chkLinkAndPin.Checked;
				
				selectProcessBtn.Enabled = enabled;
				// The finish and editor boxes need linking, a chosen item, and an item that is not
				// a disabled requirement; they are cleared when they become disabled, so their
				// getters report false.
				chkFinish.Enabled = (enabled && !m_processRO && !(getProcessItem() == null));
				if (chkFinish.Enabled == false)
					chkFinish.Checked = false;
				chkShowEditor.Enabled = (enabled && !m_processRO && !(getProcessItem() == null));
				if (chkShowEditor.Enabled == false)
					chkShowEditor.Checked = false;
			}
			
			/// <summary>
			/// Compares the local copy with the repository copy, and only when exactly one item is
			/// selected; with more or fewer items the click does nothing.
			/// </summary>
			private void  compareBtn_Click(System.Object sender, System.EventArgs e)
			{
				// m_items must be set, and its single member must be a File for the cast below to
				// succeed.
				if (m_items.size() == 1)
				{
					try
					{
						// A file whose status is MISSING has no local copy to compare, so a
						// warning is shown instead.
						File file = (File) m_items.getAt(0);
						if (file.getStatus().getID() == File.Status.MISSING.getID())
						{
							m_handler.handleMessage(null, Res.getString(ResIDs.CHECKIN_CONTEXT_FILE_STATUS_MISSING_WARNING_MSG), null, 0, 0, 0);
							return ;
						}
						// The comparison is told to apply end-of-line handling when the client has
						// an automatic EOL setting.
						int renewFilter = (FileUtils.getClientAutoEOL() == null)?0:1;
						FileDiffUtils.diffLocalRemote(this, m_handler, new java.io.File(file.getFullName()), file, renewFilter != 0);
					}
					catch (java.io.IOException ioe)
					{
						// Only IOException is reported here; other exceptions from the diff are
						// not caught in this method.
						m_handler.handleError(null, null, ioe, null, null, 0, 0, 1);
					}
				}
			}
			
			
			/// <summary>
			/// Opens a modal item chooser and, on OK, stores the chosen item, works out whether it
			/// is a disabled requirement, and updates the display and the finish and editor boxes.
			/// </summary>
			private void  selectProcessBtn_Click(System.Object sender, System.EventArgs e)
			{
				// The chooser gets the project and the items being checked in; the dialog uses it
				// as its input validator.
				ProcessItemComponent innerControl = new ProcessItemComponent();
				innerControl.setAllowLinkItems(true);
				innerControl.setProject(m_project);
				innerControl.setItems(m_items);
				OkCancelDialog dialog = new OkCancelDialog(Res.getString(ResIDs.SELECT_PROCESS_ITEM_TITLE));
				dialog.addCenterControl(innerControl);
				dialog.setInputValidator(innerControl);
				dialog.ShowDialog(this);
				
				// Cancelling leaves the current process item unchanged.
				if (dialog.getIsOK())
				{
					try
					{
						Item processItem = innerControl.getProcessItem();
						// The choice is passed to ProcessItem.setProcessItem along with the view,
						// as well as being stored here.
						ProcessItem.setProcessItem(processItem, m_view);
						m_processItem = processItem;
						// Unlike setProcessItem, this recomputes m_processRO for every choice, so
						// a null item or one that is not a requirement resets it to false.
						m_processRO = processItem != null && processItem.getType() is Requirement.Type && isRequirementDisabled(processItem);
						// The display and tooltip are refreshed the same way as in setProcessItem.
						txtProcess.Text = ProcessItem.getProcessItemDisplay(m_processItem, m_view);
						m_processToolTip.SetToolTip(txtProcess, ProcessItem.getFullProcessToolTip(m_processItem, false));
						// Unlike the toggle handler, this enables the boxes without looking at the
						// link checkbox.
						chkFinish.Enabled = getProcessItem() != null && !m_processRO;
						// A disabled box is also cleared so it cannot report true.
						if (chkFinish.Enabled == false)
							chkFinish.Checked = false;
						chkShowEditor.Enabled = getProcessItem() != null && !m_processRO;
						if (chkShowEditor.Enabled == false)
							chkShowEditor.Checked = false;
					}
					catch (System.Exception exc)
					{
						// Any failure after OK is wrapped as a Java throwable and reported through
						// the error handler.
						m_handler.handleError(null, null, com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(exc), null, null, 0, 0, 1);
					}
				}
				// The dialog is disposed whether the user chose OK or cancelled.
				dialog.Dispose();
			}
		#endregion

		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Created lazily by initCRs and reused afterwards.
		/// </summary>
		private com.elrevia.tormelin.gui.model.CheckinFileModel m_model = null;
		/// <summary>
		/// Returned by getUpdateStatus; starts true.
		/// </summary>
		private bool m_updateStatus = true;
		/// <summary>
		/// Set once in the constructor.
		/// </summary>
		private bool m_markUnlockedFilesRO = false;
		/// <summary>
		/// True when the process item is a Requirement whose disabled property is 1; it keeps the
		/// finish and editor boxes disabled.
		/// </summary>
		private bool m_processRO = false;
		
		/// <summary>
		/// The items being checked in, set by setItems; it stays null until then.
		/// </summary>
		private com.elrevia.tormelin.gui.model.IViewMembers m_items = null;
		/// <summary>
		/// Taken from the view in the constructor.
		/// </summary>
		private Server m_server = null;
		/// <summary>
		/// Passed to the process item chooser.
		/// </summary>
		private Project m_project = null;
		/// <summary>
		/// Source of the project, server and revision labels.
		/// </summary>
		private com.tormelin.View m_view = null;
		/// <summary>
		/// The chosen process item, which may be null.
		/// </summary>
		private Item m_processItem = null;
		
		/// <summary>
		/// The non-frozen labels behind the revision combo's entries.
		/// </summary>
		private com.tormelin.Label[] m_nonFrozenRevisionLabels;
		/// <summary>
		/// Set only by isValidInputMessage.
		/// </summary>
		private com.tormelin.Label m_revisionLabel = null;
		/// <summary>
		/// When true, a process item link is enforced and checked during validation.
		/// </summary>
		private bool m_processRules = false;
		/// <summary>
		/// Shows messages and errors with this control as the owner.
		/// </summary>
		private ErrorHandlerImpl m_handler = null;
		/// <summary>
		/// Set by setRequiresComment; initDefaults applies the project rule.
		/// </summary>
		private bool m_requiresComment = false;
		/// <summary>
		/// True until removeCommentPanel hides the comment box, which switches getReason over to
		/// the supplied comments.
		/// </summary>
		private bool m_commentShowing = true;
		/// <summary>
		/// True while the change-request section of the advanced dialog is collapsed.
		/// </summary>
		private bool m_showCRs = true;
		
		private System.Windows.Forms.Label lblDesc;
		private com.elrevia.tormelin.gui.TormeLinRichTextBox txtDesc;
		private System.Windows.Forms.CheckBox chkPrompt;
		private System.Windows.Forms.Label lblLock;
		private System.Windows.Forms.RadioButton unlockedRadio;
		private System.Windows.Forms.RadioButton exclusiveRadio;
		private System.Windows.Forms.RadioButton nonExclusiveRadio;
		private System.Windows.Forms.RadioButton keepRadio;
		private System.Windows.Forms.CheckBox chkLinkAndPin;
		private com.elrevia.tormelin.gui.TormeLinRichTextBox txtProcess;
		private System.Windows.Forms.ToolTip m_processToolTip;
		private System.Windows.Forms.Button selectProcessBtn;
		private System.Windows.Forms.Button advancedBtn;
		private System.Windows.Forms.CheckBox chkFinish;
		private System.Windows.Forms.CheckBox chkShowEditor;
		private System.Windows.Forms.Button compareBtn;
		private System.Windows.Forms.CheckBox chkForce;

		/// <summary>
		/// Created and placed by code rather than by the designer, with no location or size given.
		/// </summary>
		private System.Windows.Forms.CheckBox chkDeleteWorking;
		
		/// <summary>
		/// Belongs to the advanced control rather than to this panel.
		/// </summary>
		private System.Windows.Forms.CheckBox chkPerformEOL;
		private com.elrevia.tormelin.gui.ComboPropertyEditor cmbEOLCharacter;
		private System.Windows.Forms.CheckBox chkCharacterSet;
		private com.elrevia.tormelin.gui.ComboPropertyEditor cmbCharacterSet;

		private System.Windows.Forms.Label lblRevision;
        /// <summary>
        /// An editable combo, so a name that is not in the list can be typed.
        /// </summary>
        private System.Windows.Forms.ComboBox cmbRevision;
        /// <summary>
        /// Enabled only while the combo text matches an existing label.
        /// </summary>
        private System.Windows.Forms.CheckBox chkMoveRev;
        private System.Windows.Forms.Label lblEncoding;
		private com.elrevia.tormelin.gui.EncodingChooser cmbEncoding;
		private System.Windows.Forms.Button showCRsBtn;
		private System.Windows.Forms.CheckBox chkMarkCRsFixed;
		/// <summary>
		/// Owned by this control and disposed in Dispose.
		/// </summary>
		private OkCancelDialog advancedDialog;
		/// <summary>
		/// Hosted by advancedDialog and laid out by m_engine.
		/// </summary>
		private System.Windows.Forms.UserControl advancedControl;
		private System.Windows.Forms.Label markCRsLabel;
		/// <summary>
		/// Lists the linked change requests for getMarkAsFixed.
		/// </summary>
		private LinkedItemGrid markCRsTable;
		/// <summary>
		/// Holds the array last returned by getMarkAsFixed.
		/// </summary>
		private ChangeRequest[] m_crArray = null;
		/// <summary>
		/// Lays out the advanced control using the constraint strings built in setAdvancedLayout.
		/// </summary>
		private FormLayoutEngine m_engine = new FormLayoutEngine();
		#endregion Visual Studio    
    }
	
}
