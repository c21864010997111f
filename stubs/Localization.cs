/*
 * Stand-in for the host's language selection (Evvinor.Locale.Localization): the culture in which
 * the plug-in's resource strings are read.
 */
using System.Globalization;

namespace Evvinor.Locale.Localization
{
    public static class LocalizationManager
    {
        public static CultureInfo CurrentCulture = CultureInfo.CurrentUICulture;
    }
}
