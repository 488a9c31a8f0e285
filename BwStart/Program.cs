/*
 * Reads the service endpoint from the registry and builds the screen named by the first argument.
 * It then docks that screen on a new Form, runs the message loop until the form closes, and
 * returns 0.
 */
using System;
using System.Windows.Forms;

namespace BwStart
    {
    /// <summary>
    /// The start program: hosts one screen of the suite, docked on a plain Form. The first
    /// argument picks it: none = the integrator (BwIntegrator.ValnetixCtrl), "webdav" =
    /// CyriTec.CyriTecView, "flow" = BelreVex.BwSmallFlowAll.
    /// </summary>
    static class Program
        {
        /// <summary>
        /// WinForms needs a single-threaded apartment for things such as the clipboard, drag and
        /// drop and shell dialogs.
        /// </summary>
        [STAThread]
        static int Main(string[] args)
            {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // The current EndPoint is passed as the default, so it stays unchanged when the
            // Controller value is missing. It is set before any view is constructed.
            BwWrapper.ValneTixBLL.EndPoint = Bw_Common.RegistryHelper.GetSetting2("Software\\CyvovoMibeRo\\Valnetix\\Common\\", "Services", "Controller", BwWrapper.ValneTixBLL.EndPoint);
            string screen = args.Length > 0 ? args[0] : "";
            Control view;
            switch (screen)
                {
                case "":
                    BwIntegrator.ValnetixCtrl integrator = new BwIntegrator.ValnetixCtrl();
                    integrator.ApplicationName = "BwIntegrator";
                    view = integrator;
                    break;
                case "webdav":
                    view = new CyriTec.CyriTecView();
                    break;
                case "flow":
                    view = new BelreVex.BwSmallFlowAll();
                    break;
                default:
                    // An unknown argument prints usage to standard error and exits with 1 without
                    // opening a window.
                    Console.Error.WriteLine("usage: BwStart [webdav|flow]");
                    return 1;
                }
            Form host = new Form();
            host.Text = view.GetType().Name;
            // The client size is taken from the view's own Size before Dock is set to Fill, so the
            // window opens at the control's designed size.
            host.ClientSize = view.Size;
            view.Dock = DockStyle.Fill;
            host.Controls.Add(view);
            Application.Run(host);
            return 0;
            }
        }
    }
