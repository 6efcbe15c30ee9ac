/*
 * Helpers for a form that defines custom fields. getPropertyTypeCode maps a Property to one of the
 * numeric type codes. The validate methods each report the first problem they find through
 * ErrorHandler.handleMessage and return false, so the form can stop. updateProperty creates a
 * field under the "Usr_" prefix or changes an existing one, then saves it to the server.
 */
using com.tormelin;
using Integer = java.lang.Integer;
using Double = java.lang.Double;

namespace com.elrevia.tormelin.gui.model
{
    public class CustomizePropertyModel
    {
        private const string EMPTY = "";
        private const string CUSTOM_FIELD_PREFIX = "Usr_";
        private const int MAX_TEXT_LENGTH = 20000;

        public static int Property_Types_TEXT         = 0x3001;
        public static int Property_Types_ENUMERATED   = 0x3002;
        public static int Property_Types_USER_ID      = 0x3003;
        public static int Property_Types_GROUP_ID     = 0x3004;
        public static int Property_Types_INT32        = 0x3005;
        public static int Property_Types_FLOAT64      = 0x3006;
        public static int Property_Types_TIME         = 0x3007;
        public static int Property_Types_BOOLEAN      = 0x3008;
        public static int Property_Types_DATE         = 0x30B1;
        public static int Property_Types_MAP          = 0x30B2;
        public static int Property_Types_CONTENT      = 0x30B3;
        public static int Property_Types_USER_LIST    = 0x30B4;
        public static int Property_Types_GROUP_LIST   = 0x30B5;
        public static int Property_Types_TIMESPAN     = 0x30B6;
        public static int Property_Types_INT64        = 0x30B7;

        /// <summary>
        /// The tests run in order and the first match wins, so a property matching several gets the
        /// earliest code. The instanceof checks come first, then the SDKTypeUtils user and group
        /// checks, then TimeSpanProperty. A property matching none of them gives -1.
        /// </summary>
        public static int getPropertyTypeCode(Property prop)
        {
            if( prop is TextProperty )
                return Property_Types_TEXT;
            if( prop is DateTimeProperty )
                return Property_Types_TIME;
            if( prop is DateProperty )
                return Property_Types_DATE;
            if( prop is BooleanProperty )
                return Property_Types_BOOLEAN;
            if( prop is MapProperty )
                return Property_Types_MAP;
            if( prop is ContentProperty )
                return Property_Types_CONTENT;
            if( prop is EnumeratedProperty )
                return Property_Types_ENUMERATED;
            if( prop is IntegerProperty )
                return Property_Types_INT32;
            if( prop is LongIntegerProperty )
                return Property_Types_INT64;
            if( prop is DoubleProperty )
                return Property_Types_FLOAT64;
            if( SDKTypeUtils.isUserProperty(prop) )
                return Property_Types_USER_ID;
            if( SDKTypeUtils.isGroupProperty(prop) )
                return Property_Types_GROUP_ID;
            if( SDKTypeUtils.isUserListProperty(prop) )
                return Property_Types_USER_LIST;
            if( SDKTypeUtils.isGroupListProperty(prop) )
                return Property_Types_GROUP_LIST;
            if( prop is TimeSpanProperty )
                return Property_Types_TIMESPAN;

            return -1;
        }

        /// <summary>
        /// name and display must not be null. An empty string fails, but blank spaces pass. For a
        /// new field (p is null), the name is checked against existing fields with the prefix
        /// applied, so "Cost" is looked up as "Usr_Cost", the name updateProperty would create. A
        /// null typeCode means no kind was chosen.
        /// </summary>
        public static bool validateNames( string name, string display, Property p, Type t, Integer typeCode, ErrorHandler h)
        {        
            if( name.Equals(EMPTY) || display.Equals(EMPTY) )
            {
                h.handleMessage(null, Res.getString(ResIDs.FIELD_AND_DISPLAY_BLANK_ERROR_MSG), null, 0, 0, 0 );
                return false;
            }
            if( p == null )
            {
                string mangled = "Usr_"+name;
                if( t.getProperties().find(mangled) != null )
                {
                    h.handleMessage(null, Res.getString(ResIDs.FIELD_EXISTS_ERROR_MSG), null, 0, 0, 0 );
                    return false;
                }
            }
            if( typeCode == null )
            {
                h.handleMessage(null, Res.getString(ResIDs.NO_TYPECODE_SELECTED_ERROR_MSG), null, 0, 0, 0 );
                return false;
            }
            return true;
        }

        /// <summary>
        /// The check for possible values comes before the check for a default. For example, 0
        /// values and 0 defaults report only POSSIBLE_VALUES_ERROR_MSG.
        /// </summary>
        public static bool validateEnum( int defaultEnumCount, int enumCount, ErrorHandler h)
        {        
            if( enumCount < 1 )
            {
                h.handleMessage(null, Res.getString(ResIDs.POSSIBLE_VALUES_ERROR_MSG), null, 0, 0, 0 );
                return false;
            }
            if( defaultEnumCount < 1 )
            {
                h.handleMessage(null, Res.getString(ResIDs.DEFAULT_SELECTION_ERROR_MSG), null, 0, 0, 0 );
                return false;
            }
            return true;
        }

        /// <summary>
        /// A boolean field needs exactly two enabled values, and disabled entries are not counted.
        /// For example, three enabled values fail, and two enabled out of four pass. A defaultVal
        /// of -1 means no default was picked.
        /// </summary>
        public static bool validateBoolean( int defaultVal, EnumeratedValue[] enums,  ErrorHandler h)
        {    
            int num = 0;           
            for(int i=0; i<enums.Length; i++)
            {
                if( enums[i].isEnabled() )
                    num++;
            }
            if( num != 2 )
            {
                h.handleMessage(null, Res.getString(ResIDs.BOOLEAN_ENUM_ERROR_MSG), null, 0, 0, 0 );
                return false;
            }
            if( defaultVal == -1)
            {
                h.handleMessage(null, Res.getString(ResIDs.DEFAULT_SELECTION_ERROR_MSG), null, 0, 0, 0 );
                return false;
            }
            return true;
        }

        /// <summary>
        /// Only a missing default fails, and any int value is accepted.
        /// </summary>
        public static bool validateInt( Integer defaultVal, ErrorHandler h)
        {
            if( defaultVal == null )
            {
                h.handleMessage(null, Res.getString(ResIDs.INTEGER_ERROR_MSG), null, 0, 0, 0 );
                return false;
            }
            return true;
        }

        /// <summary>
        /// A text field's length must lie between 1 and MAX_TEXT_LENGTH.
        /// </summary>
        public static bool validateText( int length, ErrorHandler h)
        {
            // For example, 0 and 20001 fail, while 1 and 20000 pass. The message is filled in with
            // the bounds 1 and MAX_TEXT_LENGTH.
            if( length < 1 || length > MAX_TEXT_LENGTH )
            {
                h.handleMessage(null, Res.formatKey(ResIDs.INTEGER_CUSTOM_PROP_LENGTH_RANGE_ERROR_MSG, new object[] { new Integer(1), new Integer(MAX_TEXT_LENGTH) }), null, 0, 0, 0 );
                return false;
            }
            return true;
        }

        /// <summary>
        /// Creates the field on the type when property is null, stored under the "Usr_" prefix,
        /// or else changes the given one; then sets its display names, whether input is
        /// required and, by kind, its length, values and default, and saves it to the server.
        /// defaultVal holds the length for a text field and the default values for an
        /// enumerated one.
        /// </summary>
        public static void updateProperty( ViewMember.Type typeObj, Property property, int propType, string name, string displayName, Translations translations, object defaultVal, bool defaultValSet, EnumeratedValue[] enums, bool required, bool multi)
        {
            Property p = property;
            if( p == null )
            {
                // The max length is set only when a field is created, so an existing text field
                // keeps its length here.
                p = typeObj.createProperty(CUSTOM_FIELD_PREFIX + name, propType);
                if( p is TextProperty && defaultVal is Integer )
                    ((TextProperty) p).setMaxLength(((Integer) defaultVal).intValue());
            }
            // The translations object passed in is changed, because displayName becomes its
            // default.
            translations.setDefault(displayName);
            p.setDisplayNameTranslations(translations);
            p.setRequired(required);
            // The branches form one else-if chain, so at most one kind of default is applied. An
            // enumerated field with null enums falls through to the later checks. A defaultVal of
            // the wrong type is ignored.
            if( p is EnumeratedProperty && enums != null )
            {
                EnumeratedProperty ep = (EnumeratedProperty) p;
                ep.setValues(enums);
                ep.setMultiSelectable(multi);
                if( defaultVal is EnumeratedValue[] )
                    ep.setDefaultValues((EnumeratedValue[]) defaultVal);
            }
            else if( p is IntegerProperty && defaultVal is Integer )
                ((IntegerProperty) p).setDefaultValue(((Integer) defaultVal).intValue());
            else if( p is DoubleProperty && defaultVal is Double )
                ((DoubleProperty) p).setDefaultValue(((Double) defaultVal).doubleValue());
            else if( p is DateTimeProperty && defaultVal is com.tormelin.util.DateTime )
                ((DateTimeProperty) p).setDefaultValue((com.tormelin.util.DateTime) defaultVal);
            // Nothing is saved until update runs, after all settings are made.
            p.update();
        }

        /// <summary>
        /// Only a missing default fails. The message is NUMBER_ERROR_MSG, not INTEGER_ERROR_MSG.
        /// </summary>
        public static bool validateFloat( Double defaultVal, ErrorHandler h)
        {
            if( defaultVal == null )
            {
                h.handleMessage(null, Res.getString(ResIDs.NUMBER_ERROR_MSG), null, 0, 0, 0 );
                return false;
            }
            return true;
        }
    }
}
