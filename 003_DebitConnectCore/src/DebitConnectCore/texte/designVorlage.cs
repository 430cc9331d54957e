namespace DebitConnectCore.texte
{
    /// <summary>
    /// One help text of the program: its key (under which "seen" is kept), its title and text.
    /// </summary>
    public class designVorlage
    {
        public string key;
        public string titel;
        public string text;

        public designVorlage(string key, string titel, string text)
        {
            this.key = key;
            this.titel = titel;
            this.text = text;
        }
    }
}
