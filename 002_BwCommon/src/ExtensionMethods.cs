/*
 * Extension methods that turn on WinForms double buffering by setting the non-public
 * DoubleBuffered property through reflection.
 */
using System.Reflection;
using System.Windows.Forms;

public static class ExtensionMethods
{
    public static void DoubleBuffered(this DataGridView dgv, bool setting)
    {
        var dgvType = dgv.GetType();
        // The property is not public, so it is found only with NonPublic instance binding.
        PropertyInfo pi = dgvType.GetProperty("DoubleBuffered", BindingFlags.Instance | BindingFlags.NonPublic);
        pi.SetValue(dgv, setting, null);
    }

    /// <summary>
    /// Always sets true.
    /// </summary>
    public static void DoubleBuffered(this Control control)
    {

        // Binding against typeof(Control) reaches the property for any derived control type.
        typeof(Control).InvokeMember("DoubleBuffered",
            BindingFlags.SetProperty | BindingFlags.Instance | BindingFlags.NonPublic, null,
            control, new object[] { true });
    }
}
