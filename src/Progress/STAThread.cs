using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading;

namespace PDFProtector.Progress
{
    // Inherits from object as opposed to Component
    // because we do not need the Dispose functionality of Component.
    internal class STAThread
    {
        // Events
        // Event handlers are kept in private fields
        // to reduce the risk of events from being fired unintentionally.
        private ThreadEventHandler evThreadStarted;
        private ProgressEventHandler evProgressChanged;
        private CancelEventHandler evThreadFinished;

        // Returns an initialized STAThread class.
        public static STAThread Create()
        {
            // Create builds the wrapper first so the thread can be bound to its instance method;
            // the thread is not started here, and the caller must call Thread.Start.
            STAThread objThread = new STAThread();
            Thread objActualThread = new Thread(objThread.ThreadFunction);
            // The apartment state must be set before the thread starts; setting it afterwards
            // throws.
            objActualThread.SetApartmentState(ApartmentState.STA);
            objThread.Thread = objActualThread;

            return objThread;
        }

        // The constructor is protected; instances are obtained through Create.
        protected STAThread()
        {
            Thread = null;
        }

        // Events that are exposed publicly must be declared atomic
        // to ensure thread-safety.
        public event ThreadEventHandler ThreadStarted
        {
            // Synchronized locks on this instance, so add and remove from several threads do not
            // lose a handler.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                evThreadStarted += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                evThreadStarted -= value;
            }
        }

        public event ProgressEventHandler ProgressChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                evProgressChanged += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                evProgressChanged -= value;
            }
        }

        public event CancelEventHandler ThreadFinished
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                evThreadFinished += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                evThreadFinished -= value;
            }
        }

        /// <summary>
        /// ThreadStarted handlers run in order on the new thread, and the last value of Cancel left
        /// in the shared args decides whether the job exits.
        /// </summary>
        public void ThreadFunction(object data)
        {
            // Invoke optional thread initialization function.
            // This function call will occur in the context of the new thread.
            if (evThreadStarted != null)
            {
                ThreadEventArgs evArgsInit = new ThreadEventArgs(data);
                evThreadStarted(this, evArgsInit);

                // If thread cancellation is requested, exit thread.
                if (evArgsInit.Cancel)
                    return;
            }

            // Invoke thread finished event.
            if (evThreadFinished != null)
            {
                // The finish event is always raised with Cancel false, unless a start handler
                // cancelled, in which case it is not raised at all.
                CancelEventArgs evArgsFinished = new CancelEventArgs(false);
                evThreadFinished(this, evArgsFinished);
            }
        }

        public void ReportProgress(string szMessage)
        {
            // Handlers run on the calling thread, normally the worker, so a Windows Forms listener
            // must marshal back to its UI thread.
            // The handler is read once, so an unsubscribe meanwhile cannot null it before the call.
            ProgressEventHandler evHandler = evProgressChanged;
            if (evHandler != null)
                evHandler(this, new ProgressEventArgs(szMessage));
        }

        public void ReportProgress(string szMessage, params object[] args)
        {
            // A null or malformed format string makes String.Format throw, and the exception
            // reaches the thread that reports progress.
            ProgressEventHandler evHandler = evProgressChanged;
            if (evHandler != null)
                evHandler(this, new ProgressEventArgs(String.Format(szMessage, args)));
        }

        public Thread Thread { get; set; }


        // Thread Initialization/Finalization Event Args
        public class ThreadEventArgs : EventArgs
        {
            public ThreadEventArgs(object data)
            {
                Cancel = false;
                // Data is the argument given to Thread.Start, or null if the thread was started
                // without one.
                Data = data;
            }

            public bool Cancel { get; set; }

            public object Data
            {
                get;
                private set;
            }
        }

        // Progress Change Event
        public class ProgressEventArgs : EventArgs
        {
            public ProgressEventArgs(string szMessage)
            {
                Message = szMessage;
            }

            public String Message { get; private set; }
        }

        // Thread procedure
        // An event-alike delegate allows multiple "handlers" to exist.
        public delegate void ThreadEventHandler(object sender, ThreadEventArgs e);

        // Delegate for progress change event
        public delegate void ProgressEventHandler(object sender, ProgressEventArgs e);
    }
}
