/*
 * Carries an archive path and an upgrade flag, read from "path" and the capitalized key
 * "UpgradeDatabase".
 */
using System;
using Newtonsoft.Json;

namespace Suitcase.DataObjects
{
    public class UpgradeDatabaseEventDO
    {
        [JsonProperty("path")]
        public string ArchivePath { get; set; }

        [JsonProperty("UpgradeDatabase")]
        public Boolean UpgradeDatabase { get; set; }

        public UpgradeDatabaseEventDO()
        {
        }
    }
}
