/*
 * Lists the fonts named in a CorruptFontsFoundEventDO, one row each with name, reason and
 * location, and lets the user add them anyway or leave them out. The constructor fills the list
 * from three parallel lists in the event data, and only when all three have the same nonzero
 * length. Clicking a header sorts by that column, and a repeat click reverses the order.
 * Double-clicking a row opens Explorer at the file. Add passes the paths, library IDs and set IDs
 * to UICoreManager.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;

using Suitcase.BaseControls;
using Suitcase.DataObjects;

namespace Suitcase
{
    public class CorruptFontsDialog : SuitcaseModalDialog
    {
        private const int kPostscriptNameColumn = 0;
        private const int kReasonColumn = 1;
        private const int kLocationColumn = 2;
        /// <summary>
        /// Error code that marks a missing printer file; every other code is shown as corrupt.
        /// </summary>
        private const int kMissingPrinterFileError = 67125261;

        private CorruptFontsFoundEventDO data;
        #region Windows Controls classes
        private System.Windows.Forms.Label labelCaption;
        private System.Windows.Forms.ListView listViewProblemFonts;
        private System.Windows.Forms.ColumnHeader fontName;
        private System.Windows.Forms.Button buttonAdd;
        private System.Windows.Forms.Button buttonDoNotAdd;
        private System.Windows.Forms.ColumnHeader path;
        private System.Windows.Forms.ColumnHeader reason;
        private System.ComponentModel.IContainer components;
        #endregion
        #region Private Member Attributes
        /// <summary>
        /// Column currently sorted on. -1 means none yet, so the first header click always starts
        /// in ascending order.
        /// </summary>
        private int sortColumn = -1;
        #endregion
        public CorruptFontsDialog(CorruptFontsFoundEventArgs args)
        {
            int missingPrintCount = 0;
            InitializeComponent();

            data = args.Data;
            // Row i takes its name, error and path from index i of the three lists. An empty list
            // or a length mismatch shows no rows and leaves the caption and buttons as the
            // designer set them.
            if (data.PostcriptNames.Count > 0 &&
                data.PostcriptNames.Count == data.Errors.Count &&
                data.PostcriptNames.Count == data.Paths.Count)
            {
                for (int i = 0; i < data.PostcriptNames.Count; i++)
                {
                    string path = data.Paths[i];
                    string postscriptName = data.PostcriptNames[i];
                    int errorCode = data.Errors[i];

                    // An empty PostScript name is replaced by a placeholder text, so the name
                    // column is never blank.
                    if (postscriptName.Length == 0)
                        postscriptName = SuitcaseResources.PostscriptNameUnavailable;
                    ListViewItem item = new ListViewItem(new string[] { postscriptName, GetReasonName(errorCode), path });
                    item.ToolTipText = path;

                    listViewProblemFonts.Items.Add(item);

                    if (errorCode == kMissingPrinterFileError) ++missingPrintCount;
                }

                // after we add all the items, resize the name and location columns
                listViewProblemFonts.Columns[kPostscriptNameColumn].AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
                listViewProblemFonts.Columns[kLocationColumn].AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
            
                // Message differs based on content of our lists
                labelCaption.Text = SuitcaseResources.AddCorruptFontsLeftInPlaceMessage;
                // For example, three rows that all carry the printer-file code give a count of 3,
                // equal to Errors.Count, so only an OK button remains. One corrupt row among them
                // keeps Add visible.
                if (missingPrintCount == data.Errors.Count)
                {
                    // All missing printer files: cancel button text is just "OK"
                    buttonDoNotAdd.Text = SuitcaseResources.OK;
                    buttonAdd.Visible = false;
                }

                // If we had missing printer files, resize the reason column
                if (missingPrintCount > 0)
                    listViewProblemFonts.Columns[kReasonColumn].AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
            }
        }
        private string GetReasonName(int errorCode)
        {
            if (kMissingPrinterFileError == errorCode)
                return SuitcaseResources.MissingPrinterFile;

            return SuitcaseResources.Corrupt;
        }

        #region UI Event Handlers
        private void listViewProblemFonts_ColumnClick(Object sender, System.Windows.Forms.ColumnClickEventArgs e)
        {
            // A newly clicked column starts ascending; clicking the same column again flips
            // between ascending and descending.
            if (e.Column != sortColumn)
            {
                sortColumn = e.Column;
                listViewProblemFonts.Sorting = System.Windows.Forms.SortOrder.Ascending;
            }
            // to get a descend order if the current column is selected again
            else if (listViewProblemFonts.Sorting == System.Windows.Forms.SortOrder.Ascending)
                listViewProblemFonts.Sorting = System.Windows.Forms.SortOrder.Descending;
            else
                listViewProblemFonts.Sorting = System.Windows.Forms.SortOrder.Ascending;
            listViewProblemFonts.Sort();

            // Set the ListViewItemSorter property to a new ListViewItemComparer.
            listViewProblemFonts.ListViewItemSorter =
                new ListViewItemComparer(e.Column, listViewProblemFonts.Sorting);
        }
        private void listViewProblemFonts_DoubleClick(object sender, EventArgs e)
        {
            // Open Windows Explorer in the folder where the font file lives, with the file's icon highlighted.
            try
            {
                // Uses the first selected row; MultiSelect is off, so there is at most one. Any
                // failure, including having no selected row, is swallowed.
                Process.Start("explorer.exe", "/select,\"" + listViewProblemFonts.SelectedItems[0].SubItems[kLocationColumn].Text + "\"");
            }
            catch (Exception)
            {
            }
        }
        private void buttonAdd_Click(object sender, EventArgs e)
        {
            // Sends the complete lists from the event data, not only the rows on screen.
            UICoreManager.Instance.AddCorruptFonts(data.Paths, data.LibraryIDs, data.SetIDs);
            DialogResult = DialogResult.OK;
            Close();
        }
        private void buttonDoNotAdd_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
        #endregion

        #region Generated records
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CorruptFontsDialog));
            this.labelCaption = new System.Windows.Forms.Label();
            this.listViewProblemFonts = new System.Windows.Forms.ListView();
            this.fontName = new System.Windows.Forms.ColumnHeader();
            this.reason = new System.Windows.Forms.ColumnHeader();
            this.path = new System.Windows.Forms.ColumnHeader();
            this.buttonAdd = new System.Windows.Forms.Button();
            this.buttonDoNotAdd = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelCaption
            // 
            resources.ApplyResources(this.labelCaption, "labelCaption");
            this.labelCaption.Name = "labelCaption";
            // 
            // listViewProblemFonts
            // 
            resources.ApplyResources(this.listViewProblemFonts, "listViewProblemFonts");
            this.listViewProblemFonts.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.fontName,
            this.reason,
            this.path});
            this.listViewProblemFonts.FullRowSelect = true;
            this.listViewProblemFonts.MultiSelect = false;
            this.listViewProblemFonts.Name = "listViewProblemFonts";
            this.listViewProblemFonts.ShowGroups = false;
            this.listViewProblemFonts.ShowItemToolTips = true;
            this.listViewProblemFonts.UseCompatibleStateImageBehavior = false;
            this.listViewProblemFonts.View = System.Windows.Forms.View.Details;
            this.listViewProblemFonts.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewProblemFonts_ColumnClick);
            this.listViewProblemFonts.DoubleClick += new System.EventHandler(this.listViewProblemFonts_DoubleClick);
            // 
            // fontName
            // 
            resources.ApplyResources(this.fontName, "fontName");
            // 
            // reason
            // 
            resources.ApplyResources(this.reason, "reason");
            // 
            // path
            // 
            resources.ApplyResources(this.path, "path");
            // 
            // buttonAdd
            // 
            resources.ApplyResources(this.buttonAdd, "buttonAdd");
            this.buttonAdd.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.UseVisualStyleBackColor = true;
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // buttonDoNotAdd
            // 
            resources.ApplyResources(this.buttonDoNotAdd, "buttonDoNotAdd");
            this.buttonDoNotAdd.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonDoNotAdd.Name = "buttonDoNotAdd";
            this.buttonDoNotAdd.UseVisualStyleBackColor = true;
            this.buttonDoNotAdd.Click += new System.EventHandler(this.buttonDoNotAdd_Click);
            // 
            // CorruptFontsDialog
            // 
            this.AcceptButton = this.buttonAdd;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.buttonDoNotAdd;
            this.ControlBox = false;
            this.Controls.Add(this.buttonDoNotAdd);
            this.Controls.Add(this.buttonAdd);
            this.Controls.Add(this.listViewProblemFonts);
            this.Controls.Add(this.labelCaption);
            this.Name = "CorruptFontsDialog";
            this.ResumeLayout(false);

        }
        #endregion
    }
    /// <summary>
    /// Implements the manual sorting of items by columns.
    /// </summary>
    class ListViewItemComparer : IComparer
    {
        private int columnIdx;
        private System.Windows.Forms.SortOrder order;
        
        #region Constructors
        public ListViewItemComparer(int column, System.Windows.Forms.SortOrder order)
        {
            columnIdx = column;
            this.order = order;
        }
        #endregion
        #region Public Methods
        public int Compare(object x, object y)
        {
            int result = -1;

            // Compares the column's sub-item text with String.Compare and negates the result for
            // Descending, so equal texts stay 0 in both directions.
            result = String.Compare(((ListViewItem)x).SubItems[columnIdx].Text,
                                           ((ListViewItem)y).SubItems[columnIdx].Text);
            if (order == System.Windows.Forms.SortOrder.Descending)
            {
                result = -result;
            }
            return result;
        }
        #endregion
    }
}
