/*
 * Lazily creates one ResourceManager over BelreVex.Properties.Resources. Every icon property goes
 * through one private helper that looks up its own name and casts the result.
 */
namespace BelreVex.Properties
    {
    /// <summary>The images of Resources.resx (blank placeholders), as the Designer reads them.</summary>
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
                // The first read builds the manager over this assembly. Later reads reuse it.
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("BelreVex.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
                }
            }

        /// <summary>
        /// Looks up by exact name. A missing name gives null, while an entry that isn't a Bitmap
        /// throws InvalidCastException at the cast.
        /// </summary>
        private static global::System.Drawing.Bitmap Image(string name)
            {
            return (global::System.Drawing.Bitmap)ResourceManager.GetObject(name);
            }

        /// <summary>
        /// Each string matches its property's name, so renaming a property without its string makes
        /// the lookup return null.
        /// </summary>
        internal static global::System.Drawing.Bitmap Button_Blank_Green_icon__2_ { get { return Image("Button_Blank_Green_icon__2_"); } }
        internal static global::System.Drawing.Bitmap circle_icon { get { return Image("circle_icon"); } }
        internal static global::System.Drawing.Bitmap circle_yellow_16_ns { get { return Image("circle_yellow_16_ns"); } }
        internal static global::System.Drawing.Bitmap page_white_edit_icon { get { return Image("page_white_edit_icon"); } }
        internal static global::System.Drawing.Bitmap add_icon { get { return Image("add_icon"); } }
        internal static global::System.Drawing.Bitmap addition_icon { get { return Image("addition_icon"); } }
        internal static global::System.Drawing.Bitmap arrow_down_icon { get { return Image("arrow_down_icon"); } }
        internal static global::System.Drawing.Bitmap arrow_left_icon2 { get { return Image("arrow_left_icon2"); } }
        internal static global::System.Drawing.Bitmap arrow_right_icon2 { get { return Image("arrow_right_icon2"); } }
        internal static global::System.Drawing.Bitmap Arrow_Up_2_icon__1_ { get { return Image("Arrow_Up_2_icon__1_"); } }
        }
    }
