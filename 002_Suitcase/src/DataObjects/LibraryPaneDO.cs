/*
 * Rebuilds the library pane tree from a flat JSON object. Every top-level key lands in data
 * through JsonExtensionData. OnDeserialized then reads the categories, selected and expanded
 * arrays and converts each remaining key into a CategoryDO or a FontContainerDO, filing each
 * container by its Type. The accessors only read those dictionaries, so they work only after
 * deserialization has finished.
 */
using System;
using System.Collections.Generic;

using Newtonsoft.Json;

using Suitcase.UICoreInterface;
using System.Linq;
using System.Runtime.Serialization;
using Newtonsoft.Json.Linq;

namespace Suitcase.DataObjects
{
  public class LibraryPaneDO
  {
    /// <summary>
    /// Catches every JSON key that has no member of its own, which here means the whole payload.
    /// </summary>
    [JsonExtensionData]
    private Dictionary<string, JToken> data = new Dictionary<string,JToken>();

    private Dictionary<string, CategoryDO> categories = new Dictionary<string, CategoryDO>();
    private Dictionary<string, FontContainerDO> libraries = new Dictionary<string, FontContainerDO>();
    private Dictionary<string, FontContainerDO> sets = new Dictionary<string, FontContainerDO>();
    private Dictionary<string, FontContainerDO> smartSearches = new Dictionary<string, FontContainerDO>();
    private Dictionary<string, FontContainerDO> docTrackingSets = new Dictionary<string, FontContainerDO>();

    /// <summary>
    /// Key order of the categories array; Categories relies on it because dictionary order is not
    /// guaranteed.
    /// </summary>
    private List<string> categoryOrder;
    
    /***  Child Accessors ***/
    [JsonIgnore]
    public List<CategoryDO> Categories
    {
      // Returns categories in categoryOrder and skips keys that were not converted. For example,
      // order [a, b, c] with b failing to convert yields [a, c].
      get
      {
        List<CategoryDO> sortedCategories = new List<CategoryDO>();

        foreach (string categoryKey in categoryOrder)
        {
          if (this.categories.ContainsKey(categoryKey))
          {
            sortedCategories.Add(this.categories[categoryKey]);
          }
        }

        return sortedCategories;
      }
    }

    /// <summary>
    /// An empty categoryKey returns every library in dictionary order. Otherwise the category's
    /// Children are filtered to library keys, keeping child order. An unknown key throws
    /// KeyNotFoundException, and null is not treated as empty.
    /// </summary>
    public List<FontContainerDO> GetLibraries(string categoryKey)
    {
      List<FontContainerDO> libraryList = new List<FontContainerDO>();

      if (categoryKey != string.Empty)
      {
        foreach (string key in this.categories[categoryKey].Children)
        {
          if (this.libraries.ContainsKey(key))
            libraryList.Add(this.libraries[key]);
        }
      }
      else
      {
        libraryList = new List<FontContainerDO>(this.libraries.Values);
      }

      return libraryList;
    }

    /// <summary>
    /// Returns a new list every time, which is empty when no libraries were filed.
    /// </summary>
    public List<FontContainerDO> GetLibraries()
    {
      if (this.libraries.Count > 0)
        return libraries.Values.ToList();

      return new List<FontContainerDO>();
    }

    /// <summary>
    /// Keeps the order of keys and drops any that are not sets, so [s1, lib1, s2] gives the sets
    /// for s1 and s2.
    /// </summary>
    public List<FontContainerDO> GetSets(List<string> keys)
    {
      List<FontContainerDO> setList = new List<FontContainerDO>();

      foreach (string key in keys)
      {
        if (this.sets.ContainsKey(key))
          setList.Add(sets[key]);
      }

      return setList;
    }

    /// <summary>
    /// Filters the same way as GetLibraries with a key; categoryKey must exist in categories.
    /// </summary>
    public List<FontContainerDO> GetSmartSearches(string categoryKey)
    {
      List<FontContainerDO> smartSearchList = new List<FontContainerDO>();

      foreach (string key in this.categories[categoryKey].Children)
      {
        if (this.smartSearches.ContainsKey(key))
          smartSearchList.Add(smartSearches[key]);
      }

      return smartSearchList;
    }

    /// <summary>
    /// Filters the category's Children to tracking sets; an unknown categoryKey throws
    /// KeyNotFoundException.
    /// </summary>
    public List<FontContainerDO> GetDocTrackingSets(string categoryKey)
    {
      List<FontContainerDO> docTrackingList = new List<FontContainerDO>();

      foreach (string key in this.categories[categoryKey].Children)
      {
        if (this.docTrackingSets.ContainsKey(key))
          docTrackingList.Add(docTrackingSets[key]);
      }

      return docTrackingList;
    }

    /// <summary>
    /// The categories, selected and expanded arrays are read before any try block, so a missing one
    /// throws out of deserialization. Selection and expansion are then decided by membership in
    /// those sets.
    /// </summary>
    [OnDeserialized]
    private void OnDeserialized(StreamingContext context)
    {
      HashSet<string> categoryKeys  = new HashSet<string>(this.data["categories"].Values<string>());
      HashSet<string> selectedKeys  = new HashSet<string>(this.data["selected"].Values<string>());
      HashSet<string> expandedKeys  = new HashSet<string>(this.data["expanded"].Values<string>());
      this.categoryOrder            = new List<string>(this.data["categories"].Values<string>());

      foreach (string key in this.data.Keys)
      {
        // Each key is converted inside its own try, so one malformed entry is skipped and the rest
        // still load.
        try
        {
          switch(key)
          {
            // Bookkeeping keys carry no node data and are not converted.
            case "categories": continue;
            case "expanded": continue;
            case "expansionUpdated": continue;
            case "selected": continue;
            case "selectionUpdated": continue;
            default:
              if(categoryKeys.Contains(key))
              {
                CategoryDO category    = this.data[key].ToObject<CategoryDO>();
                category.Selected      = selectedKeys.Contains(key);
                category.Key           = key;
                category.IsExpanded    = expandedKeys.Contains(key);

                this.categories[key] = category;
              }
              else
              {
                FontContainerDO fontContainer = this.data[key].ToObject<FontContainerDO>();
                fontContainer.Selected        = selectedKeys.Contains(key);
                fontContainer.IsExpanded      = expandedKeys.Contains(key);
                fontContainer.Key             = key;

                switch (fontContainer.Type)
                {
                  case BaseDO.ContainerTypes.Set:
                  case BaseDO.ContainerTypes.Set_Application:
                    // A set also gets its own FontContainerDO built from its parent library's
                    // entry, separate from the instance filed in libraries. A missing or null
                    // parent key throws, and the catch drops the set.
                    fontContainer.ParentLibrary = this.data[fontContainer._parentLibrary].ToObject<FontContainerDO>();
                    this.sets[key] = fontContainer;
                    break;
                  case BaseDO.ContainerTypes.SmartSearch:
                  case BaseDO.ContainerTypes.SmartSearchLocked:
                    this.smartSearches[key] = fontContainer;
                    break;
                  case BaseDO.ContainerTypes.Library_Google:
                  case BaseDO.ContainerTypes.Library_Local:
                  case BaseDO.ContainerTypes.Library_Temporary:
                  case BaseDO.ContainerTypes.Library_TeamSync:
                  case BaseDO.ContainerTypes.Library_TypeSync:
                  case BaseDO.ContainerTypes.Library_TypeKit:
                  // System sets are filed with libraries, so GetLibraries returns them too.
                  case BaseDO.ContainerTypes.Set_System:
                    this.libraries[key] = fontContainer;
                    break;
                  case BaseDO.ContainerTypes.DocTrackingSet:
                    this.docTrackingSets[key] = fontContainer;
                    break;
                }
              }
              break;
          }
        }
        catch { }
      }
    }
  }
}
