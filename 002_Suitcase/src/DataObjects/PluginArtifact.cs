/*
 * Describes one file or folder that a plugin installs, and where it is placed. FastDeserialize
 * copies the name and the raw "type" and "dest" strings. Type and Destination map those strings to
 * enums on each read, using exact case-sensitive comparisons. Anything unrecognized, including a
 * missing value, gives Unknown.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Suitcase.Utils;
using System.Collections.Generic;

namespace Suitcase.DataObjects
{
    public class PluginArtifact
    {
        public enum FileSystemItemType
        {
            Unknown,
            File,
            Folder
        }

        public enum DestinationType
        {
            Unknown,
            PluginFolder,
            AdobeCommonPanelsFolder,
            AdobeCS6PanelsFolder
        }

        /// <summary>
        /// Produces one artifact per token, in input order; an empty array gives an empty list.
        /// </summary>
        public static IList<PluginArtifact> FastDeserialize(JToken[] tokens)
        {
            IList<PluginArtifact> artifacts = new List<PluginArtifact>();

            foreach (JToken token in tokens)
            {
                PluginArtifact artifact = new PluginArtifact();

                artifact.Name = JTokenUtils.ToObject<string>(token, "name");
                artifact._dest = JTokenUtils.ToObject<string>(token, "dest");
                artifact._type = JTokenUtils.ToObject<string>(token, "type");

                artifacts.Add(artifact);
            }

            return artifacts;
        }

        [JsonProperty("name")]
        public string Name { get; set; }

        /// <summary>
        /// The raw string stays private, so callers see only the mapped enum.
        /// </summary>
        private string _type { get; set; }

        public FileSystemItemType Type
        {
            get
            {
                FileSystemItemType type = FileSystemItemType.Unknown;

                // Only the uppercase forms match; "file" or null gives Unknown.
                if (this._type == "FILE")
                {
                    type = FileSystemItemType.File;
                }
                else if (this._type == "FOLDER")
                {
                    type = FileSystemItemType.Folder;
                }

                return type;
            }
        }

        private string _dest { get; set; }

        public DestinationType Destination
        {
            get
            {
                DestinationType dest = DestinationType.Unknown;

                // Three strings are recognized, each mapping to one destination folder kind.
                if (this._dest == "PLUGIN_FOLDER")
                {
                    dest = DestinationType.PluginFolder;
                }
                else if (this._dest == "ADOBE_COMMON_PANELS")
                {
                    dest = DestinationType.AdobeCommonPanelsFolder;
                }
                else if (this._dest == "ADOBE_CS6_COMMON_PANELS")
                {
                    dest = DestinationType.AdobeCS6PanelsFolder;
                }

                return dest;
            }
        }
    }
}
