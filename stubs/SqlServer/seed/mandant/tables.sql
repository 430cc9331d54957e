-- Plain stand-in data for SQL Server with the ERP's databases, which cannot be had here.
-- The ERP tables and views of a mandant's database (just the columns the program uses), run on
-- every seed database before its own file, with the rows the ERP brings along. T-SQL, run through
-- the stand-in's rewriting.
-- Schemas other than dbo become a name prefix (Verkauf.tAuftrag -> Verkauf_tAuftrag).

-- ---------------------------------------------------------------- ERP tables of the mandant
create table dbo.tversion (cVersion nvarchar(50));

create table dbo.tFirma (
    kFirma int not null primary key,
    cName nvarchar(255),
    cStrasse nvarchar(255),
    cPLZ nvarchar(24),
    cOrt nvarchar(255),
    cLand nvarchar(255),
    cMail nvarchar(255)
);

create table dbo.tFirmaHistory (
    kFirmaHistory int not null primary key,
    kFirma int not null,
    cName nvarchar(255)
);

create table dbo.tKundenGruppe (
    kKundenGruppe int not null primary key,
    cName nvarchar(255)
);

create table dbo.tkunde (
    kKunde int not null primary key,
    cKundenNr nvarchar(50),
    cVorname nvarchar(255),
    cName nvarchar(255),
    kKundenGruppe int,
    cSperre nvarchar(1) default 'N',
    nMahnstopp int default 0,
    nDebitorennr int,
    cGeburtstag nvarchar(50),
    dErstellt datetime,
    cEbayName nvarchar(255)
);

create table dbo.tZahlungsart (
    kZahlungsart int not null primary key,
    cName nvarchar(255),
    fSkontoWert decimal(18,2),
    nSkontoZeitraum int
);

create table dbo.tversandart (
    kVersandArt int not null primary key,
    cName nvarchar(255),
    fPrice decimal(18,2)
);

create table dbo.tland (
    cISO nvarchar(5) not null primary key,
    cISO3 nvarchar(5),
    cName nvarchar(255)
);

create table Verkauf.tAuftrag (
    kAuftrag int not null primary key,
    cAuftragsNr nvarchar(50),
    cExterneAuftragsnummer nvarchar(100),
    kKunde int,
    kFirma int,
    kFirmaHistory int,
    kZahlungsart int,
    kVersandArt int,
    kPlattform int,
    nType int default 1,
    nStorno int default 0,
    nKomplettAusgeliefert int default 0,
    cStatus nvarchar(50),
    cInet nvarchar(1) default 'N',
    cVerwendungszweck nvarchar(255),
    dErstellt datetime,
    dBezahlt datetime
);

create table Verkauf.tAuftragPosition (
    kAuftragPosition int not null primary key,
    kAuftrag int not null,
    cName nvarchar(255),
    fAnzahl decimal(25,13),
    fVkNetto decimal(25,13),
    fMwSt decimal(25,13),
    nType int default 1
);

create table Verkauf.tAuftragPositionEckdaten (
    kAuftragPosition int not null primary key,
    fAnzahlOffen decimal(25,13)
);

create table Verkauf.tAuftragAdresse (
    kAuftrag int not null,
    nTyp int not null,
    cFirma nvarchar(255),
    cAnrede nvarchar(50),
    cTitel nvarchar(50),
    cVorname nvarchar(255),
    cName nvarchar(255),
    cStrasse nvarchar(255),
    cAdressZusatz nvarchar(255),
    cPLZ nvarchar(24),
    cOrt nvarchar(255),
    cLand nvarchar(255),
    cISO nvarchar(5),
    cTel nvarchar(255),
    cFax nvarchar(255),
    cMobil nvarchar(255),
    cMail nvarchar(255),
    primary key (kAuftrag, nTyp)
);

create table Verkauf.tAuftragText (
    kAuftrag int not null primary key,
    cAnmerkung nvarchar(max),
    cHinweis nvarchar(max)
);

create table dbo.tRechnung (
    kRechnung int not null primary key,
    cRechnungsNr nvarchar(50),
    tBestellung_kBestellung int,
    tKunde_kKunde int,
    kFirma int,
    dErstellt datetime,
    nZahlungsziel int,
    nStorno int default 0,
    nMahnstop int default 0,
    nInkassoStatus int default 0,
    cBezahlt nvarchar(1) default 'N'
);

create table dbo.tZahlung (
    kZahlung int identity(1,1) primary key,
    kBestellung int,
    kRechnung int,
    cName nvarchar(255),
    dDatum datetime,
    fBetrag decimal(25,13),
    kBenutzer int,
    nAnzahlung int default 0,
    cHinweis nvarchar(255),
    kZahlungsart int,
    nKeinExport int default 0,
    cSKRManuell nvarchar(50),
    cExternalTransactionId nvarchar(255),
    nZahlungstyp int default 0
);

create table dbo.tgutschrift (
    kGutschrift int not null primary key,
    kRechnung int,
    cGutschriftNr nvarchar(50),
    dErstellt datetime,
    fPreis decimal(25,13)
);

create table dbo.tMahnstufe (
    kMahnstufe int not null primary key,
    cName nvarchar(255),
    nStufe int,
    fGebuehrPauschal decimal(18,2)
);

create table dbo.tZahlungsErinnerung (
    kZahlungsErinnerung int identity(1,1) primary key,
    kRechnung int not null,
    kMahnstufe int,
    nMahnstufeAktuell int,
    dErstellt datetime,
    nFrist int,
    kBenutzer int,
    kFirma int,
    cText nvarchar(255)
);

create table dbo.tmahnung (
    kMahnung int identity(1,1) primary key,
    kRechnung int not null,
    nStuffe int,
    dErstellt datetime,
    fBruttoBetrag decimal(18,2)
);

create table dbo.tLieferschein (
    kLieferschein int not null primary key,
    kBestellung int not null,
    dErstellt datetime
);

create table dbo.tVersand (
    kVersand int not null primary key,
    kLieferschein int not null,
    dVersendet datetime
);

create table dbo.tRMStatusSprache (
    kRMStatus int not null primary key,
    cName nvarchar(255)
);

create table dbo.tRMRetoure (
    kRMRetoure int not null primary key,
    kBestellung int not null,
    kRMStatus int
);

create table dbo.tWorkflow (
    kWorkflow int not null primary key,
    cName nvarchar(255),
    nEvent int,
    nTyp int default 0
);

create table dbo.tWorkflowQueue (
    kWorkflowQueue int identity(1,1) primary key,
    nEvent int,
    kWorkflow int,
    kObjektPk int,
    kBenutzer int,
    dStartDate datetime,
    nStatus int
);

create table dbo.tEMailEinstellung (
    kEMailEinstellungen int not null primary key,
    kFirma int,
    cName nvarchar(255)
);

-- ---------------------------------------------------------------- ERP views over those tables
create view dbo.tBestellung as
select
    a.kAuftrag as kBestellung,
    a.cAuftragsNr as cBestellNr,
    a.cExterneAuftragsnummer as cInetBestellNr,
    a.kKunde as tKunde_kKunde,
    a.kFirma,
    a.kZahlungsart as kZahlungsArt,
    a.kVersandArt,
    a.dErstellt,
    a.dBezahlt,
    isnull((select max(r.kRechnung) from dbo.tRechnung r where r.tBestellung_kBestellung = a.kAuftrag), 0) as tRechnung_kRechnung,
    'B' as cType,
    a.nStorno,
    a.nKomplettAusgeliefert,
    a.cStatus
from Verkauf.tAuftrag a;

create view dbo.tbestellpos as
select
    p.kAuftragPosition as kBestellPos,
    p.kAuftrag as tBestellung_kBestellung,
    p.cName as cString,
    p.cName,
    p.fAnzahl as nAnzahl,
    p.fVkNetto,
    p.fMwSt,
    p.nType
from Verkauf.tAuftragPosition p;

create view Verkauf.vAuftrag as
select * from Verkauf.tAuftrag;

create view Verkauf.vAuftragPosition as
select kAuftragPosition, kAuftrag, cName, fAnzahl, fVkNetto, fMwSt, nType from Verkauf.tAuftragPosition;

create view Verkauf.tAuftragRechnung as
select tBestellung_kBestellung as kAuftrag, kRechnung from dbo.tRechnung;

create view dbo.vBestellungEckDaten as
select
    a.kAuftrag as kBestellung,
    cast(round(isnull((select sum(p.fAnzahl * p.fVkNetto * (100 + p.fMwSt) / 100) from Verkauf.tAuftragPosition p where p.kAuftrag = a.kAuftrag), 0), 2) as decimal(25,2)) as fWert,
    cast(round(isnull((select sum(z.fBetrag) from dbo.tZahlung z where z.kBestellung = a.kAuftrag), 0), 2) as decimal(25,2)) as fZahlung,
    cast(round(isnull((select sum(g.fPreis) from dbo.tgutschrift g inner join dbo.tRechnung r on r.kRechnung = g.kRechnung where r.tBestellung_kBestellung = a.kAuftrag), 0), 2) as decimal(25,2)) as fGutschrift,
    cast(0 as decimal(25,2)) as fGutschein
from Verkauf.tAuftrag a;

create view Verkauf.vAuftragEckdaten as
select
    e.kBestellung as kAuftrag,
    e.fWert as fWertBrutto,
    e.fZahlung,
    e.fGutschrift,
    e.fGutschein,
    a.dBezahlt
from dbo.vBestellungEckDaten e
inner join Verkauf.tAuftrag a on a.kAuftrag = e.kBestellung;

create view Rechnung.tRechnung as
select kRechnung, cRechnungsNr, tBestellung_kBestellung as kAuftrag, tKunde_kKunde as kKunde, kFirma, dErstellt, nZahlungsziel, nStorno
from dbo.tRechnung;

create view Rechnung.tRechnungPosition as
select p.kAuftragPosition as kRechnungPosition, r.kRechnung, p.kAuftragPosition
from dbo.tRechnung r
inner join Verkauf.tAuftragPosition p on p.kAuftrag = r.tBestellung_kBestellung;

create view Rechnung.tRechnungEckdaten as
select
    r.kRechnung,
    cast(round(isnull((select sum(p.fAnzahl * p.fVkNetto) from Verkauf.tAuftragPosition p where p.kAuftrag = r.tBestellung_kBestellung), 0), 2) as decimal(25,2)) as fVkNettoGesamt,
    e.fWert as fVkBruttoGesamt,
    cast(round(e.fWert - e.fZahlung - e.fGutschrift - e.fGutschein, 2) as decimal(25,2)) as fOffenerWert
from dbo.tRechnung r
inner join dbo.vBestellungEckDaten e on e.kBestellung = r.tBestellung_kBestellung;

-- ---------------------------------------------------------------- the ERP's own rows, alike in every mandant

insert into dbo.tKundenGruppe (kKundenGruppe, cName) values
    (1, N'Endkunden'),
    (2, N'Händler'),
    (3, N'Großkunden');

insert into dbo.tZahlungsart (kZahlungsart, cName, fSkontoWert, nSkontoZeitraum) values
    (1, N'Überweisung', 0, 0),
    (2, N'Rechnung', 2, 10),
    (3, N'PayPal', 0, 0),
    (4, N'Lastschrift', 0, 0),
    (5, N'Vorkasse', 0, 0);

insert into dbo.tversandart (kVersandArt, cName, fPrice) values
    (1, N'DHL Paket', 4.90),
    (2, N'Spedition', 39.00);

insert into dbo.tland (cISO, cISO3, cName) values
    ('DE', 'DEU', N'Deutschland'),
    ('AT', 'AUT', N'Österreich'),
    ('CH', 'CHE', N'Schweiz');

insert into dbo.tMahnstufe (kMahnstufe, cName, nStufe, fGebuehrPauschal) values
    (1, N'Zahlungserinnerung', 1, 0.00),
    (2, N'1. Mahnung', 2, 5.00),
    (3, N'2. Mahnung', 3, 10.00);

insert into dbo.tWorkflow (kWorkflow, cName, nEvent, nTyp) values
    (1, N'Zahlungseingang: Versand freigeben', 10, 0),
    (2, N'Zahlungseingang: Dankesmail', 10, 0),
    (3, N'Rechnung erstellt: Rechnung mailen', 3, 0),
    (4, N'Rechnung erstellt: Lieferschein drucken', 3, 0),
    (5, N'Zahlungseingang (Lieferanten)', 10, 1);

insert into dbo.tRMStatusSprache (kRMStatus, cName) values
    (1, N'Angelegt'),
    (2, N'In Bearbeitung'),
    (3, N'Abgeschlossen');
