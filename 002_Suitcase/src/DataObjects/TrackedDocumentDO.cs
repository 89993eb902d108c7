/*
 * Builds a tracked document record from a JToken, resolving icon names and thumbnail paths into
 * Image objects and ISO 8601 date strings into local times. FastDeserialize sets every property.
 * Under attribute mapping only ID has a JSON key, and GetHashCode is keyed on that ID.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Suitcase.Utils;

namespace Suitcase.DataObjects
{
    public class TrackedDocumentDO
    {
        /// <summary>
        /// Reads counts, flags, text and the tag list directly; "itemCount" becomes FontCount.
        /// </summary>
        public static TrackedDocumentDO FastDeserialize(JToken json)
        {
            var doc = new TrackedDocumentDO();

            string imageName = string.Empty;
            var parsedDate = DateTime.MinValue;

            doc.ID = JTokenUtils.ToInt(json, "id");
            doc.IsMissing = JTokenUtils.ToBool(json, "missing");
            doc.IsModified = JTokenUtils.ToBool(json, "modified");
            doc.Path = JTokenUtils.ToObject<string>(json, "path");
            doc.FontCount = JTokenUtils.ToInt(json, "itemCount");
            doc.DocType = JTokenUtils.ToObject<string>(json, "type");
            doc.HostAppName = JTokenUtils.ToObject<string>(json, "hostAppName");
            doc.Tooltip = JTokenUtils.ToObject<string>(json, "iconTooltip");
            doc.Tags = JTokenUtils.ToObject<List<string>>(json, "tags");

            // imageName is reused for three lookups: the thumbnail path through
            // GetTrackedDocumentThumbnail, then the list and tile icon names through
            // GetDocumentIcon.
            imageName = JTokenUtils.ToObject<string>(json, "thumbnailPath");
            doc.ThumbnailImage = IconUtils.GetTrackedDocumentThumbnail(imageName);

            imageName = JTokenUtils.ToObject<string>(json, "listIcon");
            doc.ListIcon = IconUtils.GetDocumentIcon(imageName);

            imageName = JTokenUtils.ToObject<string>(json, "icon");
            doc.TileIcon = IconUtils.GetDocumentIcon(imageName);

            // Unlike in FontInfoTrackedDocumentDO, the parsed value is converted to local time
            // with no success check, whatever Parse8601DateTime returns.
            parsedDate = DateTimeExtensions.Parse8601DateTime(JTokenUtils.ToObject<string>(json, "lastModified"));
            doc.DateLastModified = parsedDate.ToLocalTime();

            parsedDate = DateTimeExtensions.Parse8601DateTime(JTokenUtils.ToObject<string>(json, "createdDate"));
            doc.DateCreated = parsedDate.ToLocalTime();

            return doc;
        }

        public TrackedDocumentDO()
        {
            
        }

        [JsonProperty("id")]
        public int ID { get; set; }
        /// <summary>
        /// The hash equals ID, so records with the same ID share a hash code.
        /// </summary>
        public override int GetHashCode()
        {
            return ID;
        }

        /// <summary>
        /// Filled from the JSON "tags" array by FastDeserialize.
        /// </summary>
        public List<string> Tags { get; set; }

        public Image ThumbnailImage { get; set; }

        public string Tooltip { get; set; }

        public Image ListIcon { get; set; }

        public Image TileIcon { get; set; }

        public DateTime DateLastModified { get; set; }

        public DateTime DateCreated { get; set; }

        public bool IsMissing { get; set; }

        public bool IsModified { get; set; }

        public string Path { get; set; }

        public string DocType { get; set; }

        public string HostAppName { get; set; }

        public int FontCount { get; set; }
    }
}
