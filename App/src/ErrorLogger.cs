/*
 * A single instance, created in the static constructor, appends timestamped lines to a UTF-8 log
 * file. WriteLog builds the folder from the current directory plus a looked-up string, creates the
 * folder if needed, and names the file from the current time formatted by another looked-up
 * pattern. LogException packs an exception's message, inner exception, source and stack trace into
 * one such entry.
 */
using System;
using System.IO;

public sealed class ErrorLogger
{
    private static readonly ErrorLogger _instance;

    private ErrorLogger()
    {
    }

    static ErrorLogger()
    {
        ErrorLogger._instance = new ErrorLogger();
    }

    public static ErrorLogger GetInstance()
    {
        return ErrorLogger._instance;
    }

    public void WriteLog(string content)
    {
        string directory = Environment.CurrentDirectory + StringLookup.Get(1092373335);
        if (!Directory.Exists(directory))
        {
            Directory.CreateDirectory(directory);
        }
        // Because the file name comes from the current time, entries move to a new file whenever
        // the formatted value changes.
        string path = directory + DateTime.Now.ToString(StringLookup.Get(1092373347)) + StringLookup.Get(1092373362);
        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        builder.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
        builder.Append("\t");
        // Each entry is a timestamp, a tab, then the content, which may itself span several lines.
        builder.Append(content);
        builder.Append(Environment.NewLine);
        File.AppendAllText(path, builder.ToString(), System.Text.Encoding.UTF8);
    }

    public void LogException(Exception ex)
    {
        System.Text.StringBuilder stringBuilder = new
          System.Text.StringBuilder();
        stringBuilder.AppendFormat("ex.Message:{0}", ex.Message);
        stringBuilder.Append(Environment.NewLine);
        stringBuilder.AppendFormat("ex.InnerException:{0}",
          ex.InnerException);
        stringBuilder.Append(Environment.NewLine);
        stringBuilder.AppendFormat("ex.Source:{0}", ex.Source);
        stringBuilder.Append(Environment.NewLine);
        stringBuilder.AppendFormat("ex.StackTrace:{0}", ex.StackTrace);
        this.WriteLog(stringBuilder.ToString());
    }
}
