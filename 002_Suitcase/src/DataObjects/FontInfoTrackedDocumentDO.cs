/*
 * Builds a tracked document record directly from a JToken. None of its properties carry JSON
 * attributes, so FastDeserialize is the way it is filled.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Suitcase.Utils;

namespace Suitcase.DataObjects
{
    public class FontInfoTrackedDocumentDO
    {
        /// <summary>
        /// Copies each key into its property. ModifiedDate is set only when "lastModified" parses,
        /// and is then converted to local time; a missing or bad value leaves it at
        /// DateTime.MinValue.
        /// </summary>
        public static FontInfoTrackedDocumentDO FastDeserialize(JToken json)
        {
            var doc = new FontInfoTrackedDocumentDO();

            var parsedDate = DateTime.MinValue;

            doc.ID = JTokenUtils.ToInt(json, "id");
            doc.FileName = JTokenUtils.ToObject<string>(json, "fileName");
            doc.Tooltip = JTokenUtils.ToObject<string>(json, "iconTooltip");
            doc.IconName = JTokenUtils.ToObject<string>(json, "listIcon");
            doc.IsModified = JTokenUtils.ToBool(json, "modified");
            doc.IsMissing = JTokenUtils.ToBool(json, "missing");

            if (DateTime.TryParse(JTokenUtils.ToObject<string>(json, "lastModified"), out parsedDate))
            {
                doc.ModifiedDate = parsedDate.ToLocalTime();
            }

            return doc;
        }

        public int ID { get; set; }

        public string FileName { get; set; }

        public DateTime ModifiedDate { get; set; }

        public bool IsModified { get; set; }

        public bool IsMissing { get; set; }

        public string Tooltip { get; set; }

        public string IconName { get; set; }
    }
}
