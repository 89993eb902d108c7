/*
 * Shows details for one font: a read-only block of its properties, a tree of supported languages
 * with their variants, and an editable comment that is saved back as it changes. FillFontInfo is
 * the entry point; it reloads the comment and asks for languages only when the font ID differs
 * from the one shown, but rebuilds the property text on every call. Language results are handled
 * by OnGetFontSupportedLanguagesResponse, which rebuilds the tree. The ignoreCommentChanges flag,
 * shared by FillFontInfo and SaveComment, keeps comment text set from code from being saved as a
 * user edit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Suitcase.BaseControls;
using Suitcase.DataObjects;
using Suitcase.FontPane.FontDetails;
using System.Text;

namespace Suitcase.FontPane {
    public partial class FontInfoPane : DetailsPanelBase {
        /// <summary>
        /// The font currently shown; null until the first FillFontInfo call, and SaveComment does
        /// nothing while it is null.
        /// </summary>
        private FontInfoDO fontInfo;
        private bool ignoreCommentChanges;
        private AutoListener<GetFontSupportedLanguagesResultsEventArgs> GetFontLanguagesEventListener;

        public FontInfoPane() {
            InitializeComponent();

            this.commentLabel.Text = SuitcaseResources.CommentLabel;
            this.fontInfoLabel.Text = SuitcaseResources.fontInfoLabel;
            this.languagesLabel.Text = SuitcaseResources.languagesLabel;

            // Hooks OnGetFontSupportedLanguagesResponse up to receive the language results that
            // FillSupportedLanguages requests.
            this.GetFontLanguagesEventListener = new AutoListener<GetFontSupportedLanguagesResultsEventArgs>(OnGetFontSupportedLanguagesResponse);

            this.commentLabel.ForeColor = SuitcaseColors.BlackText;
            this.fontInfoLabel.ForeColor = SuitcaseColors.BlackText;
            this.languagesLabel.ForeColor = SuitcaseColors.BlackText;
        }

        /// <summary>
        /// info must not be null, since its ID is read here; calling again with the same ID keeps
        /// the comment and language tree and only refreshes the property text.
        /// </summary>
        public void FillFontInfo(FontInfoDO info) {
            //
            // The following is intended to be a performance optimization.
            // Basically, when this method is called with the SAME font, we want to limit
            // what gets done (e.g. don't re-get comments).
            //
            if (fontInfo == null || (fontInfo.ID != info.ID)) {
                // At this point fontInfo still refers to the previous font, so without the flag
                // the TextChanged handler would save the new font's comment onto the old one.
                ignoreCommentChanges = true;
                commentTextBox.Text = info.Comment;
                ignoreCommentChanges = false;

                fontInfo = info;           // fontInfo manually must contain comment
                // Copying the box text back makes fontInfo.Comment match the box exactly; a null
                // comment becomes an empty string, so the next TextChanged comparison does not see
                // a difference and save it.
                fontInfo.Comment = commentTextBox.Text;

                FillSupportedLanguages();
            }
            this.SetInfo(info);
        }

        /// <summary>
        /// Requires fontInfo to be set; the tree is cleared first so the previous font's languages
        /// do not stay visible.
        /// </summary>
        public void FillSupportedLanguages() {
            this.languagesTreeView.Nodes.Clear();
            UICoreManager.Instance.GetFontSupportedLanguages(this.fontInfo.ID);
        }

        private void SetInfo(FontInfoDO info) {

            // A count of exactly 1 picks the singular label; 0 or several pick the plural, and 0
            // also shows None as the value, e.g. Styles ["Bold", "Italic"] gives the plural label
            // with "Bold, Italic".
            var stylesLabel = (info.Styles.Count == 1) ? SuitcaseResources.FontInfoStyle : SuitcaseResources.FontInfoStyles;
            var stylesValue = (info.Styles.Count == 0) ? SuitcaseResources.None : GetCommafiedList(info.Styles);

            var librariesLabel = (info.Libraries.Count == 1) ? SuitcaseResources.FontInfoLibrary : SuitcaseResources.FontInfoLibraries;
            var librariesValue = (info.Libraries.Count == 0) ? SuitcaseResources.None : GetCommafiedList(info.Libraries);

            var tagsLabel = (info.Tags.Count == 1) ? SuitcaseResources.FontInfoTag : SuitcaseResources.FontInfoTags;
            var tagsValue = (info.Tags.Count == 0) ? SuitcaseResources.None : GetCommafiedList(info.Tags);

            var builder = new StringBuilder();
            builder.AppendLine(SuitcaseResources.FontInfoName + ": " + info.DisplayName);
            builder.AppendLine(SuitcaseResources.FontInfoPostcriptName + ": " + info.PostscriptName);
            builder.AppendLine(SuitcaseResources.FontInfoFamily + ": " + info.Family);
            builder.AppendLine(stylesLabel + ": " + stylesValue);
            builder.AppendLine(SuitcaseResources.FontInfoClassification + ": " + info.Classification);
            builder.AppendLine(SuitcaseResources.FontInfoType + ": " + info.FontType);
            builder.AppendLine(SuitcaseResources.FontInfoVersion + ": " + info.Version);
            builder.AppendLine(SuitcaseResources.FontInfoFontSense + ": " + info.FontSense.ToString());
            builder.AppendLine(SuitcaseResources.FontInfoFoundry + ": " + info.Foundry);
            builder.AppendLine(librariesLabel + ": " + librariesValue);
            builder.AppendLine(tagsLabel + ": " + tagsValue);
            builder.AppendLine(SuitcaseResources.Location + ": " + info.Path);

            this.infoTextBox.Text = builder.ToString();
        }

        /// <summary>
        /// Each variant becomes a childless leaf; an empty Variants list gives a language node with
        /// no children.
        /// </summary>
        IList<TreeNode> CreateLanguageVariantTreeNodes(Language language) {
            List<TreeNode> variantNodes = new List<TreeNode>();

            foreach (string variant in language.Variants) {
                TreeNode variantNode = new TreeNode(variant);
                variantNodes.Add(variantNode);
            }

            return variantNodes;
        }

        void OnGetFontSupportedLanguagesResponse(object sender, GetFontSupportedLanguagesResultsEventArgs e) {
            this.languagesTreeView.Nodes.Clear();
            // Null data or an empty language list leaves a single None node instead of an empty
            // tree.
            if ((e.Data != null) && (e.Data.Languages.Count > 0)) {

                foreach (Language language in e.Data.Languages) {
                    IList<TreeNode> variantNodes = CreateLanguageVariantTreeNodes(language);
                    TreeNode languageNode = new TreeNode(language.Name, variantNodes.ToArray());
                    this.languagesTreeView.Nodes.Add(languageNode);
                }
            } else {
                TreeNode noneNode = new TreeNode(SuitcaseResources.None);
                this.languagesTreeView.Nodes.Add(noneNode);
            }
        }

        /// <summary>
        /// Puts ", " between items but not after the last: ["A", "B", "C"] gives "A, B, C", ["A"]
        /// gives "A", and an empty list gives an empty string.
        /// </summary>
        private string GetCommafiedList(List<string> list) {
            string value = string.Empty;
            for (int i = 0; i < list.Count; i++) {
                string comma = ((i + 1) == list.Count) ? string.Empty : ", ";
                value += list[i] + comma;
            }

            return value;
        }

        #region Comment handling

        private void commentTextBox_TextChanged(object sender, EventArgs e) {
            SaveComment();
        }

        private void SaveComment() {
            // Saves only when the change came from the user, a font is loaded, and the text really
            // differs, so each edit that changes the text causes a save call.
            if (!ignoreCommentChanges && (fontInfo != null) && (fontInfo.Comment != commentTextBox.Text)) {
                fontInfo.Comment = commentTextBox.Text;
                UICoreManager.Instance.SaveCommentText(fontInfo);
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Ctrl+A selects the whole read-only property text.
        /// </summary>
        private void fontInfoList_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e) {
            HandleNavigationKeys(e.KeyCode);
            if (e.Control && e.KeyCode == Keys.A) {
                infoTextBox.SelectAll();
            }
        }

        private void commentTextBox_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e) {
            HandleNavigationKeys(e.KeyCode);
            if (e.Control && e.KeyCode == Keys.A) {
                commentTextBox.SelectAll();
            }
        }

        /// <summary>
        /// Cancelling every selection keeps nodes from being selected by mouse or keyboard.
        /// </summary>
        private void languages_BeforeSelect(object sender, TreeViewCancelEventArgs e) {
            // Avoid selecting tree nodes since the highlight color is ugly.
            e.Cancel = true;
        }

        private void languages_MouseDown(object sender, MouseEventArgs e) {
            // Dirty hack to erase lingering tree view node selection when we are avoiding highlight.
            TreeNode oldSelectedNode = this.languagesTreeView.GetNodeAt(e.Location);
            // GetNodeAt gives null when the click is not on a node; otherwise that node is reset
            // to the tree's own colors.
            if (oldSelectedNode != null) {
                oldSelectedNode.BackColor = this.languagesTreeView.BackColor;
                oldSelectedNode.ForeColor = this.languagesTreeView.ForeColor;
            }
        }
        #endregion
    }
}
