/*
 * Carries the fonts, libraries, sets and smart searches involved in a drag or copy, as four sets
 * that start empty. To put it on the clipboard, the whole object is serialized to JSON with
 * Newtonsoft.Json and stored as a string under a custom format name. GetFromClipboard reverses
 * this. It returns null when that format is absent, when the data is not a string, or when
 * anything throws.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;

using Newtonsoft.Json;
using Suitcase.DataObjects;

namespace Suitcase
{
	[Serializable()]
    public class DragData : DataObject
	{
		#region Initialization routines

		public DragData()
		{
            Fonts = new HashSet<FontDO>();
            Libraries = new HashSet<BaseDO>();
            Sets = new HashSet<BaseDO>();
            SmartSearches = new HashSet<BaseDO>();
		}
		#endregion // IninitializationRoutines

        #region Properties
        public ISet<FontDO> Fonts { get; set; }
        public ISet<BaseDO> Libraries { get; set; }
        public ISet<BaseDO> Sets { get; set; }
        public ISet<BaseDO> SmartSearches { get; set; }
        #endregion
        #region Public methods
        public void AddToClipboard()
        {
            try
            {
                // Clipboard and serialization errors are swallowed, so a failed copy gives the
                // caller no signal.
                Clipboard.SetData(ClipboardDataFormat, JsonConvert.SerializeObject(this));
            }
            catch { }
        }
        /// <summary>
        /// Returns the drag data object from the clipboard, if one exists.
        /// </summary>
        /// <returns></returns>
        public static DragData GetFromClipboard()
        {
            DragData data = null;
            try
            {
                if (Clipboard.ContainsData(ClipboardDataFormat))
                {
                    string jsonString = Clipboard.GetData(ClipboardDataFormat) as string;
                    if (jsonString != null)
                    {
                        data = JsonConvert.DeserializeObject<DragData>(jsonString);
                    }
                }
            }
            catch { }

            return data;
        }
        public static string ClipboardDataFormat
        {
            get { return "com.quavavan.suitcase"; }
        }
        #endregion
    }
}
