/*
 * Sets the tab order of a control's direct children from a comma-separated list of their names.
 * Children that are not in the list get indices after all the listed ones.
 */
using System;
using java.lang;

namespace com.elrevia.tormelin.gui
{
	
	public class TabOrder
	{
		private static void  buildControlNameHash(System.Collections.Hashtable table, System.Windows.Forms.Control control)
		{
			if (control != null)
			{
				System.Windows.Forms.Control.ControlCollection controls = control.Controls;
				System.Collections.IEnumerator controlsEnum = controls.GetEnumerator();
				
				while (controlsEnum.MoveNext())
				{
					System.Windows.Forms.Control childControl = (System.Windows.Forms.Control) controlsEnum.Current;
					// A child whose Name matches an earlier child replaces it in the map, so only
					// the last of them is ordered by name.
					table[childControl.Name] = childControl;
				}
			}
		}
		
		public static void  setTabOrder(System.String constraints, System.Windows.Forms.Control control)
		{
			System.Collections.Hashtable controlNameHash = new System.Collections.Hashtable();
			buildControlNameHash(controlNameHash, control);
			
			System.String[] controlNames = constraints.Split(',');
			
			for (int i = 0; i < controlNames.Length; i++)
			{
				
				System.String cName = controlNames[i];
				System.String trimmedCName = cName.Trim();
				// The index is the entry's position in the split list, so blank entries still use
				// up an index: "a,,b" gives a=0 and b=2.
				if (trimmedCName.Length != 0)
				{
					System.Windows.Forms.Control cControl = (System.Windows.Forms.Control) controlNameHash[trimmedCName];
					if (cControl == null)
						throw new java.lang.RuntimeException("Unknown control: " + trimmedCName);
					
					cControl.TabIndex = i;
					// Because of this removal, a name listed twice throws on its second
					// occurrence, and only unlisted children are left for the loop below.
					controlNameHash.Remove(trimmedCName);
				}
			}
			
			// Unlisted children are numbered from the list's length upward, in the hashtable's
			// enumeration order.
			int ii = controlNames.Length;
			System.Collections.IDictionaryEnumerator iter = controlNameHash.GetEnumerator();
			
			while (iter.MoveNext())
			{
				System.Windows.Forms.Control childControl = (System.Windows.Forms.Control) iter.Value;
				childControl.TabIndex = ii++;
			}
		}
	}
}
