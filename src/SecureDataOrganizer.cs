using System;
using Microsoft.Win32;
using System.Windows.Forms;
using System.Diagnostics;
using System.Security.Cryptography;
using System.Text;
using System.IO;
using System.Collections;
using System.Runtime.InteropServices;
using System.Net;
using System.Threading;
using System.Web;

namespace SecureDataOrganizerApp {
  #region SecureDataOrganizerError class
  class SecureDataOrganizerError {
    public enum ERROR_TYPES {
      et__UNDEFINED,
      et__ASSERTFAILEDFALSE,
      et__ASSERTFAILEDCONDITION,
      et__EXCEPTION,
      et__OTHER
    };

    ERROR_TYPES m_errorType;
    string m_errorMessage;
    int m_errorNumber = -1;
    string m_stackTraceAtErrorTime;
    /// <summary>
    /// The time is taken when the record is constructed, not when it is reported.
    /// </summary>
    readonly DateTime m_errorTime = DateTime.Now;
    System.Exception m_exception;

    public SecureDataOrganizerError(System.Exception exception) {
      m_errorType = ERROR_TYPES.et__EXCEPTION;
      // -2 marks errors built from an exception; records built without a tag number keep the field
      // default of -1.
      m_errorNumber = -2;
      m_errorMessage = null;
      m_exception = exception;
      GenerateStackTrace(true);
    }

    public SecureDataOrganizerError(ERROR_TYPES errorType, int errorTagNumber, string errorMessage) {
      m_errorType = errorType;
      m_errorNumber = errorTagNumber;
      m_errorMessage = errorMessage;
      GenerateStackTrace(true);
    }

    void GenerateStackTrace(bool doTrimErrorManagerItems) {
      try {
        string currentStackTrace = Environment.StackTrace;
        if (doTrimErrorManagerItems) {
          // Splits on both '\r' and '\n' and removes empty entries, so CRLF line ends don't leave
          // blank lines in the trimmed trace.
          string[] parts = currentStackTrace.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
          StringBuilder sb = new StringBuilder();
          for (int ii = 0; ii < parts.Length; ii++) {
            // Drops every trace line naming the error manager, this class or a StackTrace call, so
            // the kept trace starts at the code that raised the error rather than at the frames
            // that built this record.
            if (!parts[ii].Contains("ErrorManager.") && !parts[ii].Contains("SecureDataOrganizerError") && !parts[ii].Contains("StackTrace(")) {
              sb.AppendLine(parts[ii]);
            }
          }
          m_stackTraceAtErrorTime = sb.ToString();
        } else {
          m_stackTraceAtErrorTime = currentStackTrace;
        }
      } catch (System.Exception exc) {
        // Building the trace must never throw out of a constructor; on failure the reason is
        // stored in place of the trace.
        m_stackTraceAtErrorTime = "{Getting StackTrace Failed." + "\n" + exc.ToString();
      }

    }

    public ERROR_TYPES ErrorType {
      get { return m_errorType; }
    }
    public string ErrorMessage {
      get { return m_errorMessage; }
    }
    public int errorNumber {
      get { return m_errorNumber; }
    }
    public System.Exception Exception {
      get { return m_exception; }
    }
    public DateTime ErrorDateTime {
      get { return m_errorTime; }
    }
    public override string ToString() {
      string errorOut = "Secure Data Organizer Error" + "\n";
      errorOut += "Error Time: " + m_errorTime.ToString() + "\n";
      errorOut += "Error Type: " + m_errorType + "\n";
      // Exception records print the exception and trace; all other types print number, message and
      // trace.
      if (m_errorType == ERROR_TYPES.et__EXCEPTION) {
        errorOut += "\nException:\n" + m_exception + "\n\n";
        errorOut += "Stack Trace:\n" + m_stackTraceAtErrorTime + "\n\n";
      } else {
        errorOut += "Error Number: " + m_errorNumber + "; Error Message: " + m_errorMessage + "\n";
        errorOut += m_stackTraceAtErrorTime + "\n\n";
      }
      return errorOut;
    }
  }
  #endregion


  #region UpdateManager class
  static class UpdateManager {
    public enum UPDATE_RESULT_TYPES {
      urt__UNDEFINED,
      urt__SUCCESS_NONEWVERSIONAVAILABLE,
      urt__SUCCESS_NEWVERSIONAVAILABLE,
      urt__FAILED_WITH_DETAILS,
      urt__FAILED_NO_RESPONSE,
      urt__FAILED_WITH_EXCEPTION
    }

    /// <summary>
    /// Returns at once; the outcome reaches the main window later through its check-for-update
    /// delegate.
    /// </summary>
    public static void DoCheckForUpdatedVersionThreaded() {
      Thread t = new Thread(DoCheckForUpdatedVersionThreaded_InternalWorker);
      // A background thread doesn't keep the process alive if the application exits during the
      // check.
      t.IsBackground = true;
      t.Name = "Check For Updated Version Background Thread";
      t.Start();
    }

    static void DoCheckForUpdatedVersionThreaded_InternalWorker() {
      string details;
      UPDATE_RESULT_TYPES result = CheckForUpdatedVersion(out details);
      // The worker can finish after the main window has closed; BeginInvoke on a disposed form
      // would throw on this thread.
      if (!GeneralUtilities.MainForm.IsDisposed && !GeneralUtilities.MainForm.Disposing) { // just in case...
        // BeginInvoke runs the result handler on the UI thread and returns without waiting for it.
        GeneralUtilities.MainForm.BeginInvoke(GeneralUtilities.MainForm.m_delegateHandleCheckForUpdateResult, new object[] { result, details });
      }
    }


    public static UPDATE_RESULT_TYPES CheckForUpdatedVersion(out string details) {
      StringBuilder sb = new StringBuilder();
      sb.Append("action=getlatestversion");
      sb.Append("&netframeworkversion=" + GeneralUtilities.EncodeParameterString(GeneralUtilities.getCLRVersionString()));
      sb.Append("&sdoversion=" + GeneralUtilities.EncodeParameterString(GeneralUtilities.GetSecureDataOrganizerVersionString()));
      sb.Append("&osversion=" + GeneralUtilities.EncodeParameterString(GeneralUtilities.getOSVersionString()));
      return DoPost(sb.ToString(), out details);
    }


    /// <summary>
    /// Posts another action to the client interface; true when the server answered success, with
    /// its answer (lowercased) or the reason of the failure in details.
    /// </summary>
    public static bool DoPostAction(string parameters, out string details) {
      UPDATE_RESULT_TYPES result = DoPost(parameters, out details);
      return result == UPDATE_RESULT_TYPES.urt__SUCCESS_NEWVERSIONAVAILABLE || result == UPDATE_RESULT_TYPES.urt__SUCCESS_NONEWVERSIONAVAILABLE;
    }


    // EFFECTS: Posts parameter pairs to the update server URL.
    // If success/failed messages came back from the
    // server, this function will return
    // UPDATE_RESULT_TYPES.urt__SUCCESS_NONEWVERSIONAVAILABLE, urt__SUCCESS_NEWVERSIONAVAILABLE, or urt__FAILED_WITH_DETAILS. If successful,
    // the server is telling us it was able to successfully check for updated versions.
    // In this case, the "details" out parameter will contain the latest version
    // number and the caller should compare it to the current version number to determine
    // if there is a difference (indicating a new version is available).
    // If the server encountered an error or rejected the transmission,
    // the method will return UPDATE_RESULT_TYPES.urt__FAILED_WITH_DETAILS and the "details"
    // out parameter will contain the reason. If the server encounters an exception
    // or the request times out, this function will return urt__FAILED_WITH_EXCEPTION.
    private static UPDATE_RESULT_TYPES DoPost(string parameters, out string details) {
      details = null;
      try {
        WebRequest tmpRequest = WebRequest.Create(RegistryManager.readRegistryKeyString(RegistryManager.KEY__CLIENT_INTERFACE_URL, RegistryManager.DEFAULT__CLIENT_INTERFACE_URL));
        tmpRequest.ContentType = "application/x-www-form-urlencoded";
        tmpRequest.Method = "POST"; // could be POST or GET
        // Parameters are sent as ASCII, so each value is expected to be encoded already into plain
        // form-url characters.
        byte[] byte1 = Encoding.ASCII.GetBytes(parameters);
        tmpRequest.ContentLength = byte1.Length;
        Stream stream1 = tmpRequest.GetRequestStream();
        stream1.Write(byte1, 0, byte1.Length);
        stream1.Close();
        // 500 * 10 = 5000 ms.
        tmpRequest.Timeout = 500 * 10; // timeout in 5 seconds
        WebResponse tmpResponse = tmpRequest.GetResponse();
        // If no response object comes back, the result is urt__FAILED_NO_RESPONSE and details
        // stays null.
        if (tmpResponse != null) {
          StreamReader readStream = new StreamReader(tmpResponse.GetResponseStream());
          string postResponseString = readStream.ReadToEnd();
          // Frees the connection: the runtime keeps two per server, so unclosed answers would
          // leave the third post waiting until it times out.
          tmpResponse.Close();
          postResponseString = postResponseString.Trim();
          bool successfulResponse = false;

          // parse response for results
          // 1: success
          // VALUE: Value is the latest version number
          //
          // or

          // 1: failed
          // DETAILS: Details...
          string[] responseParts = postResponseString.Split(new char[] { '`' });
          if (responseParts.Length < 2) {
            details = "Unable to parse server response (parts.length < 2). Response: " + postResponseString;
            successfulResponse = false;
          } else {
            string resultsString = responseParts[0];
            string detailsString = responseParts[1];
            string[] resultsStringParts = resultsString.Split(new char[] { '~' });
            string[] detailsStringParts = detailsString.Split(new char[] { '~' });

            if (resultsStringParts.Length < 2) {
              details = "Unable to parse server response (resultsStringParts.length < 2). Response: " + postResponseString;
              successfulResponse = false;
            } else if (detailsStringParts.Length < 2) {
              details = "Unable to parse server response (detailsStringParts.length < 2). Response: " + postResponseString;
              successfulResponse = false;
            } else {
              string resultText = resultsStringParts[1];
              string detailsText = detailsStringParts[1];

              // Only "error" or "failed" (any case) counts as a server failure; every other result
              // text is taken as success.
              if ("error".ToLower().Equals(resultText.ToLower()) || "failed".ToLower().Equals(resultText.ToLower())) {
                details = "The registration server encountered an error during registration. More information:\n\n" + detailsText;
                successfulResponse = false;
              } else {
                successfulResponse = true;
                // The latest version is lowercased before the comparison below.
                details = detailsText.ToLower();
              }
            }
          }
          // compare the latest version information with the current program version
          // to determine if an upgrade is available:
          if (successfulResponse) {
            // Exact ordinal string match: any difference, including case or a lower version on the
            // server, reports a new version as available.
            if (GeneralUtilities.GetSecureDataOrganizerVersionString().Equals(details)) {
              return UPDATE_RESULT_TYPES.urt__SUCCESS_NONEWVERSIONAVAILABLE;
            } else {
              return UPDATE_RESULT_TYPES.urt__SUCCESS_NEWVERSIONAVAILABLE;
            }
          } else {
            return UPDATE_RESULT_TYPES.urt__FAILED_WITH_DETAILS;
          }
        } else {
          return UPDATE_RESULT_TYPES.urt__FAILED_NO_RESPONSE; // no response from server
        }
      } catch (System.Exception e) {
        // Timeouts, connection errors and read errors all arrive here, with the full exception
        // text as details.
        details = e.ToString();
        return UPDATE_RESULT_TYPES.urt__FAILED_WITH_EXCEPTION;
      }
    }
  }
  #endregion
}
