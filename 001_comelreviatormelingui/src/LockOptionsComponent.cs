/*
 * A panel that lets the user pick one lock type with three radio buttons and choose whether to
 * break an existing lock with a checkbox. The constructor builds the controls and then positions
 * them with constraint strings and a tab order. setItemType fills the title from a format resource
 * using the item type's display name. getLockType and setLockType convert between the checked
 * radio button and a ViewMember.LockType ID.
 */
using System;
using com.ms.vjsharp.cor;
using System.Drawing;
using System.ComponentModel;
using com.tormelin;
using System.Windows.Forms;
using Label = System.Windows.Forms.Label;
using System.Runtime;
using com.ms.vjsharp.lang;
using System.Runtime.CompilerServices;
using com.elrevia.tormelin;
using com.elrevia.tormelin.gui;
using com.elrevia.tormelin.gui.model;
using com.elrevia.tormelin.gui.view;
using com.elrevia.tormelin.gui.model.action;
namespace com.elrevia.tormelin.gui
{
#region Use Directives

#endregion

public class LockOptionsComponent : FormLayoutControl
{
	/// 
	/// title  
	/// 
	private Label title;
	
	private RadioButton unlocked;
	private RadioButton exclusive;
	private RadioButton nonexclusive;
	private System.Windows.Forms.CheckBox breakLock;

	private System.ComponentModel.Container components;

	public LockOptionsComponent() : base()
	{

		components = null;

		InitializeComponent();
		// The title spans the top with 6 px margins, and unlocked sits directly under it.
		// exclusive and nonexclusive follow to the right with 6 px gaps, their tops at unlocked's
		// center, and breakLock sits under unlocked.
		setConstraints("title.top=form.top+6," +
			"title.left=form.left+6," +
			"title.right=form.right-6," +
			"unlocked.left=title.left," +
			"unlocked.top=title.bottom+0," +
			"exclusive.left=unlocked.right+6," +
			"exclusive.top=unlocked.center," +
			"nonexclusive.left=exclusive.right+6," +
			"nonexclusive.top=unlocked.center," +
			"breakLock.left=unlocked.left," +
			"breakLock.top=unlocked.bottom+0," +
			"");
		// Tab order runs by control name from the title through the radio buttons to the checkbox.
		TabOrder.setTabOrder("title, unlocked, exclusive, nonexclusive, breakLock", this);
	} //-- LockOptionsComponent
	
/*==================================================================*/
/*                          UTILITY_METHODS_REGION                  */
/*==================================================================*/

	#region Utility Methods 
	[com.ms.vjsharp.cor.JavaFlags(4)]
	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	} //-- Dispose
	#endregion

	/// 
	/// setItemType  Description of Method
	/// 
	public virtual void  setItemType(com.tormelin.Type type)
	{
		System.String s = gui.model.SDKDisplayNames.getTypeDisplayName(type);

		// This replaces the empty placeholder argument that InitializeComponent put into the title
		// with the type's display name.
		ButtonFactory.configureLabel(this.title,
		                             Res.getActionInfo(ResIDs.ITEM_LOCK_DIALOG_LOCK_STATUS_FORMAT_LABEL_ACTION),
		                             new Object[] {s});
	} //-- setItemType

	/// 
	/// getLockType  Description of Method
	/// 
	public virtual int getLockType()
	{
		// Radio buttons in the same parent exclude each other, so at most one is checked. When
		// none is checked, the result is UNCHANGED.
		if (unlocked.Checked)
			return com.tormelin.ViewMember.LockType.UNLOCKED.getID();
		else if (exclusive.Checked)
			return com.tormelin.ViewMember.LockType.EXCLUSIVE.getID();
		else if (nonexclusive.Checked)
			return com.tormelin.ViewMember.LockType.NON_EXCLUSIVE.getID();
		
		return com.tormelin.ViewMember.LockType.UNCHANGED.getID();
	} //-- getLockType
	
	/// 
	/// setLockType  Description of Method
	/// 
	public virtual void  setLockType(int type)
	{
		// Any other ID, UNCHANGED included, checks exclusive. So setLockType(UNCHANGED) followed
		// by getLockType returns EXCLUSIVE's ID.
		if (type == com.tormelin.ViewMember.LockType.UNLOCKED.getID())
			unlocked.Checked = true;
		else if (type == com.tormelin.ViewMember.LockType.EXCLUSIVE.getID())
			exclusive.Checked = true;
		else if (type == com.tormelin.ViewMember.LockType.NON_EXCLUSIVE.getID())
			nonexclusive.Checked = true;
		else
			exclusive.Checked = true;
	} //-- setLockType
	
	/// 
	/// setBreakLock  Description of Method
	/// 
	public virtual void  setBreakLock(bool val)
	{
		breakLock.Checked = val;
	} //-- setBreakLock

	/// 
	/// getBreakLock  Description of Method
	/// 
	public virtual bool getBreakLock()
	{
		return breakLock.Checked;
	} //-- getBreakLock

	#region Windows Form Designer generated code 
	/// <summary>
	/// The fixed locations and sizes set here are only starting values, because the constructor's
	/// constraints lay the controls out again afterwards.
	/// </summary>
	private void  InitializeComponent()
	{
		this.title = new System.Windows.Forms.Label();
		this.unlocked = new System.Windows.Forms.RadioButton();
		this.exclusive = new System.Windows.Forms.RadioButton();
		this.nonexclusive = new System.Windows.Forms.RadioButton();
		this.breakLock = new System.Windows.Forms.CheckBox();
		this.SuspendLayout();
		// 
		// title
		// 
		this.title.Location = new System.Drawing.Point(16, 16);
		this.title.Name = "title";
		this.title.Size = new System.Drawing.Size(208, 16);
		this.title.TabIndex = 0;

		ButtonFactory.configureLabel(title,
		                             Res.getActionInfo(ResIDs.ITEM_LOCK_DIALOG_LOCK_STATUS_FORMAT_LABEL_ACTION),
		                             new Object[] {""});
		// 
		// unlocked
		// 
		this.unlocked.Location = new System.Drawing.Point(16, 32);
		this.unlocked.Name = "unlocked";
		this.unlocked.Size = new System.Drawing.Size(88, 16);
		this.unlocked.TabIndex = 1;
		this.unlocked.Text = Res.getActionInfo(ResIDs.ITEM_LOCK_DIALOG_UNLOCKED_RADIO_ACTION).getText();
		// 
		// exclusive
		// 
		this.exclusive.Location = new System.Drawing.Point(120, 32);
		this.exclusive.Name = "exclusive";
		this.exclusive.Size = new System.Drawing.Size(80, 24);
		this.exclusive.TabIndex = 2;
		this.exclusive.Text = Res.getActionInfo(ResIDs.ITEM_LOCK_DIALOG_EXCLUSIVE_RADIO_ACTION).getText();
		// 
		// nonexclusive
		// 
		this.nonexclusive.Location = new System.Drawing.Point(224, 40);
		this.nonexclusive.Name = "nonexclusive";
		this.nonexclusive.Size = new System.Drawing.Size(96, 16);
		this.nonexclusive.TabIndex = 3;
		this.nonexclusive.Text = Res.getActionInfo(ResIDs.ITEM_LOCK_DIALOG_NON_EXCLUSIVE_RADIO_ACTION).getText();
		// 
		// breakLock
		// 
		this.breakLock.Location = new System.Drawing.Point(16, 64);
		this.breakLock.Name = "breakLock";
		this.breakLock.Size = new System.Drawing.Size(80, 16);
		this.breakLock.TabIndex = 4;
		this.breakLock.Text = Res.getActionInfo(ResIDs.ITEM_LOCK_DIALOG_BREAK_LOCK_CHECKBOX_ACTION).getText();
		// 
		// LockOptionsComponent
		// 
		this.Controls.Add(this.breakLock);
		this.Controls.Add(this.nonexclusive);
		this.Controls.Add(this.exclusive);
		this.Controls.Add(this.unlocked);
		this.Controls.Add(this.title);
		this.Name = "LockOptionsComponent";
		this.Size = new System.Drawing.Size(500, 300);
		this.ResumeLayout(false);
	} //-- InitializeComponent
	#endregion
} //-- LockOptionsComponent
}
