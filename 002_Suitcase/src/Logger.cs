/*
 * Provides one process-wide logger. Its constructor, run once by the static field initializer,
 * adds a Trace listener that writes to a log file under local application data. Every WriteLine
 * overload funnels into one method that formats, optionally timestamps and emits the line through
 * Trace, and each method returns the logger so calls can be chained.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace Suitcase
{
  public class Logger
  {
    private static readonly Logger instance = new Logger();

    public static Logger Instance
    {
      get
      {
        return instance;
      }
    }

    public Logger WriteLine(Exception ex)
    {
      return WriteLine(ex.ToString());
    }

    public Logger WriteLine(string format, params object[] args)
    {
      return WriteLine(format, true /* includeTimeStamp */, args);
    }

    /// <summary>
    /// String.Format runs only when args are given, so braces in an argument-free message are
    /// written as-is. The timestamp uses current-culture formatting, right-aligned in 22
    /// characters.
    /// </summary>
    public Logger WriteLine(string format, bool includeTimeStamp, params object[] args)
    {
      // Format the output string.
      string output = (args == null) || (args.Length == 0) ? format : String.Format(format, args);

      if (includeTimeStamp)
      {
        var now = DateTime.Now.ToString();
        output = string.Format("{0,22}: {1}", now, output);
      }

      // Write the output to all trace listeners.
      Trace.WriteLine(output);

      return this;
    }

    public Logger WriteLineSeparator()
    {
      return WriteLine(new string('-', 120));
    }

    public Logger WriteLine()
    {
      return WriteLine("");
    }

    public static string GetLogFolderPath()
    {
      string logFolderPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                                          "Quavavan", "Connect Fonts", "Connect Fonts Logs");
      if (!Directory.Exists(logFolderPath))
      {
        Directory.CreateDirectory(logFolderPath);
      }

      return logFolderPath;
    }

    /// <summary>
    /// Trace.Listeners is static, so this file also receives other Trace output in the process;
    /// AutoFlush writes each line through at once.
    /// </summary>
    private Logger()
    {
      string logFilePath = Path.Combine(GetLogFolderPath(), "SuitcaseUI.log");

      // Create our text writer
      System.Diagnostics.Trace.Listeners.Add(new TextWriterTraceListener(logFilePath));

      // Always flush!
      System.Diagnostics.Trace.AutoFlush = true;
    }

  }
}
