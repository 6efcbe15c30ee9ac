/*
 * A user control that shows a fixed set of locales in a multi-select list, with a text box below
 * it where one more locale can be typed by hand. The constructor creates the child controls, fills
 * the list with getLocales sorted by LocalePickerModel, and then applies constraint-based layout
 * and tab order. getSelectedLocales returns the parsed text-box entry first, followed by the list
 * selection, and skips duplicates. LocalePickerModel does the parsing and builds display strings,
 * and the nested LocaleRenderer uses those strings for the list rows.
 */
using System;
using com.ms.vjsharp.cor;
using System.Drawing;
using System.ComponentModel;
using com.tormelin;
using System.Windows.Forms;
using System.Runtime;
using com.ms.vjsharp.lang;
using com.elrevia.tormelin;
using com.elrevia.tormelin.gui;
using com.elrevia.tormelin.gui.model;
using com.elrevia.tormelin.gui.view;
using com.elrevia.tormelin.gui.model.action;
using System.Runtime.CompilerServices;
namespace com.elrevia.tormelin.gui
{
#region Use Directives

#endregion

/// 
/// A custom control that allows users to select one or more locales,
/// or specify their own locale.
/// 
public class LocalePicker : System.Windows.Forms.UserControl
{
	/// 
	/// EMPTY = ""  
	/// 
	private const string EMPTY = "";
	
	/// 
	/// m_known  
	/// 
	private List m_known;
	/// 
	/// m_userSpecified  
	/// 
	private System.Windows.Forms.TextBox m_userSpecified;
	/// 
	/// m_userCheckLbl  
	/// 
	private System.Windows.Forms.Label m_userCheckLbl;
	/// 
	/// m_titleLbl  
	/// 
	private System.Windows.Forms.Label m_titleLbl;
	
	/// 
	/// LocalePicker  Constructor
	/// 
	public LocalePicker() : base()
	{
		// InitializeComponent must run first because it creates m_known and sets the control names
		// that the constraint and tab-order strings below refer to.
		InitializeComponent();
		// getLocales builds a new array on every call, so sortLocales can reorder this copy
		// freely; the list shows whatever order that call leaves in the array.
		java.util.Locale[] locales = LocalePicker.getLocales();
		gui.model.LocalePickerModel.sortLocales(locales);
		// The list holds the Locale objects themselves rather than strings, and LocaleRenderer
		// turns each one into display text.
		m_known.setListData((Object[]) locales);
		m_known.PerformLayout();
		//Layout the Panel
		FormLayoutEngine engine = new FormLayoutEngine();
		// The title is pinned to the top-left and the text box to the bottom-right, and the label
		// sits left of the text box, matching its top and bottom. The text box begins 6 px right
		// of the label, and the list fills the full width from under the title to 6 px above the
		// text box. Each name must match a Name set in InitializeComponent.
		engine.setConstraints("m_titleLbl.left=form.left,m_titleLbl.top=form.top," +
			"m_userSpecified.bottom=form.bottom,m_userSpecified.right=form.right," +
			"m_userCheckLbl.left=form.left,m_userCheckLbl.top=m_userSpecified.top," +
			"m_userCheckLbl.bottom=m_userSpecified.bottom,m_userSpecified.left=m_userCheckLbl.right+6," +
			"m_known.left=form.left,m_known.right=form.right,m_known.top=m_titleLbl.bottom," +
			"m_known.bottom=m_userSpecified.top-6");
		// The constraints above take effect only once the engine is enabled on this control.
		engine.SetEnabled(this, true);
		// Tab order is given by control name, from the title through the list to the typed entry.
		TabOrder.setTabOrder("m_titleLbl,m_known,m_userCheckLbl,m_userSpecified", this);
	} //-- LocalePicker
	
	/// 
	/// localeDisplay  Description of Method
	/// 
	public static string localeDisplay(java.util.Locale l)
	{
		return gui.model.LocalePickerModel.localeDisplay(l);
	} //-- localeDisplay

	/// 
	/// getSelectedLocales  Description of Method
	/// 
	public virtual java.util.Locale[] getSelectedLocales()
	{
		// A Vector keeps insertion order, so a typed locale always comes before any list selection
		// in the result.
		java.util.Vector vect = new java.util.Vector();
		// The text is trimmed, so text made only of whitespace counts as empty and adds nothing.
		System.String s = StringImpl.trim(m_userSpecified.Text);
		if (StringImpl.length(s) != 0)
		{
			// Text that parseLocale cannot turn into a locale comes back as null and is left out
			// without any error.
			java.util.Locale l = parseLocale(s);
			if (l != null)
				vect.addElement(l);
		}
		
		// getMultiSelection can return null when nothing is selected, and that case adds nothing.
		System.Object[] locs = m_known.getMultiSelection();
		if (locs != null)
		{
			for (int ii = 0; ii < locs.Length; ii++)
			{
				System.Object l = locs[ii];
				// Vector.contains compares with equals. If the typed text parses to a locale equal
				// to a selected list row, the result holds that locale once, at the front.
				if (!vect.contains(l))
					vect.addElement(l);
			}
		}
		// The array is sized to the vector exactly, so empty text with no selection gives a
		// zero-length array, never null.
		java.util.Locale[] result = new java.util.Locale[vect.size()];
		vect.copyInto(result);
		return result;
	} //-- getSelectedLocales
	
	/// 
	/// parseLocale  Description of Method
	/// 
	public static java.util.Locale parseLocale(System.String pattern)
	{
		// A null return means the pattern could not be parsed, and the callers in this class treat
		// it that way.
		return gui.model.LocalePickerModel.parseLocale(pattern);
	} //-- parseLocale

	/// 
	/// isValidUserDefined  Description of Method
	/// 
	public virtual bool isValidUserDefined()
	{
		System.String s = this.getUserDefined();
		// getUserDefined trims the text already, so whether empty input counts as valid depends
		// only on what parseLocale returns for it.
		return parseLocale(s) != null;
	} //-- isValidUserDefined

	/// 
	/// getUserDefined  Description of Method
	/// 
	public virtual System.String getUserDefined()
	{
		return StringImpl.trim(m_userSpecified.Text);
	} //-- getUserDefined

	/// 
	/// getLocales  Description of Method
	/// 
	public static java.util.Locale[] getLocales()
	{
		// Each entry is built from language, country and variant, and an empty country marks a
		// language-only entry. Two entries carry a variant as well. The constructor sorts this
		// array, so the order written here does not set the order shown in the list.
		return new java.util.Locale[] {
			new java.util.Locale("ar", "", ""),
			new java.util.Locale("ar", "AE", ""),
			new java.util.Locale("ar", "BH", ""),
			new java.util.Locale("ar", "DZ", ""),
			new java.util.Locale("ar", "EG", ""),
			new java.util.Locale("ar", "IQ", ""),
			new java.util.Locale("ar", "JO", ""),
			new java.util.Locale("ar", "KW", ""),
			new java.util.Locale("ar", "LB", ""),
			new java.util.Locale("ar", "LY", ""),
			new java.util.Locale("ar", "MA", ""),
			new java.util.Locale("ar", "OM", ""),
			new java.util.Locale("ar", "QA", ""),
			new java.util.Locale("ar", "SA", ""),
			new java.util.Locale("ar", "SD", ""),
			new java.util.Locale("ar", "SY", ""),
			new java.util.Locale("ar", "TN", ""),
			new java.util.Locale("ar", "YE", ""),
			new java.util.Locale("hi", "IN", ""),
			new java.util.Locale("he", "", ""),
			new java.util.Locale("he", "IL", ""),
			new java.util.Locale("ja", "", ""),
			new java.util.Locale("ja", "JP", ""),
			new java.util.Locale("ko", "", ""),
			new java.util.Locale("ko", "KR", ""),
			new java.util.Locale("th", "", ""),
			new java.util.Locale("th", "TH", ""),
			new java.util.Locale("th", "TH", "TH"),
			new java.util.Locale("vi", "", ""),
			new java.util.Locale("vi", "VN", ""),
			new java.util.Locale("zh", "", ""),
			new java.util.Locale("zh", "CN", ""),
			new java.util.Locale("zh", "HK", ""),
			new java.util.Locale("zh", "TW", ""),
			new java.util.Locale("be", "", ""),
			new java.util.Locale("be", "BY", ""),
			new java.util.Locale("bg", "", ""),
			new java.util.Locale("bg", "BG", ""),
			new java.util.Locale("ca", "", ""),
			new java.util.Locale("ca", "ES", ""),
			new java.util.Locale("cs", "", ""),
			new java.util.Locale("cs", "CZ", ""),
			new java.util.Locale("da", "", ""),
			new java.util.Locale("da", "DK", ""),
			new java.util.Locale("de", "", ""),
			new java.util.Locale("de", "AT", ""),
			new java.util.Locale("de", "CH", ""),
			new java.util.Locale("de", "DE", ""),
			new java.util.Locale("de", "LU", ""),
			new java.util.Locale("el", "", ""),
			new java.util.Locale("el", "GR", ""),
			new java.util.Locale("en", "AU", ""),
			new java.util.Locale("en", "CA", ""),
			new java.util.Locale("en", "GB", ""),
			new java.util.Locale("en", "IE", ""),
			new java.util.Locale("en", "IN", ""),
			new java.util.Locale("en", "NZ", ""),
			new java.util.Locale("en", "ZA", ""),
			new java.util.Locale("es", "", ""),
			new java.util.Locale("es", "AR", ""),
			new java.util.Locale("es", "BO", ""),
			new java.util.Locale("es", "CL", ""),
			new java.util.Locale("es", "CO", ""),
			new java.util.Locale("es", "CR", ""),
			new java.util.Locale("es", "DO", ""),
			new java.util.Locale("es", "EC", ""),
			new java.util.Locale("es", "ES", ""),
			new java.util.Locale("es", "GT", ""),
			new java.util.Locale("es", "HN", ""),
			new java.util.Locale("es", "MX", ""),
			new java.util.Locale("es", "NI", ""),
			new java.util.Locale("es", "PA", ""),
			new java.util.Locale("es", "PE", ""),
			new java.util.Locale("es", "PR", ""),
			new java.util.Locale("es", "PY", ""),
			new java.util.Locale("es", "SV", ""),
			new java.util.Locale("es", "UY", ""),
			new java.util.Locale("es", "VE", ""),
			new java.util.Locale("et", "", ""),
			new java.util.Locale("et", "EE", ""),
			new java.util.Locale("fi", "", ""),
			new java.util.Locale("fi", "FI", ""),
			new java.util.Locale("fr", "", ""),
			new java.util.Locale("fr", "BE", ""),
			new java.util.Locale("fr", "CA", ""),
			new java.util.Locale("fr", "CH", ""),
			new java.util.Locale("fr", "FR", ""),
			new java.util.Locale("fr", "LU", ""),
			new java.util.Locale("hr", "", ""),
			new java.util.Locale("hr", "HR", ""),
			new java.util.Locale("hu", "", ""),
			new java.util.Locale("hu", "HU", ""),
			new java.util.Locale("is", "", ""),
			new java.util.Locale("is", "IS", ""),
			new java.util.Locale("it", "", ""),
			new java.util.Locale("it", "CH", ""),
			new java.util.Locale("it", "IT", ""),
			new java.util.Locale("lt", "", ""),
			new java.util.Locale("lt", "LT", ""),
			new java.util.Locale("lv", "", ""),
			new java.util.Locale("lv", "LV", ""),
			new java.util.Locale("mk", "", ""),
			new java.util.Locale("mk", "MK", ""),
			new java.util.Locale("nl", "", ""),
			new java.util.Locale("nl", "BE", ""),
			new java.util.Locale("nl", "NL", ""),
			new java.util.Locale("no", "", ""),
			new java.util.Locale("no", "NO", ""),
			new java.util.Locale("no", "NO", "NY"),
			new java.util.Locale("pl", "", ""),
			new java.util.Locale("pl", "PL", ""),
			new java.util.Locale("pt", "", ""),
			new java.util.Locale("pt", "BR", ""),
			new java.util.Locale("pt", "PT", ""),
			new java.util.Locale("ro", "", ""),
			new java.util.Locale("ro", "RO", ""),
			new java.util.Locale("ru", "", ""),
			new java.util.Locale("ru", "RU", ""),
			new java.util.Locale("sk", "", ""),
			new java.util.Locale("sk", "SK", ""),
			new java.util.Locale("sl", "", ""),
			new java.util.Locale("sl", "SI", ""),
			new java.util.Locale("sq", "", ""),
			new java.util.Locale("sq", "AL", ""),
			new java.util.Locale("sv", "", ""),
			new java.util.Locale("sv", "SE", ""),
			new java.util.Locale("tr", "", ""),
			new java.util.Locale("tr", "TR", ""),
			new java.util.Locale("uk", "", ""),
			new java.util.Locale("uk", "UA", ""),
			new java.util.Locale("en", "US", ""),
			new java.util.Locale("en", "", "")
		};
	} //-- getLocales

	/// <summary>
	/// This creates the four child controls and gives each the Name used in the constructor's
	/// constraint strings. The label texts come from resources. SuspendLayout and
	/// ResumeLayout(false) hold back layout until every control is added.
	/// </summary>
	private void  InitializeComponent()
	{
		this.m_known = new List();
		this.m_userSpecified = new System.Windows.Forms.TextBox();
		this.m_userCheckLbl = new System.Windows.Forms.Label();
		this.m_titleLbl = new System.Windows.Forms.Label();
		this.SuspendLayout();
		// 
		// m_known
		// 
		this.m_known.Name = "m_known";
		this.m_known.setListRenderer(new LocaleRenderer(this));
		// 
		// m_userSpecified
		// 
		this.m_userSpecified.Name = "m_userSpecified";
		// 
		// m_userCheckLbl
		// 
		this.m_userCheckLbl.Name = "m_userCheckLbl";
		this.m_userCheckLbl.Text = Res.getActionInfo(ResIDs.USER_DEFINED_LOCALE_CHECKBOX).getText();
		this.m_userCheckLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		// 
		// m_titleLbl
		// 
		this.m_titleLbl.Name = "m_titleLbl";
		this.m_titleLbl.Text = Res.getActionInfo(ResIDs.SEL_LANGUAGE_TITLE).getText();
		// 
		// LocalePicker
		// 
		this.Controls.Add(this.m_known);
		this.Controls.Add(this.m_userSpecified);
		this.Controls.Add(this.m_userCheckLbl);
		this.Controls.Add(this.m_titleLbl);
		this.Name = "LocalePicker";
		this.Size = new System.Drawing.Size(225, 350);
		this.ResumeLayout(false);
	}

	/// 
	/// Member class renderer
	/// 
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/tormelin/gui/ListRenderer;")]
	[com.ms.vjsharp.cor.JavaFlags(32)]
	[InnerAttribute]
	public class LocaleRenderer
		: ListRenderer
	{
		/// <summary>
		/// Back-reference to the enclosing picker, set once by the constructor.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[JavaFlags(32770)]
		private LocalePicker m_picker;
		
		/// <summary>
		/// List rows get no icon.
		/// </summary>
		public virtual IconInfo getIcon(System.Object item)
		{
			return null;
		} //-- getIcon
		
		/// <summary>
		/// Locales are shown through the model's display text, other objects through ToString, and
		/// a null item as an empty string.
		/// </summary>
		public virtual System.String getDisplayText(System.Object item)
		{
			if (item != null)
			{
				if (item is java.util.Locale)
					return LocalePicker.localeDisplay((java.util.Locale) item);
				else
					return item.ToString();
			}
			else
			{
				return "";
			}
		} //-- getDisplayText
		
		public LocaleRenderer(LocalePicker enclosingInstance)
		{
			this.m_picker = enclosingInstance;
		}

/*==================================================================*/
/*                  SYNTHETIC_METHODS_REG_OVERRIDE_SPART            */
/*==================================================================*/

		#region Synthetic Methods - Regular method overrides 
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		[JavaFlags(4227077)]
		public virtual System.Object MemberwiseClone()
		{
			ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
		
		/*=======================================================*/
		/*                 RENAMED_METHODS_SPART                 */
		/*=======================================================*/
		#region Renamed Methods 
		[JavaFlags(4227073)]
		public override System.String ToString()
		{
			// ToString passes through to ObjectImpl.jloToString instead of the base .NET
			// implementation.
			return ObjectImpl.jloToString(this);
		} //-- ToString
		#endregion
		#endregion
} //-- Class LocalePicker.LocaleRenderer
} //-- LocalePicker
} //-- com.elrevia.tormelin.gui
