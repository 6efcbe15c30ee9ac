/*
 * Reports the release and build strings, which start as unknown markers. With those values,
 * fullName joins them with a period and returns "?.?.?.?".
 */
using System;

namespace com.elrevia.tormelin.gui
{
    public class Build
    {
        private static String RELEASE = UNKNOWN_RELEASE;
        private static String BUILD_VERSION = UNKNOWN_BUILD;
        private const String UNKNOWN_BUILD = "?";
        private const String UNKNOWN_RELEASE = "?.?.?";
        private const String PERIOD = ".";

        public static String fullName()
        {
            return new System.Text.StringBuilder().Append(RELEASE).Append(PERIOD).Append(BUILD_VERSION).Append("").ToString();
        }
        
        public static String getReleaseNumber()
        {
            return RELEASE;
        }

        public static String getBuildVersion()
        {
            return BUILD_VERSION;
        }
    }
}
