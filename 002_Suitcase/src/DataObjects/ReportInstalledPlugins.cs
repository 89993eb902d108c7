/*
 * Serializes two string lists into one JSON object by hand with a JsonTextWriter, rather than
 * through attribute mapping.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Suitcase.DataObjects
{
    public class ReportInstalledPlugins
    {
        public ReportInstalledPlugins()
        {
        }

        /// <summary>
        /// Writes {"installedHostApps":[...],"installedPlugins":[...]}. For host apps ["A"] and no
        /// plugins, the result is {"installedHostApps":["A"],"installedPlugins":[]}. Both lists
        /// must be set, because foreach on a null list throws.
        /// </summary>
        public string FastSerialize()
        {
            StringBuilder sb = new StringBuilder();
            using (JsonTextWriter writer = new JsonTextWriter(new StringWriter(sb)))
            {
                writer.WriteStartObject();

                writer.WritePropertyName("installedHostApps");
                writer.WriteStartArray();

                foreach (string hostApp in this.InstalledHostApps)
                {
                    writer.WriteValue(hostApp);
                }

                writer.WriteEnd();
                writer.WritePropertyName("installedPlugins");
                writer.WriteStartArray();

                foreach (string plugin in this.InstalledPlugins)
                {
                    writer.WriteValue(plugin);
                }

                writer.WriteEnd();
                writer.WriteEndObject();
            }

            // Read only after the using block, once the writer has been disposed and all of its
            // output is in sb.
            return sb.ToString();
        }

        public IList<string> InstalledHostApps { get; set; }
        public IList<string> InstalledPlugins { get; set; }
    }
}
