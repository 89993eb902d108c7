using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Suitcase.BaseControls
{
	/// <summary>
	/// Static class that shows a Task Dialog that the user can suppress
	/// </summary>
	public static class SuppressibleConfirmationDialog
	{
		/// <summary>
		/// In-memory set of silenced dialog IDs. It is filled from saved state by
		/// OnRegisterDialogState and when the user ticks the checkbox.
		/// </summary>
		static ISet<string> SuppressedDialogIDs = new HashSet<string>();

		/// <summary>
		/// The dialog ID is null, so this confirmation is always shown and offers no checkbox.
		/// </summary>
		public static bool ConfirmDeleteLibrary(string message, bool showVaultDeleteWarning)
		{
			// Confirm to Delete Library
			return ShowConfirmationDialog(
				SuitcaseResources.ApplicationName,
				message,
				(showVaultDeleteWarning ? SuitcaseResources.DeleteLibraryPaneRemoveFontsExplaination : SuitcaseResources.ThisOperationCannotBeUndone),
				CreateButtons(SuitcaseResources.OK, SuitcaseResources.Cancel),
				Win32.TaskDialogIcon.Warning,
				null
			);
		}

		/// <summary>
		/// The dialog ID is null, so this confirmation can never be silenced.
		/// </summary>
		public static bool ConfirmDeleteFontsFromAllLibraries()
		{
			return ShowConfirmationDialog(
				SuitcaseResources.RemoveFontsTitle,
				SuitcaseResources.RemoveFontsFromAllLibrariesConfirmation,
				SuitcaseResources.RemoveFontsFromAllLibrariesExplaination,
				CreateButtons(SuitcaseResources.RemoveFonts, SuitcaseResources.Cancel),
				Win32.TaskDialogIcon.Warning,
				null
			);
		}

		public static bool ConfirmDeleteDocuments(int count)
		{			
			String mainInstructions = null;
			// Only a count of exactly 1 uses the singular text. Every other count, including 0, is
			// formatted into the plural text.
			if (count == 1)
			{
				mainInstructions = SuitcaseResources.DeleteDocumentConfirmation;
			}
			else
			{
				mainInstructions = String.Format(SuitcaseResources.DeleteDocumentsConfirmation, count);
			}

			return ShowConfirmationDialog(
				SuitcaseResources.DeleteDocumentsTitle,
				mainInstructions,
				SuitcaseResources.DeleteDocumentsExplanation,
				CreateButtons(SuitcaseResources.DeleteDocuments, SuitcaseResources.Cancel),
				Win32.TaskDialogIcon.Warning,
				"suppressRemoveDocumentsConfirmation");
		}

		public static bool ConfirmMoveInPlaceFonts()
		{
			return ShowConfirmationDialog(
				SuitcaseResources.ApplicationName,
				SuitcaseResources.ProgressTitle_MoveFontsToVault,
				SuitcaseResources.CopyingLeftInPlaceFonts,
				CreateButtons(SuitcaseResources.Continue, SuitcaseResources.Cancel),
				Win32.TaskDialogIcon.Information,
				null
			);
		}

		public static bool ConfirmRemoveAllTempFonts()
		{
			return ShowConfirmationDialog(
				SuitcaseResources.RemoveAllTemporaryFontsTitle,
				SuitcaseResources.RemoveAllTemporaryFontsMessage,
				SuitcaseResources.ThisOperationCannotBeUndone,
				CreateButtons(SuitcaseResources.RemoveAllTemporaryFontsButton, SuitcaseResources.Cancel),
				Win32.TaskDialogIcon.Warning,
				"suppressDeleteAllTempFontsDialog");
		}

		public static bool ConfirmDeleteAttributes(string attributeType)
		{
			string deleteMessage = SuitcaseResources.DeleteAttributesMessage +"\n" + SuitcaseResources.ThisOperationCannotBeUndone;
			// An attributeType that matches no case keeps the Classifications label.
			string propertyName = SuitcaseResources.Classifications;
			switch (attributeType)
			{
				case "classifications":
					propertyName = SuitcaseResources.Classifications;
					break;
				case "foundries":
					propertyName = SuitcaseResources.Foundries;
					break;
				case "styles":
					propertyName = SuitcaseResources.Styles;
					break;
				case "tags":
					propertyName = SuitcaseResources.Tags;
					break;
			}
			return ShowConfirmationDialog(
				SuitcaseResources.DeleteAttributes,
				String.Format(SuitcaseResources.DeleteAttributesTitle, propertyName),
				deleteMessage,
				CreateButtons(SuitcaseResources.OK, SuitcaseResources.Cancel),
				Win32.TaskDialogIcon.Warning,
				"suppressDeleteAttributesDialog");
		}

		/// <summary>
		/// Creates the listener for saved suppression state. Until this runs, that state is not
		/// applied here.
		/// </summary>
		public static void Init()
		{
			DialogSuppressionStateEvent = new AutoListener<SetSuppressedDialogStateEventArgs>(new AutoListener<SetSuppressedDialogStateEventArgs>.Callback(OnRegisterDialogState));
		}

		/// <summary>
		/// Calling this method adds or removes the dialoge id from 
		/// a table that SuppressibleConfirmationDialog checks before
		/// showing the dialog.
		/// </summary>
		/// <param name="dialogID"></param>
		/// <param name="suppress"></param>
		private static void SetDialogSuppressed(string dialogID, bool suppress)
		{
			// Adding an ID already present, or removing one that is absent, changes nothing.
			if (suppress)
			{
				SuppressedDialogIDs.Add(dialogID);
			}
			else
			{
				SuppressedDialogIDs.Remove(dialogID);
			}
		}
		

		/// <summary>
		/// Respond to the Application request to set dialog state
		/// Set the suppress dialog flags in this class for all that are passed
		/// </summary>
		/// <param name="args"></param>
		static void OnRegisterDialogState(object sender, SetSuppressedDialogStateEventArgs args)
		{
			// Each key is applied: true silences it and false restores it. IDs missing from the
			// data keep their current state.
			foreach (var key in args.Data.State.Keys)
			{
				bool suppress = args.Data.State[key];
				SetDialogSuppressed(key, suppress);
			}
		}

		private static bool ShowConfirmationDialog(string title,
					string mainInstructions,
					string content,
					Win32.TaskDialogButton[] buttons,
					Win32.TaskDialogIcon icon,
					string dialogID)
		{
			// Any result other than OK, including closing the dialog, counts as declined. A
			// silenced dialog counts as confirmed.
			return ShowMultiButtonConfirmationDialog(title, mainInstructions, content, buttons, icon, dialogID) == DialogResult.OK;
		}

		private static DialogResult ShowMultiButtonConfirmationDialog(string title,
					string mainInstructions,
					string content,
					Win32.TaskDialogButton[] buttons,
                    Win32.TaskDialogIcon icon,
					string dialogID)
		{
            // OK is the default, so a silenced dialog returns as confirmed without being shown.
            DialogResult dr = DialogResult.OK;

			// Show the dialog unless the user has suppressed it
			if (dialogID == null || (dialogID != null && !SuppressedDialogIDs.Contains(dialogID)))
			{
				// Suppression is saved only when the box is ticked and OK is chosen. Ticking it
				// and cancelling leaves the dialog active.
				bool suppressDialog = false;

				// put together the task dialog
				Win32.TaskDialog dlg = new Win32.TaskDialog();
				dlg.WindowTitle = title;
				dlg.MainInstruction = mainInstructions;
				dlg.Content = content;
				dlg.Buttons = buttons;
				dlg.MainIcon = icon;

				// Only offer to suppress if the dialog ID is not null
				if (dialogID != null)
				{
					dlg.VerificationText = SuitcaseResources.DontShowMessageAgain;
					dlg.VerificationFlagChecked = false; 
				}

				// show the dialog
				dr = (DialogResult)dlg.Show(Program.TheMainFrame, ref suppressDialog);

				// if the user indicates that a confirmation dialog should not
				// be shown, make sure we save that preference
				if (dr == DialogResult.OK && suppressDialog)
				{
					// tell us to remove that dialog
					SetDialogSuppressed(dialogID, true);

					// tell the app to save for future reference
					UICoreManager.Instance.SuppressDialog(dialogID);
	      }
			}

			return dr;
		}

		/// <summary>
		/// The first button returns the OK result, which is the only result ShowConfirmationDialog
		/// treats as confirmation.
		/// </summary>
		private static Win32.TaskDialogButton[] CreateButtons(string okButtonTitle, string cancelButtonTitle)
		{
			return new Win32.TaskDialogButton[]
			{
				new Win32.TaskDialogButton((int) Win32.TaskDialogSimpleResult.OK, okButtonTitle), 
				new Win32.TaskDialogButton((int) Win32.TaskDialogSimpleResult.Cancel, cancelButtonTitle)
			};
		}

		/* initializing particulars */
		static AutoListener<SetSuppressedDialogStateEventArgs> DialogSuppressionStateEvent;
	}
}
