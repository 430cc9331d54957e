/*
 * Describes, for XmlSerializer, the element layout of one order: each public field becomes an
 * unqualified child element of the same name holding its text, and the extra details form a nested
 * list. As an anonymous type it gets no schema type name of its own.
 */
namespace XMLVOP
{
    using System.Xml.Serialization;

    /// <summary>
    /// One order for the collection service in the order XML (root NewDataSet).
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public partial class belmefenAuftrag
    {
        /// <summary>
        /// Every field is a string, so amounts and dates go into the XML exactly as the caller
        /// formatted them, and a field left null produces no element.
        /// </summary>
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)] public string kRechnung;
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)] public string cRechnungsNr;
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)] public string cAuftragsNr;
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)] public string dRechnungsDatum;
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)] public string fBetrag;
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)] public string fOffen;
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)] public string cKundenNr;
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)] public string cFirma;
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)] public string cAnrede;
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)] public string cVorname;
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)] public string cName;
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)] public string cStrasse;
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)] public string cPLZ;
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)] public string cOrt;
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)] public string cLand;
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)] public string cEMail;
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)] public string cTel;

        /// <summary>
        /// The list is wrapped in an element named after the field, AdditionalInformations, and
        /// each entry inside it is written as an AdditionalInformation element; with IsNullable =
        /// false a null entry is skipped, not written as a nil element.
        /// </summary>
        [XmlArray(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [XmlArrayItem("AdditionalInformation", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
        public belmefenAuftragAdditionalInformationsAdditionalInformation[] AdditionalInformations;
    }
}
