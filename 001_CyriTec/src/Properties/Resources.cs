/*
 * Lazily creates one ResourceManager over this assembly's CyriTec.Properties.Resources table, and
 * exposes the AcadWsSupport bitmap through it, looked up by name on each read.
 */
namespace CyriTec.Properties
{
    /// <summary>The image of Resources.resx (a blank placeholder), as CyriTecView reads it.</summary>
    internal static class Resources
    {
        /// <summary>
        /// Null until ResourceManager is first read.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                // The first read builds the manager. Every later read reuses the same instance.
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("CyriTec.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        /// <summary>
        /// GetObject gives null for a name it doesn't hold, and casting null to Bitmap yields null
        /// rather than throwing.
        /// </summary>
        internal static global::System.Drawing.Bitmap AcadWsSupport { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("AcadWsSupport"); } }
    }
}
