/*
 * Holds one name/value pair of a search hit, copied from the service's property bean.
 */
using System;
using com.ms.vjsharp.cor;
using System.Runtime.CompilerServices;
using com.ms.vjsharp.lang;

namespace com.elrevia.gantry
{
	public class SearchResultProperty : Object
	{
		virtual public System.String getName()
		{
			return (System.String) m_name;
		}
        virtual public System.String getValue()
        {
            return (System.String)m_value;
        }
		/// <summary>
		/// The bean must be non-null. A null name or value is passed through unchanged.
		/// </summary>
		public SearchResultProperty(com.elrevia.gantry.wsclient.fulltext.SearchResultPropertyBean bean)
		{
			m_name = bean.name;
			m_value = bean.value;
		}
		private System.String m_name;
		private System.String m_value;
	}
}
