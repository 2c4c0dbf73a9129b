// Stands in for UnityEngine.Debug: messages go to Application.logMessageReceived and, with Engine.EchoLog, the console.
using System;

namespace UnityEngine
{
    public enum LogType
    {
        Error = 0,
        Assert = 1,
        Warning = 2,
        Log = 3,
        Exception = 4,
    }

    /// <summary>
    /// Only plain Log, LogWarning, LogError and LogException exist here; Unity's Debug also has
    /// overloads that take a context object, format variants and assertions.
    /// </summary>
    public class Debug
    {
        public static void Log(object message) => Write(LogType.Log, message, "");

        public static void LogWarning(object message) => Write(LogType.Warning, message, "");

        public static void LogError(object message) => Write(LogType.Error, message, "");

        public static void LogException(Exception exception) =>
            Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? "");

        static void Write(LogType type, object message, string stackTrace)
        {
            string text = message == null ? "Null" : message.ToString();
            if (Engine.EchoLog)
            {
                if (type == LogType.Log) Console.WriteLine(text);
                else Console.Error.WriteLine(type + ": " + text + (type == LogType.Exception ? "\n" + stackTrace : ""));
            }
            Application.RaiseLog(text, stackTrace, type);
        }
    }
}
