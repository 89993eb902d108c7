/*
 * Settings received when a view is shown: several flags, a user name, a wizard page index, and a
 * view mode string that GetFontViewMode turns into the enum.
 */
using Newtonsoft.Json;

namespace Suitcase.DataObjects
{
  public class ShowViewDO
  {
    public ShowViewDO() { }

    /// <summary>
    /// Only the exact strings fullView and splitView are recognized. Null or any other value falls
    /// back to FullView, so "SplitView" gives FullView.
    /// </summary>
    public FontViewMode GetFontViewMode()
    {
      FontViewMode viewMode = FontViewMode.FullView;
      switch (this.fontViewMode)
      {
        case "fullView":   viewMode = FontViewMode.FullView; break;
        case "splitView":  viewMode = FontViewMode.SplitView; break;
      }
      return viewMode;
    }

    /// <summary>
    /// Has no JsonProperty, so it binds to a JSON key matching its own name.
    /// </summary>
    public bool ShowWizard { get; set; }
    [JsonProperty("username")] public string Username { get; set; }
    [JsonProperty("googleFontsEnabled")] public bool GoogleFontsEnabled { get; set; }
    [JsonProperty("hideMenuItemsForMachineLicensing")] public bool HideMenuItemsForMachineLicensing { get; set; }
    [JsonProperty("hideMenuItemsForExcludingPersonalLibraries")] public bool HideMenuItemsForExcludingPersonalLibraries { get; set; }
    [JsonProperty("checkForUpdates")] public bool CheckForUpdates { get; set; }
    [JsonProperty("addInPlace")] public bool AddFontsInPlace { get; set; }
    [JsonProperty("page")] public int WizardPageIdx { get; set; }
    [JsonProperty("fontViewMode")] public string fontViewMode { get; set; }
  }
}
