namespace PriveRel.Properties
{
    /// <summary>
    /// The plug-in's images (blank placeholders), read from Resources.resx.
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("PriveRel.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Drawing.Bitmap export
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("export"); }
        }
    }
}
