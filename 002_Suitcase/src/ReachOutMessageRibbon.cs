/*
 * Banner that shows a message followed by a link. Clicking the link opens the stored URL in a
 * browser and sends an event through UICoreManager. The close button raises CloseButtonClicked and
 * sends its own event. Each message sets whether the banner can be dismissed through the close
 * button's visibility.
 */
using System;
using System.Windows.Forms;
using Quavavan.CoreServices;

namespace Suitcase
{
    //
    // A message banner with a link that shows up at the top of the list.
    //
    public partial class ReachOutMessageRibbon : UserControl
    {
        private string url;

        public delegate void CloseButtonClickedEvent();
        [System.ComponentModel.Browsable(true)]
        public event CloseButtonClickedEvent CloseButtonClicked = delegate { ; };

        public ReachOutMessageRibbon()
        {
            InitializeComponent();
        }

        public void SetMessage(string text, string linkText, string linkURL, bool connectMessage, bool dismissable, bool suitcaseDeadToMe)
        {
            this.messageLinkLabel.Text = text + " " + linkText;
            this.url = linkURL;
            this.closeButton.Visible = dismissable;
            // Only the link part is clickable: it starts at text.Length + 1, past the text and the
            // joining space, so text "Update" gives a start of 7.
            this.messageLinkLabel.LinkArea = new LinkArea(text.Length + 1, -1);
        }

        private void closeButton_Click(object sender, EventArgs e)
        {
            if (this.closeButton.Visible)
            {
                CloseButtonClicked();
                UICoreManager.Instance.SendPendoEvent("Native Client Upgrade Banner Close");
            }
        }

        private void messageLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Utilities.LaunchBrowser(this.url);
            UICoreManager.Instance.SendPendoEvent("Native Client Upgrade Banner Click");
            // Only a dismissable banner hides itself after its link is followed.
            if (this.closeButton.Visible)
            {
                this.Visible = false;
            }
        }
    }
}
