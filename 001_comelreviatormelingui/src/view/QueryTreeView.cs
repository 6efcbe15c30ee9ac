/*
 * Renders the nodes of a query tree. Operator nodes show the localized AND, OR or NOT word from
 * Res, and QueryPart leaves are described by SDKDisplayNames using the Type given through setType.
 * getNodeType here returns only the *_UNSELECTED markers, each a distinct identity object.
 */
using System;
using com.tormelin;
using com.elrevia.tormelin.gui.model;
using Type = com.tormelin.Type;

namespace com.elrevia.tormelin.gui.view
{
	public class QueryTreeView : TreeNodeView
	{
		private const String EMPTY = "";
		
		public static readonly Object AND_SELECTED = new Object();
		public static readonly Object OR_SELECTED = new Object();
		public static readonly Object QUERY_PART_SELECTED = new Object();
		public static readonly Object NOT_SELECTED = new Object();

		public static readonly Object AND_UNSELECTED = new Object();
		public static readonly Object OR_UNSELECTED = new Object();
		public static readonly Object QUERY_PART_UNSELECTED = new Object();
		public static readonly Object NOT_UNSELECTED = new Object();
		
		/// <summary>
		/// Null until setType is called; getText passes it unchanged, null included, to
		/// SDKDisplayNames for each QueryPart node.
		/// </summary>
		private Type m_type = null;

		public QueryTreeView()
		{
			// nothing to do
		}
		
		public virtual void setType(Type type)
		{
			m_type = type;
		}
		
		public virtual System.String getText(Object userObject)
		{
			if (userObject is QueryNode)
			{
				QueryNode node = (QueryNode) userObject;
				// Stays empty when the operator is not AND, OR or NOT.
				String text = EMPTY;
				
				if (node.getOperator() == QueryNode.Operator.AND)
					text = Res.getString(ResIDs.QUERY_BOOLEAN_AND);
				else if (node.getOperator() == QueryNode.Operator.OR)
					text = Res.getString(ResIDs.QUERY_BOOLEAN_OR);
				else if (node.getOperator() == QueryNode.Operator.NOT)
					text = Res.getString(ResIDs.QUERY_BOOLEAN_NOT);
				
				return text;
			}
			
			else if (userObject is QueryPart)
			{
				QueryPart part = (QueryPart) userObject;
				return SDKDisplayNames.getQueryPartDisplay(m_type, part);
			}
			
			return userObject.ToString();
		}
		
		public virtual bool isBold(Object userObject)
		{
			return false;
		}
		
		public virtual Object getNodeType(Object userObject)
		{
			if (userObject is QueryNode)
			{
				QueryNode node = (QueryNode) userObject;
				
				// An operator node whose operator matches none of these falls out of this block
				// and gets null.
				if (node.getOperator() == QueryNode.Operator.AND)
					return AND_UNSELECTED;
				else if (node.getOperator() == QueryNode.Operator.OR)
					return OR_UNSELECTED;
				else if (node.getOperator() == QueryNode.Operator.NOT)
					return NOT_UNSELECTED;
			}
			else if (userObject is QueryPart)
			{
				return QUERY_PART_UNSELECTED;
			}
			
			return null;
		}
	}
}
