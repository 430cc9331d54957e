-- The program's own tables in the ERP's main database (eazybusiness): the cases handed to the
-- collection service (vop*), the worker's settings and queues (belmefen*), the payment matching
-- (vopZA*). Plain T-SQL, with the columns the program's statements use.

create table dbo.vopAuftrag (
    kMandant int not null,
    kFirma int not null,
    kRechnung int not null,
    cRechnungsNr nvarchar(50),
    dErstellt datetime,
    cKundenNr nvarchar(50),
    cFirma nvarchar(255),
    cAnrede nvarchar(50),
    cTitel nvarchar(50),
    cVorname nvarchar(255),
    cName nvarchar(255),
    cStrasse nvarchar(255),
    cPLZ nvarchar(24),
    cOrt nvarchar(255),
    cLand nvarchar(255),
    cTel nvarchar(255),
    cFax nvarchar(255),
    cEMail nvarchar(255),
    cMobil nvarchar(255),
    cKundedat nvarchar(50),
    cHaendler nvarchar(255),
    cEbayName nvarchar(255),
    cGeburtstag nvarchar(50),
    cSperre nvarchar(1),
    nDebitorennr int,
    kKundenGruppe int,
    fwert decimal(28,2),
    fZahlung decimal(28,2),
    fGutschrift decimal(28,2),
    fGutschein decimal(28,2),
    fRestWert decimal(28,2),
    fMahnkosten decimal(28,2),
    Mahnstufe int,
    nVOPStatus int not null default 0,
    oldnVOPStatus int,
    nSperre int not null default 0,
    primary key (kMandant, kFirma, kRechnung)
);

create table dbo.vopStatus (
    kMandant int not null,
    kFirma int not null,
    kRechnung int not null,
    fGesamt decimal(28,2),
    fOffen decimal(28,2),
    nMandart int,
    nStatus int,
    nTituliert int,
    nTZV int,
    nErledigt int,
    nAdresse int,
    nAdressDat int,
    lastLea int not null default 0,
    lastLeaBack int not null default 0,
    orderhash nvarchar(64),
    primary key (kMandant, kFirma, kRechnung)
);

create table dbo.vopAuftragDetail (
    kMandant int not null,
    kFirma int not null,
    kRechnung int not null,
    kDetail int not null,
    cDetail nvarchar(50) not null,
    dErstellt datetime,
    fwert decimal(28,2),
    cRechnungsNr nvarchar(50),
    cGutschriftNr nvarchar(50)
);

create table dbo.vopNotizen (
    kMandant int not null,
    kFirma int not null,
    kRechnung int not null,
    cText nvarchar(max)
);

create table dbo.vopKosten (
    kMandant int not null,
    kRechnung int not null,
    kosten decimal(28,2)
);

create table dbo.vopBoniLog (
    kMandant int not null,
    kFirma int not null,
    kBestellung int not null,
    kKunde int,
    cScorebereich nvarchar(50),
    cScorewert nvarchar(50),
    cArt nvarchar(10),
    cBewertung nvarchar(255),
    cNachbehandlung nvarchar(50),
    cNachbehandlungID nvarchar(50),
    cHide int
);

create table dbo.vopRechnung (
    kMandant int not null,
    kFirma int not null,
    kRechnung int not null,
    kLaufnr int not null,
    nRechJahr int,
    nRechNr int,
    dErstellt datetime,
    fUSt decimal(28,2),
    fSumme decimal(28,2),
    cRechtext nvarchar(255),
    cName1 nvarchar(255),
    cName2 nvarchar(255),
    cStrasse nvarchar(255),
    cPLZ nvarchar(24),
    cOrt nvarchar(255),
    bDocument varbinary(max),
    fZEGL decimal(28,2),
    fZEVOP decimal(28,2),
    fVorschuss decimal(28,2),
    fZahlbetrag decimal(28,2),
    fAusgezahlt decimal(28,2),
    cKommentar nvarchar(max),
    cRichtung nvarchar(10),
    cTransaktion nvarchar(255),
    dGebucht datetime,
    kUmsatz int
);

create table dbo.vopRechPos (
    kLaufnr int not null,
    nZNR int,
    nArtzeile int,
    fMingeb decimal(28,2),
    fMaxgeb decimal(28,2),
    cGebText nvarchar(255),
    fGebuehr decimal(28,2),
    fGebuehr1 decimal(28,2)
);

create table dbo.vopRechDoc (
    kLaufnr int not null,
    bDocument varbinary(max)
);

create table dbo.vopResetMahnstopp (
    kMandant int not null,
    kRechnung int not null,
    cRechnungsNr nvarchar(50),
    nArt int not null,
    dReset datetime
);

create table dbo.vopLOG (
    kMandant int,
    kBenutzer int,
    cAction nvarchar(255),
    kFirma int,
    kRechnung int,
    cData nvarchar(max),
    dErstellt datetime,
    nLoglevel int
);

create table dbo.vopPluginValue (
    cPluginID nvarchar(50) not null,
    cKey nvarchar(255) not null,
    cValue nvarchar(max),
    primary key (cPluginID, cKey)
);

create table dbo.vopfirma (
    kMandant int not null,
    kFirma int not null,
    cNameFirma nvarchar(255),
    cAuthCode nvarchar(255),
    iInternID1 nvarchar(50),
    iInternID2 nvarchar(50),
    iInternID3 nvarchar(50),
    cBCC nvarchar(255),
    mahnSpeichern int,
    JTLstufeZahlungsziel int,
    FristZahlungsziel int,
    JTLkeyZahlungsziel int,
    JTLstufeMahnung int,
    FristMahnung int,
    JTLkeyMahnung int,
    clearLevel int,
    sperreAb int,
    Sperre int,
    ueberAllInkasso int,
    csafe_boniValue int,
    primary key (kMandant, kFirma)
);

create table dbo.vopColumn (
    id int not null primary key,
    Name nvarchar(100),
    tbl_Name nvarchar(100)
);

create table dbo.vopColumnSort (
    columnID int not null,
    sort int,
    userID int not null,
    mandID int not null
);

create table dbo.vopFormularVorlage (
    kFormularVorlage int identity(1,1) primary key,
    cName nvarchar(255),
    cKopf nvarchar(max),
    cFuss nvarchar(max),
    nStandard int
);

create table dbo.vopWVL (
    kWVL int identity(1,1) primary key,
    kMandant int,
    kBestellung int,
    kUser int,
    cTitel nvarchar(255),
    cAnmerkung nvarchar(max),
    dWVL datetime,
    nAuftrag int,
    dErledigt datetime
);

create table dbo.vopWVLDocuments (
    kDocument int identity(1,1) primary key,
    kWVL int not null,
    cFilename nvarchar(255),
    bDaten varbinary(max)
);

-- payment matching: imported bank transactions (select * is read by position up to nType),
-- bookings, balances
create table dbo.vopZAUmsatz (
    kUmsatz int identity(1,1) primary key,
    kMandant int not null,
    cIdentity nvarchar(255),
    nKontoID int,
    dImport datetime,
    dBuchung datetime,
    cVorname nvarchar(255),
    cName nvarchar(255),
    cVerwendungszweck nvarchar(max),
    cIBAN nvarchar(50),
    cBIC nvarchar(50),
    fWert decimal(28,2),
    nType int,
    dAbgleich datetime,
    nVerbucht int,
    kUser int,
    nNichtverbuchen int,
    cSKR nvarchar(50),
    cExportText nvarchar(255)
);

create table dbo.vopZAbgleich (
    kBuchung int identity(1,1) primary key,
    kMandant int,
    kBestellung int,
    nType int,
    kZahlung int,
    betrag decimal(28,14),
    kUmsatz int,
    BuchungID nvarchar(255),
    buchungsDate datetime,
    buchungVName nvarchar(255)
);

create table dbo.vopZASalden (
    kMandant int not null,
    kUmsatz int,
    nKontoID int,
    nKontoIban nvarchar(50),
    fSaldo decimal(28,2)
);

-- the worker: settings per company, payment methods it handles, upload queue
create table dbo.belmefenWorker (
    kMandant int not null,
    kFirma int not null,
    ze int,
    zeArt int,
    zeBCC int,
    zeRG int,
    ma int,
    "in" int,
    komplettAusgeliefert int,
    useMinBetrag int,
    mindestbetrag decimal(18,2),
    MSkKundengruppe nvarchar(255),
    INkKundengruppe nvarchar(255),
    nIntervallEmail int,
    cIntervallEmail nvarchar(255),
    primary key (kMandant, kFirma)
);

-- the hosts the worker runs on (one runner at a time)
create table dbo.vopWorker (
    cHost nvarchar(255) not null primary key,
    nGestartet int,
    nLaeuft int,
    cArt nvarchar(10),
    dGeaendert datetime
);

create table dbo.belmefenSelectedPaymentWorker (
    kMandant int not null,
    kFirma int not null,
    kZahlungsart int not null
);

create table dbo.belmefenUploadTask (
    kUploadTask int identity(1,1) primary key,
    kMandant int not null,
    kFirma int not null,
    kRechnung int not null,
    cArt nvarchar(10),
    cRechnungsNr nvarchar(50),
    cKorrekturNr nvarchar(50),
    kKorrektur int,
    kBELMEFENArt int,
    nVersuch int not null default 0,
    nUpload int not null default 0,
    dNextVersuch datetime,
    dUpload datetime,
    bDaten varbinary(max)
);

-- the same case tables under their older names (belmefen*); the recycle bin keeps a case in vopAuftrag
-- with a trash status (40, 49, 52)
create view dbo.belmefenAuftrag as
select
    kMandant,
    kFirma,
    kRechnung,
    nVOPStatus as nBELMEFENStatus,
    oldnVOPStatus as oldnBELMEFENStatus,
    cRechnungsNr,
    dErstellt,
    Mahnstufe,
    cKundenNr,
    cFirma,
    cAnrede,
    cTitel,
    cVorname,
    cName,
    cStrasse,
    cPLZ,
    cOrt,
    cLand,
    cTel,
    cFax,
    cEMail,
    cMobil,
    cEbayName,
    nDebitorennr,
    cSperre,
    cKundedat,
    cHaendler,
    cGeburtstag,
    kKundenGruppe,
    fMahnkosten,
    fZahlung,
    fGutschrift,
    fGutschein,
    fwert,
    fRestWert
from
    dbo.vopAuftrag;

create view dbo.belmefenAuftragDetail as
select
    kMandant,
    kFirma,
    kRechnung,
    kDetail,
    cDetail,
    dErstellt,
    fwert,
    cRechnungsNr,
    cGutschriftNr
from
    dbo.vopAuftragDetail;

create view dbo.belmefenNotizen as
select
    kMandant,
    kFirma,
    kRechnung,
    cText
from
    dbo.vopNotizen;

create table dbo.belmefenTrash (
    kMandant int not null,
    kFirma int not null,
    kRechnung int not null
);

create view dbo.belmefenRechnung as
select
    kMandant,
    kFirma,
    kRechnung,
    kLaufnr,
    nRechJahr,
    nRechNr,
    dErstellt,
    fSumme,
    cRechtext,
    cKommentar,
    cRichtung
from
    dbo.vopRechnung;

create view dbo.belmefenLOG as
select
    kMandant,
    kBenutzer,
    cAction,
    kFirma,
    kRechnung,
    cData,
    dErstellt,
    nLoglevel
from
    dbo.vopLOG;
