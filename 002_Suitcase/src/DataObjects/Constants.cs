/*
 * Holds string constants shared across the program. They cover host application display names, the
 * property names and tokens of host application JSON, the kinds of hint used to locate a host
 * install, registry root names, and path fragments. Changing any value changes the text that every
 * user of that constant writes or looks for.
 */
namespace Suitcase.DataObjects
{
    public static class Constants
    {
        /// <summary>
        /// Display names in the same order as the HostAppEnum members that follow Unknown.
        /// </summary>
        public const string AfterEffects = "Adobe After Effects";
        public const string Illustrator = "Adobe Illustrator";
        public const string InCopy = "Adobe InCopy";
        public const string InDesign = "Adobe InDesign";
        public const string Photoshop = "Adobe Photoshop";
        public const string Quark = "QuarkXPress";
        public const string SkyFonts = "Monotype SkyFonts";
        public const string ArtProPlus = "Esko ArtPro+";
        public const string AffinityDesigner = "Affinity Designer";
        public const string AffinityPhoto = "Affinity Photo";

        /// <summary>
        /// Property names and upper-case tokens for host application JSON; Destination maps to the
        /// short key dest.
        /// </summary>
        public static class HostAppJson
        {
            public const string Name = "name";
            public const string FileExtension = "fileExtension";
            public const string Exe = "exe";
            public const string PluginFolder = "pluginFolder";
            public const string Instances = "instances";
            public const string DisplayName = "displayName";
            public const string Version = "version";
            public const string SearchInfo = "searchInfo";
            public const string PluginArtifacts = "pluginArtifacts";
            public const string Type = "type";
            public const string Value = "value";
            public const string Destination = "dest";
            public const string Obsolete = "obsolete";
            public const string ADOBE_COMMON_PANELS = "ADOBE_COMMON_PANELS";
            public const string ADOBE_CS6_COMMON_PANELS = "ADOBE_CS6_COMMON_PANELS";
            public const string ADOBE_CC_COMMON_PANELS = "ADOBE_CC_COMMON_PANELS";
            public const string PLUGIN_FOLDER = "PLUGIN_FOLDER";
            public const string FOLDER = "FOLDER";
            public const string FILE = "FILE";
        }

        /// <summary>
        /// Keys for the four ways a host install may be found; HostAppLocatorHintEnum has the same
        /// four plus Unknown.
        /// </summary>
        public static class HostAppLocatorHint
        {
            public const string RegKey = "regKey";
            public const string ProgramFiles = "programFilesPath";
            public const string StartMenu = "startMenuPath";
            public const string ProgramFiles32 = "programFiles32Path";
        }

        /// <summary>
        /// Registry roots spelled out in full, not abbreviated.
        /// </summary>
        public static class RegKeyHives
        {
            public const string HKCR = "HKEY_CLASSES_ROOT";
            public const string HKLM = "HKEY_LOCAL_MACHINE";
        }

        public static class PathVariables
        {
            /// <summary>
            /// Windows environment variable holding the 64-bit Program Files folder.
            /// </summary>
            public const string PROGRAMW6432 = "ProgramW6432";
            /// <summary>
            /// Relative paths with no drive or leading separator, joined to a base folder.
            /// </summary>
            public const string AdboePanelFolder = @"Adobe\CEP\extensions";
            public const string AdobeCS6PanelFolder = @"Adobe\CS6ServiceManager\extensions";
        }
    }
}
