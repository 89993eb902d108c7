/*
 * Describes one copy of a host application within a group. FastDeserialize reads the display name,
 * executable name and obsolete flag, plus the nested "searchInfo" and "pluginArtifacts" arrays,
 * which go to the SearchInfo and PluginArtifact parsers. It also links each instance to the group
 * passed in. The plugin versions, running state and executable path are not read from JSON and are
 * left for other code to set.
 */
using Newtonsoft.Json.Linq;
using Suitcase.Utils;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Suitcase.DataObjects
{
    public class HostAppInstance
    {
        public static IList<HostAppInstance> FastDeserialize(JToken[] tokens, HostAppGroup group)
        {
            IList<HostAppInstance> instances = new List<HostAppInstance>();

            foreach (JToken token in tokens)
            {
                HostAppInstance instance = new HostAppInstance();
                // Both nested arrays are read with the indexer directly and must be present on
                // each token.
                JToken[] searchInfoTokens = token["searchInfo"].ToArray();
                JToken[] pluginArtifactTokens = token["pluginArtifacts"].ToArray();

                instance.DisplayName = JTokenUtils.ToObject<string>(token, "displayName");
                instance.ExeFileName = JTokenUtils.ToObject<string>(token, "exe");
                instance.IsPluginObsolete = JTokenUtils.ToBool(token, "obsolete");
                instance.SearchInfo = Suitcase.DataObjects.SearchInfo.FastDeserialize(searchInfoTokens);
                instance.PluginArtifacts = PluginArtifact.FastDeserialize(pluginArtifactTokens);
                instance.HostAppGroup = group;

                instances.Add(instance);
            }

            return instances;
        }

        public HostAppGroup HostAppGroup { get; set; }

        public string DisplayName { get; set; }

        public string ExeFileName { get; set; }

        public IList<SearchInfo> SearchInfo { get; set; }

        public IList<PluginArtifact> PluginArtifacts { get; set; }

        public bool IsPluginObsolete { get; set; }

        /// <summary>
        /// Counts as installed only when PathToExe is set, the file exists, and the path contains
        /// DisplayName ignoring case. For example, a path of "C:\Apps\Foo 2020\foo.exe" with
        /// display name "foo 2020" passes. The checks short-circuit, so File.Exists is never called
        /// for an empty path.
        /// </summary>
        public bool IsHostAppInstalled
        {
            get
            { 
                return (!string.IsNullOrEmpty(PathToExe) && 
                         File.Exists(PathToExe) &&
                         this.PathToExe.ToLower().Contains(this.DisplayName.ToLower()));
            }
        }

        public bool IsPluginInstalled { get; set; }
            
        public string InstalledPluginVersion { get; set; }

        public string LatestPluginVersion { get; set; }

        public bool IsRunning{ get; set; }
        
        public string PathToExe{ get; set; }
    }
}
