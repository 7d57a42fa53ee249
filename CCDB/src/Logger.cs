using System;
using System.Diagnostics;

namespace CCDB
{
    /// <summary>
    /// Common logger for CCDBLib.
    /// </summary>
    static class Logger
    {
        /// <summary>
        /// The source starts switched off, so nothing is written until the application's
        /// configuration raises the level for "CCDBLib" and attaches listeners.
        /// </summary>
        static TraceSource traceSource = new TraceSource("CCDBLib", SourceLevels.Off);

        /// <summary>
        /// Starts an operation.
        /// </summary>
        /// <param name="id">Operation identificator.</param>
        public static void WriteStartOperation(int id)
        {
            // Every method swallows its own exceptions so that a failing listener can never break
            // the database call being traced.
            try
            {
                traceSource.TraceEvent(TraceEventType.Start, id);
                // Flushing after each event keeps the trace complete even if the host process ends
                // without disposing listeners.
                traceSource.Flush();
            }
            catch { }
        }

        /// <summary>
        /// Starts an operation.
        /// </summary>
        /// <param name="id">Operation identificator.</param>
        /// <param name="message">Message string.</param>
        public static void WriteStartOperation(int id, string message)
        {
            try
            {
                traceSource.TraceEvent(TraceEventType.Start, id, message);
                traceSource.Flush();
            }
            catch { }
        }

        /// <summary>
        /// Starts an operation.
        /// </summary>
        /// <param name="id">Operation identificator.</param>
        /// <param name="format">Format string.</param>
        /// <param name="args">Format arguments.</param>
        public static void WriteStartOperation(int id, string format, params object[] args)
        {
            try
            {
                traceSource.TraceEvent(TraceEventType.Start, id, format, args);
                traceSource.Flush();
            }
            catch { }
        }

        /// <summary>
        /// Stops an operation.
        /// </summary>
        /// <param name="id">Operation identificator.</param>
        public static void WriteStopOperation(int id)
        {
            try
            {
                traceSource.TraceEvent(TraceEventType.Stop, id);
                traceSource.Flush();
            }
            catch { }
        }

        /// <summary>
        /// Stops an operation.
        /// </summary>
        /// <param name="id">Operation identificator.</param>
        /// <param name="message">Message string.</param>
        public static void WriteStopOperation(int id, string message)
        {
            try
            {
                traceSource.TraceEvent(TraceEventType.Stop, id, message);
                traceSource.Flush();
            }
            catch { }
        }

        /// <summary>
        /// Stops an operation.
        /// </summary>
        /// <param name="id">Operation identificator.</param>
        /// <param name="format">Format string.</param>
        /// <param name="args">Format arguments.</param>
        public static void WriteStopOperation(int id, string format, params object[] args)
        {
            try
            {
                traceSource.TraceEvent(TraceEventType.Stop, id, format, args);
                traceSource.Flush();
            }
            catch { }
        }

        /// <summary>
        /// Writes a message to the trace.
        /// </summary>
        /// <param name="message">Message string.</param>
        public static void WriteMessage(string message)
        {
            try
            {
                traceSource.TraceInformation(message);
                traceSource.Flush();
            }
            catch { }
        }

        /// <summary>
        /// Writes a message to the trace.
        /// </summary>
        /// <param name="format">Format string.</param>
        /// <param name="args">Format arguments.</param>
        public static void WriteMessage(string format, params object[] args)
        {
            try
            {
                traceSource.TraceInformation(format, args);
                traceSource.Flush();
            }
            catch { }
        }

        /// <summary>
        /// Writes an error to the trace.
        /// </summary>
        /// <param name="id">Operation identificator.</param>
        /// <param name="e">Exception.</param>
        public static void WriteError(int id, Exception e)
        {
            try
            {
                // A null exception writes nothing at all; the optional message overloads are
                // skipped too.
                if (null != e)
                {
                    traceSource.TraceEvent(TraceEventType.Error, id, e.Message);
                    traceSource.TraceData(TraceEventType.Error, id, e.StackTrace);
                    if (null != e.InnerException)
                    {
                        // Recursion walks the whole InnerException chain; only the innermost call
                        // flushes, so one flush covers the full chain.
                        WriteMessage("Inner exception:");
                        WriteError(id, e.InnerException);
                    }
                    else
                    {
                        traceSource.Flush();
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Writes an error to the trace.
        /// </summary>
        /// <param name="id">Operation identificator.</param>
        /// <param name="e">Exception.</param>
        /// <param name="message">Message string.</param>
        public static void WriteError(int id, Exception e, string message)
        {
            try
            {
                if (null != e)
                {
                    // The caller's context message is written before the exception text so a
                    // reader sees why before what.
                    traceSource.TraceEvent(TraceEventType.Error, id, message);
                    traceSource.TraceEvent(TraceEventType.Error, id, e.Message);
                    traceSource.TraceData(TraceEventType.Error, id, e.StackTrace);
                    if (null != e.InnerException)
                    {
                        WriteMessage("Inner exception:");
                        WriteError(id, e.InnerException);
                    }
                    else
                    {
                        traceSource.Flush();
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Writes an error to the trace.
        /// </summary>
        /// <param name="id">Operation identificator.</param>
        /// <param name="e">Exception.</param>
        /// <param name="format">Format string.</param>
        /// <param name="args">Format arguments.</param>
        public static void WriteError(int id, Exception e, string format, params object[] args)
        {
            try
            {
                if (null != e)
                {
                    traceSource.TraceEvent(TraceEventType.Error, id, format, args);
                    traceSource.TraceEvent(TraceEventType.Error, id, e.Message);
                    traceSource.TraceData(TraceEventType.Error, id, e.StackTrace);
                    if (null != e.InnerException)
                    {
                        WriteMessage("Inner exception:");
                        WriteError(id, e.InnerException);
                    }
                    else
                    {
                        traceSource.Flush();
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Writes a warning to the trace.
        /// </summary>
        /// <param name="id">Operation identificator.</param>
        /// <param name="message">Warning message string.</param>
        public static void WriteWarning(int id, string message)
        {
            try
            {
                traceSource.TraceEvent(TraceEventType.Warning, id, message);
                traceSource.Flush();
            }
            catch { }
        }

        /// <summary>
        /// Writes a warning to the trace.
        /// </summary>
        /// <param name="id">Operation identificator.</param>
        /// <param name="format">Format string.</param>
        /// <param name="args">Format arguments.</param>
        public static void WriteWarning(int id, string format, params object[] args)
        {
            try
            {
                traceSource.TraceEvent(TraceEventType.Warning, id, format, args);
                traceSource.Flush();
            }
            catch { }
        }

        /// <summary>
        /// Flushes buffered trace data.
        /// </summary>
        public static void Flush()
        {
            try
            {
                traceSource.Flush();
            }
            catch { }
        }
    }
}
