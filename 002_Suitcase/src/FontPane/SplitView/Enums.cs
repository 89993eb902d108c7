namespace Suitcase.FontPane.SplitView
{
    /// <summary>
    /// Row icon kinds; kNRowTypes follows the last icon and equals the number of real kinds.
    /// </summary>
    public enum IconType
    {
        kUnknown = -1,
        kSet,
        kLocalSet,
        kSmartSet,
        kFontFamily,
        kFontFamilyOpen,
        kTrueType,
        kTrueTypeCollection,
        kAdobe,
        kOpenTypeFont,
        kWorkgroup,
        kLocalWorkgroup,
        kPreviewOnlyWorkgroup,
        kSystemWorkgroup,
        kSetSvrPerm,
        kSystemSet,
        kGoogleWebFonts,
        kTypekitFonts,
        kNRowTypes
    }

    /// <summary>
    /// Open or closed state of a row; only family rows use kClosed or kOpen.
    /// </summary>
    public enum RowOpenState
    {
        kNone,      //0  indicates no open/close state for this row (i.e. not a family)
        kClosed,    //1  indicates closed
        kOpen       //2  indicates open
    }
}
