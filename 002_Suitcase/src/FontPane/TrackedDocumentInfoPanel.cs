/*
 * Shows a tracked document's details: a thumbnail next to a read-only text box. SetData builds
 * eight "Label: value" lines from the TrackedDocumentDO and stores the document. OnPaint then uses
 * that stored document to scale its thumbnail to the tile renderer's maximum size. SetData must
 * therefore run before the first paint.
 */
using System.IO;
using Suitcase.DataObjects;
using Suitcase.FontPane.TileView;
using System.Windows.Forms;
using System.Drawing;
using System.Text;
using Suitcase.Utils;

namespace Suitcase.FontPane
{
    public partial class TrackedDocumentInfoPanel : UserControl
    {
        TrackedDocumentDO doc;

        public TrackedDocumentInfoPanel()
        {
            InitializeComponent();
        }

        public void SetData(TrackedDocumentDO doc)
        {
            string dateCreated = string.Empty;
            string modifiedDate = string.Empty;
            string filename = string.Empty;
            string savedBy = string.Empty;
            string docType = string.Empty;
            string location = string.Empty;
            string numberOfFonts = string.Empty;

            // Splits the stored path, e.g. "C:\Docs\report.pdf" gives the name "report.pdf" and
            // the folder "C:\Docs".
            var name = Path.GetFileName(doc.Path);
            var folder = Path.GetDirectoryName(doc.Path);
            var sb = new StringBuilder();

            const string kInfoStringTemplate = "{0}: {1}";
            var tags = (doc.Tags.Count > 0 ? string.Join(", ", doc.Tags) : SuitcaseResources.None);

            // A year of 1 marks an unset date (the default DateTime), which is shown as the NA
            // resource instead of a timestamp.
            if (doc.DateCreated.Year > 1)
            {
                dateCreated = string.Format(kInfoStringTemplate, SuitcaseResources.DateCreated, doc.DateCreated.DateTimeDisplayString());
            }
            else
            {
                dateCreated = string.Format(kInfoStringTemplate, SuitcaseResources.DateCreated, SuitcaseResources.NA);
            }

            if (doc.DateLastModified.Year > 1)
            {
                modifiedDate = string.Format(kInfoStringTemplate, SuitcaseResources.LastModified, doc.DateLastModified.DateTimeDisplayString()); ;
            }
            else
            {
                modifiedDate = string.Format(kInfoStringTemplate, SuitcaseResources.LastModified, SuitcaseResources.NA);
            }
            filename = string.Format(kInfoStringTemplate, SuitcaseResources.Name, name);
            docType = string.Format(kInfoStringTemplate, SuitcaseResources.DocumentType, doc.DocType);
            numberOfFonts = string.Format(kInfoStringTemplate, SuitcaseResources.NumberOfFontsUsed, doc.FontCount);
            location = string.Format(kInfoStringTemplate, SuitcaseResources.Location, folder);
            savedBy = string.Format(kInfoStringTemplate, SuitcaseResources.SavedBy, doc.HostAppName);
            // Tags are joined with ", ", so ["A", "B"] becomes "A, B"; an empty tag list shows the
            // None resource.
            tags = string.Format(kInfoStringTemplate, SuitcaseResources.Tags, (doc.Tags.Count > 0 ? string.Join(", ", doc.Tags) : SuitcaseResources.None));

            // This order of appends sets the order of the lines in the text box.
            sb.AppendLine(filename)
              .AppendLine(docType)
              .AppendLine(savedBy)
              .AppendLine(dateCreated)
              .AppendLine(modifiedDate)
              .AppendLine(location)
              .AppendLine(numberOfFonts)
              .AppendLine(tags);

            this.infoText.Text = sb.ToString();
            this.docThumbnail.Image = doc.ThumbnailImage;
            this.doc = doc;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            var maximumThumbnailSize = new Size(TrackedDocumentTileRenderer.kThumbnailWidth, TrackedDocumentTileRenderer.kThumbnailHeight);
            // Fits the original image inside kThumbnailWidth by kThumbnailHeight.
            var calculatedImageSize = GraphicsUtils.GetImageThumbnailSize(doc.ThumbnailImage.Size, maximumThumbnailSize);
            if (docThumbnail.Size != calculatedImageSize)
            {
                // Always scales from the stored original image rather than the displayed one, so
                // repeated paints do not compound the resizing.
                docThumbnail.Image = GraphicsUtils.ResizeImage(doc.ThumbnailImage, calculatedImageSize);
            }

            base.OnPaint(e);
        }
    }
}
