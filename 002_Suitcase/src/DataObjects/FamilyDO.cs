/*
 * Font family entry for the font pane, built either by FastDeserialize from a JToken or by
 * ordinary Newtonsoft.Json deserialization. FastDeserialize lets BaseFontInfoDO fill the shared
 * fields, then reads the family fields key by key and resolves the favorites icon itself. The
 * ordinary JSON path resolves that icon in OnDeserialized instead. MergeDataFrom later applies a
 * FamilyDataChangesDO update in place, and Fonts starts empty and is excluded from JSON.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Suitcase.DataObjects.FontPane;
using Suitcase.Properties;
using Suitcase.Utils;
using Suitcase.UICoreInterface;

namespace Suitcase.DataObjects
{
	public class FamilyDO : BaseFontInfoDO
	{
		/// <summary>
		/// If "activationMode" or "activationModeForToggle" is missing, the value falls back to
		/// ActivationMode.Inactive; the "name" key becomes DisplayName.
		/// </summary>
		public static FamilyDO FastDeserialize(JToken json)
		{
			var result = new FamilyDO();
			BaseFontInfoDO.FastDeserializeBase(json, ref result);
			result.DisplayName = JTokenUtils.ToObject<string>(json, "name");
			result.ExpansionKey = JTokenUtils.ToObject<string>(json, "familyExpansionKey");
			result.Activation = JTokenUtils.ToEnum<ActivationMode>(json, "activationMode", ActivationMode.Inactive);
			result.ActivationModeForToggle = JTokenUtils.ToEnum<ActivationMode>(json, "activationModeForToggle", ActivationMode.Inactive);
			result.Foundry = JTokenUtils.ToObject<string>(json, "foundry");
			result.Version = JTokenUtils.ToObject<string>(json, "version");
			result.FontTypeName = JTokenUtils.ToObject<string>(json, "fontTypeName");
			result.FavoritesToggle = JTokenUtils.ToBool(json, "favoritesToggle");
			result._activationIcon = JTokenUtils.ToObject<string>(json, "activationIcon");
			result._favoritesIcon = JTokenUtils.ToObject<string>(json, "favoriteIcon");
			result.Tooltip = JTokenUtils.ToObject<string>(json, "tooltip");
			result.FavoritesIcon = IconUtils.GetFavoritesIcon(result._favoritesIcon);
			return result;
		}
		public FamilyDO()
		{
			Fonts = new List<FontDO>();
		}

		[JsonIgnore]
		public IList<FontDO> Fonts { get; set; }

		[JsonProperty("familyExpansionKey")]
		public string ExpansionKey { get; set; }

		[JsonProperty("activationModeForToggle")]
		public ActivationMode ActivationModeForToggle { get;set; }

		[JsonProperty("fontTypeName")]
		public string FontTypeName { get; set; }

		[JsonProperty("favoritesToggle")]
		public bool FavoritesToggle { get; set; }

		/// <summary>
		/// Outside code can only write this raw icon name; it is kept so the favorites Image can be
		/// rebuilt through IconUtils.
		/// </summary>
		[JsonProperty("favoriteIcon")]
		public string _favoritesIcon { private get; set; }
		public string ID { get; set; }

		public bool IsExpanded { get; set; }
		public Image FavoritesIcon { get; set; }
		/// <summary>
		/// Replaces the toggle mode, both icons, the favorite flag and the tooltip from the change
		/// set, rebuilding each icon image from its name through IconUtils; every other field stays
		/// as it was.
		/// </summary>
		public void MergeDataFrom(FamilyDataChangesDO dataChanges)
		{
			ActivationModeForToggle = dataChanges.ActivationModeForToggle;
			ActivationIcon = IconUtils.GetActivationIcon(dataChanges.ActivationIconName);
			_favoritesIcon = dataChanges.FavoriteIconName;
			FavoritesIcon = IconUtils.GetFavoritesIcon(dataChanges.FavoriteIconName);
			FavoritesToggle = dataChanges.FavoritesToggle;
			Tooltip = dataChanges.Tooltip;
		}

		/// <summary>
		/// Hashes only the string ID, so ID must be set before this is called or the call throws.
		/// </summary>
		public override int GetHashCode()
		{
			return ID.GetHashCode();
		}

		/// <summary>
		/// Newtonsoft.Json calls this after it fills the object; it turns the stored favorite icon
		/// name into an image.
		/// </summary>
		[System.Runtime.Serialization.OnDeserialized]
		private void OnDeserialized(System.Runtime.Serialization.StreamingContext context)
		{
			FavoritesIcon = IconUtils.GetFavoritesIcon(_favoritesIcon);
		}
	}
}
