/*
 * Answers lookups about custom layout elements: which element type a tag names, which attribute a
 * tag names, which child types each type may contain, and which attributes each type accepts and
 * whether each is required. Those lookups read three static Hashtables, which initDictionary fills
 * on the first call to any lookup method except getChildTypes; the m_inited flag records that this
 * has happened. The tag tables are keyed by the ToString() text of type and attribute values. The
 * per-type table is keyed by the type value and maps each attribute to an ElementAttributeInfo
 * that carries a required-or-optional flag. getChildTypes needs no tables because its containment
 * rules are written directly as branches.
 */
using System;
using com.elrevia.tormelin.gui.model.customlayout;
using com.elrevia.tormelin.gui.util;
using java.text;

namespace com.elrevia.tormelin.gui.model.customlayout
{
	/// <summary>
	/// All state and behavior are static, so every caller shares one set of tables no matter how
	/// many instances exist.
	/// </summary>
	public class AttributeDictionary
	{
		/// <summary>
		/// Has no work to do; creating an instance neither builds nor resets the static tables.
		/// </summary>
		public AttributeDictionary()
		{
		}

		/// <summary>
		/// MessageFormat pattern whose {0} placeholder is replaced by the rejected type in the
		/// exception thrown by getAttribInfo.
		/// </summary>
		private const string BAD_ELEMENT_FORMAT = "Bad element type: {0}";

		/// <summary>
		/// Fixed message used by validateAttributeByType, which, unlike getAttribInfo, does not
		/// include the rejected type in its exception.
		/// </summary>
		private const string BAD_ELEMENT = "Bad element type";

		/// <summary>
		/// Maps an attribute's ToString() text to an ElementAttributeInfo built with a false flag;
		/// getAttribByTag reads only the attribute out of it, so that flag is not consulted here.
		/// </summary>
		public static com.elrevia.tormelin.gui.util.Hashtable m_AttribsByTags = new com.elrevia.tormelin.gui.util.Hashtable();

		/// <summary>
		/// Maps a type's ToString() text to the type value, filled by initTypeTagMap and read by
		/// getTypeByTag.
		/// </summary>
		public static com.elrevia.tormelin.gui.util.Hashtable m_TypesByTags = new com.elrevia.tormelin.gui.util.Hashtable();

		/// <summary>
		/// Maps each type value to its own Hashtable of attribute to ElementAttributeInfo, one
		/// inner table per type, filled by loadAttribs.
		/// </summary>
		public static com.elrevia.tormelin.gui.util.Hashtable m_AttribsByTypes = new com.elrevia.tormelin.gui.util.Hashtable();

		/// <summary>
		/// Stays false until initDictionary has filled all three tables; it is set only after the
		/// last table is built, so a failure partway leaves it false and the next lookup runs the
		/// whole build again.
		/// </summary>
		public static bool m_inited = false;

		/// <summary>
		/// Resolves a tag to an element type by looking up the tag text in m_TypesByTags, building
		/// the tables first if needed.
		/// </summary>
		public static ElementInfo.ElementType getTypeByTag(System.String tag)
		{
			// This lazy check appears at the top of every table-reading method, so callers never
			// need a separate setup call before their first lookup.
			if ((!m_inited))
				initDictionary();

			// The result comes straight from the table, so a tag matches only when it equals a
			// type's ToString() text as the table compares keys; the cast gets whatever the table
			// returns for an unknown tag.
			return (ElementInfo.ElementType)m_TypesByTags.get(tag);
		}

		/// <summary>
		/// Encodes the containment rules of the layout tree: a form holds property sheets, a sheet
		/// holds pages, pages and control groups hold controls, and a radio set holds radios. It
		/// reads no table, so it runs without initialization.
		/// </summary>
		public static ElementInfo.ElementType[] getChildTypes(ElementInfo.ElementType type)
		{
			// FORM may contain only PROPERTYSHEET, and PROPERTYSHEET in the next branch may
			// contain only PROPERTYPAGE, which gives a fixed three-level top of the tree.
			if ((type == ElementInfo.ElementType.FORM))
			{
				return new ElementInfo.ElementType[] { ElementInfo.ElementType.PROPERTYSHEET };
			}
			else if ((type == ElementInfo.ElementType.PROPERTYSHEET))
			{
				return new ElementInfo.ElementType[] { ElementInfo.ElementType.PROPERTYPAGE };
			}
			else if (((type == ElementInfo.ElementType.PROPERTYPAGE) || (type == ElementInfo.ElementType.CONTROLGROUP)))
			{
				// CONTROLGROUP lists itself among its children, so groups can nest to any depth.
				// RADIO is absent and is reached only through RADIOSET, and none of FORM,
				// PROPERTYSHEET or PROPERTYPAGE can appear below a page.
				return new ElementInfo.ElementType[] {
					ElementInfo.ElementType.CHECKBOX,
					ElementInfo.ElementType.CONTROLGROUP,
					ElementInfo.ElementType.DATETIME,
					ElementInfo.ElementType.DATE,
					ElementInfo.ElementType.DROPLIST,
					ElementInfo.ElementType.EDIT,
					ElementInfo.ElementType.IMAGE,
					ElementInfo.ElementType.LABEL,
					ElementInfo.ElementType.LISTBOX,
					ElementInfo.ElementType.RADIOSET,
					ElementInfo.ElementType.STATIC,
					ElementInfo.ElementType.CONTENT,
					ElementInfo.ElementType.BROWSEFILEBUTTON,
					ElementInfo.ElementType.BROWSEFOLDERBUTTON,
					ElementInfo.ElementType.RUNCOMMANDBUTTON,
					ElementInfo.ElementType.APPROVALTASKS,
					ElementInfo.ElementType.ATTACHMENTS,
					ElementInfo.ElementType.EOLSETTINGS,
					ElementInfo.ElementType.ITEMHISTORY,
					ElementInfo.ElementType.ITEMLABELS,
					ElementInfo.ElementType.ITEMLINKS,
					ElementInfo.ElementType.ITEMREFERENCES,
					ElementInfo.ElementType.PATHSETTINGS,
					ElementInfo.ElementType.PROPERTYLIST,
					ElementInfo.ElementType.TASKDEPENDENCIES,
					ElementInfo.ElementType.TASKTIME,
					ElementInfo.ElementType.TASKWORK,
					ElementInfo.ElementType.TOBEREVIEWED,
					ElementInfo.ElementType.USERLIST
				};
			}
			else if ((type == ElementInfo.ElementType.RADIOSET))
			{
				// A radio set may contain only individual radio elements; no other branch returns
				// RADIO.
				return new ElementInfo.ElementType[] { ElementInfo.ElementType.RADIO };
			}
			else
			{
				// Every type not matched above, including all leaf controls, gets an empty array
				// rather than null, so callers can loop over the result without a null check; each
				// call builds a new array.
				return new ElementInfo.ElementType[] { };
			}
		}

		/// <summary>
		/// Resolves attribute text to an attribute value, returning null when the text has no
		/// entry. Only attributes listed in initAttribTagMap can be found this way, whatever the
		/// per-type tables contain.
		/// </summary>
		public static ElementInfo.ElementAttribute getAttribByTag(System.String tag)
		{
			if ((!m_inited))
				initDictionary();
			// The stored value wraps the attribute, so it is cast back to ElementAttributeInfo
			// before unwrapping.
			ElementAttributeInfo info = (ElementAttributeInfo)m_AttribsByTags.get(tag);
			// An unknown tag yields null here, which this method passes on to the caller instead
			// of throwing.
			if ((info == null))
				return null;
			// Only the attribute is returned; the flag on this entry was fixed to false at build
			// time and says nothing about any particular type.
			return info.getAttrib();
		}

		/// <summary>
		/// Lists every attribute a type accepts, each as an ElementAttributeInfo whose flag is true
		/// for required and false for optional. For example, DATE yields 10 entries: 6 required and
		/// 4 optional.
		/// </summary>
		public static ElementAttributeInfo[] getAttribInfo(ElementInfo.ElementType type)
		{
			if ((!m_inited))
				initDictionary();
			// Looks up the type's own inner table built by loadAttribs.
			com.elrevia.tormelin.gui.util.Hashtable hash = (com.elrevia.tormelin.gui.util.Hashtable)m_AttribsByTypes.get(type);
			// Every type registered in initTypeTagMap also has a table from initTypeAttribMap, so
			// this exception is raised only for other type values.
			if ((hash == null))
				throw new java.lang.RuntimeException(MessageFormat.format(BAD_ELEMENT_FORMAT, new Object[] { type }));
			// The array is sized from the table's count before enumerating, so each enumerated key
			// fills one slot and the index ends equal to the size.
			ElementAttributeInfo[] vals = new ElementAttributeInfo[hash.size()];
			int i = 0;
			// Results come in the table's key-enumeration order, not in the order the lists were
			// written, and required and optional entries are mixed, so callers must read each
			// entry's flag rather than rely on position.
			for (java.util.Enumeration e = hash.keys(); e.hasMoreElements(); )
			{
				vals[i++] = (ElementAttributeInfo)hash.get(e.nextElement());
			}
			// Each call returns a new array, but the ElementAttributeInfo objects in it are the
			// ones held in the shared table.
			return vals;
		}

		/// <summary>
		/// Returns true when the attribute is listed for the type as either required or optional,
		/// and does not distinguish the two. For example, EDIT with MULTI_LINE gives true, while
		/// DATE with SORT gives false.
		/// </summary>
		public static bool validateAttributeByType(ElementInfo.ElementType type, ElementInfo.ElementAttribute attrib)
		{
			if ((!m_inited))
				initDictionary();
			// Uses the same per-type table as getAttribInfo, so both methods always agree on which
			// attributes a type accepts.
			com.elrevia.tormelin.gui.util.Hashtable hash = (com.elrevia.tormelin.gui.util.Hashtable)m_AttribsByTypes.get(type);
			// An unregistered type throws instead of returning false, so a false result always
			// means a known type that does not accept the attribute.
			if ((hash == null))
				throw new java.lang.RuntimeException(BAD_ELEMENT);
			// Only the presence of an entry matters here; its required flag is not read.
			return (hash.get(attrib) != null);
		}

		/// <summary>
		/// Builds all three tables in sequence and then marks them ready. The three builders are
		/// independent of each other, but m_inited must be set last so that no lookup skips a table
		/// that is still unfilled.
		/// </summary>
		private static void  initDictionary()
		{
			// Fills m_TypesByTags, which getTypeByTag needs.
			initTypeTagMap();
			initAttribTagMap();
			initTypeAttribMap();
			// Setting the flag here, after all builders return, is what stops later calls from
			// rebuilding the tables.
			m_inited = true;
		}

		/// <summary>
		/// Registers every element type under its ToString() text so that getTypeByTag can resolve
		/// tags.
		/// </summary>
		private static void  initTypeTagMap()
		{
			// To make a new type resolvable by tag, add it here. Give it a list in
			// initTypeAttribMap as well, or getAttribInfo and validateAttributeByType will throw
			// for it.
			ElementInfo.ElementType[] types = new ElementInfo.ElementType[]{
				ElementInfo.ElementType.FORM,
				ElementInfo.ElementType.PROPERTYSHEET,
				ElementInfo.ElementType.PROPERTYPAGE,
				ElementInfo.ElementType.CHECKBOX,
				ElementInfo.ElementType.CONTROLGROUP,
				ElementInfo.ElementType.DATETIME,
				ElementInfo.ElementType.DATE,
				ElementInfo.ElementType.DROPLIST,
				ElementInfo.ElementType.EDIT,
				ElementInfo.ElementType.IMAGE,
				ElementInfo.ElementType.LABEL,
				ElementInfo.ElementType.LISTBOX,
				ElementInfo.ElementType.RADIO,
				ElementInfo.ElementType.RADIOSET,
				ElementInfo.ElementType.STATIC,
				ElementInfo.ElementType.CONTENT,
				ElementInfo.ElementType.BROWSEFILEBUTTON,
				ElementInfo.ElementType.BROWSEFOLDERBUTTON,
				ElementInfo.ElementType.RUNCOMMANDBUTTON,
				ElementInfo.ElementType.APPROVALTASKS,
				ElementInfo.ElementType.ATTACHMENTS,
				ElementInfo.ElementType.EOLSETTINGS,
				ElementInfo.ElementType.ITEMHISTORY,
				ElementInfo.ElementType.ITEMLABELS,
				ElementInfo.ElementType.ITEMLINKS,
				ElementInfo.ElementType.ITEMREFERENCES,
				ElementInfo.ElementType.PATHSETTINGS,
				ElementInfo.ElementType.PROPERTYLIST,
				ElementInfo.ElementType.TASKDEPENDENCIES,
				ElementInfo.ElementType.TASKTIME,
				ElementInfo.ElementType.TASKWORK,
				ElementInfo.ElementType.TOBEREVIEWED,
				ElementInfo.ElementType.USERLIST
			};
			for (int i = 0; (i < types.Length); i++)
			{
				// The key is the type's own ToString() text, so the tag form of a type is whatever
				// that method produces.
				m_TypesByTags.put(types[i].ToString(), types[i]);
			}
		}

		/// <summary>
		/// Registers a fixed set of attributes under their ToString() text so that getAttribByTag
		/// can resolve them.
		/// </summary>
		private static void  initAttribTagMap()
		{
			// Only attributes in this array resolve by tag. An attribute used in a type list in
			// initTypeAttribMap must also appear here before getAttribByTag can find it.
			ElementInfo.ElementAttribute[] attribs = new ElementInfo.ElementAttribute[]{
				ElementInfo.ElementAttribute.NAME, 
				ElementInfo.ElementAttribute.PROPERTY, 
				ElementInfo.ElementAttribute.TOP, 
				ElementInfo.ElementAttribute.LEFT, 
				ElementInfo.ElementAttribute.WIDTH, 
				ElementInfo.ElementAttribute.HEIGHT, 
				ElementInfo.ElementAttribute.TEXT_ALIGN, 
				ElementInfo.ElementAttribute.CAPTION, 
				ElementInfo.ElementAttribute.AUTO_MOVE, 
				ElementInfo.ElementAttribute.AUTO_SIZE, 
				ElementInfo.ElementAttribute.TABINDEX, 
				ElementInfo.ElementAttribute.ACCESSKEY, 
				ElementInfo.ElementAttribute.TOOLTIP, 
				ElementInfo.ElementAttribute.CHECKED, 
				ElementInfo.ElementAttribute.UNCHECKED, 
				ElementInfo.ElementAttribute.HEIGHTEX, 
				ElementInfo.ElementAttribute.SORT, 
				ElementInfo.ElementAttribute.MULTI_LINE, 
				ElementInfo.ElementAttribute.CONTROL, 
				ElementInfo.ElementAttribute.POSITION, 
				ElementInfo.ElementAttribute.ROWS, 
				ElementInfo.ElementAttribute.COLUMNS, 
				ElementInfo.ElementAttribute.H_ALIGN, 
				ElementInfo.ElementAttribute.V_ALIGN, 
				ElementInfo.ElementAttribute.VALUE, 
				ElementInfo.ElementAttribute.BORDER, 
				ElementInfo.ElementAttribute.LENGTHPROPERTY, 
				ElementInfo.ElementAttribute.SIZABLE
			};
			for (int i = 0; (i < attribs.Length); i++)
			{
				// The false passed here is the same for every attribute, because required-ness
				// depends on the type and is recorded separately by loadAttribs.
				m_AttribsByTags.put(attribs[i].ToString(), new ElementAttributeInfo(attribs[i], false));
			}
		}

		/// <summary>
		/// Defines, for each element type, which attributes it must have and which it may have,
		/// handing each pair of lists to loadAttribs. Each call replaces the table stored for that
		/// type, so a type listed twice would keep only its last lists.
		/// </summary>
		private static void  initTypeAttribMap()
		{
			// The two arrays below are reassigned for each type; loadAttribs copies their contents
			// into a new table, so reusing the variables does not affect types already loaded.
			ElementInfo.ElementType type;
			//CHECKBOX
			type = ElementInfo.ElementType.CHECKBOX;
			// Besides placement and binding, a checkbox must define both its CHECKED and UNCHECKED
			// attributes.
			ElementInfo.ElementAttribute[] required = new ElementInfo.ElementAttribute[]{
				ElementInfo.ElementAttribute.NAME, 
				ElementInfo.ElementAttribute.PROPERTY, 
				ElementInfo.ElementAttribute.TOP, 
				ElementInfo.ElementAttribute.LEFT, 
				ElementInfo.ElementAttribute.WIDTH, 
				ElementInfo.ElementAttribute.HEIGHT, 
				ElementInfo.ElementAttribute.CHECKED, 
				ElementInfo.ElementAttribute.UNCHECKED
			};
			ElementInfo.ElementAttribute[] optional = new ElementInfo.ElementAttribute[]{
				ElementInfo.ElementAttribute.TEXT_ALIGN, 
				ElementInfo.ElementAttribute.CAPTION, 
				ElementInfo.ElementAttribute.AUTO_MOVE, 
				ElementInfo.ElementAttribute.AUTO_SIZE, 
				ElementInfo.ElementAttribute.TABINDEX, 
				ElementInfo.ElementAttribute.ACCESSKEY, 
				ElementInfo.ElementAttribute.TOOLTIP
			};
			// After this call, getAttribInfo for CHECKBOX yields 15 entries: 8 required and 7
			// optional.
			loadAttribs(type, required, optional);

			//DATETIME
			type = ElementInfo.ElementType.DATETIME;
			required = new ElementInfo.ElementAttribute[]{
				ElementInfo.ElementAttribute.NAME, 
				ElementInfo.ElementAttribute.PROPERTY, 
				ElementInfo.ElementAttribute.TOP, 
				ElementInfo.ElementAttribute.LEFT, 
				ElementInfo.ElementAttribute.WIDTH, 
				ElementInfo.ElementAttribute.HEIGHT
			};
			optional = new ElementInfo.ElementAttribute[]{
				ElementInfo.ElementAttribute.AUTO_MOVE, 
				ElementInfo.ElementAttribute.AUTO_SIZE, 
				ElementInfo.ElementAttribute.TABINDEX, 
				ElementInfo.ElementAttribute.TOOLTIP
			};
			loadAttribs(type, required, optional);


			//DATE
			type = ElementInfo.ElementType.DATE;
			required = new ElementInfo.ElementAttribute[]{
				ElementInfo.ElementAttribute.NAME, 
				ElementInfo.ElementAttribute.PROPERTY, 
				ElementInfo.ElementAttribute.TOP, 
				ElementInfo.ElementAttribute.LEFT, 
				ElementInfo.ElementAttribute.WIDTH, 
				ElementInfo.ElementAttribute.HEIGHT
			};
			optional = new ElementInfo.ElementAttribute[]{
				ElementInfo.ElementAttribute.AUTO_MOVE, 
				ElementInfo.ElementAttribute.AUTO_SIZE, 
				ElementInfo.ElementAttribute.TABINDEX, 
				ElementInfo.ElementAttribute.TOOLTIP
			};
			loadAttribs(type, required, optional);

			//DROPLIST
			type = ElementInfo.ElementType.DROPLIST;
			// A drop list requires HEIGHTEX in addition to the usual placement and binding
			// attributes, and it may also take SORT.
			required = new ElementInfo.ElementAttribute[]{
				ElementInfo.ElementAttribute.NAME, 
				ElementInfo.ElementAttribute.PROPERTY, 
				ElementInfo.ElementAttribute.TOP, 
				ElementInfo.ElementAttribute.LEFT, 
				ElementInfo.ElementAttribute.WIDTH, 
				ElementInfo.ElementAttribute.HEIGHT, 
				ElementInfo.ElementAttribute.HEIGHTEX
			};
			optional = new ElementInfo.ElementAttribute[]{
				ElementInfo.ElementAttribute.AUTO_MOVE, 
				ElementInfo.ElementAttribute.AUTO_SIZE, 
				ElementInfo.ElementAttribute.TABINDEX, 
				ElementInfo.ElementAttribute.TOOLTIP, 
				ElementInfo.ElementAttribute.SORT
			};
			loadAttribs(type, required, optional);


			//EDIT
			type = ElementInfo.ElementType.EDIT;
			required = new ElementInfo.ElementAttribute[]{
				ElementInfo.ElementAttribute.NAME, 
				ElementInfo.ElementAttribute.PROPERTY, 
				ElementInfo.ElementAttribute.TOP, 
				ElementInfo.ElementAttribute.LEFT, 
				ElementInfo.ElementAttribute.WIDTH, 
				ElementInfo.ElementAttribute.HEIGHT
			};
			// MULTI_LINE is optional for EDIT and appears for no other type.
			optional = new ElementInfo.ElementAttribute[]{
				ElementInfo.ElementAttribute.TEXT_ALIGN, 
				ElementInfo.ElementAttribute.AUTO_MOVE, 
				ElementInfo.ElementAttribute.AUTO_SIZE, 
				ElementInfo.ElementAttribute.TABINDEX, 
				ElementInfo.ElementAttribute.TOOLTIP, 
				ElementInfo.ElementAttribute.MULTI_LINE
			};
			loadAttribs(type, required, optional);


			//LABEL
			type = ElementInfo.ElementType.LABEL;
			// A label has no PROPERTY binding but must name a CONTROL and a POSITION.
			required = new ElementInfo.ElementAttribute[]{
				ElementInfo.ElementAttribute.NAME, 
				ElementInfo.ElementAttribute.TOP, 
				ElementInfo.ElementAttribute.LEFT, 
				ElementInfo.ElementAttribute.WIDTH, 
				ElementInfo.ElementAttribute.HEIGHT, 
				ElementInfo.ElementAttribute.CONTROL, 
				ElementInfo.ElementAttribute.POSITION
			};
			optional = new ElementInfo.ElementAttribute[]{
				ElementInfo.ElementAttribute.TEXT_ALIGN, 
				ElementInfo.ElementAttribute.CAPTION, 
				ElementInfo.ElementAttribute.ACCESSKEY, 
				ElementInfo.ElementAttribute.TOOLTIP
			};
			loadAttribs(type, required, optional);

			//LISTBOX
			type = ElementInfo.ElementType.LISTBOX;
			required = new ElementInfo.ElementAttribute[]{
				ElementInfo.ElementAttribute.NAME, 
				ElementInfo.ElementAttribute.PROPERTY, 
				ElementInfo.ElementAttribute.TOP, 
				ElementInfo.ElementAttribute.LEFT, 
				ElementInfo.ElementAttribute.WIDTH, 
				ElementInfo.ElementAttribute.HEIGHT
			};
			optional = new ElementInfo.ElementAttribute[]{
				ElementInfo.ElementAttribute.AUTO_MOVE, 
				ElementInfo.ElementAttribute.AUTO_SIZE, 
				ElementInfo.ElementAttribute.TABINDEX, 
				ElementInfo.ElementAttribute.TOOLTIP, 
				ElementInfo.ElementAttribute.SORT
			};
			loadAttribs(type, required, optional);

			//RADIO
			type = ElementInfo.ElementType.RADIO;
			// A single radio carries a VALUE instead of a PROPERTY, which fits radios being
			// reachable only as children of a RADIOSET in getChildTypes.
			required = new ElementInfo.ElementAttribute[]{
				ElementInfo.ElementAttribute.NAME, 
				ElementInfo.ElementAttribute.VALUE, 
				ElementInfo.ElementAttribute.TOP, 
				ElementInfo.ElementAttribute.LEFT, 
				ElementInfo.ElementAttribute.WIDTH, 
				ElementInfo.ElementAttribute.HEIGHT
			};
			optional = new ElementInfo.ElementAttribute[]{
				ElementInfo.ElementAttribute.CAPTION, 
				ElementInfo.ElementAttribute.AUTO_MOVE, 
				ElementInfo.ElementAttribute.AUTO_SIZE, 
				ElementInfo.ElementAttribute.ACCESSKEY, 
				ElementInfo.ElementAttribute.TOOLTIP
			};
			loadAttribs(type, required, optional);


			//RADIOSET
			type = ElementInfo.ElementType.RADIOSET;
			required = new ElementInfo.ElementAttribute[]{
				ElementInfo.ElementAttribute.NAME, 
				ElementInfo.ElementAttribute.PROPERTY, 
				ElementInfo.ElementAttribute.TOP, 
				ElementInfo.ElementAttribute.LEFT, 
				ElementInfo.ElementAttribute.WIDTH, 
				ElementInfo.ElementAttribute.HEIGHT
			};
			// The layout attributes ROWS, COLUMNS, H_ALIGN, V_ALIGN and BORDER are optional for
			// the radio set, which is the only type that accepts ROWS and COLUMNS.
			optional = new ElementInfo.ElementAttribute[]{
				ElementInfo.ElementAttribute.TEXT_ALIGN, 
				ElementInfo.ElementAttribute.AUTO_MOVE, 
				ElementInfo.ElementAttribute.AUTO_SIZE, 
				ElementInfo.ElementAttribute.TABINDEX, 
				ElementInfo.ElementAttribute.ROWS, 
				ElementInfo.ElementAttribute.COLUMNS, 
				ElementInfo.ElementAttribute.H_ALIGN, 
				ElementInfo.ElementAttribute.V_ALIGN, 
				ElementInfo.ElementAttribute.BORDER
			};
			loadAttribs(type, required, optional);

			//STATIC
			type = ElementInfo.ElementType.STATIC;
			required = new ElementInfo.ElementAttribute[]{
				ElementInfo.ElementAttribute.NAME, 
				ElementInfo.ElementAttribute.TOP, 
				ElementInfo.ElementAttribute.LEFT, 
				ElementInfo.ElementAttribute.WIDTH, 
				ElementInfo.ElementAttribute.HEIGHT
			};
			// Unlike most bound controls, STATIC lists PROPERTY as optional rather than required.
			optional = new ElementInfo.ElementAttribute[]{
				ElementInfo.ElementAttribute.CAPTION, 
				ElementInfo.ElementAttribute.PROPERTY, 
				ElementInfo.ElementAttribute.TEXT_ALIGN, 
				ElementInfo.ElementAttribute.AUTO_MOVE, 
				ElementInfo.ElementAttribute.AUTO_SIZE, 
				ElementInfo.ElementAttribute.TOOLTIP
			};
			loadAttribs(type, required, optional);


			//CONTENT
			type = ElementInfo.ElementType.CONTENT;
			// CONTENT is the only type that requires AUTO_MOVE and AUTO_SIZE, which every other
			// type that uses them treats as optional.
			required = new ElementInfo.ElementAttribute[]{
				ElementInfo.ElementAttribute.AUTO_MOVE, 
				ElementInfo.ElementAttribute.AUTO_SIZE, 
				ElementInfo.ElementAttribute.HEIGHT, 
				ElementInfo.ElementAttribute.LEFT, 
				ElementInfo.ElementAttribute.NAME, 
				ElementInfo.ElementAttribute.PROPERTY, 
				ElementInfo.ElementAttribute.TOP, 
				ElementInfo.ElementAttribute.WIDTH
			};
			optional = new ElementInfo.ElementAttribute[]{
				ElementInfo.ElementAttribute.TABINDEX
			};
			loadAttribs(type, required, optional);


			//BROWSEFILEBUTTON
			type = ElementInfo.ElementType.BROWSEFILEBUTTON;
			required = new ElementInfo.ElementAttribute[]{
				ElementInfo.ElementAttribute.NAME, 
				ElementInfo.ElementAttribute.PROPERTY, 
				ElementInfo.ElementAttribute.TOP, 
				ElementInfo.ElementAttribute.LEFT, 
				ElementInfo.ElementAttribute.WIDTH, 
				ElementInfo.ElementAttribute.HEIGHT
			};
			optional = new ElementInfo.ElementAttribute[]{
				ElementInfo.ElementAttribute.CAPTION, 
				ElementInfo.ElementAttribute.AUTO_MOVE, 
				ElementInfo.ElementAttribute.AUTO_SIZE, 
				ElementInfo.ElementAttribute.TABINDEX, 
				ElementInfo.ElementAttribute.ACCESSKEY, 
				ElementInfo.ElementAttribute.TOOLTIP
			};
			loadAttribs(type, required, optional);

			//BROWSEFOLDERBUTTON
			type = ElementInfo.ElementType.BROWSEFOLDERBUTTON;
			required = new ElementInfo.ElementAttribute[]{
				ElementInfo.ElementAttribute.NAME, 
				ElementInfo.ElementAttribute.PROPERTY, 
				ElementInfo.ElementAttribute.TOP, 
				ElementInfo.ElementAttribute.LEFT, 
				ElementInfo.ElementAttribute.WIDTH, 
				ElementInfo.ElementAttribute.HEIGHT
			};
			optional = new ElementInfo.ElementAttribute[]{
				ElementInfo.ElementAttribute.CAPTION, 
				ElementInfo.ElementAttribute.AUTO_MOVE, 
				ElementInfo.ElementAttribute.AUTO_SIZE, 
				ElementInfo.ElementAttribute.TABINDEX, 
				ElementInfo.ElementAttribute.ACCESSKEY, 
				ElementInfo.ElementAttribute.TOOLTIP
			};
			loadAttribs(type, required, optional);

			//RUNCOMMANDBUTTON
			type = ElementInfo.ElementType.RUNCOMMANDBUTTON;
			required = new ElementInfo.ElementAttribute[]{
				ElementInfo.ElementAttribute.NAME, 
				ElementInfo.ElementAttribute.PROPERTY, 
				ElementInfo.ElementAttribute.TOP, 
				ElementInfo.ElementAttribute.LEFT, 
				ElementInfo.ElementAttribute.WIDTH, 
				ElementInfo.ElementAttribute.HEIGHT
			};
			optional = new ElementInfo.ElementAttribute[]{
				ElementInfo.ElementAttribute.CAPTION, 
				ElementInfo.ElementAttribute.AUTO_MOVE, 
				ElementInfo.ElementAttribute.AUTO_SIZE, 
				ElementInfo.ElementAttribute.TABINDEX, 
				ElementInfo.ElementAttribute.ACCESSKEY, 
				ElementInfo.ElementAttribute.TOOLTIP
			};
			loadAttribs(type, required, optional);


			//APPROVALTASKS
			type = ElementInfo.ElementType.APPROVALTASKS;
			required = new ElementInfo.ElementAttribute[]{
				ElementInfo.ElementAttribute.NAME, 
				ElementInfo.ElementAttribute.TOP, 
				ElementInfo.ElementAttribute.LEFT, 
				ElementInfo.ElementAttribute.WIDTH, 
				ElementInfo.ElementAttribute.HEIGHT
			};
			optional = new ElementInfo.ElementAttribute[]{
				ElementInfo.ElementAttribute.AUTO_MOVE, 
				ElementInfo.ElementAttribute.AUTO_SIZE, 
				ElementInfo.ElementAttribute.TABINDEX, 
				ElementInfo.ElementAttribute.TOOLTIP
			};
			loadAttribs(type, required, optional);


			//ATTACHMENTS
			type = ElementInfo.ElementType.ATTACHMENTS;
			required = new ElementInfo.ElementAttribute[]{
				ElementInfo.ElementAttribute.NAME, 
				ElementInfo.ElementAttribute.TOP, 
				ElementInfo.ElementAttribute.LEFT, 
				ElementInfo.ElementAttribute.WIDTH, 
				ElementInfo.ElementAttribute.HEIGHT
			};
			optional = new ElementInfo.ElementAttribute[]{
				ElementInfo.ElementAttribute.AUTO_MOVE, 
				ElementInfo.ElementAttribute.AUTO_SIZE, 
				ElementInfo.ElementAttribute.TABINDEX, 
				ElementInfo.ElementAttribute.TOOLTIP
			};
			loadAttribs(type, required, optional);


			//EOLSETTINGS
			type = ElementInfo.ElementType.EOLSETTINGS;
			required = new ElementInfo.ElementAttribute[]{
				ElementInfo.ElementAttribute.NAME, 
				ElementInfo.ElementAttribute.TOP, 
				ElementInfo.ElementAttribute.LEFT, 
				ElementInfo.ElementAttribute.WIDTH, 
				ElementInfo.ElementAttribute.HEIGHT
			};
			optional = new ElementInfo.ElementAttribute[]{
				ElementInfo.ElementAttribute.AUTO_MOVE, 
				ElementInfo.ElementAttribute.AUTO_SIZE, 
				ElementInfo.ElementAttribute.TABINDEX, 
				ElementInfo.ElementAttribute.TOOLTIP
			};
			loadAttribs(type, required, optional);

			//ITEMHISTORY
			type = ElementInfo.ElementType.ITEMHISTORY;
			required = new ElementInfo.ElementAttribute[]{
				ElementInfo.ElementAttribute.NAME, 
				ElementInfo.ElementAttribute.TOP, 
				ElementInfo.ElementAttribute.LEFT, 
				ElementInfo.ElementAttribute.WIDTH, 
				ElementInfo.ElementAttribute.HEIGHT
			};
			optional = new ElementInfo.ElementAttribute[]{
				ElementInfo.ElementAttribute.AUTO_MOVE, 
				ElementInfo.ElementAttribute.AUTO_SIZE, 
				ElementInfo.ElementAttribute.TABINDEX, 
				ElementInfo.ElementAttribute.TOOLTIP
			};
			loadAttribs(type, required, optional);


			//ITEMLABELS
			type = ElementInfo.ElementType.ITEMLABELS;
			required = new ElementInfo.ElementAttribute[]{
				ElementInfo.ElementAttribute.NAME, 
				ElementInfo.ElementAttribute.TOP, 
				ElementInfo.ElementAttribute.LEFT, 
				ElementInfo.ElementAttribute.WIDTH, 
				ElementInfo.ElementAttribute.HEIGHT
			};
			optional = new ElementInfo.ElementAttribute[]{
				ElementInfo.ElementAttribute.AUTO_MOVE, 
				ElementInfo.ElementAttribute.AUTO_SIZE, 
				ElementInfo.ElementAttribute.TABINDEX, 
				ElementInfo.ElementAttribute.TOOLTIP
			};
			loadAttribs(type, required, optional);

			//ITEMLINKS
			type = ElementInfo.ElementType.ITEMLINKS;
			required = new ElementInfo.ElementAttribute[]{
				ElementInfo.ElementAttribute.NAME, 
				ElementInfo.ElementAttribute.TOP, 
				ElementInfo.ElementAttribute.LEFT, 
				ElementInfo.ElementAttribute.WIDTH, 
				ElementInfo.ElementAttribute.HEIGHT
			};
			optional = new ElementInfo.ElementAttribute[]{
				ElementInfo.ElementAttribute.AUTO_MOVE, 
				ElementInfo.ElementAttribute.AUTO_SIZE, 
				ElementInfo.ElementAttribute.TABINDEX, 
				ElementInfo.ElementAttribute.TOOLTIP
			};
			loadAttribs(type, required, optional);

			//ITEMREFERENCES
			type = ElementInfo.ElementType.ITEMREFERENCES;
			required = new ElementInfo.ElementAttribute[]{
				ElementInfo.ElementAttribute.NAME, 
				ElementInfo.ElementAttribute.TOP, 
				ElementInfo.ElementAttribute.LEFT, 
				ElementInfo.ElementAttribute.WIDTH, 
				ElementInfo.ElementAttribute.HEIGHT
			};
			optional = new ElementInfo.ElementAttribute[]{
				ElementInfo.ElementAttribute.AUTO_MOVE, 
				ElementInfo.ElementAttribute.AUTO_SIZE, 
				ElementInfo.ElementAttribute.TABINDEX, 
				ElementInfo.ElementAttribute.TOOLTIP
			};
			loadAttribs(type, required, optional);


			//PATHSETTINGS
			type = ElementInfo.ElementType.PATHSETTINGS;
			required = new ElementInfo.ElementAttribute[]{
				ElementInfo.ElementAttribute.NAME, 
				ElementInfo.ElementAttribute.TOP, 
				ElementInfo.ElementAttribute.LEFT, 
				ElementInfo.ElementAttribute.WIDTH, 
				ElementInfo.ElementAttribute.HEIGHT
			};
			optional = new ElementInfo.ElementAttribute[]{
				ElementInfo.ElementAttribute.AUTO_MOVE, 
				ElementInfo.ElementAttribute.AUTO_SIZE, 
				ElementInfo.ElementAttribute.TABINDEX, 
				ElementInfo.ElementAttribute.TOOLTIP
			};
			loadAttribs(type, required, optional);

			//PROPERTYLIST
			type = ElementInfo.ElementType.PROPERTYLIST;
			required = new ElementInfo.ElementAttribute[]{
				ElementInfo.ElementAttribute.NAME, 
				ElementInfo.ElementAttribute.TOP, 
				ElementInfo.ElementAttribute.LEFT, 
				ElementInfo.ElementAttribute.WIDTH, 
				ElementInfo.ElementAttribute.HEIGHT
			};
			// PROPERTYLIST accepts an attribute that has the same name as the type itself, and
			// that attribute is optional.
			optional = new ElementInfo.ElementAttribute[]{
				ElementInfo.ElementAttribute.AUTO_MOVE, 
				ElementInfo.ElementAttribute.AUTO_SIZE, 
				ElementInfo.ElementAttribute.TABINDEX, 
				ElementInfo.ElementAttribute.TOOLTIP, 
				ElementInfo.ElementAttribute.PROPERTYLIST
			};
			loadAttribs(type, required, optional);

			//TASKDEPENDENCIES
			type = ElementInfo.ElementType.TASKDEPENDENCIES;
			required = new ElementInfo.ElementAttribute[]{
				ElementInfo.ElementAttribute.NAME, 
				ElementInfo.ElementAttribute.TOP, 
				ElementInfo.ElementAttribute.LEFT, 
				ElementInfo.ElementAttribute.WIDTH, 
				ElementInfo.ElementAttribute.HEIGHT
			};
			optional = new ElementInfo.ElementAttribute[]{
				ElementInfo.ElementAttribute.AUTO_MOVE, 
				ElementInfo.ElementAttribute.AUTO_SIZE, 
				ElementInfo.ElementAttribute.TABINDEX, 
				ElementInfo.ElementAttribute.TOOLTIP
			};
			loadAttribs(type, required, optional);

			//TASKTIME
			type = ElementInfo.ElementType.TASKTIME;
			required = new ElementInfo.ElementAttribute[]{
				ElementInfo.ElementAttribute.NAME, 
				ElementInfo.ElementAttribute.TOP, 
				ElementInfo.ElementAttribute.LEFT, 
				ElementInfo.ElementAttribute.WIDTH, 
				ElementInfo.ElementAttribute.HEIGHT
			};
			optional = new ElementInfo.ElementAttribute[]{
				ElementInfo.ElementAttribute.AUTO_MOVE, 
				ElementInfo.ElementAttribute.AUTO_SIZE, 
				ElementInfo.ElementAttribute.TABINDEX, 
				ElementInfo.ElementAttribute.TOOLTIP
			};
			loadAttribs(type, required, optional);

			//TASKWORK
			type = ElementInfo.ElementType.TASKWORK;
			required = new ElementInfo.ElementAttribute[]{
				ElementInfo.ElementAttribute.NAME, 
				ElementInfo.ElementAttribute.TOP, 
				ElementInfo.ElementAttribute.LEFT, 
				ElementInfo.ElementAttribute.WIDTH, 
				ElementInfo.ElementAttribute.HEIGHT
			};
			optional = new ElementInfo.ElementAttribute[]{
				ElementInfo.ElementAttribute.AUTO_MOVE, 
				ElementInfo.ElementAttribute.AUTO_SIZE, 
				ElementInfo.ElementAttribute.TABINDEX, 
				ElementInfo.ElementAttribute.TOOLTIP
			};
			loadAttribs(type, required, optional);

			//TOBEREVIEWED
			type = ElementInfo.ElementType.TOBEREVIEWED;
			required = new ElementInfo.ElementAttribute[]{
				ElementInfo.ElementAttribute.NAME, 
				ElementInfo.ElementAttribute.TOP, 
				ElementInfo.ElementAttribute.LEFT, 
				ElementInfo.ElementAttribute.WIDTH, 
				ElementInfo.ElementAttribute.HEIGHT
			};
			optional = new ElementInfo.ElementAttribute[]{
				ElementInfo.ElementAttribute.AUTO_MOVE, 
				ElementInfo.ElementAttribute.AUTO_SIZE, 
				ElementInfo.ElementAttribute.TABINDEX, 
				ElementInfo.ElementAttribute.TOOLTIP
			};
			loadAttribs(type, required, optional);

			//USERLIST
			type = ElementInfo.ElementType.USERLIST;
			// A user list requires LENGTHPROPERTY along with PROPERTY; no other type accepts
			// LENGTHPROPERTY.
			required = new ElementInfo.ElementAttribute[]{
				ElementInfo.ElementAttribute.NAME, 
				ElementInfo.ElementAttribute.PROPERTY, 
				ElementInfo.ElementAttribute.LENGTHPROPERTY, 
				ElementInfo.ElementAttribute.TOP, 
				ElementInfo.ElementAttribute.LEFT, 
				ElementInfo.ElementAttribute.WIDTH, 
				ElementInfo.ElementAttribute.HEIGHT
			};
			optional = new ElementInfo.ElementAttribute[]{
				ElementInfo.ElementAttribute.AUTO_MOVE, 
				ElementInfo.ElementAttribute.AUTO_SIZE, 
				ElementInfo.ElementAttribute.TABINDEX, 
				ElementInfo.ElementAttribute.TOOLTIP
			};
			loadAttribs(type, required, optional);

			//CONTROLGROUP
			type = ElementInfo.ElementType.CONTROLGROUP;
			required = new ElementInfo.ElementAttribute[]{
				ElementInfo.ElementAttribute.NAME, 
				ElementInfo.ElementAttribute.TOP, 
				ElementInfo.ElementAttribute.LEFT, 
				ElementInfo.ElementAttribute.WIDTH, 
				ElementInfo.ElementAttribute.HEIGHT
			};
			// A control group takes the alignment and border attributes also used by RADIOSET, but
			// it accepts no TABINDEX or TOOLTIP.
			optional = new ElementInfo.ElementAttribute[]{
				ElementInfo.ElementAttribute.AUTO_MOVE, 
				ElementInfo.ElementAttribute.AUTO_SIZE, 
				ElementInfo.ElementAttribute.H_ALIGN, 
				ElementInfo.ElementAttribute.V_ALIGN, 
				ElementInfo.ElementAttribute.BORDER
			};
			loadAttribs(type, required, optional);

			//FORM
			type = ElementInfo.ElementType.FORM;
			// The form has size and CAPTION but no TOP or LEFT, and SIZABLE is its only optional
			// attribute.
			required = new ElementInfo.ElementAttribute[]{
				ElementInfo.ElementAttribute.NAME, 
				ElementInfo.ElementAttribute.WIDTH, 
				ElementInfo.ElementAttribute.HEIGHT, 
				ElementInfo.ElementAttribute.CAPTION
			};
			optional = new ElementInfo.ElementAttribute[]{
				ElementInfo.ElementAttribute.SIZABLE
			};
			loadAttribs(type, required, optional);


			//PROPERTYSHEET
			type = ElementInfo.ElementType.PROPERTYSHEET;
			// A property sheet requires no NAME, only placement plus POSITION.
			required = new ElementInfo.ElementAttribute[]{
				ElementInfo.ElementAttribute.TOP, 
				ElementInfo.ElementAttribute.LEFT, 
				ElementInfo.ElementAttribute.WIDTH, 
				ElementInfo.ElementAttribute.HEIGHT, 
				ElementInfo.ElementAttribute.POSITION
			};
			// An empty optional list is allowed; the optional loop in loadAttribs then adds
			// nothing.
			optional = new ElementInfo.ElementAttribute[]{
			};
			loadAttribs(type, required, optional);

			//PROPERTYPAGE
			type = ElementInfo.ElementType.PROPERTYPAGE;
			// A property page requires NAME, CAPTION and size but no placement, and TOOLTIP is its
			// only optional attribute.
			required = new ElementInfo.ElementAttribute[]{
				ElementInfo.ElementAttribute.NAME, 
				ElementInfo.ElementAttribute.CAPTION, 
				ElementInfo.ElementAttribute.WIDTH, 
				ElementInfo.ElementAttribute.HEIGHT
			};
			optional = new ElementInfo.ElementAttribute[]{
				ElementInfo.ElementAttribute.TOOLTIP
			};
			loadAttribs(type, required, optional);


			//IMAGE
			type = ElementInfo.ElementType.IMAGE;
			// IMAGE requires IMAGEDATA and CONTENT_TYPE, neither of which is registered in
			// initAttribTagMap.
			required = new ElementInfo.ElementAttribute[]{
				ElementInfo.ElementAttribute.NAME, 
				ElementInfo.ElementAttribute.IMAGEDATA, 
				ElementInfo.ElementAttribute.CONTENT_TYPE, 
				ElementInfo.ElementAttribute.TOP, 
				ElementInfo.ElementAttribute.LEFT, 
				ElementInfo.ElementAttribute.WIDTH, 
				ElementInfo.ElementAttribute.HEIGHT
			};
			// WIDTH and HEIGHT appear here and also in the required list above. The flag they end
			// with depends on how the table's put handles a repeated key, because loadAttribs adds
			// optional entries after required ones.
			optional = new ElementInfo.ElementAttribute[]{
				ElementInfo.ElementAttribute.TOOLTIP, 
				ElementInfo.ElementAttribute.AUTO_SIZE, 
				ElementInfo.ElementAttribute.AUTO_MOVE, 
				ElementInfo.ElementAttribute.WIDTH, 
				ElementInfo.ElementAttribute.HEIGHT
			};
			loadAttribs(type, required, optional);
		}

		/// <summary>
		/// Builds one type's attribute table from its two lists and stores it in m_AttribsByTypes,
		/// replacing any table already stored for that type.
		/// </summary>
		private static void  loadAttribs(ElementInfo.ElementType type, ElementInfo.ElementAttribute[] required, ElementInfo.ElementAttribute[] optional)
		{
			// Each type gets a new table, so no two types share entries.
			com.elrevia.tormelin.gui.util.Hashtable attribs = new com.elrevia.tormelin.gui.util.Hashtable();
			// Required attributes are added first, each wrapped with a true flag.
			for (int i = 0; (i < required.Length); i++)
			{
				ElementAttributeInfo info = new ElementAttributeInfo(required[i], true);
				attribs.put(required[i], info);
			}
			// Optional attributes are added second with a false flag, so an attribute in both
			// lists is put twice, and the second put is the optional one.
			for (int i = 0; (i < optional.Length); i++)
			{
				ElementAttributeInfo info = new ElementAttributeInfo(optional[i], false);
				attribs.put(optional[i], info);
			}
			// The type value itself is the key, which is how getAttribInfo and
			// validateAttributeByType find this table again.
			m_AttribsByTypes.put(type, attribs);
		}


	}
}
