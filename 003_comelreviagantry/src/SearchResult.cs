/*
 * Holds one full-text search hit, copied field by field from a web-service result bean. Each
 * property bean is wrapped as a SearchResultProperty. After construction, the getters only return
 * the stored values.
 */
using System;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using com.elrevia.gantry.wsclient.fulltext;
using System.Runtime.CompilerServices;

namespace com.elrevia.gantry
{
	public class SearchResult : Object
	{
		virtual public System.String getDisplayName()
		{
			return (System.String) m_displayName;
		}
		virtual public System.String getDescription()
		{
			return (System.String) m_description;
		}
		virtual public System.String getObjectID()
		{
			return (System.String) m_objectID;
		}
		virtual public SearchResultProperty[] getProperties()
		{
			return (SearchResultProperty[]) m_properties;
		}
		virtual public double getScore()
		{
			return (System.Double) m_score;
		}
		virtual public System.String getServerID()
		{
			return (System.String) m_serverID;
		}
		virtual public System.String getTypeID()
		{
			return (System.String) m_typeID;
		}
		virtual public System.String getTypeName()
		{
			return (System.String) m_typeName;
		}
		/// <summary>
		/// The bean must be non-null because every field is read from it directly. Scalar fields
		/// are copied as is, including nulls.
		/// </summary>
		public SearchResult(com.elrevia.gantry.wsclient.fulltext.SearchResultBean bean)
		{
			// Starting with an empty array means getProperties never returns null, even when the
			// bean carries a null or empty property array.
			m_properties = new SearchResultProperty[0];
			
			m_displayName = bean.displayName;
			m_description = bean.description;
			m_objectID = bean.objectId;
			m_score = bean.score;
			m_serverID = bean.serverId;
			m_typeID = bean.typeId;
			m_typeName = bean.typeName;
			
			// Each property bean is wrapped one-to-one, in order. Elements must be non-null, since
			// the SearchResultProperty constructor dereferences each one.
			SearchResultPropertyBean[] properties = bean.properties;
			if (properties != null && properties.Length > 0)
			{
				m_properties = new SearchResultProperty[properties.Length];
				for (int i = 0; i < m_properties.Length; i++)
					m_properties[i] = new SearchResultProperty(properties[i]);
			}
		}
		private System.String m_displayName;
		private System.String m_description;
		private System.String m_objectID;
		private SearchResultProperty[] m_properties;
		/// <summary>
		/// The score is stored as received, with no scaling or range check here.
		/// </summary>
		private double m_score;
		private System.String m_serverID;
		private System.String m_typeID;
		private System.String m_typeName;
	}
}
