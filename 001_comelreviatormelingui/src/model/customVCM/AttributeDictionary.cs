using System;

namespace com.elrevia.tormelin.gui.model.customVCM {
	/// <summary>
	/// A tag based Dictionary of ElementTypes and ElementAttributes.  Provides a mapping from
	/// types <-> children and types <-> attributes.  It is extended and its three Map
	/// methods are overridden to provide actual values for a given customization schema.  This
	/// class provides methods for getting info given an attribute or element type.
	/// </summary>
	public abstract class AttributeDictionary {
		private const System.String BAD_ELEMENT_FORMAT = "Bad element type: {0}";
		private const System.String BAD_ELEMENT = "Bad element type";
		protected System.Collections.Hashtable m_AttribsByTags;
		protected System.Collections.Hashtable m_TypesByTags;
		private System.Collections.Hashtable m_AttribsByTypes;
		private bool m_inited;

		public AttributeDictionary() {
			m_AttribsByTags = new System.Collections.Hashtable();
			m_TypesByTags = new System.Collections.Hashtable();
			m_AttribsByTypes = new System.Collections.Hashtable();
			m_inited = false;
		}

		/// <summary>
		/// Should be overridden to put the correct tag-> element type in the type tags map
		/// </summary>
		public abstract void  initTypeTagMap();
		/// <summary>
		/// Should be overridden to put the correct tag-> attributekey in the attribToTags map
		/// </summary>
		public abstract void  initAttribTagMap();
		/// <summary>
		/// Should be overridden to result in a hashtable of type, attribute hashtables loaded
		/// </summary>
		public abstract void  initTypeAttribMap();
		/// <summary>
		/// Should be overridden to result in a full defined hierarchy
		/// </summary>
		public abstract ElementType[] getChildTypes(ElementType type);
		/// <summary>
		/// Resolves a tag to an element type. 
		/// </summary>
		/// <param name="tag">the tag to look up</param>
		/// <returns>the type that the tag represents</returns>
		public virtual ElementType getTypeByTag(System.String tag) {
			// The dictionary fills itself on first use from any accessor. This is not
			// synchronized, so concurrent first calls may run the init methods twice.
			if (!m_inited)
				initDictionary();
			// Returns null for an unknown tag.
			return (ElementType) m_TypesByTags[tag];
		}
		/// <summary>
		/// Resolves a tag to an element attribute. 
		/// </summary>
		/// <param name="tag">the tag to look up</param>
		/// <returns>the attribute that the tag represents</returns>
		public virtual ElementAttribute getAttribByTag(System.String tag) {
			if (!m_inited)
				initDictionary();
			// Only entries stored as ElementAttributeInfo resolve here. A subclass that stores a
			// different type in this map makes the cast throw.
			ElementAttributeInfo info = (ElementAttributeInfo) m_AttribsByTags[tag];
			if (info == null)
				return null;
			return info.getAttrib();
		}

		/// <summary>
		/// Provides all the element attributes for a given element type.  Should be 
		/// overridden if required and optional attributes for added elements are varied.
		/// </summary>
		/// <param name="type">the type to look up</param>
		/// <returns>attrib info for the given type</returns>
		public virtual ElementAttributeInfo[] getAttribInfo(ElementType type) {
			if (!m_inited)
				initDictionary();
			// The order of the returned array follows Hashtable enumeration and is not declaration
			// order. An unknown type gives an empty array.
			System.Collections.Hashtable attribs = (System.Collections.Hashtable) m_AttribsByTypes[type];
			if (attribs == null)
				return new ElementAttributeInfo[0];
			ElementAttributeInfo[] ret = new ElementAttributeInfo[attribs.Count];
			int i = 0;
			System.Collections.IEnumerator keys = attribs.Keys.GetEnumerator();
			while (keys.MoveNext())
				ret[i++] = (ElementAttributeInfo)attribs[keys.Current];
			return ret;
		}

		/// <summary>
		/// Checks if a given element type/attribute combo are known to the schema.
		/// </summary>
		/// <param name="type">the element</param>
		/// <param name="attrib">the attribute</param>
		/// <returns>whether or not the attribute can be validly included with the given type</returns>
		/// <exception cref="java.lang.RuntimeException">if the type is unknown (vs. no attribs allowed)</exception>
		public virtual bool validateAttributeByType(ElementType type, ElementAttribute attrib) {
			if (!m_inited)
				initDictionary();
			System.Collections.Hashtable attribs = (System.Collections.Hashtable) m_AttribsByTypes[type];
			// An unknown type throws, while a known type without the attribute returns false.
			if (attribs == null)
				throw new java.lang.RuntimeException(BAD_ELEMENT);
			return (attribs[attrib] != null);
		}

		/// <summary>
		/// Provides a convenient way of putting together the info for an element type.
		/// Allows the child classes to use the ElementAttribute class rather than the
		/// ElementAttributeInfo class.
		/// </summary>
		/// <param name="type">the type for which to define the attribs</param>
		/// <param name="required">the required attribs</param>
		/// <param name="optional">the optional attribs</param>
		public virtual void loadAttribs(ElementType type, ElementAttribute[] required, ElementAttribute[] optional) {
			System.Collections.Hashtable attribs = new System.Collections.Hashtable();
			for (int i = 0; i < required.Length; i++) {
				ElementAttributeInfo info = new ElementAttributeInfo(required[i], true);
				// Attributes are keyed by instance, so an attribute listed in both arrays ends up
				// with its optional (false) info, because the second loop overwrites the first.
				attribs[required[i]] = info;
			}
			for (int i = 0; i < optional.Length; i++) {
				ElementAttributeInfo info = new ElementAttributeInfo(optional[i], false);
				attribs[optional[i]] = info;
			}
			m_AttribsByTypes[type] = attribs;
		}

		/// <summary>
		/// The three init methods run in this fixed order, and the flag is set only after all of
		/// them succeed, so a throwing init is retried on the next call.
		/// </summary>
		private void initDictionary() {
			initTypeTagMap();
			initAttribTagMap();
			initTypeAttribMap();
			m_inited = true;
		}
	}
}
