namespace TELVORIX
{
    /// <summary>
    /// A plug-in loaded from the plugins folder: its object (pluginInfo.run) and what it tells
    /// about itself.
    /// </summary>
    public class pluginInfodata
    {
        public string dllPfad;
        public string hersteller;
        public string beschreibung;
        public string hersteller_url;
        public string versionsinfo;
        public string pluginName;
        public dynamic instance;
        public bool aktiv;
        public string PluginID;
    }
}
