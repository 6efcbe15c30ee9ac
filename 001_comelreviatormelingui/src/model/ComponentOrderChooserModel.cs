/*
 * Edits an ordering of tabbed components. The chooser is first filled with every known component,
 * then the components named in a saved order string are selected one by one in their parsed order,
 * and the current selection is encoded back into string form. The full list must be loaded before
 * selecting, because selections are made among its entries.
 */
namespace com.elrevia.tormelin.gui.model
{
	public class ComponentOrderChooserModel : AbstractListChooserModel
	{
		public ComponentOrderChooserModel() : base()
		{
		}


		public virtual void initFromSpec(System.String order)
		{
			System.String[] all = ExtraPersonalOptions.getAllTabbedComponents();
			System.String[] ordered = ExtraPersonalOptions.parseComponentOrder(order);
			
			initFromArray(all);
			
			for (System.Int32 i = 0; i < ordered.Length; i++)
			{
				addToSelection(ordered[i]);
			}
		}
		
		public virtual System.String getSelectedComponentOrder()
		{
			return ExtraPersonalOptions.encodeComponentOrder(getSelected());
		}
		
		/// <summary>
		/// Advanced entries are not used, so isAdvanced reports false for every object.
		/// </summary>
		public override bool supportsAdvanced()
		{
			return false;
		}
		
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public override bool isAdvanced(System.Object o)
		{
			return false;
		}
		

		public override StringView getStringView()
		{
			return new ComponentTabNameView(this);
		}
		[com.ms.vjsharp.cor.JavaFlags(32)]
		[com.ms.vjsharp.cor.InnerAttribute]
        public class ComponentTabNameView : StringView
		{
			/// <summary>
			/// Shows the tab name looked up from each item's ToString text rather than that raw
			/// text; items must be non-null, since ToString is called on each.
			/// </summary>
			public virtual System.String getText(System.Object o)
			{
				System.String t = o.ToString();
				return SDKDisplayNames.getComponentTabName(t);
			}
			public ComponentTabNameView(ComponentOrderChooserModel enclosingInstance)
			{
				InitBlock(enclosingInstance);
			}
			private void  InitBlock(ComponentOrderChooserModel enclosingInstance)
			{
				this.outerInstance = enclosingInstance;
			}
			private ComponentOrderChooserModel outerInstance;
			[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
			[com.ms.vjsharp.cor.JavaFlags(4227077)]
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
		}
	}
}
