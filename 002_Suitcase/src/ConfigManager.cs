/*
 * Holds one shared set of view settings: preview mode, sort column, quick find column and the find
 * and tracking flags, each a plain read-write property except PreviewConfig, which is worked out
 * from PreviewMode on each read.
 */
namespace Suitcase
{
    /// <summary>
    /// Singleton that keeps the view settings the core last sent, for the panes and menus to read.
    /// </summary>
    public sealed class ConfigManager
    {
        #region Singleton Support

        /// <summary>
        /// Volatile, so a thread that reads the field at the unlocked first check sees the instance
        /// written inside the lock.
        /// </summary>
        private static volatile ConfigManager _instance;
        private static object syncRoot = new object();

        public static ConfigManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    lock (syncRoot)
                    {
                        // Checked again under the lock, as another thread may have made the
                        // instance between the first check and the lock.
                        if (_instance == null)
                        {
                            _instance = new ConfigManager();
                        }
                    }
                }

                return _instance;
            }
        }

        #endregion Singleton Support

        private ConfigManager()
        {
            // Until set, the view is tiles, which PreviewConfig reports as Fonts, sorted by name.
            PreviewMode = PreviewMode.TileView;
            SortColumn = SortColumn.Name;
        }

        public PreviewMode PreviewMode { get; set; }

        /// <summary>
        /// The document modes show documents; every other mode shows fonts.
        /// </summary>
        public PreviewConfigEnum PreviewConfig
        {
            get
            {
                return (PreviewMode == PreviewMode.DocumentTile || PreviewMode == PreviewMode.DocumentList)
                    ? PreviewConfigEnum.Documents : PreviewConfigEnum.Fonts;
            }
        }

        public bool DocTrackingEnabled { get; set; }

        public bool IsQuickFindActive { get; set; }

        public bool IsAdvancedFindActive { get; set; }

        public SortColumn SortColumn { get; set; }

        public string QuickFindColumn { get; set; }
    }
}
