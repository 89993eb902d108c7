/*
 * Turns an error code received as JSON into a message for the user. ErrorCode is cast to the
 * AgentError enum, and ErrorMessage maps that value to a resource string. For offline errors,
 * OfflineErrorMessage narrows the text by TaskType. Nothing is cached, so each read of
 * ErrorMessage builds the text again.
 */
using Newtonsoft.Json;

using Suitcase.UICoreInterface;

namespace Suitcase.DataObjects
{
  public class ErrorDO
  {
    public ErrorDO() {}

    /// <summary>
    /// Plain cast with no range check, so a code outside the enum still yields an AgentError value
    /// and reaches the default branch of ErrorMessage.
    /// </summary>
    public AgentError AgentError
    {
      get { return (AgentError)ErrorCode; }
    }

    /// <summary>
    /// Raw integer code read from the key error; both AgentError and ErrorMessage derive from it.
    /// </summary>
    [JsonProperty("error")]     public int ErrorCode { get; set; }
    /// <summary>
    /// Read from the key fatal; ErrorMessage does not consult it.
    /// </summary>
    [JsonProperty("fatal")]     public bool IsFatal { get; set; }
    [JsonProperty("taskType")]  public string TaskType { get; set; }

    public string ErrorMessage
    {
      get
      {
        string errorMessage = string.Empty;

        // Codes sharing a message are grouped. kSuccess gives an empty string.
        switch(AgentError)
        {
          case AgentError.DOWNLOAD_LIB_FAILED_BEING_SHARED: 
            errorMessage = SuitcaseResources.Error_LibraryCannotBeUnsharedSyncing; 
            break;

          case AgentError.ADD_FONTS_INSUFFICIENT_PERMISSIONS: 
            errorMessage = SuitcaseResources.Error_FontAddInsufficientPermissions; 
            break;

          case AgentError.COLLECT_FAILED_ERRORS:
          case AgentError.COLLECT_FAILED_FATAL: 
          case AgentError.COLLECT_FAILED_INCOMPLETE: 
            errorMessage = SuitcaseResources.Error_CollectFontsFailed;
            break;

          case AgentError.kNotGrantedPermissionToExportFonts:
            errorMessage = SuitcaseResources.Error_CopyFontsRestricted;
            break;

          case AgentError.kCannotDeleteFromWorkgroup:
            errorMessage = SuitcaseResources.Error_CannotDeleteFromWorkgroup;
            break;

          case AgentError.kNoMissingFontsFound: 
            errorMessage = SuitcaseResources.Error_NoMissingFontsFound; 
            break;

          // Both offline codes defer to TaskType for a more specific message.
          case AgentError.kOffline:
          case AgentError.OFFLINE_CANNOT_LAUNCH_MANAGE_SUITCASE_BROWSER:
            errorMessage = OfflineErrorMessage;
            break;

          case AgentError.kInvalidDatabase:
          case AgentError.kInvalidArchive:
            errorMessage = SuitcaseResources.RestoreError_InvalidDatabase;
            break;
          case AgentError.kIncompatibleDatabase:
            errorMessage = SuitcaseResources.RestoreError_IncompatibleDatabase;
            break;
          case AgentError.kPermissionsIssue:
            errorMessage = SuitcaseResources.ArchiveRestoreError_PermissionsIssue;
            break;
          case AgentError.kRunningOutOfDiskSpace:
            errorMessage = SuitcaseResources.ArchiveRestoreError_OutOfDiskSpace;
            break;

          case AgentError.kSuccess: 
            // do nothing
            break;

          // An unlisted code appends its raw number. For example, ErrorCode 77 with no matching
          // case gives the unexpected-error text followed by ": 77".
          default:
            errorMessage = string.Format("{0}: {1}", SuitcaseResources.Error_UnexpectedError, ErrorCode.ToString()); 
            break;
        }

        return errorMessage;
      }
    }

    /// <summary>
    /// Picks an offline message by exact, case-sensitive match on TaskType; a null or unrecognized
    /// TaskType falls to the generic offline text.
    /// </summary>
    private string OfflineErrorMessage
    {
      get
      {
        string message = string.Empty;

        switch (this.TaskType)
        {
          case "TaskType_FontsAddRemove":
            message = SuitcaseResources.OfflineError_AddRemoveFonts;
            break;
          case "TaskType_Libraries":
            message = SuitcaseResources.OfflineError_Libraries;
            break;
          case "TaskType_Activation":
            message = SuitcaseResources.OfflineError_Activation;
            break;
          case "TaskType_Collect":
            message = SuitcaseResources.OfflineError_Collect;
            break;
          default:
            message = SuitcaseResources.OfflineError_Generic;
            break;
        }

        return message;
      }
    }
  }
}
