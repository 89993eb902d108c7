/*
 * Localization helpers: they turn the fixed internal names of built-in libraries and sets into
 * resource strings, pick a supported two-letter language code, build the licence file path for
 * that code and unescape text.
 */
using System;
using System.IO;
using System.Threading;
using System.Collections.Generic;

using Suitcase.UICoreInterface;

namespace Suitcase.Utils
{
    public static class LocalizationUtils
    {
        /// <summary>
        /// Uses ordinal, case-sensitive matches against the DefaultNames constants. Any other title
        /// is returned unchanged.
        /// </summary>
        public static string GetLocalizedName(string title)
        {
            string name = title;
            if (title == DefaultNames.DefaultLibraryName)
            {
                name = SuitcaseResources.DefaultLibraryName;
            }
            else if (title == DefaultNames.GoogleWebFontLibraryName)
            {
                name = SuitcaseResources.GoogleWebFontLibraryName;
            }
            else if (title == DefaultNames.AdobeTypekitLibraryName)
            {
                name = SuitcaseResources.AdobeTypekitLibraryName;
            }
            else if (title == DefaultNames.TempFontsLibraryName)
            {
                name = SuitcaseResources.TemporaryFontsName;
            }
            else if (title == DefaultNames.SystemSetName)
            {
                name = SuitcaseResources.SystemSet;
            }
            else if (title == DefaultNames.SystemSetOtherName)
            {
                name = SuitcaseResources.SystemSetOther;
            }
            else if (title == DefaultNames.ActivatedFontsCannedSmartSetName)
            {
                name = SuitcaseResources.ActivatedFontsSmartSetName;
            }
            else if (title == DefaultNames.DuplicateFontsCannedSmartSetName)
            {
                name = SuitcaseResources.DuplicateFontsSmartSetName;
            }
            else if (title == DefaultNames.FavoriteFontsCannedSmartSetName)
            {
                name = SuitcaseResources.FavoriteFontsSmartSetName;
            }
            else if (title == DefaultNames.AutoActivatedCannedSmartSetName)
            {
                name = SuitcaseResources.AutoActivatedFontsSmartSetName;
            }
            else if (title == DefaultNames.RecentlyAddedCannedSmartSetName)
            {
                name = SuitcaseResources.RecentlyAddedFontsSmartSetName;
            }

            return name;
        }        

        /// <summary>
        /// Builds the path only and does not check that the file exists. Example: "de" gives
        /// eula-de.rtf in the eulas folder under the application base directory.
        /// </summary>
        public static string GetEULAFilePath(string langCode)
        {
            return Path.Combine(
                AppDomain.CurrentDomain.BaseDirectory,
                "eulas",
                string.Format("eula-{0}.rtf", langCode));
        }

        /// <summary>
        /// Tries the UI culture, then the regional culture, then falls back to "en". Example: a
        /// Dutch UI with French regional settings gives "fr".
        /// </summary>
        public static string GetProductLangCode()
        {
            string langCode = Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName;

            // The accepted codes; any other language falls through to the next source.
            HashSet<string> supported = [ "en", "de", "fr", "it", "ja", "es", "pt" ];
            if (!supported.Contains(langCode))
            {
                langCode = Thread.CurrentThread.CurrentCulture.TwoLetterISOLanguageName;
                if (!supported.Contains(langCode))
                {
                    langCode = "en";
                }
            }

            return langCode;
        }

        /// <summary>
        /// Turns literal two-character sequences such as backslash followed by n into real tab,
        /// carriage-return and newline characters. Null is returned as is.
        /// </summary>
        public static string StripEscapeCharacters(string text)
        {
            if (text != null)
            {
                text = text.Replace("\\t", "\t");
                text = text.Replace("\\r", "\r");
                text = text.Replace("\\n", "\n");
            }
            return text;
        }
    }
}
