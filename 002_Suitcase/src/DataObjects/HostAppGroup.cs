/*
 * Builds host application groups from JSON tokens by reading fields directly instead of using the
 * serializer. Each token supplies a name, a file extension, a plugin folder and an "instances"
 * array. That array is passed to HostAppInstance.FastDeserialize together with the new group, so
 * each instance can refer back to it. Type is worked out from Name on every read. Equality and
 * hashing use only Type, so two groups with different names that both map to Unknown compare
 * equal.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Suitcase.Utils;
using System.Collections.Generic;
using System.Linq;

namespace Suitcase.DataObjects
{
    public class HostAppGroup
    {
        public static IList<HostAppGroup> FastDeserialize(JToken[] tokens)
        {
            IList<HostAppGroup> groups = new List<HostAppGroup>();

            foreach (JToken token in tokens)
            {
                HostAppGroup group = new HostAppGroup();

                // Unlike the other fields, which go through JTokenUtils, the instances array is
                // read with the indexer and turned into an array before the instance parser runs.
                JToken[] childTokens = (token["instances"]).ToArray();

                group.Name = JTokenUtils.ToObject<string>(token, "name");
                group.FileExtension = JTokenUtils.ToObject<string>(token, "fileExtension");
                group.PluginFolder = JTokenUtils.ToObject<string>(token, "pluginFolder");
                // The group's other fields are already set here, and each new instance's
                // HostAppGroup points back to this object.
                group.HostAppInstances = HostAppInstance.FastDeserialize(childTokens, group);

                groups.Add(group);
            }

            return groups;
        }

        [JsonProperty("name")]
        public string Name { get; set; }

        /// <summary>
        /// Uses an exact, case-sensitive match against a fixed set of display names; any other
        /// name, including null, gives Unknown.
        /// </summary>
        public HostAppEnum Type
        {
            get
            {
                HostAppEnum type = HostAppEnum.Unknown;

                switch (this.Name)
                {
                    case "Adobe After Effects":
                        type = HostAppEnum.AfterEffects;
                        break;

                    case "Adobe Illustrator":
                        type = HostAppEnum.Illustrator;
                        break;

                    case "Adobe InCopy":
                        type = HostAppEnum.InCopy;
                        break;

                    case "Adobe InDesign":
                        type = HostAppEnum.InDesign;
                        break;

                    case "Adobe Photoshop":
                        type = HostAppEnum.Photoshop;
                        break;

                    case "QuarkXPress":
                        type = HostAppEnum.Quark;
                        break;

                    case "Monotype SkyFonts":
                        type = HostAppEnum.SkyFonts;
                        break;

                    case "Esko ArtPro+":
                        type = HostAppEnum.ArtProPlus;
                        break;

                    case "Affinity Designer":
                        type = HostAppEnum.AffinityDesigner;
                        break;
                    case "Affinity Photo":
                        type = HostAppEnum.AffinityPhoto;
                        break;
                }

                return type;
            }
        }

        [JsonProperty("fileExtension")]
        public string FileExtension { get; set; }

        [JsonProperty("pluginFolder")]
        public string PluginFolder { get; set; }

        [JsonProperty("instances")]
        public IList<HostAppInstance> HostAppInstances { get; set; }
        
        #region object overrides

        /// <summary>
        /// Only Type is compared, and names, extension, folder and instances are ignored. For
        /// example, two groups with unmatched names are both Unknown and therefore equal, so a
        /// HashSet would keep just one of them.
        /// </summary>
        public override bool Equals(object obj)
        {
            bool result = false;

            HostAppGroup other = obj as HostAppGroup;

            if (other != null)
            {
                result = (other.Type == this.Type);
            }

            return result;
        }

        /// <summary>
        /// The hash is the enum's integer value, which keeps it consistent with Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return (int)this.Type;
        }

        #endregion
    }
}
