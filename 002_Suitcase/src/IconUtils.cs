/*
 * Turns state names, icon ids, file paths and activation modes into images for the UI. Each
 * bundled image is read once from the resource class into a static field when the type is
 * initialized. Every lookup then hands back that same shared Image instance, so disposing a
 * returned image would affect later lookups. The activation and favorites lookups fall back to an
 * "off" image, and the font-match lookup falls back to the missing image. The document lookup
 * returns null for unknown names, and the thumbnail and library lookups fall back to files, shell
 * icons or generic images.
 */
using System.IO;
using System.Drawing;

namespace Suitcase
{
  internal static class IconUtils
  {
    /// <summary>
    /// Favorites images for the three favorite-* state names used by GetFavoritesIcon.
    /// </summary>
    private static Image Favorites_Off = SuitcaseResources.FavoritesIcon_Empty;
    private static Image Favorites_Partial = SuitcaseResources.FavoritesIcon_Partial;
    private static Image Favorites_On = SuitcaseResources.FavoritesIcon_Full;

    /// <summary>
    /// Activation images shared by both GetActivationIcon overloads; GetDocumentIcon also returns
    /// ActivationIcon_Missing.
    /// </summary>
    private static Image ActivationIcon_Locked = SuitcaseResources.ActivationIcon_Locked;
    private static Image ActivationIcon_Off = SuitcaseResources.ActivationIcon_Off;
    private static Image ActivationIcon_Perm = SuitcaseResources.ActivationIcon_Perm;
    private static Image ActivationIcon_Mixed = SuitcaseResources.ActivationIcon_Mixed;
    private static Image ActivationIcon_Temp = SuitcaseResources.ActivationIcon_Temp;
    private static Image ActivationIcon_Plugin = SuitcaseResources.ActivationIcon_Plugin;
    private static Image ActivationIcon_Bad = SuitcaseResources.ActivationIcon_Bad;
    private static Image ActivationIcon_Corrupt = SuitcaseResources.ActivationIcon_Corrupt;
    private static Image ActivationIcon_Missing = SuitcaseResources.ActivationIcon_Missing;
    private static Image ActivationIcon_WrongPlatform = SuitcaseResources.ActivationIcon_WrongPlatform;

    /// <summary>
    /// Library and set images keyed by the library-* and set-* names in GetLibraryIcon.
    /// </summary>
    private static Image LibraryIcon_Google = SuitcaseResources.LibraryGoogleIcon;
    private static Image LibraryIcon_Local= SuitcaseResources.LibraryLocalIcon;
    private static Image LibraryIcon_SmartSearch = SuitcaseResources.SmartSearchIcon;
    private static Image LibraryIcon_SmartSearchLocked = SuitcaseResources.SmartSearchLockedIcon;
    private static Image LibraryIcon_StaticSet = SuitcaseResources.SetIcon;
    private static Image LibraryIcon_System = SuitcaseResources.LibrarySystemIcon;
    private static Image LibraryIcon_TeamSync = SuitcaseResources.LibraryTeamSyncIcon;
    private static Image LibraryIcon_TeamSyncOffline = SuitcaseResources.LibraryTeamSyncOfflineIcon;
    private static Image LibraryIcon_Temp = SuitcaseResources.LibraryTempIcon;
    private static Image LibraryIcon_TypeKit = SuitcaseResources.LibraryTypekitIcon;
    private static Image LibraryIcon_TypeSync = SuitcaseResources.LibraryTypeSyncIcon;
    private static Image LibraryIcon_TypeSyncOffline = SuitcaseResources.LibraryTypeSyncOfflineIcon;

    /// <summary>
    /// Images for the doctrackingset-* names in GetLibraryIcon.
    /// </summary>
    private static Image LibraryIcon_AfterEffects = SuitcaseResources.DocTrackingSet_AfterEffects;
    private static Image LibraryIcon_Illustrator = SuitcaseResources.DocTrackingSet_Illustrator;
    private static Image LibraryIcon_InDesign = SuitcaseResources.DocTrackingSet_InDesign;
    private static Image LibraryIcon_Photoshop = SuitcaseResources.DocTrackingSet_Photoshop;
    private static Image LibraryIcon_AffinityPhoto = SuitcaseResources.DocTrackingSet_AffinityPhoto;
    private static Image LibraryIcon_AffinityDesigner = SuitcaseResources.DocTrackingSet_AffinityDesigner;
    private static Image LibraryIcon_AffinityPublisher = SuitcaseResources.DocTrackingSet_AffinityPublisher;

    /// <summary>
    /// Bundled thumbnails used by GetTrackedDocumentThumbnail when its argument is an icon id
    /// rather than an existing file; the Missing and Modified images serve GetDocumentIcon.
    /// </summary>
    private static Image DocumentIcon_AEP = SuitcaseResources.DocIcon_AEP;
    private static Image DocumentIcon_AI = SuitcaseResources.DocIcon_AI;
    private static Image DocumentIcon_AIT = SuitcaseResources.DocIcon_AIT;
    private static Image DocumentIcon_ICML = SuitcaseResources.DocIcon_ICML;
    private static Image DocumentIcon_ICMT = SuitcaseResources.DocIcon_ICMT;
    private static Image DocumentIcon_INCX = SuitcaseResources.DocIcon_INCX;
    private static Image DocumentIcon_INDD = SuitcaseResources.DocIcon_INDD;
    private static Image DocumentIcon_PSB = SuitcaseResources.DocIcon_PSB;
    private static Image DocumentIcon_PSD = SuitcaseResources.DocIcon_PSD;
    private static Image DocumentIcon_Missing = SuitcaseResources.DocIcon_Missing;
    private static Image DocumentIcon_Modified = SuitcaseResources.DocIcon_Modified;
    private static Image DocumentIcon_ModifiedList = SuitcaseResources.DocIcon_ModifiedList;
    private static Image DocumentIcon_APhoto = SuitcaseResources.DocIcon_AffinityPhoto;
    private static Image DocumentIcon_ADesigner = SuitcaseResources.DocIcon_AffinityDesigner;
    private static Image DocumentIcon_APublisher = SuitcaseResources.DocIcon_AffinityPublisher;

    /// <summary>
    /// Font-match images for GetDocumentFontMatchIcon.
    /// </summary>
    private static Image FontMatchIcon_Perfect = SuitcaseResources.FontMatch_Perfect;
    private static Image FontMatchIcon_Possible = SuitcaseResources.FontMatch_Possible;
    private static Image FontMatchIcon_Missing = SuitcaseResources.FontMatch_Missing;

    /// <summary>
    /// Maps an activation state name to its image by exact, case-sensitive match. Null and
    /// unrecognized names both keep the inactive image, the same result as "activation-inactive",
    /// so an unknown state shows as inactive.
    /// </summary>
    public static Image GetActivationIcon(string stateName)
    {
      Image imageResource = ActivationIcon_Off;

      // A null name skips the switch and keeps the inactive default.
      if (stateName != null)
      {
        switch (stateName)
        {
          // Locked-active has its own image, distinct from the plain "activation-active" one,
          // which uses the permanent image.
          case "activation-locked-active":
            imageResource = ActivationIcon_Locked;
            break;

          case "activation-wrongplatform":
            imageResource = ActivationIcon_WrongPlatform;
            break;

          case "activation-active":
            imageResource = ActivationIcon_Perm;
            break;

          case "activation-mixed":
            imageResource = ActivationIcon_Mixed;
            break;

          case "activation-temp":
            imageResource = ActivationIcon_Temp;
            break;

          case "activation-bad":
            imageResource = ActivationIcon_Bad;
            break;

          // Non-user activations share the plugin image.
          case "activation-non-user":
            imageResource = ActivationIcon_Plugin;
            break;

          case "activation-inactive":
            imageResource = ActivationIcon_Off;
            break;

          case "activation-corrupt":
            imageResource = ActivationIcon_Corrupt;
            break;

          case "activation-missing":
            imageResource = ActivationIcon_Missing;
            break;
        }
      }

      return imageResource;
    }

    /// <summary>
    /// Unlike the activation and favorites lookups, this one has no default: null or unmatched
    /// names return null, so callers must handle a missing image.
    /// </summary>
    public static Image GetDocumentIcon(string iconName)
    {
      Image imageResource = null;

      switch (iconName) {
        // "activation-missing" is accepted here too and returns the activation image, not a
        // document image.
        case "activation-missing":
          imageResource = ActivationIcon_Missing;
          break;
        case "document-missing":
          imageResource = DocumentIcon_Missing;
          break;
        case "document-modified":
          imageResource = DocumentIcon_Modified;
          break;
        case "document-modified-list":
          imageResource = DocumentIcon_ModifiedList;
          break;
      }

      return imageResource;
    }

    /// <summary>
    /// Resolves the argument in three steps: as a file path, then as a bundled icon id, then as the
    /// blank icon.
    /// </summary>
    public static Image GetTrackedDocumentThumbnail(string iconPath)
    {
      Image rawIcon = null;

      // In most cases it will be a path to an actual image created in the Document Sync feature; 
      // if that path is not valid, then it is an ICON id that we need to return a default icon for.
      if (File.Exists(iconPath))
      {
        // The whole file is read into memory, so the file itself is closed once ReadAllBytes
        // returns. The MemoryStream stays open for the image, since GDI+ needs its source stream
        // for the image's lifetime. Errors from reading or decoding propagate to the caller.
        rawIcon = Image.FromStream(new MemoryStream(File.ReadAllBytes(iconPath)));
      }

      // If we couldn't load a full image, load a bundled one.
      if (rawIcon == null)
      {
        // An existing file either yields an image or throws, so only strings that are not files
        // reach this id lookup. For example, "documenticon-ai" is not a path on disk and returns
        // the bundled thumbnail, while "documenticon-xyz" matches no case and ends as the blank
        // icon.
        switch (iconPath)
        {
          case "documenticon-aep":
            rawIcon = DocumentIcon_AEP;
            break;

          case "documenticon-ai":
            rawIcon = DocumentIcon_AI;
            break;

          case "documenticon-ait":
            rawIcon = DocumentIcon_AIT;
            break;

          case "documenticon-icml":
            rawIcon = DocumentIcon_ICML;
            break;

          case "documenticon-icmt":
            rawIcon = DocumentIcon_ICMT;
            break;

          case "documenticon-incx":
            rawIcon = DocumentIcon_INCX;
            break;

          case "documenticon-indd":
            rawIcon = DocumentIcon_INDD;
            break;

          case "documenticon-psb":
            rawIcon = DocumentIcon_PSB;
            break;

          case "documenticon-psd":
            rawIcon = DocumentIcon_PSD;
            break;

          case "documenticon-ap":
            rawIcon = DocumentIcon_APhoto;
            break;

          case "documenticon-ad":
            rawIcon = DocumentIcon_ADesigner;
            break;

          case "documenticon-apub":
            rawIcon = DocumentIcon_APublisher;
            break;
        }
      }

      // Still no image? use a blank icon
      if (rawIcon == null)
      {
        // Read from the resource class on each call rather than cached in a field like the other
        // images.
        rawIcon = SuitcaseResources.DocIcon_Blank;
      }

      return rawIcon;
    }

    /// <summary>
    /// Follows the same pattern as the string activation lookup: null or unknown names give the
    /// empty-favorite image.
    /// </summary>
    public static Image GetFavoritesIcon(string stateName)
    {
      Image imageResource = Favorites_Off;

      if (stateName != null)
      {
        switch (stateName)
        {
          case "favorite-empty":
            imageResource = Favorites_Off;
            break;

          case "favorite-partial":
            imageResource = Favorites_Partial;
            break;

          case "favorite-full":
            imageResource = Favorites_On;
            break;
        }
      }

      return imageResource;
    }


    /// <summary>
    /// Overload for the ActivationMode enum. GlobalAuto shares the temporary image and
    /// ServerPermanent shares the permanent one. Any mode without a case keeps the inactive
    /// default.
    /// </summary>
    public static Image GetActivationIcon(ActivationMode state )
    {
      Image imageResource = ActivationIcon_Off;

      switch (state)
      {
        case ActivationMode.Inactive:
          imageResource = ActivationIcon_Off;
          break;

        case ActivationMode.GlobalAuto:
        case ActivationMode.Temporary:
          imageResource = ActivationIcon_Temp;
          break;

        case ActivationMode.Permanent:
        case ActivationMode.ServerPermanent:
          imageResource = ActivationIcon_Perm;
          break;

        case ActivationMode.PluginAuto:
          imageResource = ActivationIcon_Plugin;
          break;

        case ActivationMode.Missing:
          imageResource = ActivationIcon_Missing;
          break;
      }

      return imageResource;
    }

    /// <summary>
    /// Resolves library and set icon names. A null name returns null. Any other unmatched name is
    /// treated as a file path, and the icon the shell associates with that file is used.
    /// </summary>
    public static Image GetLibraryIcon(string iconName)
    {
      Image icon = null;

      if (iconName != null)
      {
        switch (iconName)
        {
          case "library-google":
            icon = LibraryIcon_Google;
            break;

          case "library-local":
            icon = LibraryIcon_Local;
            break;

          case "library-temp":
            icon = LibraryIcon_Temp;
            break;

          case "library-teamsync":
            icon = LibraryIcon_TeamSync;
            break;

          case "library-teamsync-offline":
            icon = LibraryIcon_TeamSyncOffline;
            break;

          case "library-typesync":
            icon = LibraryIcon_TypeSync;
            break;

          case "library-typesync-offline":
            icon = LibraryIcon_TypeSyncOffline;
            break;

          case "library-typekit":
            icon = LibraryIcon_TypeKit;
            break;

          case "library-system":
            icon = LibraryIcon_System;
            break;

          case "set-smartsearch":
            icon = LibraryIcon_SmartSearch;
            break;

          case "set-smartsearch-locked":
            icon = LibraryIcon_SmartSearchLocked;
            break;

          case "set-staticset":
            icon = LibraryIcon_StaticSet;
            break;

          case "doctrackingset-aftereffects":
            icon = LibraryIcon_AfterEffects;
            break;

          case "doctrackingset-indesign":
            icon = LibraryIcon_InDesign;
            break;

          case "doctrackingset-illustrator":
            icon = LibraryIcon_Illustrator;
            break;

          case "doctrackingset-photoshop":
            icon = LibraryIcon_Photoshop;
            break;
          case "doctrackingset-affinity-designer":
            icon = LibraryIcon_AffinityDesigner;
            break;
          case "doctrackingset-affinity-photo":
            icon = LibraryIcon_AffinityPhoto;
            break;
          case "doctrackingset-affinity-publisher":
            icon = LibraryIcon_AffinityPublisher;
            break;

          // Names without a case are assumed to be document paths.
          default:
            // Try to extract document's icon from the actual PSD
            try
            {
              // ExtractAssociatedIcon throws for a path that does not exist or is malformed. The
              // empty catch turns that into the generic fallback below, and ToBitmap makes a new
              // Bitmap on each call.
              Icon docicon =  System.Drawing.Icon.ExtractAssociatedIcon(iconName);
              if (docicon != null)
                icon = docicon.ToBitmap();
            }
            catch { }

            // Didn't find a document icon? Use generic app icon
            if (icon == null)
              icon = SuitcaseResources.GenericAppSet;
            break;
        }
      }

      return icon;
    }

    /// <summary>
    /// Null or unknown states give the missing image, the same as "FontMatch_missing"; matching is
    /// exact and case-sensitive.
    /// </summary>
    public static Image GetDocumentFontMatchIcon(string stateName)
    {
      Image imageResource = FontMatchIcon_Missing;

      switch (stateName)
      {
        case "FontMatch_perfect":
          imageResource = FontMatchIcon_Perfect;
          break;
        case "FontMatch_possible":
          imageResource = FontMatchIcon_Possible;
          break;
        case "FontMatch_missing":
          imageResource = FontMatchIcon_Missing;
          break;
      }

      return imageResource;
    }

  }
}
