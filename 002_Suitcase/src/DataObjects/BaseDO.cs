/*
 * Base data object for library pane containers such as libraries, sets and smart searches, filled
 * from JSON by Newtonsoft.Json. The JSON supplies the raw title, type string, capability flags,
 * child keys and IDs. Key, DisplayName, Type, ShowActivation, ActivationIcon and ParentLibrary
 * carry no JsonProperty name and are set in code, and only this class and its subclasses can write
 * Type. After reading JSON, a caller must invoke OnDeserialized to derive DisplayName. Equality
 * and hashing both rest on ID, DocTrackingSetID and Type.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Drawing;
using Suitcase.Utils;

namespace Suitcase.DataObjects
{
	/// <summary>
	/// Common base for library pane containers; the Type enum values are spaced 200000 apart from
	/// Library_Local's 100000 on.
	/// </summary>
	public class BaseDO
	{
		/// <summary>
		/// Container kinds; Unknown (-1) stays in place until a subclass assigns another kind.
		/// </summary>
		public enum ContainerTypes
		{
			Unknown = -1,
			Library_Google = 0,
			Library_Local = 100000,
			Library_Temporary = 300000,
			Library_TeamSync = 500000,
			Library_TypeSync = 700000,
			Library_TypeKit = 900000,
			SmartSearch = 1100000,
			SmartSearchLocked = 1300000,
			Set = 1500000,
			Set_System = 1700000,
			Set_Application = 1900000,
			DocTrackingSet = 2100000,
		}

		/// <summary>
		/// A new object starts with SuitcaseResources.ActivationIcon_Off and an Unknown type.
		/// </summary>
		public BaseDO()
		{
			ActivationIcon = SuitcaseResources.ActivationIcon_Off;
			Type = ContainerTypes.Unknown;
		}

		public string Key { get; set; }

		[JsonProperty("title")]
		public string Title { get; set; }

		[JsonProperty("type")]
		public string TypeString { get; set; }

		public string DisplayName { get; set; }

		public ContainerTypes Type { get; protected set; }

		[JsonProperty("canShare")]
		public bool CanShare { get; set; }

		[JsonProperty("canRename")]
		public bool CanRename { get; set; }

		[JsonProperty("canCollect")]
		public bool CanCollect { get; set; }

		[JsonProperty("canCopyBetweenLibraries")]
		public bool CanCopyBetweenLibraries { get; set; }

		[JsonProperty("confirmFontDelete")]
		public bool ConfirmFontDelete { get; set; }

		[JsonProperty("canAddItemsFromOutsideLibrary")]
		public bool CanAddItemsFromOutsideLibrary { get; set; }

		[JsonProperty("canModifySets")]
		public bool CanModifySets { get; set; }

		[JsonProperty("canUnshare")]
		public bool CanUnshare { get; set; }

		[JsonProperty("itemCount")]
		public int ItemCount { get; set; }

		public bool ShowActivation { get; set; }

		public Image ActivationIcon { get; protected set; }

		[JsonProperty("activationModeForToggle")]
		public int ActivationModeForToggle { get; set; }

		[JsonProperty("icon")]
		public string IconName { get; set; }

		[JsonProperty("expanded")]
		public bool IsExpanded { get; set; }

		[JsonProperty("limitToFontLocation")]
		public int LimitToFontLocation { get; set; }

		[JsonProperty("selected")]
		public bool Selected { get; set; }

		[JsonProperty("children")]
		public List<string> Children { get; set; }

		[JsonProperty("docTrackingSetID")]
		public string DocTrackingSetID { get; set; }
		[JsonProperty("id")]
		public int ID { get; set; }

		[JsonProperty("selectable")]
		public bool Selectable { get; set; }

		[JsonProperty("canAddFonts")]
		public bool CanAddFonts { get; set; }

		[JsonProperty("canAddFiles")]
		public bool CanAddFiles { get; set; }

		[JsonProperty("canDelete")]
		public bool CanDelete { get; set; }

		[JsonProperty("canDeleteFonts")]
		public bool CanDeleteFonts { get; set; }

		[JsonProperty("canDeactivate")]
		public bool CanDeactivate { get; set; }

		[JsonProperty("canActivate")]
		public bool CanActivate { get; set; }

		/// <summary>
		/// Raw "localize" flag; when it is true, OnDeserialized passes Title through
		/// LocalizationUtils instead of using it as is.
		/// </summary>
		[JsonProperty("localize")]
		public bool _localize { get; set; }

		/// <summary>
		/// Raw parent library value from JSON; ParentLibrary holds the resolved object, which this
		/// class never fills itself.
		/// </summary>
		[JsonProperty("parentLibrary")]
		public string _parentLibrary { get; set; }

		public FontContainerDO ParentLibrary { get; set; }

		[JsonProperty("sortGroup")]
		public int SortGroup { get; set; }
		/// <summary>
		/// Has no serialization attribute, so Newtonsoft.Json does not call it; code must call it
		/// after reading JSON, or DisplayName stays unset.
		/// </summary>
		public void OnDeserialized()
		{
			if (_localize) {
				DisplayName = LocalizationUtils.GetLocalizedName(Title);
			} else {
				DisplayName = Title;
			}
		}
		/// <summary>
		/// Two containers are equal when ID, DocTrackingSetID and Type all match; Title and
		/// TypeString are ignored, and a null or non-BaseDO argument gives false.
		/// </summary>
		public override bool Equals(object obj)
		{
			var result = false;
			var o = obj as BaseDO;
			if (o != null) {
				result = (ID == o.ID &&
					DocTrackingSetID == o.DocTrackingSetID &&
					Type == o.Type
						 );
			}
			return result;
		}

		/// <summary>
		/// Adds up the same three fields that Equals compares, so equal objects hash alike; for
		/// example, Library_Local (100000) with ID 5 and no doc tracking ID hashes to 100005.
		/// </summary>
		public override int GetHashCode()
		{
			var docHashcode = (DocTrackingSetID != null) ? DocTrackingSetID.GetHashCode() : 0;
			return (int)Type + ID + docHashcode;
		}

		/// <summary>
		/// Returns the object's JSON text from JsonConvert.
		/// </summary>
		public override string ToString()
		{
			return JsonConvert.SerializeObject(this);
		}
	}
}
