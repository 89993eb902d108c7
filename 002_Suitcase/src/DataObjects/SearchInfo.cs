/*
 * Holds one hint for finding a host application: a raw kind string and a value. FastDeserialize
 * builds one hint per token, and Type maps the kind to HostAppLocatorHintEnum on each read.
 */
using Newtonsoft.Json.Linq;
using Suitcase.Utils;
using System.Collections.Generic;

namespace Suitcase.DataObjects
{
    public class SearchInfo
    {
        public static IList<SearchInfo> FastDeserialize(JToken[] tokens)
        {
            IList<SearchInfo> searchInfos = new List<SearchInfo>();

            foreach (JToken token in tokens)
            {
                SearchInfo searchInfo = new SearchInfo();

				searchInfo._type = JTokenUtils.ToObject<string>(token, "type");
				searchInfo.Value = JTokenUtils.ToObject<string>(token, "value");

                searchInfos.Add(searchInfo);
            }

            return searchInfos;
        }

        public string Value { get; set; }

        public HostAppLocatorHintEnum Type
        {
            get
            {
				HostAppLocatorHintEnum locatorHintType = HostAppLocatorHintEnum.Unknown;


                // Matching is case-sensitive, so "regKey" gives RegKey while "RegKey" or null
                // gives Unknown.
                switch (this._type)
                {
                    case "regKey":
                        locatorHintType = HostAppLocatorHintEnum.RegKey;
                        break;

                    case "startMenuPath":
                        locatorHintType = HostAppLocatorHintEnum.StartMenu;
                        break;

                    case "programFilesPath":
                        locatorHintType = HostAppLocatorHintEnum.ProgramFiles;
                        break;

                    case "programFiles32Path":
                        locatorHintType = HostAppLocatorHintEnum.ProgramFiles32;
                        break;
                }

                return locatorHintType;
            }
        }

        /// <summary>
        /// Kept private so that callers work only with the mapped enum.
        /// </summary>
        private string _type { get; set; }
    }
}
