using System;
using System.Collections.Generic;
using System.Linq;

using Suitcase;

namespace Suitcase
{
    /// <summary>
    /// A singleton that ensures a font is activated only once for preview.
    /// 
    /// This is necessary because all of the components of the document 
    /// interfaces want to be able to call PreviewActivateFonts even if another
    /// component might already be doing so, and they don't have a reference to
    /// each other or something that this component could act as a front for.
    /// </summary>
    public sealed class PreviewActivationManager
    {
        /// <summary>
        /// volatile keeps the double-checked lock in Instance from handing out an instance that is
        /// only partly constructed.
        /// </summary>
        private static volatile PreviewActivationManager _instance;
        private static object syncRoot = new Object();

        private AutoListener<PreviewActivationCompleteEventArgs> PreviewActivationCompleteEventListener;
        private AutoListener<PreviewActivationFailedEventArgs> PreviewActivationFailedEventListener;

        /// <summary>
        /// A font ID is in at most one set: pending from the request until the reply, then active.
        /// A failure drops it from pending so it can be requested again.
        /// </summary>
        private HashSet<int> pendingFonts = new HashSet<int>();
        private HashSet<int> activeFonts = new HashSet<int>();

        private PreviewActivationManager() {
            PreviewActivationCompleteEventListener = new AutoListener<PreviewActivationCompleteEventArgs>(OnPreviewActivationCompleteEvent);
            PreviewActivationFailedEventListener = new AutoListener<PreviewActivationFailedEventArgs>(OnPreviewActivationFailedEvent);
        }
        
        /// <summary>
        /// Pull the instance so that we can call the method
        /// </summary>
        public static PreviewActivationManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    lock (syncRoot)
                    {
                        if (_instance == null)
                            _instance = new PreviewActivationManager();
                    }
                }

                return _instance;
            }
        }

        /// <summary>
        /// Contacts UICore and sends the fonts to be previewed. This only 
        /// happens once for each font.
        /// </summary>
        public void PreviewActivateFonts(ICollection<int> fontIDs) {
            HashSet<int> fontsToActivate = new HashSet<int>();
            lock(syncRoot)
            {
                foreach(int fontID in fontIDs)
                {
                    if(pendingFonts.Contains(fontID) || activeFonts.Contains(fontID))
                    {
                        continue;
                    }
                    else
                    {
                        fontsToActivate.Add(fontID);
                        pendingFonts.Add(fontID);
                    }
                }
            }
            
            if(fontsToActivate.Count > 0)
            {
                UICoreManager.Instance.PreviewActivate(fontsToActivate);
            }
        }

        /// <summary>
        /// Reports whether the font has been activated for preview.
        /// </summary>
        public bool IsPreviewActivated(int fontID)
        {
            // Reads the set without taking the lock, so the result can lag behind a completion
            // being recorded on another thread.
            return activeFonts.Contains(fontID);
        }

        /// <summary>
        /// Event handler that gets fired when the UICore replies
        /// </summary>
        private void OnPreviewActivationCompleteEvent(object sender, PreviewActivationCompleteEventArgs e)
        {
            int fontID = e.Data.ID;

            lock(syncRoot)
            {
                activeFonts.Add(fontID);
                // A completion for an ID never requested still marks that font active.
                pendingFonts.Remove(fontID);
            }
        }

        /// <summary>
        /// Event handler that gets fired if the preview activation failed
        /// </summary>
        private void OnPreviewActivationFailedEvent(object sender, PreviewActivationFailedEventArgs e)
        {
            int fontID = e.Data.FontID;

            lock(syncRoot)
            {
                // if it failed, dump it from the pending fonts list
                pendingFonts.Remove(fontID);
            }
        }
    }
}
