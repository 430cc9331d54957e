using System.Collections.Generic;
using System.Windows.Forms;

public class settingsClass
{
    public bool rg = false;
    public bool ma = false;
    public bool cc = false;
    public bool ze = false;
    public bool inkasso = false;
    public bool komplettAusgeliefert = false;
    public int kMandant;
    public int kFirma;
    public bool useMinBetrag = false;

    public double minBetrag = 50;

    public string NameFirma = "";
    public string ccAdresse = "";

    /// <summary>
    /// Null, not empty, until assigned.
    /// </summary>
    public List<string> ohnekKundenGruppInkasso = null;
    public List<string> ohnekKundenGruppeMahnservice = null;

    /// <summary>
    /// An always-true condition by default, so no payment-method filter applies; the spaces let it
    /// be concatenated into a query.
    /// </summary>
    public string whereZahlart = " 1=1 ";

    public int zeArt = 1;
     
}
