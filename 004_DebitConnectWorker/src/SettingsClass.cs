/*
 * Holds one run's options per mandant and company as public fields with defaults; the
 * customer-group lists start null, and WhereZahlart starts as a condition that is always true.
 */
using System.Collections.Generic;
using System.Windows.Forms;

public class SettingsClass
{
    public bool Rg = false;
    public bool Ma = false;
    public bool Cc = false;
    public bool Ze = false;
    public bool Inkasso = false;
    public bool KomplettAusgeliefert = false;
    public int kMandant;
    public int kFirma;
    public bool UseMinBetrag = false;

    public double MinBetrag = 50;

    public string NameFirma = "";
    public string CcAdresse = "";

    public List<string> OhnekKundenGruppeInkasso = null;
    public List<string> OhnekKundenGruppeMahnservice = null;

    public string WhereZahlart = " 1=1 ";

    public int ZeArt = 1;
     
}
