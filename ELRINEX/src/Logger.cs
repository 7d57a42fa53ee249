using System;
using System.Diagnostics;

namespace ELRINEX
{
    /// <summary>
    /// Facilita a criação de log de operações e tráfego dentro do assembly ELRINEX.
    /// <para>Toda vez que é executado algum método no ELRINEX esta classe é utilizada para gerar logs, o objetivo
    /// é poder diagnosticar problemas internos do funcionamente do ELRINEX em aplicações que o utilizam.</para>
    /// <para>Este log deve ser forçadamente ativado pela propriedade <see cref="TraceSource.Switch"/>, ou dentro da source do <see cref="Logger.traceSource"/>, ou ainda
    /// pelo /config da aplicação informando a seção "system.diagnostics\"
    /// </para>
    /// </summary>
    internal static partial class Logger
    {
        /// <summary>
        /// Starts with SourceLevels.Off, so nothing is written until the switch is raised through
        /// code or the system.diagnostics configuration section under the name "ELRINEX".
        /// </summary>
        private static readonly TraceSource traceSource = new TraceSource("ELRINEX", SourceLevels.Off);

        /// <summary>
        /// Escreve uma mensagem pré-definida no log
        /// </summary>
        /// <param name="id">Codigo da operação a ser iniciada, este código será utilizado no processamento de log
        /// para identificar operações já informadas no LOG.</param>
        public static void WriteStartOperation(int id)
        {
            // Every method swallows all exceptions, so a failing listener or a bad format string
            // never affects database code.
            try
            {
                traceSource.TraceEvent(TraceEventType.Start, id);
                // Flushing after each entry keeps the log complete up to the moment of a crash, at
                // the cost of speed when listeners are active.
                traceSource.Flush();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Escreve uma mensagem pré-definida no log
        /// </summary>
        /// <param name="id">Codigo da operação a ser iniciada, este código será utilizado no processamento de log
        /// para identificar operações já informadas no LOG.</param>
        /// <param name="message">Uma string adicional para ser informada no LOG, este texto será armazenado nas
        /// saídas de log texto puramente, e tambem em implementações de saída serializada.</param>
        public static void WriteStartOperation(int id, string message)
        {
            try
            {
                traceSource.TraceEvent(TraceEventType.Start, id, message);
                traceSource.Flush();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Escreve uma mensagem pré-definida no log
        /// </summary>
        /// <param name="id">Codigo da operação a ser iniciada, este código será utilizado no processamento de log
        /// para identificar operações já informadas no LOG.</param>
        /// <param name="format">Formato da string a qual será informada caso o log esteja ativado.</param>
        /// <param name="args">Argumentos que serão inseridos no formato da string para gerar a mensagem final.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="format"/> is null.</exception>
        /// <exception cref="System.FormatException">The format item in format is invalid.- or -The index of a format item is greater than or equal to the size of the args array.</exception>
        public static void WriteStartOperation(int id, string format, params object[] args)
        {
            try
            {
                // A null format or args that do not match the format throw inside TraceEvent, and
                // the exception is swallowed by the catch, so the entry is lost without any sign.
                traceSource.TraceEvent(TraceEventType.Start, id, format, args);
                traceSource.Flush();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Gera uma entrada de log para informar que uma operação foi processada
        /// </summary>
        /// <param name="id">Codigo da operação a ser finalizada, este código será utilizado no processamento de log
        /// para identificar operações já informadas no LOG.</param>
        public static void WriteStopOperation(int id)
        {
            try
            {
                traceSource.TraceEvent(TraceEventType.Stop, id);
                traceSource.Flush();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Gera uma entrada de log para informar que uma operação foi processada
        /// </summary>
        /// <param name="id">Codigo da operação a ser finalizada, este código será utilizado no processamento de log
        /// para identificar operações já informadas no LOG.</param>
        public static void WriteStopOperation(int id, string message)
        {
            try
            {
                traceSource.TraceEvent(TraceEventType.Stop, id, message);
                traceSource.Flush();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Escreve uma mensagem pré-definida no log
        /// </summary>
        /// <param name="id">Codigo da operação a ser encerrada, este código será utilizado no processamento de log
        /// para identificar operações já informadas no LOG.</param>
        /// <param name="format">Formato da string a qual será informada caso o log esteja ativado.</param>
        /// <param name="args">Argumentos que serão inseridos no formato da string para gerar a mensagem final.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="format"/> is null.</exception>
        /// <exception cref="System.FormatException">The format item in format is invalid.- or -The index of a format item is greater than or equal to the size of the args array.</exception>
        public static void WriteStopOperation(int id, string format, params object[] args)
        {
            try
            {
                traceSource.TraceEvent(TraceEventType.Stop, id, format, args);
                traceSource.Flush();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Escreve uma mensagem no log vinculada ao processamento atual do ELRINEX, ou seja em "comentários" do
        /// que está sendo executado
        /// </summary>
        /// <param name="message">Texto a ser escrito no log</param>
        public static void WriteMessage(string message)
        {
            try
            {
                traceSource.TraceInformation(message);
                traceSource.Flush();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Escreve uma mensagem no log vinculada ao processamento atual do ELRINEX, ou seja em "comentários" do
        /// que está sendo executado
        /// </summary>
        /// <param name="format">Formato da mensagem a ser informada</param>
        /// <param name="args">Parametros do formato</param>
        public static void WriteMessage(string format, params object[] args)
        {
            try
            {
                traceSource.TraceInformation(format, args);
                traceSource.Flush();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Escreve uma mensagem de Erro associada a uma operação atualmente em andamento. Esta mensagem deverá
        /// ter um ID Processed que foi definido no log
        /// </summary>
        /// <param name="id">ID do erro que foi gerado, identifica unicamente a operação atual</param>
        /// <param name="e">exception que gerou este erro</param>
        public static void WriteError(int id, System.Exception e)
        {
            try
            {
                // A null exception writes nothing at all, not even the message.
                if (e != null)
                {
                    traceSource.TraceEvent(TraceEventType.Error, id, e.Message);
                    // The stack trace goes through TraceData so listeners receive it as data
                    // instead of as a formatted message.
                    traceSource.TraceData(TraceEventType.Error, id, e.StackTrace);

                    if (e.InnerException != null)
                    {
                        WriteMessage("Inner exception:");
                        // Inner exceptions are logged recursively under the same id, and only the
                        // innermost call flushes.
                        WriteError(id, e.InnerException);
                    }
                    else
                    {
                        traceSource.Flush();
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Escreve uma mensagem de Erro associada a uma operação atualmente em andamento. Esta mensagem deverá
        /// ter um ID Processed que foi definido no log
        /// </summary>
        /// <param name="id">ID do erro que foi gerado, identifica unicamente a operação atual</param>
        /// <param name="e">exception que gerou este erro</param>
        /// <param name="message">Texto a ser escrito no log</param>
        public static void WriteError(int id, System.Exception e, string message)
        {
            try
            {
                if (e != null)
                {
                    // The caller's message is written first, followed by the exception's own
                    // message and stack trace.
                    traceSource.TraceEvent(TraceEventType.Error, id, message);
                    traceSource.TraceEvent(TraceEventType.Error, id, e.Message);
                    traceSource.TraceData(TraceEventType.Error, id, e.StackTrace);

                    if (e.InnerException != null)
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
            catch
            {
            }
        }

        /// <summary>
        /// Escreve uma mensagem de Erro associada a uma operação atualmente em andamento. Esta mensagem deverá
        /// ter um ID Processed que foi definido no log
        /// </summary>
        /// <param name="id">ID do erro que foi gerado, identifica unicamente a operação atual</param>
        /// <param name="e">exception que gerou este erro</param>
        /// <param name="format">Formato da string a qual será informada caso o log esteja ativado.</param>
        /// <param name="args">Argumentos que serão inseridos no formato da string para gerar a mensagem final.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="format"/> is null.</exception>
        /// <exception cref="System.FormatException">The format item in format is invalid.- or -The index of a format item is greater than or equal to the size of the args array.</exception>
        public static void WriteError(int id, System.Exception e, string format, params object[] args)
        {
            try
            {
                if (e != null)
                {
                    traceSource.TraceEvent(TraceEventType.Error, id, format, args);
                    traceSource.TraceEvent(TraceEventType.Error, id, e.Message);
                    traceSource.TraceData(TraceEventType.Error, id, e.StackTrace);

                    if (e.InnerException != null)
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
            catch
            {
            }
        }

        /// <summary>
        /// Escreve uma mensagem de "Aviso" (Warning) ligado a uma operação em andamento no ELRINEX
        /// </summary>
        /// <param name="id">ID da operação, deverá corresponder a um ID de operação aberta e ainda não encerrada via <see cref="Logger.WriteStopOperation"/></param>
        /// <param name="message">Mensagem do warning</param>
        public static void WriteWarning(int id, string message)
        {
            try
            {
                traceSource.TraceEvent(TraceEventType.Warning, id, message);
                traceSource.Flush();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Escreve uma mensagem de "Aviso" (Warning) ligado a uma operação em andamento no ELRINEX
        /// </summary>
        /// <param name="id">ID da operação, deverá corresponder a um ID de operação aberta e ainda não encerrada via <see cref="Logger.WriteStopOperation"/></param>
        /// <param name="format">Formato da string a qual será informada caso o log esteja ativado.</param>
        /// <param name="args">Argumentos que serão inseridos no formato da string para gerar a mensagem final.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="format"/> is null.</exception>
        /// <exception cref="System.FormatException">The format item in format is invalid.- or -The index of a format item is greater than or equal to the size of the args array.</exception>
        public static void WriteWarning(int id, string format, params object[] args)
        {
            try
            {
                traceSource.TraceEvent(TraceEventType.Warning, id, format, args);
                traceSource.Flush();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Descarrega os buffers de saída de log que pode estar eventualmente armazenados em memória.
        /// </summary>
        public static void Flush()
        {
            try
            {
                traceSource.Flush();
            }
            catch
            {
            }
        }
    }
}
