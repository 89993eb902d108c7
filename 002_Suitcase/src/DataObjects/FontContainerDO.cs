/*
 * Describes a container in the library pane: a library, set, smart search or tracking set. After
 * JSON deserialization it runs the BaseDO step, then derives Type from the icon name and type
 * string, then turns the raw activation icon name into ActivationIcon through IconUtils.
 * LibraryPaneDO files each container by that Type.
 */
using System;

using Newtonsoft.Json;
using System.Runtime.Serialization;

using Suitcase.UICoreInterface;

namespace Suitcase.DataObjects
{
  public class FontContainerDO : BaseDO
  {
    [OnDeserialized]
    private void OnDeserialized(StreamingContext context)
    {
      base.OnDeserialized();
      this.Type = GetContainerType(this.TypeString, this.IconName);
      this.ActivationIcon = IconUtils.GetActivationIcon(this._activationIcon);
    }

    /// <summary>
    /// The public setter lets the JSON reader fill it; the private getter means only the
    /// deserialization callback reads it.
    /// </summary>
    [JsonProperty("activationIcon")] public string _activationIcon { private get; set; }

    /// <summary>
    /// The icon name wins, and typeString is consulted only when the icon name is unrecognized or
    /// null. Library_Local is the fallback: icon "x" with type "staticset" gives Set_Application,
    /// while icon "x" with type "other" gives Library_Local.
    /// </summary>
    private static ContainerTypes GetContainerType(string typeString, string iconName)
    {
      ContainerTypes type = ContainerTypes.Library_Local;

      switch (iconName)
      {
        case "library-local":
          type = ContainerTypes.Library_Local;
          break;
        case "library-temp":
          type = ContainerTypes.Library_Temporary;
          break;
        case "library-teamsync":
          type = ContainerTypes.Library_TeamSync;
          break;
        case "library-typesync":
          type = ContainerTypes.Library_TypeSync;
          break;
        case "library-typekit":
          type = ContainerTypes.Library_TypeKit;
          break;
        case "library-system":
          type = ContainerTypes.Set_System;
          break;
        case "set-smartsearch":
          type = ContainerTypes.SmartSearch;
          break;
        case "set-smartsearch-locked":
          type = ContainerTypes.SmartSearchLocked;
          break;
        case "set-staticset":
          type = ContainerTypes.Set;
          break;
        case "library-google":
          type = ContainerTypes.Library_Google;
          break;
        default:
          switch(typeString)
          {
            case "staticset":
              type = ContainerTypes.Set_Application;
              break;
            case "documenttrackingset":
              type = ContainerTypes.DocTrackingSet;
              break;
          }
          break;
      }

      return type;
    }
  }
}
