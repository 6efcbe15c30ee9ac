using System;
using System.Windows.Forms;

namespace com.elrevia.tormelin.gui.model
{
	using ElementInfo = com.elrevia.tormelin.gui.model.customlayout.ElementInfo;
	using ElementInfoConverter = com.elrevia.tormelin.gui.model.customlayout.ElementInfoConverter;
	using LayoutAttributes = com.elrevia.tormelin.gui.model.customlayout.LayoutAttributes;
	using CustomControl = com.elrevia.tormelin.gui.CustomControl;

	/// <summary>
	/// Item editor for a type whose dialog layout is kept in the extensions project. Each
	/// property sheet of the layout becomes a tab control and each of its pages a tab, holding
	/// the controls the layout places there, each bound to the property it names.
	/// </summary>
	public class CustomItemEditor : com.elrevia.tormelin.gui.AbstractItemEditor
	{
		public CustomItemEditor()
		{
			this.Name = "CustomItemEditor";
		}

		/// <summary>
		/// True when a layout is found for the item's type; the model keeps it for setItem.
		/// </summary>
		public virtual bool canEditItem(com.tormelin.ViewMember item)
		{
			return m_itemModel.isValidLayoutInfoAvailable(item);
		}

		/// <summary>
		/// Builds the controls of the current item's layout.
		/// </summary>
		public override void InitializeComponent()
		{
			ElementInfo form = m_itemModel.getRenderingInfo();
			if (form == null)
				return ;
			object width = form.getAttribute(ElementInfo.ElementAttribute.WIDTH);
			object height = form.getAttribute(ElementInfo.ElementAttribute.HEIGHT);
			if (width != null && height != null)
				this.Size = new System.Drawing.Size(com.tormelin.LayoutConversionUtility.getUtil().toXPixels(System.Int32.Parse(width.ToString())), com.tormelin.LayoutConversionUtility.getUtil().toYPixels(System.Int32.Parse(height.ToString())));
			ElementInfo[] sheets = form.getChildElements();
			for (int i = 0; sheets != null && i < sheets.Length; i++)
			{
				TabControl tabs = new TabControl();
				tabs.Name = "tabs" + i;
				tabs.Dock = DockStyle.Fill;
				ElementInfo[] pages = sheets[i].getChildElements();
				for (int j = 0; pages != null && j < pages.Length; j++)
				{
					TabPage page = new TabPage();
					page.Name = "page" + j;
					object caption = pages[j].getAttribute(ElementInfo.ElementAttribute.CAPTION);
					if (caption != null)
						page.Text = caption.ToString();
					addControls(page, null, pages[j].getChildElements());
					tabs.TabPages.Add(page);
				}
				this.Controls.Add(tabs);
			}
		}

		/// <summary>
		/// Creates a control for each element, registers it with the editor and the model, and
		/// places it on the page or inside the group or radio set that holds it.
		/// </summary>
		private void addControls(Control page, CustomControl container, ElementInfo[] elements)
		{
			for (int i = 0; elements != null && i < elements.Length; i++)
			{
				CustomControl control = createControl(elements[i]);
				if (control == null)
					continue;
				m_customList.addElement(control);
				m_itemModel.addItemBinding(control);
				control.loadElementInfo(elements[i]);
				if (container is com.elrevia.tormelin.gui.CustomRadioSetControl)
				{
					if (control is com.elrevia.tormelin.gui.CustomRadioControl)
						((com.elrevia.tormelin.gui.CustomRadioControl) control).setParent((com.elrevia.tormelin.gui.CustomRadioSetControl) container);
					((com.elrevia.tormelin.gui.CustomRadioSetControl) container).addChild(control);
				}
				else if (container is com.elrevia.tormelin.gui.CustomGroupControl)
					((com.elrevia.tormelin.gui.CustomGroupControl) container).addChild(control);
				else
					page.Controls.Add(control.getControl());
				addControls(page, control, elements[i].getChildElements());
			}
		}

		/// <summary>
		/// The control for one layout element. A list control needs the property it shows; the
		/// approval and to-be-reviewed lists have no control here, so both give null.
		/// </summary>
		private CustomControl createControl(ElementInfo info)
		{
			com.tormelin.ViewMember item = m_itemModel.getItem();
			ElementInfo.ElementType type = info.getType();
			object propertyName = info.getAttribute(ElementInfo.ElementAttribute.PROPERTY);
			com.tormelin.Property prop = (propertyName == null) ? null : item.getType().getProperties().find(propertyName.ToString());
			if (type == ElementInfo.ElementType.CHECKBOX)
				return new com.elrevia.tormelin.gui.CustomCheckboxControl();
			if (type == ElementInfo.ElementType.CONTROLGROUP)
				return new com.elrevia.tormelin.gui.CustomGroupControl();
			if (type == ElementInfo.ElementType.DATETIME)
				return new com.elrevia.tormelin.gui.CustomDateControl(LayoutAttributes.BOTH_OPTION);
			if (type == ElementInfo.ElementType.DATE)
				return new com.elrevia.tormelin.gui.CustomDateControl(LayoutAttributes.DATE_OPTION);
			if (type == ElementInfo.ElementType.DROPLIST)
				return (prop == null) ? null : new com.elrevia.tormelin.gui.CustomComboBoxControl(item, prop, getLayoutValue(info, ElementInfo.ElementAttribute.SORT));
			if (type == ElementInfo.ElementType.LISTBOX)
				return (prop == null) ? null : new com.elrevia.tormelin.gui.CustomListControl(item, prop, getLayoutValue(info, ElementInfo.ElementAttribute.SORT));
			if (type == ElementInfo.ElementType.EDIT)
				return new com.elrevia.tormelin.gui.CustomTextControl(LayoutAttributes.YES_OPTION.Equals(getLayoutValue(info, ElementInfo.ElementAttribute.MULTI_LINE)));
			if (type == ElementInfo.ElementType.CONTENT)
				return new com.elrevia.tormelin.gui.CustomTextControl(true);
			if (type == ElementInfo.ElementType.IMAGE)
				return new com.elrevia.tormelin.gui.CustomImageControl();
			if (type == ElementInfo.ElementType.LABEL)
				return new com.elrevia.tormelin.gui.CustomLabelControl();
			if (type == ElementInfo.ElementType.RADIOSET)
				return new com.elrevia.tormelin.gui.CustomRadioSetControl();
			if (type == ElementInfo.ElementType.RADIO)
				return new com.elrevia.tormelin.gui.CustomRadioControl();
			if (type == ElementInfo.ElementType.STATIC)
				return new com.elrevia.tormelin.gui.CustomStaticControl();
			if (type == ElementInfo.ElementType.BROWSEFILEBUTTON)
				return new com.elrevia.tormelin.gui.CustomButtonControl(com.elrevia.tormelin.gui.CustomButtonControl.FILE);
			if (type == ElementInfo.ElementType.BROWSEFOLDERBUTTON)
				return new com.elrevia.tormelin.gui.CustomButtonControl(com.elrevia.tormelin.gui.CustomButtonControl.FOLDER);
			if (type == ElementInfo.ElementType.RUNCOMMANDBUTTON)
				return new com.elrevia.tormelin.gui.CustomButtonControl(com.elrevia.tormelin.gui.CustomButtonControl.RUN);
			if (type == ElementInfo.ElementType.ATTACHMENTS)
				return new com.elrevia.tormelin.gui.CustomAttachmentsControl(item);
			if (type == ElementInfo.ElementType.EOLSETTINGS)
				return new com.elrevia.tormelin.gui.CustomEOLSettingsControl();
			if (type == ElementInfo.ElementType.ITEMHISTORY)
				return new com.elrevia.tormelin.gui.CustomHistoryControl(item);
			if (type == ElementInfo.ElementType.ITEMLABELS)
				return new com.elrevia.tormelin.gui.CustomItemLabelsControl();
			if (type == ElementInfo.ElementType.ITEMLINKS)
				return new com.elrevia.tormelin.gui.CustomLinksControl();
			if (type == ElementInfo.ElementType.ITEMREFERENCES)
				return new com.elrevia.tormelin.gui.CustomReferencesControl();
			if (type == ElementInfo.ElementType.PATHSETTINGS)
				return new com.elrevia.tormelin.gui.CustomPathSettingsControl();
			if (type == ElementInfo.ElementType.PROPERTYLIST)
				return new com.elrevia.tormelin.gui.CustomPropertyListControl(item);
			if (type == ElementInfo.ElementType.TASKDEPENDENCIES)
				return new com.elrevia.tormelin.gui.CustomTaskDependenciesControl(item);
			if (type == ElementInfo.ElementType.TASKTIME)
				return new com.elrevia.tormelin.gui.CustomTaskTimeControl(item);
			if (type == ElementInfo.ElementType.TASKWORK)
				return new com.elrevia.tormelin.gui.CustomTaskWorkControl(item);
			if (type == ElementInfo.ElementType.USERLIST)
				return new com.elrevia.tormelin.gui.CustomUserListControl(item);
			return null;
		}

		/// <summary>
		/// An attribute in the spelling the custom controls take, e.g. "Yes"; "No" when it is not
		/// set.
		/// </summary>
		private static System.String getLayoutValue(ElementInfo info, ElementInfo.ElementAttribute attribute)
		{
			object value = info.getAttribute(attribute);
			if (value == null)
				return LayoutAttributes.NO_OPTION;
			return ElementInfoConverter.getUtil().toLayoutAttribute(value.ToString());
		}
	}
}
