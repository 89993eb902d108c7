/*
 * Creates an application set. When the library pane or the font column view has focus, it picks
 * one target library from the selection and lets the user choose an executable. It then checks the
 * file's binary type and asks UICoreManager to create a set named after the program. The events it
 * raises are created on first use by Init.
 */
#region Using directives

using System;
using System.IO;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;

using Quavavan.CoreServices;

using Win32;

using Suitcase.DataObjects;
using Suitcase.BaseControls;


using System.Linq;

#endregion

namespace Suitcase
{
	public class CreateAppSetMenuItem : BaseToolStripMenuItem
	{
		private GetFocusedControlEvent GetFocusedControlEvent;
		private GetFontContainersEvent GetFontContainersEvent;

		public CreateAppSetMenuItem()
		{
			Tag = EnablementManager.Action.CreateSet;

			// This call is required by the Windows Form Designer.
			InitializeComponent();
		}

		/// <summary>
		/// Initializes the Event system, if it's not already.
		/// </summary>
		private void Init()
		{
			// CreateAppSet calls Init before raising GetFocusedControlEvent; without it, that
			// field would still be null.
			if (GetFocusedControlEvent == null)
			{
				GetFocusedControlEvent = new GetFocusedControlEvent();
			}

			if (GetFontContainersEvent == null)
			{
				GetFontContainersEvent = new GetFontContainersEvent();
			}
		}

		public override void OnClick(InvokedBy method)
		{
			CreateAppSet();
		}

		protected void CreateAppSet()
		{
			Init();
			GetFocusedControlEventArgs lFocusedControlArgs = new GetFocusedControlEventArgs();
			GetFocusedControlEvent.OnEvent(this, lFocusedControlArgs);
			FocusedControlEnum lFocusedControl = lFocusedControlArgs.FocusedControl;

			// Focus on any other control makes the command do nothing.
			switch (lFocusedControl)
			{
				case FocusedControlEnum.LibraryPane:
				case FocusedControlEnum.FontColumnViewPane:
					int libraryID = GetSelectedLibraryID();

					// Zero means no single library could be found, so no dialog is shown.
					if (libraryID != 0)
					{
						OpenFileDialog dlg = new OpenFileDialog();

						dlg.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
						dlg.Filter = String.Format("{0} (*.exe)|*.exe|{1} (*.*)|*.*",
							SuitcaseResources.ApplicationFile,
							SuitcaseResources.AddFontsFilterAllFiles);
						dlg.Title = SuitcaseResources.SelectApp;
						DialogResult result = dlg.ShowDialog();
						if (result == DialogResult.OK)
						{
							String appPath = dlg.FileName;
							uint binaryType;
							// If GetBinaryType fails, for example because the file is not
							// executable, the command ends without a message.
							if (PInvoke.GetBinaryType(appPath, out binaryType))
							{
								// Only type 0 is accepted; a 64-bit executable, for example,
								// reports a nonzero type and is turned away here.
								if (binaryType != 0)
								{
									// not an x86 app
									MessageBox.Show(SuitcaseResources.ErrorApplicationNotSupported,
										SuitcaseResources.ErrorApplicationNotSupportedTitle,
										MessageBoxButtons.OK, MessageBoxIcon.Error);
									return;
								}

								String appName = System.Diagnostics.FileVersionInfo.GetVersionInfo(appPath).ProductName;

								// Falls back to the file name, such as "tool.exe", when the
								// version resource has no product name.
								if (string.IsNullOrEmpty(appName))
								{
									appName = Path.GetFileName(appPath);
								}
								UICoreManager.Instance.CreateAppSet(libraryID, appName, appPath);
							}
						}
					}

					break;
			}
		}

		/// <summary>
		/// Exactly one selected library that allows set changes is used as the target. With none,
		/// the parent library of the first such selected set is used. Two or more such libraries
		/// give 0, so selecting libraries A and B shows no dialog.
		/// </summary>
		private int GetSelectedLibraryID()
		{
			List<int> lContainerIDs = SelectionManager.Instance.SelectedLibraries.Where(f => f.CanModifySets).Select(f => f.ID).ToList();
			int libraryID = 0;
			if (lContainerIDs.Count == 1)
			{
				libraryID = lContainerIDs.First();
			}
			else if (lContainerIDs.Count == 0)
			{
				BaseDO firstSet = SelectionManager.Instance.SelectedSets.Where(f => f.CanModifySets).ToList().FirstOrDefault();
				if (firstSet != null && firstSet.ParentLibrary != null)
				{
					libraryID = firstSet.ParentLibrary.ID;
				}
			}
			return libraryID;
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            ComponentResourceManager resources = new ComponentResourceManager(typeof(CreateAppSetMenuItem));
            resources.ApplyResources(this, "$this");
		}
		#endregion
	}
}
