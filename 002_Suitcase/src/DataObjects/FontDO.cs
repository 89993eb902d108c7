/*
 * Describes one font for the UI. FastDeserialize fills an instance field by field from a JToken.
 * The attributed properties serve the ordinary serializer path, whose OnDeserialized callback
 * resolves the match icon. Derived properties answer whether the font is missing, whether its ID
 * is valid, and what its activation name is. MergeDataFrom applies partial updates to an existing
 * instance.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using Suitcase.Utils;
using Suitcase.UICoreInterface;

using System.Drawing;

namespace Suitcase.DataObjects
{
  public class FontDO : BaseFontInfoDO
  {
    /// <summary>
    /// Reads each field by its JSON key. It never invokes this class's OnDeserialized callback and
    /// does not itself set FontMatchIcon or PossibleMatchFonts. The constructor's Inactive default
    /// is overwritten from activationMode, which falls back to Invalid.
    /// </summary>
    public static FontDO FastDeserialize(JToken json)
    {
      DateTime dateAddedDateTime = new DateTime();

      FontDO deserializedObj = new FontDO();
      FastDeserializeBase(json, ref deserializedObj);

      deserializedObj.ID                 = json.ToInt("id");
      deserializedObj.DisplayName        = json.ToObject<string>("displayName");
      deserializedObj.PostscriptName     = json.ToObject<string>("postScriptName");
      deserializedObj.Family             = json.ToObject<string>("family");
      // An absent or unrecognized fontType falls back to FontType.kInvalid rather than failing.
      deserializedObj.FontType           = json.ToEnum<FontType>("fontType", FontType.kInvalid);
      deserializedObj.FontTypeShortName  = json.ToObject<string>("fontTypeName");
      deserializedObj.FontTypeLongName   = json.ToObject<string>("fontTypeLongName");
      deserializedObj.Foundry            = json.ToObject<string>("foundry");
      deserializedObj.Location           = json.ToInt("location");
      deserializedObj.Version            = json.ToObject<string>("version");
      deserializedObj.Styles             = json.ToObject<List<string>>("styles");
      deserializedObj.Activation         = json.ToEnum<ActivationMode>("activationMode", ActivationMode.Invalid);
      deserializedObj._activationIcon    = json.ToObject<string>("activationIcon");
      deserializedObj.CanReveal          = json.ToBool("canRevealInFileSystem");
      deserializedObj.CanActivate        = json.ToBool("canActivate");
      deserializedObj.CanDeactivate      = json.ToBool("canDeactivate");
      deserializedObj.CanDelete          = json.ToBool("canDelete");
      deserializedObj.CanPreview         = json.ToBool("canPreview");
      deserializedObj.IsFavorite         = json.ToBool("isFavorite");
      deserializedObj.IsCorrupt          = json.ToBool("isCorrupt");
      deserializedObj.FontSense          = json.ToObject<string>("fontSense");
      deserializedObj.Tooltip            = json.ToObject<string>("tooltip");

      // DateAdded is assigned only when the text parses. A missing or malformed dateAdded leaves
      // it unchanged instead of throwing.
      bool success = DateTime.TryParse(json.ToObject<string>("dateAdded"), out dateAddedDateTime);
      if (success) { deserializedObj.DateAdded = dateAddedDateTime; }

      return deserializedObj;
    }

    /// <summary>
    /// Runs after the serializer fills the object and turns the fontMatchedIcon name into an image
    /// through IconUtils.
    /// </summary>
    [OnDeserialized]
    private void OnDeserialized(StreamingContext context)
    {
      this.FontMatchIcon = IconUtils.GetDocumentFontMatchIcon(this._fontMatchIcon);
    }

    /// <summary>
    /// Defaults used when no activation data arrives: inactive, with the off icon.
    /// </summary>
    public FontDO()
    {
      this.Activation = ActivationMode.Inactive;
      this.ActivationIcon = SuitcaseResources.ActivationIcon_Off;
    }

    // JSON Objects
    [JsonProperty("id")]               public int ID { get; set; }
    [JsonProperty("family")]           public string Family { get; set; }
    [JsonProperty("fontType")]         public FontType FontType { get; set; }
    [JsonProperty("fontTypeLongName")] public string FontTypeLongName { get; set; }
    [JsonProperty("location")]         public int Location { get; set; }
    [JsonProperty("styles")]           public List<string> Styles { get; set; }
    [JsonProperty("canRevealInFileSystem")] public bool CanReveal { get; set; }
    public System.Drawing.Image FontMatchIcon { get; set; }
    /// <summary>
    /// Raw icon name from JSON; OnDeserialized converts it into FontMatchIcon.
    /// </summary>
    [JsonProperty("fontMatchedIcon")] public string _fontMatchIcon { get; set; }
    [JsonProperty("isFavorite")]       public bool IsFavorite { get; set; }
    [JsonProperty("isCorrupt")]        public bool IsCorrupt { get; set; }
    [JsonProperty("canDeactivate")]    public bool CanDeactivate { get; set; }
    [JsonProperty("canActivate")]      public bool CanActivate { get; set; }
    [JsonProperty("canDelete")]        public bool CanDelete { get; set; }
    [JsonProperty("canPreview")]       public bool CanPreview { get; set; }
    [JsonProperty("possibleReplacements")] public List<FontDO> PossibleMatchFonts { get; set; }

    /// <summary>
    /// True only for ActivationMode.Missing; Inactive and Invalid both count as not missing.
    /// </summary>
    public bool IsMissing
    {
      get { return Activation == ActivationMode.Missing; }
    }

    /// <summary>
    /// Zero, which is what an absent id leaves, and negative values count as invalid.
    /// </summary>
    public bool HasValidID
    {
      get { return this.ID > 0; }
    }

    /// <summary>
    /// TypeKit, WOFF and SVG fonts are named by ID, so ID 42 gives "42 Regular"; every other type
    /// uses PostscriptName.
    /// </summary>
    public string ActivationName
    {
      get
      {
        FontType ft = this.FontType;
        string idStr = ID.ToString() + " Regular";
        
        return (ft == FontType.TypeKit || ft == FontType.WOFF || ft == FontType.SVG) ? idStr : this.PostscriptName;
      }
    }

    /// <summary>
    /// Hashes the ID's decimal text, so instances with the same ID hash alike whatever their other
    /// fields hold.
    /// </summary>
    public override int GetHashCode()
    {
      return this.ID.ToString().GetHashCode();
    }

    /// <summary>
    /// Applies a partial update in two groups. A non-null ActivationIconName copies the icon, the
    /// four capability flags and the tooltip together. A non-null FavoriteIconName copies
    /// IsFavorite. A null name leaves its group untouched.
    /// </summary>
    public void MergeDataFrom(Suitcase.DataObjects.FontPane.FontDataChangesDO dataChanges)
    {
      if (dataChanges.ActivationIconName != null)
      {
        this.ActivationIcon = dataChanges.ActivationIcon;
        this.CanActivate = dataChanges.CanActivate;
        this.CanDeactivate = dataChanges.CanDeactivate;
        this.CanPreview = dataChanges.CanPreview;
        this.CanReveal = dataChanges.CanReveal;
        this.Tooltip = dataChanges.Tooltip;
      }
      if (dataChanges.FavoriteIconName != null)
      {
        this.IsFavorite = dataChanges.IsFavorite;
      }
    }
  }
}
