using System;
using System.IO;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Suitcase
{
    /// <summary>
    ///    Provides an Add Fonts dialog, which mimics the Windows Open File Dialog,
    ///    but provides a more powerful filtering mechanism. For example it allows for
    ///    added font filtering by item name or file name.
    /// </summary>
    public class AddFontsDialog : IDisposable, IAddFontsDialog
    {
        private const string RegKey_FileExtensionsSetting = @"HKEY_CURRENT_USER\Software\Microsoft\Windows\CurrentVersion\Explorer\Advanced";
        private const string RegValue_FileExtensionsSetting = "HideFileExt";

        /// <summary>
        ///    The Windows API listview class name.
        /// </summary>
        private const string kListViewWindowClassname = "SHELLDLL_DefView";

        /// <summary>
        ///    Maximum characters in a file path.
        /// </summary>
        private const int MAX_PATH = 260;

        AutoListener<GetFontDisplayNamesResultsEventArgs> GetFontDisplayNamesListener;

        /// <summary>
        ///    Control ids on the Windows Open File dialog.
        /// </summary>
        private const int OPEN_BUTTON_ID = 1;
        private const int LISTVIEW_ID = 1;
        private const int CANCEL_BUTTON_ID = 2;
        private const int READONLY_CHECKBOX_ID = 1040;
        private const int FILETYPE_LABEL_ID = 1089;
        private const int FILENAME_COMBO_ID = 1142;
        private const int FILETYPE_COMBO_ID = 1136;

        /// <summary>
        ///    Spacing between our controls and the controls they are placed under.
        /// </summary>
        private const int BUTTON_MARGIN = 3;
        private const int COMBO_MARGIN = 5;

        /// <summary>
        ///    Windows API values.
        /// </summary>
        private const int WH_CALLWNDPROC = 4;
        private const int LVM_GETNEXTITEM = 4108;
        private const int LVM_GETSELECTEDCOUNT = 4146;
        private const int LVM_GETITEMTEXT = 4171;
        private const int LVNI_SELECTED = 2;
        private const uint LVIF_TEXT = 1;
        private const int CDM_GETFOLDERPATH = 1126;
        private const int BM_CLICK = 245;
        private const uint RDW_INVALIDATE = 1;
        private const int OFN_ENABLETEMPLATEHANDLE = 128;
        private const int SW_HIDE = 0;

        /// <summary>
        ///    The file extension types that are handled by the dialog.
        /// </summary>
        private string TrueTypeFileExtension { get { return ".ttf"; } }
        private string TrueTypeCollectionFileExtension { get { return ".ttc"; } }
        private string OpenTypeFileExtension { get { return ".otf"; } }
        private string PostScriptScreenFileExtension { get { return ".pfm"; } }
        private string PostScriptPrinterFileExtension { get { return ".pfb"; } }

        /// <summary>
        ///    Contains the file path(s) of added fonts.
        /// </summary>
        public List<string> SelectedPaths { get; private set; }

        public bool DisplayFontNames { get; private set; }

        /// <summary>
        ///    Dictionary of fonts currently in view.  Key = filename, value = FontNameItem.
        /// </summary>
        Dictionary<string, FontNameItem> currentFiles = new Dictionary<string, FontNameItem>();

        /// <summary>
        ///    Cache of already retrieved font display names. Key = FontDisplayName, Value = filename.
        /// </summary>
        Dictionary<string, string> currentFonts = new Dictionary<string, string>();

        /// <summary>
        ///    Set of fonts not in cache currently being retrieved.
        /// </summary>
        ISet<string> pendingFontNames = new HashSet<string>();

        /// <summary>
        ///    Part of the windows open file dialog hooking mechanism: contains the C++ structure
        ///    for the dialog.
        /// </summary>
        private Win32.OpenFileName openFileName;

        /// <summary>
        ///    Hook procedure that watches the messages sent to the list view.
        /// </summary>
        private static Win32.HookProc ListHookProc;

        /// <summary>
        ///    Part of the windows open file dialog hooking mechanism: once our hook is in place, this is
        ///    the function that handles registered window messages.
        /// </summary>
        private Win32.OpenFileHookProc OpenFileHookProc;

        /// <summary>
        ///    Button placed below the Cancel button of the Windows Open File dialog, with a label
        ///    of "Add". Clicking this button closes the Open File dialog with an OK result.
        /// </summary>
        private Button addButton = new Button();

        /// <summary>
        ///    Controls How Fonts displayed in the list view.
        /// </summary>
        private Label labelFontName = new Label();

        /// <summary>
        ///    Combo box control that switches between Filename and Font Name.
        /// </summary>
        private ComboBox comboFontName = new ComboBox();
        private ShellControl shellCtrl=null;

        /// <summary>
        ///    Part of the windows open file dialog hooking mechanism: pointer to unmanaged memory created in
        ///    BuildDialogTemplate.
        /// </summary>
        private IntPtr dialogTemplate = IntPtr.Zero;

        /// <summary>
        ///    Part of the windows open file dialog hooking mechanism: pointer to unmanaged memory
        ///    for dialog title.
        /// </summary>
        private IntPtr dialogTitleBuffer = IntPtr.Zero;

        /// <summary>
        ///    Part of the windows open file dialog hooking mechanism: pointer to unmanaged memory
        ///    for file name.
        /// </summary>
        private IntPtr fileNameBuffer = IntPtr.Zero;

        /// <summary>
        ///    Part of the windows open file dialog hooking mechanism: pointer to unmanaged memory
        ///    for file title.
        /// </summary>
        private IntPtr fileTitleBuffer = IntPtr.Zero;

        /// <summary>
        ///    The handle to the Windows Open File dialog window (the parent of the listview and
        ///    the button "children").
        /// </summary>
        private IntPtr hDialog = IntPtr.Zero;

        /// <summary>
        ///    The handle to the ShDefView window, the parent of the listview itself.
        /// </summary>
        private IntPtr hShDefView = IntPtr.Zero;
        private IntPtr hListView = IntPtr.Zero;
        private IntPtr hOpen = IntPtr.Zero;
        private IntPtr hCancel = IntPtr.Zero;
        /// <summary>
        /// -1 marks "no hook installed"; UnregisterEvents resets it to -1 so the hook is removed at
        /// most once between destroy and dispose.
        /// </summary>
        private int hHook = -1;

        /// <summary>
        ///    The current folder.
        /// </summary>
        private string currentDirectory = string.Empty;

        /// <summary>
        ///    The result of the dialog: OK, Cancel, etc.
        /// </summary>
        private DialogResult result = DialogResult.Cancel;

        /// <summary>
        ///    If this is greater than zero, we have actually changed folders, updated settings.
        /// </summary>
        int numFolderChanges;

        /// <summary>
        ///    Class constructor.
        /// </summary>
        /// <param name="parentWnd">Parent window, can be the main Suitcase window handle or a dialog window handle.</param>
        public AddFontsDialog(IntPtr parentWnd)
        {
            InitDialogTemplate(parentWnd);

            InitAddButton();
            InitLabel();
            InitComboBox();

            numFolderChanges = 0;

            SelectedPaths = new List<string>();
        }

        /// <summary>
        ///    Used to determine the font display name of a given file. If it is not found in the cache,
        ///    simply return the file name.
        /// </summary>
        public string GetFontDisplayName(string fileName)
        {
            if (currentFiles.ContainsKey(fileName))
            {
                return currentFiles[fileName].FontName;
            }
            return fileName;
        }

        /// <summary>
        ///	    Returns the pointer to the display font name of a given file.   If it is not found in the cache,
        /// 	queue up an async process to retrieve the font's display name. This is called in the
        ///     message loop of the Add Fonts dialog and simply returns IntPtr.Zero if it is not found in the cache.
        /// </summary>
        public IntPtr GetFontDisplayNamePtr(string fileName)
        {
            if (currentFiles.ContainsKey(fileName))
            {
                return currentFiles[fileName].FontNamePtr;
            }

            AsyncGetFontDisplayName(fileName);

            return IntPtr.Zero;
        }

        #region IDisposable Members
        /// <summary>
        ///		Call to destroy the unmanaged resources (memory allocated).
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        ///		If Dispose never gets called, we want to ensure that the garbage
        ///     collector cleans up our unmanaged memory.
        /// </summary>
        ~AddFontsDialog()
        {
            Dispose(false);
        }
        #endregion

        /// <summary>
        ///    Opens the standard Windows Open File dialog but hooks it so we can more
        ///    easily filter font files.
        /// </summary>
        /// <returns>OK when fonts were selected, otherwise Cancel.</returns>
        public DialogResult Show()
        {
            // The current value is read before anything is changed so that it can be written back
            // afterwards.
            object currValue = Microsoft.Win32.Registry.GetValue(RegKey_FileExtensionsSetting, RegValue_FileExtensionsSetting, 0);

            result = DialogResult.Cancel;

            // Showing file extensions is forced on while the dialog is open, so the list view text
            // carries extensions; the user's setting read above is restored in the finally block
            // even if the dialog throws.
            Microsoft.Win32.Registry.SetValue(RegKey_FileExtensionsSetting, RegValue_FileExtensionsSetting, 0, Microsoft.Win32.RegistryValueKind.DWord);

            try
            {
                // This call blocks until the dialog closes; result is set meanwhile by OnFileOK or
                // by the Add button handler.
                Win32.PInvoke.GetOpenFileName(ref openFileName);
            }
            finally
            {
				Microsoft.Win32.Registry.SetValue(RegKey_FileExtensionsSetting, RegValue_FileExtensionsSetting, currValue, Microsoft.Win32.RegistryValueKind.DWord);
			}
            
            return result;
        }

        /// <summary>
        ///	    Given a file name, return the file's font type. File extensions include
        ///    pfm, pfb, otf, ttf, and ttc. The type is determined by the file extension.
        /// </summary>
        /// <param name="fileName">The current font file name.</param>
        public FontFileType GetFileType(string fileName)
        {
            string lowerName = fileName.ToLower();

            if (lowerName.EndsWith(TrueTypeFileExtension))
            {
                return FontFileType.TrueType;
            }

            if (lowerName.EndsWith(OpenTypeFileExtension))
            {
                return FontFileType.OpenType;
            }

            if (lowerName.EndsWith(PostScriptPrinterFileExtension) || lowerName.EndsWith(PostScriptScreenFileExtension))
            {
                return FontFileType.PostScript;
            }

            if (lowerName.EndsWith(TrueTypeCollectionFileExtension))
            {
                return FontFileType.TrueTypeCollection;
            }

            return FontFileType.None;
        }

        /// <summary>
        ///		Using a listview item index, find out if this item is selected, so we can easily
        ///     determine which list view items have been selected.
        /// </summary>
        /// <param name="index">Listview item index.</param>
        public bool IsItemSelected(int index)
        {
            bool isSelected = false;
            int nextIndex = GetNextSelectedItemIndex(); // Start at beginning.

            // LVM_GETNEXTITEM returns -1 when no selected item follows the start index, which ends
            // the loop.
            while (nextIndex != -1)
            {
                // Don't call the next item before you check the item at hand,
                // otherwise, index out of range issues.
                int thisIndex = nextIndex;
                nextIndex = GetNextSelectedItemIndex(thisIndex);

                if (thisIndex == index)
                {
                    isSelected = true;
                    break;
                }

                else if (nextIndex == 0 && thisIndex == 0)
                {
                    break;
                }
            }

            return isSelected;
        }

        /// <summary>
        ///		Given a visual item index, find the specific file name associated.
        /// </summary>
        /// <param name="index">Listview visual indext.</param>
        /// <param name="listDisplaysFontNames">The font type specified in the combo box.</param>
        public string GetItemFileName(int index, bool listDisplaysFontNames)
        {
            /*
             *    Unfortunately we pulled the font dispaly names and filenames into a hash to avoid any out of bounds array
             *    exceptions, but for rapid scrolls through the dialog, we have no catch-up mechanism to ensure some
             *    file name don't fall into the invalid void. Go through this method to get the file name.
             */

            Win32.LV_ITEM lvItem = new Win32.LV_ITEM();

            IntPtr hMem = Marshal.AllocHGlobal(Marshal.SizeOf(lvItem));

            string fileName = string.Empty;
            string displayFontName = string.Empty;

            lvItem.mask = LVIF_TEXT;
            // cchTextMax counts characters while the buffer below is sized in bytes; two bytes per
            // UTF-16 character gives 520 bytes for 260 characters.
            lvItem.cchTextMax = MAX_PATH;
            lvItem.iItem = index;
            lvItem.iSubItem = 0;
            lvItem.pszText = Marshal.AllocHGlobal(MAX_PATH * 2); // Buffer of char*2
            ZeroHGlobal(lvItem.pszText, MAX_PATH * 2);

            Marshal.StructureToPtr(lvItem, hMem, false);

            // Get file name at current index.
            Win32.PInvoke.SendMessage(hListView, LVM_GETITEMTEXT, IntPtr.Zero, hMem);
            displayFontName = Marshal.PtrToStringAuto(lvItem.pszText);

            fileName = displayFontName;
            // In font-name view the list shows display names, so the name is mapped back to its
            // file through the cache; a name that is not cached is used as it stands.
            if (listDisplaysFontNames && currentFonts.ContainsKey(displayFontName))
            {
                fileName = currentFonts[displayFontName];
            }

            fileName = GetFullFileName(fileName);

            Marshal.FreeHGlobal(lvItem.pszText);
            Marshal.FreeHGlobal(hMem);

            return fileName;
        }

        /// <summary>
        ///		Given a file name, find the full path name of the file, and the extension since the
        ///     default setting in the Windows Open File dialog is to suppress the file extension.
        /// </summary>
        /// <param name="fileName">A file name.</param>
        public string GetFullFileName(string fileName)
        {
            // The .pfb extension is not in this list, so a bare name is never completed to a .pfb
            // file.
            string[] exts = new string[]
            {
                TrueTypeFileExtension, OpenTypeFileExtension, PostScriptScreenFileExtension, TrueTypeCollectionFileExtension
            };

            // Extensions are tried only when the plain name does not exist and has no dot; the
            // order of the array decides which file wins when several share one base name.
            if (!File.Exists(Path.Combine(currentDirectory, fileName)) && !fileName.Contains("."))
            {
                foreach(string ext in exts)
                {
                    if (File.Exists(Path.Combine(currentDirectory, fileName + ext)))
                    {
                        fileName = string.Format("{0}{1}", fileName, ext);
                        break;
                    }
                }
            }

            return fileName;
        }

        /// <summary>
        ///		Hooks the Windows Open File dialog, allow us to more easily filter/process
        ///     selected font files.
        /// </summary>
        /// <param name="parentWnd">The window handle that will be the parent of the Windows Open File dialog.</param>
        private void InitDialogTemplate(IntPtr parentWnd)
        {
            UnicodeEncoding encoding = new UnicodeEncoding();

            string initialDirectory = Properties.Settings.Default.AddFontsDialog_InitialDir;

            byte[] zeroBytes = encoding.GetBytes(string.Empty);

            string allFontsFilterString =
                SuitcaseResources.AddFontsFilterAll + " (*.pfm;*.otf;*.ttf;*.ttc)\0*.pfm;*.otf;*.ttf;*.ttc\0" +
                SuitcaseResources.AddFontsFilterPostScript + " (*.pfm)\0*.pfm\0" +
                SuitcaseResources.AddFontsFilterOpenType + " (*.otf)\0*.otf\0" +
                SuitcaseResources.AddFontsFilterTrueType + " (*.ttf)\0*.ttf\0" +
                SuitcaseResources.AddFontsFilterTrueTypeCollection + " (*.ttc)\0*.ttc\0" +
                SuitcaseResources.AddFontsFilterAllFiles + " (*.*)\0*.*\0\0";

            dialogTitleBuffer = Marshal.StringToHGlobalUni(SuitcaseResources.AddFontsDialogTitle);

            fileNameBuffer = AllocHGlobal(MAX_PATH * 2);
            fileTitleBuffer = AllocHGlobal(MAX_PATH * 2);

            DisplayFontNames = Properties.Settings.Default.AddFontsDialog_ShowFontNames;
            GetFontDisplayNamesListener = new AutoListener<GetFontDisplayNamesResultsEventArgs>(OnUpdateFontDisplayNames);

            ZeroHGlobal(fileNameBuffer, MAX_PATH * 2);
            ZeroHGlobal(fileTitleBuffer, MAX_PATH * 2);

            // BuildDialogTemplate sets hInstance and adds a flag bit, so it must run before
            // openFileName is filled in and before Show is called.
            BuildDialogTemplate();

            openFileName.hwndOwner = parentWnd;
            openFileName.lStructSize = Marshal.SizeOf(openFileName);
            openFileName.lpstrTitle = dialogTitleBuffer;
            openFileName.lpstrFile = fileNameBuffer;
            openFileName.nMaxFile = MAX_PATH;
            openFileName.lpstrDefExt = Marshal.StringToCoTaskMemUni(string.Empty);
            openFileName.lpstrFileTitle = IntPtr.Zero;
            openFileName.nMaxFileTitle = 0;
            openFileName.lpstrFilter = Marshal.StringToCoTaskMemUni(allFontsFilterString);
            // The OFN flags are passed as a single literal; OFN_ENABLETEMPLATEHANDLE is OR-ed in
            // later by BuildDialogTemplate, so this assignment has to come before that call.
            openFileName.Flags = 0x00C81A20;    //  OFN flags
            // The delegate is kept in a field so it is not garbage collected while native code
            // still holds the hook pointer.
            OpenFileHookProc = new Win32.OpenFileHookProc(HandleOpenFileDialogMessages);
            openFileName.lpfnHook = OpenFileHookProc;
            openFileName.lpstrInitialDir = initialDirectory == string.Empty
                                           ? IntPtr.Zero
                                           : Marshal.StringToCoTaskMemUni(initialDirectory);

            Marshal.Copy(zeroBytes, 0, fileNameBuffer, zeroBytes.Length);

            // Hook list view messages into our code.
            ListHookProc = new Win32.HookProc(HandleListViewMessages);
            // hHook remains -1 until this call succeeds; UnregisterEvents uses -1 to mean there is
            // no hook to remove.
            hHook = Win32.PInvoke.SetWindowsHookEx(WH_CALLWNDPROC, ListHookProc, IntPtr.Zero, Win32.PInvoke.GetCurrentThreadId());
        }

        private void InitAddButton()
        {
            addButton.Size = new System.Drawing.Size(10, 10);        // Initially any explicit setting works.
            addButton.Name = "selectButton";
            addButton.Text = SuitcaseResources.AddFontsAddButtonText;
            addButton.Click += new System.EventHandler(this.selectButton_Click);
        }

		
        private void InitComboBox()
        {
            comboFontName.Items.Add(new FontTypeComboBoxItem(false));
            comboFontName.Items.Add(new FontTypeComboBoxItem(true));

            comboFontName.Size = new System.Drawing.Size(10, 10);       // Must initialize to some non-zero size.
            comboFontName.Name = "comboFontName";
            comboFontName.SelectedIndexChanged += new System.EventHandler(this.comboFontName_SelectedIndexChanged);
            comboFontName.DropDownStyle = ComboBoxStyle.DropDownList;
            comboFontName.SelectedItem = DisplayFontNames ? comboFontName.Items[1] : comboFontName.Items[0];
        }

        private void InitLabel()
        {
            labelFontName.Size = new System.Drawing.Size(10, 10);       // Must initialize to some non-zero size.
            labelFontName.Name = "labelFontName";
            labelFontName.Text = SuitcaseResources.AddFontsViewByComboLabel;
            labelFontName.TextAlign = ContentAlignment.MiddleLeft;
        }

        private void AsyncGetFontDisplayName(string file)
        {
            FileInfo finfo = new FileInfo(file);

            if (GetFileType(finfo.Name) != FontFileType.None)
            {
                // The path is built from currentDirectory and the file name passed in, and it keys
                // pendingFontNames so the same file is not requested twice while a lookup is still
                // running.
                string fullPath = currentDirectory + Path.DirectorySeparatorChar + file;

                if (!pendingFontNames.Contains(fullPath))
                {
                    List<string> fileNamesToGet = new List<string>();
                    fileNamesToGet.Add(fullPath); // List with one elt.
                    pendingFontNames.Add(fullPath);
                    UICoreManager.Instance.GetFontDisplayNames(fileNamesToGet);
                }
            }
        }

        /// <summary>
        /// DisplayNames is indexed in step with FilePaths, so the two lists must have the same
        /// order and length.
        /// </summary>
        private void OnUpdateFontDisplayNames(object sender, GetFontDisplayNamesResultsEventArgs args)
        {
            // Cache the display names of all the fonts retrieved.
            int resultIndex = 0;

            foreach (string fontFilePath in args.Data.FilePaths)
            {
                string fontName = args.Data.DisplayNames[resultIndex++];

                FileInfo finfo = new FileInfo(fontFilePath);

                // Both caches are keyed by bare names, so two files whose fonts share one display
                // name overwrite each other in currentFonts.
                currentFonts[fontName] = finfo.Name;
                // Replacing an existing entry here does not dispose the old FontNameItem, and
                // neither does the Clear in OnFolderChange.
                currentFiles[finfo.Name] = new FontNameItem(fontName);

                pendingFontNames.Remove(fontFilePath);
            }

            // Force repaint of all list view items.
            Win32.PInvoke.RedrawWindow(hListView, IntPtr.Zero, IntPtr.Zero, RDW_INVALIDATE);
        }

        /// <summary>
        ///    Modifies the template of the standard Windows Open File dialog to allow for the font controls.
        /// </summary>
        private void BuildDialogTemplate()
        {
            Win32.DlgTemplate template = new Win32.DlgTemplate();

            // The template is all zeros as created; it is copied to unmanaged memory and must
            // outlive the dialog, and Dispose frees it.
            dialogTemplate = Marshal.AllocHGlobal(Marshal.SizeOf(template));
            Marshal.StructureToPtr(template, dialogTemplate, true);

            openFileName.hInstance = dialogTemplate;
            openFileName.Flags |= OFN_ENABLETEMPLATEHANDLE;
        }

        /// <summary>
        ///    Dialog WM_INIT handler for the group boxes and label on our Open File dialog.
        /// </summary>
        /// <param name="hWnd">The dialog window handle.</param>
        private void InitDialog(IntPtr hWnd)
        {
            // With a hook procedure the hWnd received is the child dialog of the open-file window,
            // so the real dialog and its buttons are reached through its parent.
            hDialog = Win32.PInvoke.GetParent(hWnd);
            hOpen = Win32.PInvoke.GetDlgItem(hDialog, (short)OPEN_BUTTON_ID);
            hCancel = Win32.PInvoke.GetDlgItem(hDialog, (short)CANCEL_BUTTON_ID);

            // Reparenting the WinForms controls into the native dialog makes them live children of
            // it; their handles are created on first access here.
            Win32.PInvoke.SetParent(addButton.Handle, hDialog);
            Win32.PInvoke.SetParent(labelFontName.Handle, hDialog);
            Win32.PInvoke.SetParent(comboFontName.Handle, hDialog);

            // No readonly checkbox, we could have used readonly to determine if Font Preview dialog.
            Win32.PInvoke.ShowWindow(Win32.PInvoke.GetDlgItem(hDialog, (short)READONLY_CHECKBOX_ID),
                                     SW_HIDE);
        }

        /// <summary>
        ///    Called when dialog initialization is complete.
        /// </summary>
        private void OnInitDone()
        {
            /*
             *    We can't be sure the items are selected correctly here, but we do the best
             *    job we can: disable the Open button if we don't have at least one item
             *    selected.
             */

            FindAndResizePanels();

            Win32.PInvoke.EnableWindow(hOpen, false);
            addButton.Enabled = false;

            if (GetSelectionCount() > 0)
            {
                Win32.PInvoke.EnableWindow(hOpen, true);
                addButton.Enabled = true;
            }

            else
            {
                Win32.PInvoke.EnableWindow(hOpen, false);
                addButton.Enabled = false;
            }
        }

        /// <summary>
        ///    Called when the folder changes in the Open File dialog.
        /// </summary>
        private void OnFolderChange()
        {
            // The caches keep bare file names, so they are emptied whenever the folder changes to
            // stop names from the old folder from matching.
            currentFiles.Clear();
            currentFonts.Clear();

            numFolderChanges++;

            currentDirectory = GetCurrentDirectory();
            // The old list view handle belongs to the previous shell view and is learned again
            // from that view's next notification.
            hListView = IntPtr.Zero;

            if (shellCtrl != null)
            {
                shellCtrl.ReleaseHandle();
                shellCtrl = null;
            }

            // The folder is saved on every change so the next dialog opens where the last one
            // stopped.
            Properties.Settings.Default.AddFontsDialog_InitialDir = currentDirectory;
            Properties.Settings.Default.Save();

            // Reset items.
            Win32.PInvoke.EnableWindow(hOpen, false);
            addButton.Enabled = false;
        }

        /// <summary>
        ///    Given a starting index, find the next selected item index.
        /// </summary>
        /// <param name="startingIndex">Starting position.</param>
        private int GetNextSelectedItemIndex(int startingIndex = -1)
        {
            return (int)Win32.PInvoke.SendMessage(hListView, LVM_GETNEXTITEM,
                                                  (IntPtr)startingIndex, (IntPtr)LVNI_SELECTED);
        }


        /// <summary>
        ///    Get the number of selected items in the listview.
        /// </summary>
        private int GetSelectionCount()
        {
            return (int)Win32.PInvoke.SendMessage(hListView, LVM_GETSELECTEDCOUNT,
                                                  IntPtr.Zero, IntPtr.Zero);
        }

        private IntPtr OnFileOK()
        {
            IntPtr retval = IntPtr.Zero;
            int selCount = GetSelectionCount();

            if (selCount > 0)
            {
                currentDirectory = GetCurrentDirectory();
                // With a single selection that is a folder, the default action opens that folder;
                // retval 1 records this, but result and SelectedPaths are still set below.
                if (selCount == 1)
                {
                    int nextIndex = GetNextSelectedItemIndex(); // Start at beginning.
                    string fileName = GetItemFileName(nextIndex, DisplayFontNames);

                    try
                    {
                        FileInfo finfo = new FileInfo(currentDirectory + Path.DirectorySeparatorChar + fileName);
                        if ((finfo.Attributes & FileAttributes.Directory) == FileAttributes.Directory)
                        {
                            retval = (IntPtr)1; // Just changed folders, don't want to close dialog.
                        }
                    }
                    catch (Exception)
                    {
                        // Fail silently.
                    }
                }

                result = DialogResult.OK;
                SelectedPaths = GetSelectedFiles();
            }

            return retval;
        }

        /// <summary>
        ///    Dispatches the Open File dialog notifications. On an OK, the SelectedPaths list
        ///    member contains the selected fonts.
        /// </summary>
        private void OnNotify(Win32.OfNotify notification)
        {
            switch ((Win32.CDN)notification.hdr.code)
            {
                case Win32.CDN.CDN_FILEOK: // User has pressed OK button.
                    OnFileOK();
                    break;

                case Win32.CDN.CDN_FOLDERCHANGE: // User has selected another folder.
                    OnFolderChange();
                    break;

                case Win32.CDN.CDN_SELCHANGE: // User has selected an item or de-selected it.
                    OnSelectedItemChanged();
                    break;

                case Win32.CDN.CDN_INITDONE: // Put our controls in place (last place to do it).
                    OnInitDone();
                    break;

                default:
                    break;
            }

            return;
        }

        /// <summary>
        ///    Handles the WM_INIT and unload window message for the Open File dialog, as well as
        ///    notification messages. The notifications principally handled are CDN_FILEOK
        ///    (so we can capture file names), CDN_INITDONE (so we can place panels where we want)
        ///    and CDN_FOLDERCHANGE (so we can capture folder names).
        /// </summary>
        /// <param name="hWnd">Dialog window handle.</param>
        /// <param name="msg">Windows message.</param>
        /// <param name="wParam">Message parameter.</param>
        /// <param name="lParam">Message parameter, a pointer to a struct for notifications.</param>
        /// <returns></returns>
        private IntPtr HandleOpenFileDialogMessages(IntPtr hWnd, ushort msg, int wParam, int lParam)
        {
            IntPtr returnResult = IntPtr.Zero;

            if (hWnd != IntPtr.Zero)
            {
                switch ((Win32.WM)msg)
                {
                    case Win32.WM.WM_DESTROY:
                        UnregisterEvents();
                        break;

                    case Win32.WM.WM_NOTIFY:
                        Win32.OfNotify notification =
                            (Win32.OfNotify)
                            Marshal.PtrToStructure(new IntPtr(lParam), typeof(Win32.OfNotify));
                        OnNotify(notification);
                        break;

                    case Win32.WM.WM_INITDIALOG:
                        InitDialog(hWnd);
                        break;

                    default:
                        break;
                }
            }

            return returnResult;
        }

        /// <summary>
        ///    Called when the currently selected item in a folder changes. There is nothing
        ///    special done with this event, because we don't know if one item or multiple items are
        ///    selected (they may select one, then CTRL-Click Select (Mutli-Select) another,
        ///    and another, all of which would generate select changed events).
        /// </summary>
        private void OnSelectedItemChanged()
        {
            bool enabled = GetSelectionCount() > 0;

            Win32.PInvoke.EnableWindow(hOpen, enabled);
            addButton.Enabled = enabled;

            return;
        }

        /// <summary>
        ///    Bearing in mind that we are stealing the OK button away from the base Open File
        ///    dialog, get the prepared selected list of file names, stored as an array of string.
        /// </summary>
        private List<string> GetSelectedFiles()
        {
            List<string> fileNames = new List<string>();
            int nextIndex = GetNextSelectedItemIndex(); // Start at beginning.

            // Each selected index is walked through in turn, starting from -1 so that item 0 is
            // included in the search.
            while (nextIndex >= 0)
            {
                // Don't call the next item before you check the item at hand,
                // otherwise, index out of range issues.
                int thisIndex = nextIndex;
                nextIndex = GetNextSelectedItemIndex(thisIndex);

                // Check to see if no further items are selected.
                if (nextIndex == 0 && thisIndex == 0)
                {
                    break;
                }

                string fileName = GetItemFileName(thisIndex, DisplayFontNames);

                try
                {
                    // With an empty current directory the list shows drives, so only the two
                    // characters around the colon are kept; for example "Local Disk (C:)" gives
                    // "C:".
                    if (currentDirectory.Length == 0 && fileName.IndexOf(':') > 0)
                    {
                        string driveName = fileName.Substring(fileName.IndexOf(':') - 1, 2);

                        fileNames.Add(driveName);
                    }
                    else
                    {
                        FileInfo finfo = new FileInfo(currentDirectory + Path.DirectorySeparatorChar + fileName);
                        // Only font files and folders are returned; anything else is left out, and
                        // items whose attributes cannot be read are skipped by the catch.
                        if (GetFileType(fileName) != FontFileType.None ||
                            (finfo.Attributes & FileAttributes.Directory) != 0)   // Is a directory.
                        {
                            fileNames.Add(currentDirectory + Path.DirectorySeparatorChar + fileName);
                        }
                    }
                }
                catch (Exception)
                {
                    // Fail silently.
                }
            }

            return fileNames;
        }

        /// <summary>
        ///    Gets the rectangle of a child control in client coordinates of the
        ///    Open File dialog.
        /// </summary>
        private System.Drawing.Rectangle GetChildControlRect(IntPtr controlHandle)
        {
            Rectangle controlRectangle = Rectangle.Empty;

            Win32.RECT rect = new Win32.RECT();
            Win32.POINT scrPoint = new Win32.POINT();

            Win32.PInvoke.GetWindowRect(controlHandle, ref rect);

            scrPoint.X = rect.Left;
            scrPoint.Y = rect.Top;
            // Both corners are converted from screen to dialog client coordinates, so the width
            // and height come from the converted points.
            Win32.PInvoke.ScreenToClient(hDialog, ref scrPoint);
            controlRectangle.X = scrPoint.X;
            controlRectangle.Y = scrPoint.Y;

            scrPoint.X = rect.Right;
            scrPoint.Y = rect.Bottom;
            Win32.PInvoke.ScreenToClient(hDialog, ref scrPoint);

            controlRectangle.Width = scrPoint.X - controlRectangle.X;
            controlRectangle.Height = scrPoint.Y - controlRectangle.Y;

            return controlRectangle;
        }

        /// <summary>
        ///    Places our custom controls below the Cancel button and the file type controls
        ///    of the Open File dialog.
        /// </summary>
        private void FindAndResizePanels()
        {
            IntPtr hCombo = Win32.PInvoke.GetDlgItem(hDialog, (short)FILETYPE_COMBO_ID);
            IntPtr hLabel = Win32.PInvoke.GetDlgItem(hDialog, (short)FILETYPE_LABEL_ID);

            Rectangle rectCancel = GetChildControlRect(hCancel);
            Rectangle rectCombo = GetChildControlRect(hCombo);
            Rectangle rectLabel = GetChildControlRect(hLabel);

            // The Add button copies the Cancel button's size and sits BUTTON_MARGIN pixels below
            // it.
            Win32.PInvoke.MoveWindow(addButton.Handle, rectCancel.X, (rectCancel.Y + rectCancel.Height + BUTTON_MARGIN),
                                     rectCancel.Width, rectCancel.Height, true);
            Win32.PInvoke.MoveWindow(comboFontName.Handle, rectCombo.X, (rectCombo.Y + rectCombo.Height + COMBO_MARGIN),
                                     rectCombo.Width, rectCombo.Height, true);
            // The label lines up with the file type label horizontally and shares the new combo's
            // top.
            Win32.PInvoke.MoveWindow(labelFontName.Handle, rectLabel.X, (rectCombo.Y + rectCombo.Height + COMBO_MARGIN),
                                     rectLabel.Width, rectLabel.Height, true);

            return;
        }

        /// <summary>
        ///    Hooks the list box's parent window (the shell's def view) to monitor selection
        ///    changes.
        /// </summary>
        private int HandleListViewMessages(int code, IntPtr wParam, IntPtr lParam)
        {
            if (code < 0 || lParam == IntPtr.Zero)
            {
                return Win32.PInvoke.CallNextHookEx(hHook, code, wParam, lParam);
            }

            Win32.CWPSTRUCT cwpStruct =
                (Win32.CWPSTRUCT)Marshal.PtrToStructure(lParam, typeof(Win32.CWPSTRUCT));

            // Size and show messages on the dialog itself re-place the custom controls so they
            // keep following the Cancel button and the file type combo.
            if (cwpStruct.hwnd == hDialog)
            {
                switch ((Win32.WM)cwpStruct.message)
                {
                    case Win32.WM.WM_SIZE:
                    case Win32.WM.WM_SHOWWINDOW:
                    case Win32.WM.WM_SIZING:
                        FindAndResizePanels();
                        break;

                    default:
                        break;
                }

                return Win32.PInvoke.CallNextHookEx(hHook, code, wParam, lParam);
            }

            // 256 is a commonaly used buffer size for class names, class names are small, but not posted on msdn.
            StringBuilder sb = new StringBuilder(256);

            if (Win32.PInvoke.GetClassName(cwpStruct.hwnd, sb, sb.Capacity) != 0)
            {
                // The shell view is subclassed only after the first folder change, since
                // OnFolderChange releases the previous view and clears hListView; every new view
                // is attached again on its next message.
                if (sb.ToString() == kListViewWindowClassname && numFolderChanges > 0)
                {
                    if (shellCtrl == null)
                    {
                        shellCtrl = new ShellControl(this, cwpStruct.hwnd);
                    }

                    // The list view handle is learned from the hwndFrom of notifications that the
                    // list view sends to its shell view parent.
                    if (cwpStruct.message == (int)Win32.WM.WM_NOTIFY)
                    {
                        // Unbox the message that we think is WM_NOTIFY with a lParam pointer to an NMHDR as the second
                        // element of its structure. See Marshal.PtrToStructure(IntPtr, Type) for more information.
                        Win32.NMHDR nmHdr = (Win32.NMHDR)Marshal.PtrToStructure(cwpStruct.lparam, typeof(Win32.NMHDR));

                        if (hListView != nmHdr.hwndFrom)
                        {
                            hListView = nmHdr.hwndFrom;
                        }
                    }
                }
            }

            return Win32.PInvoke.CallNextHookEx(hHook, code, wParam, lParam);
        }

        private void ZeroHGlobal(IntPtr buffer, int sizeInBytes)
        {
            byte[] zeroBytes = new byte[sizeInBytes];

            for (int i = 0; i < sizeInBytes; ++i)
            {
                zeroBytes[i] = 0;
            }

            Marshal.Copy(zeroBytes, 0, buffer, sizeInBytes);
        }

        /// <summary>
        ///    Gets the current directory for the Open File dialog using Windows API.
        /// </summary>
        private string GetCurrentDirectory()
        {
            // CDM_GETFOLDERPATH takes its size in characters, 260, while the buffer is sized in
            // bytes, 520.
            IntPtr hMem = Marshal.AllocHGlobal(MAX_PATH * 2);
            ZeroHGlobal(hMem, MAX_PATH * 2);

            Win32.PInvoke.SendMessage(hDialog, CDM_GETFOLDERPATH, (IntPtr)MAX_PATH, hMem);

            string pathName = Marshal.PtrToStringAuto(hMem);

            Marshal.FreeHGlobal(hMem);

            return pathName;
        }


        /// <summary>
        /// The dialog is closed by clicking Cancel, so GetOpenFileName takes its cancel path while
        /// result is set to OK beforehand.
        /// </summary>
        private void selectButton_Click(object sender, System.EventArgs e)
        {
            // Select all selected item file path in the current directory.
            IntPtr hIDCancel = Win32.PInvoke.GetDlgItem(hDialog, (short)CANCEL_BUTTON_ID);
            currentDirectory = GetCurrentDirectory();
            SelectedPaths = GetSelectedFiles();

            result = DialogResult.OK;

            // Close dialog via Cancel, but have our own OK value.
            Win32.PInvoke.SendMessage(hIDCancel, BM_CLICK, IntPtr.Zero, IntPtr.Zero);
        }

        private void comboFontName_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // comboFontName.Items always holds the two items added in InitComboBox, at index 0 for
            // file names and index 1 for font names.
            FontTypeComboBoxItem item = (FontTypeComboBoxItem)comboFontName.Items[comboFontName.SelectedIndex];
            if (item != null)
            {
                DisplayFontNames = item.DisplayFontNames;
                Win32.PInvoke.RedrawWindow(hListView, IntPtr.Zero, IntPtr.Zero, RDW_INVALIDATE);

                Properties.Settings.Default.AddFontsDialog_ShowFontNames = item.DisplayFontNames;
                Properties.Settings.Default.Save();
            }
        }

        /// <summary>
        ///    Detaches (hence unloads) our Windows API hooks on the dialog and the listview.
        /// </summary>
        private void UnregisterEvents()
        {
			if (GetFontDisplayNamesListener != null) {
				GetFontDisplayNamesListener.Unregister();
				GetFontDisplayNamesListener = null;
			}

			if (hHook != -1) 
				{
                Win32.PInvoke.UnhookWindowsHookEx(hHook);
                hHook = -1;
            }
        }

        /// <summary>
        ///    Destroys the native memory created prior to initiating the dialog.
        /// </summary>
        /// <param name="disposing">
        ///    This method uses the documented dispose pattern.
        ///    See http://msdn2.microsoft.com/en-us/library/b1yfkh5e.aspx
        /// </param>
        private void Dispose(bool disposing)
        {
            // Unhooking here as well as on WM_DESTROY covers a dialog that was built but never
            // shown, since UnregisterEvents checks its own state.
            UnregisterEvents();

            if (dialogTitleBuffer != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(dialogTitleBuffer);
                dialogTitleBuffer = IntPtr.Zero;
            }

            if (fileNameBuffer != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(fileNameBuffer);
                fileNameBuffer = IntPtr.Zero;
            }

            if (fileTitleBuffer != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(fileTitleBuffer);
                fileTitleBuffer = IntPtr.Zero;
            }

            if (dialogTemplate != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(dialogTemplate);
                dialogTemplate = IntPtr.Zero;
            }
        }

        /// <summary>
        /// Buffers are returned zero-filled so that native code reading them sees an empty,
        /// terminated string.
        /// </summary>
        private IntPtr AllocHGlobal(int bufferSize)
        {
            IntPtr hGlobal = Marshal.AllocHGlobal(bufferSize);

            ZeroHGlobal(hGlobal, bufferSize);
            
            return hGlobal;
        }
    }

    /// <summary>
    ///	    Caches font display names, along with a native copy of the name that is
    ///     passed back to the listview.
    /// </summary>
    public class FontNameItem : IDisposable
    {
        public string FontName = string.Empty;
        public IntPtr FontNamePtr = IntPtr.Zero;

        private bool disposed = false;

        public FontNameItem(string fontName)
        {
            FontName = fontName;
            FontNamePtr = Marshal.StringToHGlobalUni(fontName);
        }

        #region IDisposable Members
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Check to see if Dispose has already been called.
            if (!disposed && FontNamePtr != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(FontNamePtr);
                FontNamePtr = IntPtr.Zero;
            }
            disposed = true;
        }
        #endregion
    }

    public class FontTypeComboBoxItem
    {
        public FontTypeComboBoxItem(bool displayFontNames)
        {
            DisplayFontNames = displayFontNames;

            if (DisplayFontNames)
            {
                Name = SuitcaseResources.FontName;
            }

            else
            {
                Name = SuitcaseResources.FileName;
            }
        }

        public bool DisplayFontNames { get; private set; }

        public override string ToString()
        {
            return Name;
        }

        public string Name { get; private set; }
    }

    public class ShellControl : NativeWindow
    {
        protected IAddFontsDialog parent;
        protected bool supressPaint = false;

        public ShellControl(IAddFontsDialog parent, IntPtr handle)
        {
            AssignHandle(handle);
            this.parent = parent;
        }

        ~ShellControl()
        {
        }

        /// <summary>
        /// The base handler runs first so the list view has already filled in the item text; only
        /// then is that text read and, when font names are shown, swapped for the cached display
        /// name.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);

            // WM_NOTIFY (78) carrying LVN_GETDISPINFOW (-177).
            if (m.Msg == (int)Win32.WM.WM_NOTIFY &&
                ((Win32.NMHDR)Marshal.PtrToStructure(m.LParam, typeof(Win32.NMHDR))).code == -177)
            {
                Win32.NMLVDISPINFO dispInfo = (Win32.NMLVDISPINFO)Marshal.PtrToStructure(m.LParam, typeof(Win32.NMLVDISPINFO));

                // LVIF_TEXT (1): the list view asks for the item text.
                if (parent.DisplayFontNames && ((dispInfo.item.mask & 1u) != 0) && dispInfo.item.iSubItem == 0)
                {
                    string name = parent.GetFullFileName(Marshal.PtrToStringUni(dispInfo.item.pszText));

                    if (parent.GetFileType(name) != FontFileType.None)
                    {
                        IntPtr displayNamePtr = parent.GetFontDisplayNamePtr(name);

                        // Zero means the name is not cached yet and a lookup has been queued, so
                        // the list view keeps showing the file name until the results arrive and
                        // trigger a redraw.
                        if (displayNamePtr != IntPtr.Zero)
                        {
                            // The pointer handed to the list view is owned by the FontNameItem in
                            // the cache, so that entry must stay alive for as long as the list
                            // view may read the text.
                            dispInfo.item.pszText = displayNamePtr;
                            Marshal.StructureToPtr(dispInfo, m.LParam, false);
                        }
                    }
                }
            }
        }
    }
}
