using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace Tests
    {
    /// <summary>The tests of 002 and 010 share the registry, the setting files and the modal forms: one at a time.</summary>
    [CollectionDefinition("Bw_Common", DisableParallelization = true)]
    public class BwCommonCollection { }

    /// <summary>Keeps an HKCU value or a file as it was, and puts it back on Dispose.</summary>
    sealed class Keep : IDisposable
        {
        public const string Common = @"Software\CyvovoMibeRo\Valnetix\Common\";
        readonly Action restore;

        public Keep(string key, string name)
            {
            RegistryKey k = Registry.CurrentUser.OpenSubKey(key);
            object old = k?.GetValue(name);
            restore = () =>
                {
                if (k == null) { Registry.CurrentUser.DeleteSubKeyTree(key, false); return; }
                using (RegistryKey w = Registry.CurrentUser.CreateSubKey(key))
                    if (old == null) w.DeleteValue(name, false); else w.SetValue(name, old);
                };
            }

        public Keep(string file)
            {
            byte[] old = File.Exists(file) ? File.ReadAllBytes(file) : null;
            restore = () => { if (old != null) File.WriteAllBytes(file, old); else if (File.Exists(file)) File.Delete(file); };
            }

        public void Dispose() { restore(); }
        }

    /// <summary>While it lives, hands every form of the given type that is shown (also modal) to act, once.</summary>
    sealed class OnShown : IDisposable
        {
        readonly Timer timer = new Timer { Interval = 100 };
        readonly HashSet<Form> done = new HashSet<Form>();
        public readonly List<string> Messages = new List<string>();

        public OnShown(string typeName, Action<Form> act)
            {
            timer.Tick += delegate
                {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                    if (f.Visible && f.GetType().Name == typeName && done.Add(f))
                        act(f);
                };
            timer.Start();
            }

        /// <summary>Records and closes every message box (Mono's MessageBoxForm keeps its text in msgbox_text).</summary>
        public static OnShown MessageBoxes()
            {
            OnShown s = null;
            s = new OnShown("MessageBoxForm", f => { s.Messages.Add(UiHelp.Get<string>(f, "msgbox_text")); f.Close(); });
            return s;
            }

        /// <summary>Answers Yes to every message box (an OK box closes too), recording its text in texts when given.</summary>
        public static OnShown Yes(List<string> texts = null)
            {
            return new OnShown("MessageBoxForm", f => { texts?.Add(UiHelp.Get<string>(f, "msgbox_text")); f.DialogResult = DialogResult.Yes; });
            }

        public void Dispose() { timer.Dispose(); }
        }
    }
