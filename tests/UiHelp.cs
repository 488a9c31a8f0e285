using System;
using System.Reflection;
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
    }

namespace System.Runtime.CompilerServices
    {
    /// <summary>The compiler's marker for a module initializer, which net48 lacks.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    sealed class ModuleInitializerAttribute : Attribute { }
    }
