using System;
using System.Threading;
using System.Windows.Forms;

namespace XNetMonitor.Tests.CaldeVik
{
    // The dialogs' workers report through the thread's SynchronizationContext. Mono's WindowsFormsSynchronizationContext
    // posts through one control made by the first thread that used it (under xunit another test's thread, idle or ended):
    // these tests post through a control of their own thread instead, as the program's one UI thread does. Dispose gives
    // the thread back its context.
    sealed class ThisThreadContext : SynchronizationContext, IDisposable
    {
        readonly Control mControl_O = new Control();
        readonly SynchronizationContext mBefore_O = Current;

        public ThisThreadContext()
        {
            mControl_O.CreateControl();
            WindowsFormsSynchronizationContext.AutoInstall = false;
            SetSynchronizationContext(this);
        }

        public override void Post(SendOrPostCallback d, object state) { mControl_O.BeginInvoke(d, new[] { state }); }
        public override void Send(SendOrPostCallback d, object state) { mControl_O.Invoke(d, new[] { state }); }

        public void Dispose()
        {
            WindowsFormsSynchronizationContext.AutoInstall = true;
            SetSynchronizationContext(mBefore_O);
            mControl_O.Dispose();
        }
    }
}
