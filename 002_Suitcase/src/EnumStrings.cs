using System.CodeDom.Compiler;
using System.Resources;

namespace Suitcase
{
  /// <summary>
  /// Maps font types to localized display names.
  /// </summary>
  internal static class EnumStrings
  {
    /// <summary>
    /// Unknown and any value not listed both give the Unknown string, so this never returns null.
    /// </summary>
    public static string GetFontTypeString(UICoreInterface.FontType fontType)
    {
      switch (fontType)
      {
        case UICoreInterface.FontType.Unknown: return SuitcaseResources.FontType_Unknown;
        case UICoreInterface.FontType.TrueType: return SuitcaseResources.FontType_TrueType;
        case UICoreInterface.FontType.PostScript: return SuitcaseResources.FontType_PostScript;
        case UICoreInterface.FontType.PostScriptOutline: return SuitcaseResources.FontType_PostScriptOutline;
        case UICoreInterface.FontType.OpenTypeTrueType: return SuitcaseResources.FontType_OpenTypeTrueType;
        case UICoreInterface.FontType.OpenTypePostScript: return SuitcaseResources.FontType_OpenTypePostScript;
        case UICoreInterface.FontType.PostScriptMultipleMaster: return SuitcaseResources.FontType_PostScriptMultipleMaster;
        case UICoreInterface.FontType.TrueTypeCollection: return SuitcaseResources.FontType_TrueTypeCollection;
        case UICoreInterface.FontType.PSOCF: return SuitcaseResources.FontType_PSOCF;
        case UICoreInterface.FontType.PSCID: return SuitcaseResources.FontType_PSCID;
      }

      return SuitcaseResources.FontType_Unknown;
    }
  }
}
