/*
 * Lists the fonts used by one tracked document. Init records the document ID and requests its
 * fonts. OnSetDocumentFonts fills the preview list only when an event's DocumentID matches that
 * ID. Activation events repaint the panel, and selection changes are re-raised as
 * TrackedDocumentFontsSelectionChangedEvent.
 */
using System.Windows.Forms;

namespace Suitcase.FontPane
{
    public partial class TrackedDocumentFontUsagePanel : UserControl
    {
        private AutoListener<PreviewActivationCompleteEventArgs> PreviewActivationListener;
        private AutoListener<FontActivationChangedEventArgs> FontActivationChangedListener;
        private AutoListener<UpdateDocumentFontsEventArgs> UpdateDocumentFontsListener;

        /// <summary>
        /// Stays 0 until Init runs, so font updates received before then are only applied if their
        /// DocumentID is 0.
        /// </summary>
        private int documentID;
        TrackedDocumentFontsSelectionChangedEvent SelectionEvent = new TrackedDocumentFontsSelectionChangedEvent();

        public TrackedDocumentFontUsagePanel()
        {
            InitializeComponent();
            RegisterEvents();
        }

        public void Init(int documentID, string previewText)
        {
            this.documentID = documentID;

            fontPreviewList.SetPreviewText(previewText);
            fontPreviewList.OnFontPreviewListSelectionChanged += new FontPreviewList.OnFontPreviewListSelectionChangedEventHandler(OnFontSelectionChanged);

            UICoreManager.Instance.GetDocumentFonts(documentID);
        }

        public void RegisterEvents()
        {
            UpdateDocumentFontsListener = new AutoListener<UpdateDocumentFontsEventArgs>(OnSetDocumentFonts);
            FontActivationChangedListener = new AutoListener<FontActivationChangedEventArgs>(OnFontActivationChanged);
            PreviewActivationListener = new AutoListener<PreviewActivationCompleteEventArgs>(OnPreviewActivationEvent);
        }

        private void OnSetDocumentFonts(object sender, UpdateDocumentFontsEventArgs e)
        {
            // The event may carry fonts for another document, so this filter keeps this panel to
            // its own document.
            if (e.Data.DocumentID == documentID)
            {
                this.fontPreviewList.SetFonts(e.Data.Fonts);
            }
        }

        protected void OnFontActivationChanged(object sender, FontActivationChangedEventArgs e)
        {
            this.Refresh();
        }

        private void OnPreviewActivationEvent(object sender, PreviewActivationCompleteEventArgs e)
        {
            this.Refresh();
        }

        private void OnFontSelectionChanged()
        {
            // The event arguments carry no selection, so listeners must read the selection
            // themselves.
            SelectionEvent.OnEvent(this, new TrackedDocumentFontsSelectionChangedEventArgs());
        }
    }
}
