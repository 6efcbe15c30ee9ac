/*
 * Defines the message keys of the URL code as static string constants, each equal to its own name.
 * Res.getString looks these names up in the resource file and, when an entry is missing, shows the
 * key name itself as the text. Res derives from this class, which puts the constants in scope
 * there as well.
 */
using System;

namespace com.elrevia.tormelin.url
{
	public class ResIDs
	{
		/// <summary>
		/// Each NOT_FOUND pair holds one key for a name that matched nothing and one for an
		/// unmatched numeric ID. Resolvers such as the property and query ones return these through
		/// nameNotFoundMessage and idNotFoundMessage.
		/// </summary>
		public static readonly System.String FILTER_ID_NOT_FOUND_MSG = "FILTER_ID_NOT_FOUND_MSG";
		public static readonly System.String FILTER_NOT_FOUND_MSG = "FILTER_NOT_FOUND_MSG";
		public static readonly System.String GROUP_ID_NOT_FOUND_MSG = "GROUP_ID_NOT_FOUND_MSG";
		public static readonly System.String GROUP_NOT_FOUND_MSG = "GROUP_NOT_FOUND_MSG";
		/// <summary>
		/// The _ERROR keys name message texts; Segment formats INVALID_URI_CHARACTER_ERROR with one
		/// argument, the U+ code of the rejected character.
		/// </summary>
		public static readonly System.String INVALID_ENCRYPTION_ALG_ERROR = "INVALID_ENCRYPTION_ALG_ERROR";
		public static readonly System.String INVALID_ESCAPE_SEQUENCE_ERROR = "INVALID_ESCAPE_SEQUENCE_ERROR";
		public static readonly System.String INVALID_NAMESPACE_ERROR = "INVALID_NAMESPACE_ERROR";
		public static readonly System.String INVALID_PORT_ERROR = "INVALID_PORT_ERROR";
		public static readonly System.String INVALID_SCHEME_ERROR = "INVALID_SCHEME_ERROR";
		public static readonly System.String INVALID_SCOPE_ERROR = "INVALID_SCOPE_ERROR";
		public static readonly System.String INVALID_URI_CHARACTER_ERROR = "INVALID_URI_CHARACTER_ERROR";
		public static readonly System.String INVALID_USERINFO_ERROR = "INVALID_USERINFO_ERROR";
		public static readonly System.String ITEM_ID_NOT_FOUND = "ITEM_ID_NOT_FOUND";
		public static readonly System.String ITEM_NAME_NOT_FOUND = "ITEM_NAME_NOT_FOUND";
		public static readonly System.String LABEL_ID_NOT_FOUND_MSG = "LABEL_ID_NOT_FOUND_MSG";
		public static readonly System.String LABEL_NOT_FOUND_MSG = "LABEL_NOT_FOUND_MSG";
		public static readonly System.String NO_SCHEME_SPECIFIED_ERROR = "NO_SCHEME_SPECIFIED_ERROR";
		public static readonly System.String PORT_MUST_BE_SPECIFIED_ERROR = "PORT_MUST_BE_SPECIFIED_ERROR";
		public static readonly System.String PROJECT_ID_NOT_FOUND_MSG = "PROJECT_ID_NOT_FOUND_MSG";
		public static readonly System.String PROJECT_NOT_FOUND_MSG = "PROJECT_NOT_FOUND_MSG";
		public static readonly System.String PROMOTION_STATE_ID_NOT_FOUND_MSG = "PROMOTION_STATE_ID_NOT_FOUND_MSG";
		public static readonly System.String PROMOTION_STATE_NOT_FOUND_MSG = "PROMOTION_STATE_NOT_FOUND_MSG";
		public static readonly System.String PROPERTY_ID_NOT_FOUND_MSG = "PROPERTY_ID_NOT_FOUND_MSG";
		public static readonly System.String PROPERTY_NOT_FOUND_MSG = "PROPERTY_NOT_FOUND_MSG";
		public static readonly System.String QUERY_ID_NOT_FOUND_MSG = "QUERY_ID_NOT_FOUND_MSG"
		;
		public static readonly System.String QUERY_NOT_FOUND_MSG = "QUERY_NOT_FOUND_MSG";
		public static readonly System.String TOO_MANY_VIEW_CONFIG_PARAMS = "TOO_MANY_VIEW_CONFIG_PARAMS";
		public static readonly System.String TYPE_ID_NOT_FOUND_MSG = "TYPE_ID_NOT_FOUND_MSG";
		public static readonly System.String TYPE_NOT_FOUND_MSG = "TYPE_NOT_FOUND_MSG";
		public static readonly System.String UNABLE_TOLOCATE_SERVER_ERROR = "UNABLE_TOLOCATE_SERVER_ERROR";
		public static readonly System.String UNKNOWN_SCHEME_ERROR = "UNKNOWN_SCHEME_ERROR";
		public static readonly System.String URI_MUST_BE_ABSOLUTE_ERROR = "URI_MUST_BE_ABSOLUTE_ERROR";
		public static readonly System.String USER_ID_NOT_FOUND_MSG = "USER_ID_NOT_FOUND_MSG";
		public static readonly System.String USER_NOT_FOUND_MSG = "USER_NOT_FOUND_MSG";
		public static readonly System.String VIEW_ID_NOT_FOUND_MSG = "VIEW_ID_NOT_FOUND_MSG";
		public static readonly System.String VIEW_NOT_FOUND_MSG = "VIEW_NOT_FOUND_MSG";
		
		public ResIDs()
		{
		}
		
		[com.ms.vjsharp.cor.JavaFlags(4227077)]
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		public virtual System.Object MemberwiseClone()
		{
            com.ms.vjsharp.lang.ObjectImpl.clone(this);
            return base.MemberwiseClone();
		}
		
		[com.ms.vjsharp.cor.JavaFlags(4227073)]
		public override System.String ToString()
		{
            // The text comes from ObjectImpl.jloToString rather than from any field, since this
            // class has no instance state.
            return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
		}
	}
}
