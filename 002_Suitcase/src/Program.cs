/*
 * Keeps the process-wide MainApplication and MainFrame in static fields. Startup code assigns the
 * frame before calling Init, which creates and initializes a new MainApplication.
 */
using System.Windows.Forms;

using Suitcase.UICoreInterface;

namespace Suitcase
{
    internal static class Program
    {
        public static MainApplication MainApplication
        {
            get { return theApplication; }
        }

        public static MainFrame TheMainFrame
        {
            get { return theMainFrame; }
            set { theMainFrame = value; }
        }

        public static void Init()
        {
            theApplication = new MainApplication();
            theApplication.Init();
        }

        static MainApplication theApplication;
        static MainFrame theMainFrame;
    }
}
