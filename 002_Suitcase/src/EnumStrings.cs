/*
 * Maps each font type from the core interface enum to its localized display name from the resource
 * class, one case per value.
 */
using System.CodeDom.Compiler;
using System.Resources;

namespace Suitcase
{
  internal static class EnumStrings
  {
    public static string GetFontTypeString(UICoreInterface.FontType fontType)
    {
      switch (fontType)
      {
        case UICoreInterface.FontType.kUnknown: return SuitcaseResources.FontType_Unknown;
        case UICoreInterface.FontType.kTrueType: return SuitcaseResources.FontType_TrueType;
        case UICoreInterface.FontType.kPostscript: return SuitcaseResources.FontType_PostScript;
        case UICoreInterface.FontType.kPostscriptOutline: return SuitcaseResources.FontType_PostScriptOutline;
        case UICoreInterface.FontType.kOpenTypeTrueType: return SuitcaseResources.FontType_OpenTypeTrueType;
        case UICoreInterface.FontType.kOpenTypePostscript: return SuitcaseResources.FontType_OpenTypePostScript;
        case UICoreInterface.FontType.kPostscriptMultipleMaster: return SuitcaseResources.FontType_PostScriptMultipleMaster;
        case UICoreInterface.FontType.kTrueTypeCollection: return SuitcaseResources.FontType_TrueTypeCollection;
        case UICoreInterface.FontType.kDoubleByteOCF: return SuitcaseResources.FontType_PSOCF;
        case UICoreInterface.FontType.kDoubleByteCID: return SuitcaseResources.FontType_PSCID;
      }

      // Reached for any value with no case above, including integers cast outside the enum. Such a
      // value shows the same text as kUnknown instead of throwing.
      return SuitcaseResources.FontType_Unknown;
    }
  }
}
