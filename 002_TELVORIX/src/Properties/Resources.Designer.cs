namespace TELVORIX.Properties
{
    /// <summary>
    /// The program's images (Resources.resx), read through a ResourceManager as designer code does.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources()
        {
        }

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("TELVORIX.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static global::System.Drawing.Bitmap VELVENEX_logo_kl
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("VELVENEX_logo_kl", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap blank
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("blank", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap VELVENEX_logo_kl1
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("VELVENEX_logo_kl1", resourceCulture))); }
        }
    }
}
