/*
 * First-in, first-out queue of DdEntryCommand objects. Execute drains it in order, and each
 * exception a command throws is recorded in Exceptions instead of stopping the run. Reset empties
 * both the queue and the recorded exceptions.
 */
using System;
using System.Collections.Generic;


namespace DD.GUI.DdCommands
{
    public class CommandQueue:Queue<DdEntryCommand>
    {
        private List<Exception> exceptions = new List<Exception>();

        public CommandQueue()
            :base()
        {
        }

        public List<Exception> Exceptions
        {
            get
            {
                return exceptions;
            }
        }
        public void Reset()
        {
            this.Clear();//System.Collections.Generic.Queue<DdEntryCommand>
            exceptions.Clear();
        }
        public void Execute()
        {
            while (this.Count > 0)
            {
                try
                {
                    // The command is dequeued before it runs, so a failing command still leaves
                    // the queue and the loop always ends.
                    Dequeue().Execute();
                }
                catch (Exception e)
                {
                    exceptions.Add(e);
                }
            }            
        }

    }
}
