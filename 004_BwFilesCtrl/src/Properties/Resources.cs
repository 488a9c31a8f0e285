/*
 * Lazily loads the assembly's BwFilesCtrl.Properties.Resources manifest resource and exposes the
 * B2S icon, which FrmExcelDoubleValues sets on Load.
 */
namespace BwFilesCtrl.Properties
{
    /// <summary>The resources of Resources.resx (blank placeholders), as the forms read them.</summary>
    internal static class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                // The manager is built on first access and reused after that.
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("BwFilesCtrl.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        /// <summary>
        /// GetObject returns null when there is no B2S entry, and the cast then gives a null icon.
        /// </summary>
        internal static global::System.Drawing.Icon B2S { get { return (global::System.Drawing.Icon)ResourceManager.GetObject("B2S"); } }
    }
}
