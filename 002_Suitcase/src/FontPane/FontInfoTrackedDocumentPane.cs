/*
 * Shows the documents that use one font and lets the user act on them. SetFont asks UICoreManager
 * for the font's documents, and OnUpdateFontInfoTrackedDocumentsEvent later rebuilds the list from
 * the event data, storing a TrackedDocumentDO in each item's Tag. Every selection-based action
 * (double-click, the context menu, answers to GetSelectedTrackedDocuments queries) reads those
 * tags back through GetSelectedDocuments. The event handlers are only hooked up once
 * RegisterEvents has created the listeners.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using Suitcase.DataObjects;
using Suitcase.FontPane.FontDetails;
using System.Linq;

namespace Suitcase.FontPane
{
    public partial class FontInfoTrackedDocumentPane : DetailsPanelBase
    {
        AutoListener<UpdateFontInfoTrackedDocumentsEventArgs> UpdateFontInfoTrackedDocumentsEventListener;
        AutoListener<GetSelectedTrackedDocumentsEventArgs> GetSelectedTrackedDocumentsListener;
        private ImageList iconImageList;
        /// <summary>
        /// -1 means no font has been set yet, so the first SetFont call with any other ID clears
        /// the list.
        /// </summary>
        private int fontID = -1;

        public FontInfoTrackedDocumentPane()
        {
            InitializeComponent();
            InitImageList();
        }

        /// <summary>
        /// Nothing in this class calls this method, so neither event handler runs until it has been
        /// called. A second call replaces both listener fields.
        /// </summary>
        public void RegisterEvents()
        {
            UpdateFontInfoTrackedDocumentsEventListener = new AutoListener<UpdateFontInfoTrackedDocumentsEventArgs>(OnUpdateFontInfoTrackedDocumentsEvent);
            GetSelectedTrackedDocumentsListener = new AutoListener<GetSelectedTrackedDocumentsEventArgs>(OnGetSelectedDocuments);
        }

        public void SetFont(Suitcase.DataObjects.FontDO font)
        {
            // Clearing only when the font changes keeps the current rows visible while the same
            // font's documents are requested again.
            if (font.ID != fontID)
            {
                persistableListView.Items.Clear();
            }

            // This does not fill the list itself; the rows arrive through
            // OnUpdateFontInfoTrackedDocumentsEvent.
            UICoreManager.Instance.GetFontDocuments(font.ID);
            fontID = font.ID;
        }

        #region Event handlers

        private void persistableListView_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            HandleNavigationKeys(e.KeyCode);
        }

        #endregion

        private void persistableListView_DoubleClick(object sender, EventArgs e)
        {
            // Only the first selected document is opened, even when several rows are selected.
            if (persistableListView.SelectedItems.Count > 0)
            {
                ListViewItem item = persistableListView.SelectedItems[0];
                if (item != null)
                {
                    TrackedDocumentDO doc = (TrackedDocumentDO)item.Tag;
                    UICoreManager.Instance.OpenDocument(doc.ID);
                }
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            // Guards against resize calls that arrive before InitializeComponent has created the
            // list.
            if (persistableListView != null)
            {
                persistableListView.Width = Width;
                // Splits the width evenly across the columns, e.g. a width of 300 with the two
                // designer columns gives 150 each.
                int itemWidth = persistableListView.Width / persistableListView.Columns.Count;
                for (int i = 0; i < persistableListView.Columns.Count; i++)
                {
                    persistableListView.Columns[i].Width = itemWidth;
                }

                // Centers the label horizontally and puts its bottom edge at mid-height, e.g.
                // Height 200 and label height 20 give y = 80.
                noDocumentsLabel.Location = new System.Drawing.Point(
                    (persistableListView.Width / 2 - noDocumentsLabel.Width / 2),
                    (Height / 2 - noDocumentsLabel.Height));
            }
        }

        private ISet<TrackedDocumentDO> GetSelectedDocuments()
        {
            var items = this.persistableListView.SelectedItems;
            // Returns an empty set when nothing is selected.
            var docList = new HashSet<TrackedDocumentDO>();

            foreach (var i in items)
            {
                var item = i as ListViewItem;
                if (item != null)
                {
                    var doc = (TrackedDocumentDO)item.Tag;
                    docList.Add(doc);
                }
            }

            return docList;
        }

        private void OnGetSelectedDocuments(object sender, GetSelectedTrackedDocumentsEventArgs e)
        {
            // Only the pane holding keyboard focus answers the query; otherwise e.SelectedDocs is
            // left as it was, so an unfocused pane never overwrites another pane's answer.
            if (ContainsFocus)
            {
                e.SelectedDocs = GetSelectedDocuments();
            }
        }

        private void InitImageList()
        {
            iconImageList = new ImageList();
            // These keys are matched against doc.IconName when rows are built; an item whose key
            // is not in the list shows no image.
            iconImageList.Images.Add("activation-missing", SuitcaseResources.ActivationIcon_Missing);
            iconImageList.Images.Add("document-modified-list", SuitcaseResources.DocIcon_ModifiedList);
            this.persistableListView.SmallImageList = iconImageList;
        }

        void OnUpdateFontInfoTrackedDocumentsEvent(object sender, UpdateFontInfoTrackedDocumentsEventArgs e)
        {
            persistableListView.Items.Clear();
            // With no documents, the list is swapped out for the "no documents" label, and the
            // reverse happens when documents arrive.
            if (e.Data.Documents.Count == 0)
            {
                Controls.Remove(persistableListView);
                Controls.Add(noDocumentsLabel);
                return;
            }

            Controls.Remove(noDocumentsLabel);
            Controls.Add(persistableListView);
            foreach (var doc in e.Data.Documents)
            {
                ListViewItem listViewItem = null;
                var modifiedDate = SuitcaseResources.LastModifiedLabel + " " + doc.ModifiedDate.ToString();
                var columnItems = new string[2];
                // The tag is a new object holding only the fields the pane's actions use, and its
                // Path is the event's FileName.
                var tag = new TrackedDocumentDO();

                columnItems[0] = doc.FileName;
                columnItems[1] = modifiedDate;

                // A tooltip is only set on rows that have an icon.
                if (string.IsNullOrEmpty(doc.IconName))
                {
                    listViewItem = new ListViewItem(columnItems);
                }
                else
                {
                    listViewItem = new ListViewItem(columnItems, doc.IconName);
                    listViewItem.ToolTipText = doc.Tooltip;
                }
                tag.ID = doc.ID;
                tag.DateLastModified = doc.ModifiedDate;
                tag.Path = doc.FileName;
                tag.IsModified = doc.IsModified;
                tag.IsMissing = doc.IsMissing;
                listViewItem.Tag = tag;

                persistableListView.Items.Add(listViewItem);
            }
        }

        private void contextMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            var modifiedDocs = GetSelectedDocuments().Where(doc => doc.IsModified);
            // Only the update item's state changes here; the event is not cancelled, so the menu
            // still opens when no selected document is modified.
            updateDocumentMenuItem.Enabled = modifiedDocs.Count() > 0;
        }

        private void UpdateDocumentMenuItem_Click(object sender, System.EventArgs e)
        {
            // Unmodified documents in the selection are left out of the update request.
            var modifiedDocIDs = GetSelectedDocuments().Where(doc => doc.IsModified).Select(doc => doc.ID).ToList();
            UICoreManager.Instance.UpdateDocuments(modifiedDocIDs);
        }
    }
}
