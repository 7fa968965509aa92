/*
 * Puts a level filter in front of one event: entries below Level are dropped, and the rest are
 * raised synchronously to every subscriber.
 */
using System;

namespace Telvora.Softphone.LOGGING
{
    public enum Level
    {
        Debug,
        Info,
        Warn,
        Error
    }

    public class LogEntryEventArgs : EventArgs
    {
        public Level Level { get; set; }
        public string Message { get; set; }
    }

    public class Logger
    {
        public Level Level { get; set; } = Level.Info;

        public event EventHandler<LogEntryEventArgs> LogEntry;

        public void Log(object sender, Level level, string message)
        {
            // Compares by enum order Debug < Info < Warn < Error, so the default Info drops Debug
            // entries.
            if (level < this.Level) return;

            this.LogEntry?.Invoke(sender, new LogEntryEventArgs() { Level = level, Message = message });
        }
    }
}
