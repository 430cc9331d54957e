namespace TELVORIX
{
    /// <summary>
    /// Stages of a case in vopAuftrag.nVOPStatus that the send checks compare against.
    /// </summary>
    public enum VopStatus
    {
        ZahlungserrinerungVersendet = 39,
        MahnungenErledigt = 59
    }
}
