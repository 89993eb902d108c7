namespace Suitcase.UICoreInterface
{
    /// <summary>
    /// Names the core gives its built-in libraries, sets and smart sets. The UI matches a title
    /// against them exactly to show the localized name instead.
    /// </summary>
    public static class DefaultNames
    {
        public const string DefaultLibraryName = "Imported Fonts";
        public const string GoogleWebFontLibraryName = "Google Web Fonts";
        public const string AdobeTypekitLibraryName = "Adobe Fonts";
        public const string TempFontsLibraryName = "Temporarily Activated";
        public const string SystemSetName = "System Set";
        public const string SystemSetOtherName = "System Set: Other Location";
        public const string ActivatedFontsCannedSmartSetName = "Activated Fonts";
        public const string DuplicateFontsCannedSmartSetName = "Duplicates";
        public const string FavoriteFontsCannedSmartSetName = "Favorite Fonts";
        public const string AutoActivatedCannedSmartSetName = "Auto-Activated Fonts";
        public const string RecentlyAddedCannedSmartSetName = "Recently Added Fonts";
    }
}
