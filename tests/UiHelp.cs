using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace Tests
    {
    /// <summary>Reaches the private controls and handlers of a control, and hosts it on a shown Form.</summary>
    static class UiHelp
        {
        /// <summary>
        /// A control made on a test thread would install the WinForms synchronization context there, and
        /// under Mono a service call on a thread with that context and no message loop never returns.
        /// </summary>
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void NoWinFormsContext()
            {
            WindowsFormsSynchronizationContext.AutoInstall = false;
            }

        const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        public static T Get<T>(object o, string name)
            {
            return (T)o.GetType().GetField(name, All).GetValue(o);
            }

        public static object Call(object o, string name, params object[] args)
            {
            return o.GetType().GetMethod(name, All).Invoke(o, args);
            }

        /// <summary>Runs the message loop until ready() holds or the seconds are up.</summary>
        public static void Pump(Func<bool> ready, int seconds)
            {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!ready() && DateTime.Now < end)
                {
                Application.DoEvents();
                Thread.Sleep(20);
                }
            }

        public static Form Host(Control c)
            {
            Form f = new Form();
            f.ClientSize = c.Size;
            f.Controls.Add(c);
            f.Show();
            Application.DoEvents();
            return f;
            }
        }

    /// <summary>
    /// The context a WinForms program gives its UI thread, for BackgroundWorker only (posts that come through an
    /// AsyncOperation, also when xunit wraps this context): its progress and completion run on the UI thread, as
    /// FrmFileUpDownBackWorker and the search expect. Everything else (Mono 6.8's web requests post their
    /// continuations here) runs on the pool, or a service call made on the UI thread would wait for a
    /// continuation that thread never runs.
    /// </summary>
    sealed class WorkersOnUi : SynchronizationContext
        {
        readonly Control ui;
        public WorkersOnUi(Control ui) { this.ui = ui; }
        static bool FromWorker() { return new System.Diagnostics.StackTrace().GetFrames().Any(f => f.GetMethod()?.DeclaringType == typeof(AsyncOperation)); }
        public override void Post(SendOrPostCallback d, object state)
            {
            if (FromWorker()) ui.BeginInvoke(d, state); else ThreadPool.QueueUserWorkItem(_ => d(state));
            }
        public override void Send(SendOrPostCallback d, object state)
            {
            if (FromWorker() && ui.InvokeRequired) ui.Invoke(d, state); else d(state);
            }
        public override SynchronizationContext CreateCopy() { return this; }
        }
    }

namespace System.Runtime.CompilerServices
    {
    /// <summary>The compiler's marker for a module initializer, which net48 lacks.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    sealed class ModuleInitializerAttribute : Attribute { }
    }
