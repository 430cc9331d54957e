-- Plain stand-in data for SQL Server with the ERP's databases, which cannot be had here.
-- Seed of the database eazybusiness (mandant 1, and the ERP's system tables).
-- A small sample data set (the ERP tables come from mandant/tables.sql). T-SQL, run through the
-- stand-in's rewriting on the first start; dates are relative to it.

-- ---------------------------------------------------------------- ERP system tables (main database only)
create table dbo.tMandant (
    kMandant int not null primary key,
    cName nvarchar(255),
    cDB nvarchar(255)
);

create table dbo.tBenutzer (
    kBenutzer int not null primary key,
    cLogin nvarchar(255),
    cName nvarchar(255),
    cPasswort nvarchar(255),
    nAdmin int default 0
);

create table dbo.tBenutzerRecht (
    kBenutzer int not null,
    cRecht nvarchar(255) not null
);

insert into dbo.tMandant (kMandant, cName, cDB) values
    (1, N'Muster Handel', 'eazybusiness'),
    (2, N'Nordlicht', 'Mandant_2');

-- passwords: lower-case hex MD5 of admin / buchhaltung / nord
insert into dbo.tBenutzer (kBenutzer, cLogin, cName, cPasswort, nAdmin) values
    (1, 'admin', N'Administrator', '21232f297a57a5a743894a0e4a801fc3', 1),
    (2, 'buchhaltung', N'Buchhaltung', '03477ab869fe10db80e8290cc0288990', 0),
    (3, 'nord', N'Nordlicht Büro', 'a4c6e989698f253a890b9173e7f052e5', 0);

insert into dbo.tBenutzerRecht (kBenutzer, cRecht) values
    (2, 'VNET_MODUL_ZAHLUNGSEINGAENGE_ABRUFEN'),
    (2, 'VNET_MODUL_ZAHLUNGSEINGAENGE_BEARBEITEN'),
    (2, 'PLUGIN_SHOW_VIEW'),
    (3, 'PLUGIN_SHOW_VIEW');

-- ---------------------------------------------------------------- sample data

insert into dbo.tversion (cVersion) values ('1.6');

insert into dbo.tFirma (kFirma, cName, cStrasse, cPLZ, cOrt, cLand, cMail) values
    (1, N'Muster Handels GmbH', N'Industriestraße 10', N'10115', N'Berlin', N'Deutschland', N'info@muster.example.invalid'),
    (2, N'Beispiel Versand KG', N'Hafenstraße 3', N'20457', N'Hamburg', N'Deutschland', N'info@beispiel.example.invalid');

insert into dbo.tFirmaHistory (kFirmaHistory, kFirma, cName) values
    (1, 1, N'Muster Handels GmbH'),
    (2, 2, N'Beispiel Versand KG');

insert into dbo.tWorkflowQueue (nEvent, kWorkflow, kObjektPk, kBenutzer, dStartDate, nStatus) values
    (3, 3, 1, 1, dateadd(day, -5, getdate()), 2);

insert into dbo.tEMailEinstellung (kEMailEinstellungen, kFirma, cName) values
    (1, 1, N'Muster Handels GmbH Versand'),
    (2, 2, N'Beispiel Versand KG Versand');

insert into dbo.tkunde (kKunde, cKundenNr, cVorname, cName, kKundenGruppe, cSperre, nMahnstopp, nDebitorennr, cGeburtstag, dErstellt, cEbayName) values
    (1, N'K-10001', N'Max', N'Mustermann', 1, 'N', 0, 10001, N'1980-04-12', dateadd(day, -900, convert(date, getdate())), null),
    (2, N'K-10002', N'Erika', N'Beispiel', 1, 'N', 0, 10002, null, dateadd(day, -700, convert(date, getdate())), null),
    (3, N'K-10003', N'Jonas', N'Schmidt', 2, 'N', 0, 10003, null, dateadd(day, -650, convert(date, getdate())), null),
    (4, N'K-10004', N'Lena', N'Weber', 1, 'N', 0, 10004, null, dateadd(day, -600, convert(date, getdate())), N'lena_w'),
    (5, N'K-10005', N'Paul', N'Fischer', 3, 'N', 0, 10005, null, dateadd(day, -800, convert(date, getdate())), null),
    (6, N'K-10006', N'Mia', N'Wagner', 1, 'N', 0, 10006, null, dateadd(day, -500, convert(date, getdate())), null),
    (7, N'K-10007', N'Felix', N'Becker', 1, 'N', 0, 10007, null, dateadd(day, -450, convert(date, getdate())), null),
    (8, N'K-10008', N'Sophie', N'Hoffmann', 2, 'N', 0, 10008, null, dateadd(day, -420, convert(date, getdate())), null),
    (9, N'K-10009', N'Leon', N'Schulz', 1, 'N', 0, 10009, null, dateadd(day, -400, convert(date, getdate())), null),
    (10, N'K-10010', N'Anna', N'Koch', 1, 'N', 0, 10010, null, dateadd(day, -380, convert(date, getdate())), null);

insert into Verkauf.tAuftrag (kAuftrag, cAuftragsNr, cExterneAuftragsnummer, kKunde, kFirma, kFirmaHistory, kZahlungsart, kVersandArt, kPlattform, nType, nStorno, nKomplettAusgeliefert, cStatus, cInet, cVerwendungszweck, dErstellt, dBezahlt) values
    (1, N'AU-1001', N'SHOP-1001', 1, 1, 1, 2, 1, 1, 1, 0, 0, N'Offen', 'N', null, dateadd(day, -5, convert(date, getdate())), null),
    (2, N'AU-1002', null, 2, 1, 1, 1, 1, 1, 1, 0, 1, N'Offen', 'N', null, dateadd(day, -30, convert(date, getdate())), null),
    (3, N'AU-1003', null, 3, 1, 1, 1, 1, 1, 1, 0, 1, N'Offen', 'N', null, dateadd(day, -60, convert(date, getdate())), null),
    (4, N'AU-1004', null, 4, 1, 1, 3, 1, 1, 1, 0, 1, N'Offen', 'N', null, dateadd(day, -20, convert(date, getdate())), dateadd(day, -10, convert(date, getdate()))),
    (5, N'AU-1005', null, 5, 1, 1, 2, 1, 1, 1, 0, 1, N'Offen', 'N', null, dateadd(day, -120, convert(date, getdate())), null),
    (6, N'AU-1006', null, 6, 1, 1, 1, 1, 1, 1, 1, 0, N'Storniert', 'N', null, dateadd(day, -50, convert(date, getdate())), null),
    (7, N'AU-1007', null, 7, 1, 1, 1, 1, 1, 1, 0, 1, N'Offen', 'N', null, dateadd(day, -45, convert(date, getdate())), null),
    (8, N'AU-1008', null, 8, 1, 1, 2, 1, 1, 1, 0, 1, N'Offen', 'N', null, dateadd(day, -40, convert(date, getdate())), null),
    (9, N'AU-1009', null, 9, 1, 1, 1, 1, 1, 1, 0, 1, N'Offen', 'N', null, dateadd(day, -55, convert(date, getdate())), null),
    (10, N'AU-1010', null, 10, 1, 1, 2, 1, 1, 1, 0, 1, N'Offen', 'N', null, dateadd(day, -100, convert(date, getdate())), null),
    (11, N'AU-1011', null, 1, 1, 1, 1, 1, 1, 1, 0, 1, N'Offen', 'N', null, dateadd(day, -150, convert(date, getdate())), dateadd(day, -30, convert(date, getdate()))),
    (12, N'AU-1012', null, 2, 1, 1, 2, 1, 1, 1, 0, 1, N'Offen', 'N', null, dateadd(day, -200, convert(date, getdate())), null),
    (13, N'AU-1013', null, 3, 1, 1, 1, 1, 1, 1, 0, 1, N'Offen', 'N', null, dateadd(day, -250, convert(date, getdate())), null),
    (14, N'AU-1014', null, 4, 1, 1, 1, 1, 1, 1, 0, 1, N'Offen', 'N', null, dateadd(day, -90, convert(date, getdate())), dateadd(day, -50, convert(date, getdate()))),
    (15, N'AU-1015', null, 5, 1, 1, 1, 1, 1, 1, 0, 1, N'Offen', 'N', null, dateadd(day, -80, convert(date, getdate())), null),
    (16, N'AU-1016', null, 6, 1, 1, 1, 1, 1, 1, 0, 1, N'Offen', 'N', null, dateadd(day, -85, convert(date, getdate())), null),
    (17, N'AU-1017', null, 7, 1, 1, 2, 1, 1, 1, 0, 1, N'Offen', 'N', null, dateadd(day, -95, convert(date, getdate())), null),
    (18, N'AU-1018', null, 8, 2, 2, 1, 1, 1, 1, 0, 1, N'Offen', 'N', null, dateadd(day, -35, convert(date, getdate())), null),
    (19, N'AU-1019', null, 9, 2, 2, 3, 1, 1, 1, 0, 1, N'Offen', 'N', null, dateadd(day, -25, convert(date, getdate())), dateadd(day, -15, convert(date, getdate()))),
    (20, N'AU-1020', null, 10, 1, 1, 2, 1, 1, 1, 0, 0, N'Offen', 'N', null, dateadd(day, -3, convert(date, getdate())), null),
    (21, N'AU-1021', null, 2, 1, 1, 5, 1, 1, 1, 0, 0, N'Offen', 'N', N'AU-1021', dateadd(day, -8, convert(date, getdate())), null);

insert into Verkauf.tAuftragPosition (kAuftragPosition, kAuftrag, cName, fAnzahl, fVkNetto, fMwSt, nType) values
    (1, 1, N'Schreibtischlampe', 2, 25.0, 19, 1),
    (2, 2, N'Bürostuhl Comfort', 1, 100.0, 19, 1),
    (3, 3, N'Aktenschrank', 1, 200.0, 19, 1),
    (4, 4, N'Monitorarm', 1, 84.03, 19, 1),
    (5, 5, N'Konferenztisch', 1, 450.0, 19, 1),
    (6, 6, N'Drucker', 1, 150.0, 19, 1),
    (7, 7, N'Regal', 3, 60.0, 19, 1),
    (8, 8, N'Kaffeemaschine', 1, 80.0, 19, 1),
    (9, 9, N'Whiteboard', 2, 45.0, 19, 1),
    (10, 10, N'Laptop', 1, 800.0, 19, 1),
    (11, 11, N'Beamer', 1, 300.0, 19, 1),
    (12, 12, N'Server-Rack', 1, 1200.0, 19, 1),
    (13, 13, N'Netzwerkswitch', 2, 150.0, 19, 1),
    (14, 14, N'Tastatur', 4, 25.0, 19, 1),
    (15, 15, N'Maus', 5, 10.0, 19, 1),
    (16, 16, N'Headset', 2, 35.0, 19, 1),
    (17, 17, N'Dockingstation', 1, 120.0, 19, 1),
    (18, 18, N'Versandkarton 100er', 10, 12.0, 19, 1),
    (19, 19, N'Packband', 20, 2.5, 19, 1),
    (20, 20, N'Bürostuhl Premium', 2, 250.0, 19, 1),
    (21, 21, N'Stehpult', 1, 380.0, 19, 1);

insert into Verkauf.tAuftragPositionEckdaten (kAuftragPosition, fAnzahlOffen) values
    (1, 2),
    (2, 0),
    (3, 0),
    (4, 0),
    (5, 0),
    (6, 1),
    (7, 0),
    (8, 0),
    (9, 0),
    (10, 0),
    (11, 0),
    (12, 0),
    (13, 0),
    (14, 0),
    (15, 0),
    (16, 0),
    (17, 0),
    (18, 0),
    (19, 0),
    (20, 2),
    (21, 1);

insert into Verkauf.tAuftragAdresse (kAuftrag, nTyp, cFirma, cAnrede, cTitel, cVorname, cName, cStrasse, cAdressZusatz, cPLZ, cOrt, cLand, cISO, cTel, cFax, cMobil, cMail) values
    (1, 1, null, N'Herr', null, N'Max', N'Mustermann', N'Hauptstraße 1', null, N'10115', N'Berlin', N'Deutschland', 'DE', N'031 123456', null, null, N'max.mustermann@example.invalid'),
    (2, 1, null, N'Frau', null, N'Erika', N'Beispiel', N'Lindenweg 7', null, N'20095', N'Hamburg', N'Deutschland', 'DE', N'032 123456', null, null, N'erika.beispiel@example.invalid'),
    (3, 1, N'Schmidt Bürobedarf', N'Herr', null, N'Jonas', N'Schmidt', N'Bahnhofstraße 23', null, N'80331', N'München', N'Deutschland', 'DE', N'033 123456', null, null, N'jonas.schmidt@example.invalid'),
    (4, 1, null, N'Frau', null, N'Lena', N'Weber', N'Gartenstraße 5', null, N'50667', N'Köln', N'Deutschland', 'DE', N'034 123456', null, null, N'lena.weber@example.invalid'),
    (5, 1, N'Fischer & Co. KG', N'Herr', null, N'Paul', N'Fischer', N'Schillerplatz 2', null, N'70173', N'Stuttgart', N'Deutschland', 'DE', N'035 123456', null, null, N'paul.fischer@example.invalid'),
    (6, 1, null, N'Frau', null, N'Mia', N'Wagner', N'Rosenstraße 11', null, N'04109', N'Leipzig', N'Deutschland', 'DE', N'036 123456', null, null, N'mia.wagner@example.invalid'),
    (7, 1, null, N'Herr', null, N'Felix', N'Becker', N'Marktplatz 4', null, N'01067', N'Dresden', N'Deutschland', 'DE', N'037 123456', null, null, N'felix.becker@example.invalid'),
    (8, 1, N'Hoffmann Versand', N'Frau', null, N'Sophie', N'Hoffmann', N'Am Ring 9', null, N'90402', N'Nürnberg', N'Deutschland', 'DE', N'038 123456', null, null, N'sophie.hoffmann@example.invalid'),
    (9, 1, null, N'Herr', null, N'Leon', N'Schulz', N'Kirchgasse 3', null, N'60311', N'Frankfurt am Main', N'Deutschland', 'DE', N'039 123456', null, null, N'leon.schulz@example.invalid'),
    (10, 1, null, N'Frau', null, N'Anna', N'Koch', N'Wiesenweg 15', null, N'28195', N'Bremen', N'Deutschland', 'DE', N'040 123456', null, null, N'anna.koch@example.invalid'),
    (11, 1, null, N'Herr', null, N'Max', N'Mustermann', N'Hauptstraße 1', null, N'10115', N'Berlin', N'Deutschland', 'DE', N'031 123456', null, null, N'max.mustermann@example.invalid'),
    (12, 1, null, N'Frau', null, N'Erika', N'Beispiel', N'Lindenweg 7', null, N'20095', N'Hamburg', N'Deutschland', 'DE', N'032 123456', null, null, N'erika.beispiel@example.invalid'),
    (13, 1, N'Schmidt Bürobedarf', N'Herr', null, N'Jonas', N'Schmidt', N'Bahnhofstraße 23', null, N'80331', N'München', N'Deutschland', 'DE', N'033 123456', null, null, N'jonas.schmidt@example.invalid'),
    (14, 1, null, N'Frau', null, N'Lena', N'Weber', N'Gartenstraße 5', null, N'50667', N'Köln', N'Deutschland', 'DE', N'034 123456', null, null, N'lena.weber@example.invalid'),
    (15, 1, N'Fischer & Co. KG', N'Herr', null, N'Paul', N'Fischer', N'Schillerplatz 2', null, N'70173', N'Stuttgart', N'Deutschland', 'DE', N'035 123456', null, null, N'paul.fischer@example.invalid'),
    (16, 1, null, N'Frau', null, N'Mia', N'Wagner', N'Rosenstraße 11', null, N'04109', N'Leipzig', N'Deutschland', 'DE', N'036 123456', null, null, N'mia.wagner@example.invalid'),
    (17, 1, null, N'Herr', null, N'Felix', N'Becker', N'Marktplatz 4', null, N'01067', N'Dresden', N'Deutschland', 'DE', N'037 123456', null, null, N'felix.becker@example.invalid'),
    (18, 1, N'Hoffmann Versand', N'Frau', null, N'Sophie', N'Hoffmann', N'Am Ring 9', null, N'90402', N'Nürnberg', N'Deutschland', 'DE', N'038 123456', null, null, N'sophie.hoffmann@example.invalid'),
    (18, 0, null, N'Frau', null, N'Sophie', N'Hoffmann', N'Lagerweg 2', null, N'90403', N'Nürnberg', N'Deutschland', 'DE', null, null, null, null),
    (19, 1, null, N'Herr', null, N'Leon', N'Schulz', N'Kirchgasse 3', null, N'60311', N'Frankfurt am Main', N'Deutschland', 'DE', N'039 123456', null, null, N'leon.schulz@example.invalid'),
    (20, 1, null, N'Frau', null, N'Anna', N'Koch', N'Wiesenweg 15', null, N'28195', N'Bremen', N'Deutschland', 'DE', N'040 123456', null, null, N'anna.koch@example.invalid'),
    (21, 1, null, N'Frau', null, N'Erika', N'Beispiel', N'Lindenweg 7', null, N'20095', N'Hamburg', N'Deutschland', 'DE', N'032 123456', null, null, N'erika.beispiel@example.invalid');

insert into Verkauf.tAuftragText (kAuftrag, cAnmerkung, cHinweis) values
    (3, null, N'Bitte Teilzahlungen zulassen');

insert into dbo.tRechnung (kRechnung, cRechnungsNr, tBestellung_kBestellung, tKunde_kKunde, kFirma, dErstellt, nZahlungsziel, nStorno, nMahnstop, cBezahlt) values
    (1, N'R-1001', 1, 1, 1, dateadd(day, -5, convert(date, getdate())), 14, 0, 0, N'N'),
    (2, N'R-1002', 2, 2, 1, dateadd(day, -30, convert(date, getdate())), 14, 0, 0, N'N'),
    (3, N'R-1003', 3, 3, 1, dateadd(day, -60, convert(date, getdate())), 14, 0, 0, N'N'),
    (4, N'R-1004', 4, 4, 1, dateadd(day, -20, convert(date, getdate())), 14, 0, 0, N'Y'),
    (5, N'R-1005', 5, 5, 1, dateadd(day, -120, convert(date, getdate())), 14, 0, 0, N'N'),
    (6, N'R-1006', 6, 6, 1, dateadd(day, -50, convert(date, getdate())), 14, 1, 0, N'N'),
    (7, N'R-1007', 7, 7, 1, dateadd(day, -45, convert(date, getdate())), 14, 0, 0, N'N'),
    (8, N'R-1008', 8, 8, 1, dateadd(day, -40, convert(date, getdate())), 14, 0, 0, N'N'),
    (9, N'R-1009', 9, 9, 1, dateadd(day, -55, convert(date, getdate())), 14, 0, 0, N'N'),
    (10, N'R-1010', 10, 10, 1, dateadd(day, -100, convert(date, getdate())), 14, 0, 0, N'N'),
    (11, N'R-1011', 11, 1, 1, dateadd(day, -150, convert(date, getdate())), 14, 0, 0, N'Y'),
    (12, N'R-1012', 12, 2, 1, dateadd(day, -200, convert(date, getdate())), 14, 0, 0, N'N'),
    (13, N'R-1013', 13, 3, 1, dateadd(day, -250, convert(date, getdate())), 14, 0, 0, N'N'),
    (14, N'R-1014', 14, 4, 1, dateadd(day, -90, convert(date, getdate())), 14, 0, 0, N'Y'),
    (15, N'R-1015', 15, 5, 1, dateadd(day, -80, convert(date, getdate())), 14, 0, 0, N'N'),
    (16, N'R-1016', 16, 6, 1, dateadd(day, -85, convert(date, getdate())), 14, 0, 0, N'N'),
    (17, N'R-1017', 17, 7, 1, dateadd(day, -95, convert(date, getdate())), 14, 0, 0, N'N'),
    (18, N'R-1018', 18, 8, 2, dateadd(day, -35, convert(date, getdate())), 14, 0, 0, N'N'),
    (19, N'R-1019', 19, 9, 2, dateadd(day, -25, convert(date, getdate())), 14, 0, 0, N'Y');

insert into dbo.tZahlung (kZahlung, kBestellung, kRechnung, cName, dDatum, fBetrag, kBenutzer, nAnzahlung, cHinweis, kZahlungsart, nKeinExport, cSKRManuell, cExternalTransactionId) values
    (1, 3, 3, N'Überweisung', dateadd(day, -40, convert(date, getdate())), 100.0, 1, 0, N'Teilzahlung', 1, 0, null, null),
    (2, 4, 4, N'PayPal', dateadd(day, -10, convert(date, getdate())), 100.0, 1, 0, null, 3, 0, null, N'PAYID-4X1234567AB'),
    (3, 10, 10, N'Überweisung', dateadd(day, -20, convert(date, getdate())), 200.0, 1, 0, null, 2, 0, null, null),
    (4, 11, 11, N'Überweisung', dateadd(day, -30, convert(date, getdate())), 357.0, 1, 0, null, 1, 0, null, null),
    (5, 13, 13, N'Überweisung', dateadd(day, -60, convert(date, getdate())), 157.0, 1, 0, N'Zahlung über Inkasso', 1, 0, null, null),
    (6, 14, 14, N'Überweisung', dateadd(day, -50, convert(date, getdate())), 119.0, 1, 0, null, 1, 0, null, null),
    (7, 19, 19, N'PayPal', dateadd(day, -15, convert(date, getdate())), 59.5, 1, 0, null, 3, 0, null, N'PAYID-7Y7654321CD');

insert into dbo.tgutschrift (kGutschrift, kRechnung, cGutschriftNr, dErstellt, fPreis) values
    (1, 7, N'GU-1001', dateadd(day, -30, convert(date, getdate())), 50.0);

insert into dbo.tZahlungsErinnerung (kRechnung, kMahnstufe, nMahnstufeAktuell, dErstellt, nFrist, kBenutzer, kFirma, cText) values
    (5, 1, 1, dateadd(day, -90, convert(date, getdate())), 7, 1, 1, N'Zahlungserinnerung'),
    (5, 2, 2, dateadd(day, -70, convert(date, getdate())), 7, 1, 1, N'1. Mahnung'),
    (10, 1, 1, dateadd(day, -70, convert(date, getdate())), 7, 1, 1, N'Zahlungserinnerung'),
    (12, 1, 1, dateadd(day, -170, convert(date, getdate())), 7, 1, 1, N'Zahlungserinnerung'),
    (12, 2, 2, dateadd(day, -150, convert(date, getdate())), 7, 1, 1, N'1. Mahnung'),
    (12, 3, 3, dateadd(day, -130, convert(date, getdate())), 7, 1, 1, N'2. Mahnung');

insert into dbo.tmahnung (kRechnung, nStuffe, dErstellt, fBruttoBetrag) values
    (5, 1, dateadd(day, -90, convert(date, getdate())), 0.00),
    (5, 2, dateadd(day, -70, convert(date, getdate())), 5.00),
    (10, 1, dateadd(day, -70, convert(date, getdate())), 0.00),
    (12, 1, dateadd(day, -170, convert(date, getdate())), 0.00),
    (12, 2, dateadd(day, -150, convert(date, getdate())), 5.00),
    (12, 3, dateadd(day, -130, convert(date, getdate())), 10.00);

insert into dbo.tLieferschein (kLieferschein, kBestellung, dErstellt) values
    (1, 2, dateadd(day, -29, convert(date, getdate()))),
    (2, 3, dateadd(day, -59, convert(date, getdate()))),
    (3, 4, dateadd(day, -19, convert(date, getdate()))),
    (4, 5, dateadd(day, -119, convert(date, getdate()))),
    (5, 7, dateadd(day, -44, convert(date, getdate()))),
    (6, 8, dateadd(day, -39, convert(date, getdate()))),
    (7, 9, dateadd(day, -54, convert(date, getdate()))),
    (8, 10, dateadd(day, -99, convert(date, getdate()))),
    (9, 11, dateadd(day, -149, convert(date, getdate()))),
    (10, 12, dateadd(day, -199, convert(date, getdate()))),
    (11, 13, dateadd(day, -249, convert(date, getdate()))),
    (12, 14, dateadd(day, -89, convert(date, getdate()))),
    (13, 15, dateadd(day, -79, convert(date, getdate()))),
    (14, 16, dateadd(day, -84, convert(date, getdate()))),
    (15, 17, dateadd(day, -94, convert(date, getdate()))),
    (16, 18, dateadd(day, -34, convert(date, getdate()))),
    (17, 19, dateadd(day, -24, convert(date, getdate())));

insert into dbo.tVersand (kVersand, kLieferschein, dVersendet) values
    (1, 1, dateadd(day, -28, convert(date, getdate()))),
    (2, 2, dateadd(day, -58, convert(date, getdate()))),
    (3, 3, dateadd(day, -18, convert(date, getdate()))),
    (4, 4, dateadd(day, -118, convert(date, getdate()))),
    (5, 5, dateadd(day, -43, convert(date, getdate()))),
    (6, 6, dateadd(day, -38, convert(date, getdate()))),
    (7, 7, dateadd(day, -53, convert(date, getdate()))),
    (8, 8, dateadd(day, -98, convert(date, getdate()))),
    (9, 9, dateadd(day, -148, convert(date, getdate()))),
    (10, 10, dateadd(day, -198, convert(date, getdate()))),
    (11, 11, dateadd(day, -248, convert(date, getdate()))),
    (12, 12, dateadd(day, -88, convert(date, getdate()))),
    (13, 13, dateadd(day, -78, convert(date, getdate()))),
    (14, 14, dateadd(day, -83, convert(date, getdate()))),
    (15, 15, dateadd(day, -93, convert(date, getdate()))),
    (16, 16, dateadd(day, -33, convert(date, getdate()))),
    (17, 17, dateadd(day, -23, convert(date, getdate())));

insert into dbo.tRMRetoure (kRMRetoure, kBestellung, kRMStatus) values
    (1, 9, 2);

-- ---------------------------------------------------------------- the program's own tables: sample state

-- the companies' settings and their service logins (cAuthCode, iInternID1..3); company 2 of
-- mandant 1 is not registered with the service
insert into dbo.vopfirma (kMandant, kFirma, cNameFirma, cAuthCode, iInternID1, iInternID2, iInternID3, cBCC, mahnSpeichern,
    JTLstufeZahlungsziel, FristZahlungsziel, JTLkeyZahlungsziel, JTLstufeMahnung, FristMahnung, JTLkeyMahnung,
    clearLevel, sperreAb, Sperre, ueberAllInkasso, csafe_boniValue) values
    (1, 1, N'Muster Handels GmbH', 'demo-muster-1', '10001', '20001', '30001', 'buchhaltung@muster.example.invalid', 1, 1, 7, 1, 2, 14, 2, 30, 2, 1, 0, 0),
    (1, 2, N'Beispiel Versand KG', null, null, null, null, null, 0, 1, 7, 1, 2, 14, 2, 30, 2, 0, 0, 0),
    (2, 1, N'Nordlicht Technik GmbH', 'demo-nordlicht-1', '10002', '20002', '30002', null, 1, 1, 10, 1, 2, 14, 2, 30, 2, 1, 0, 0);

-- the worker's settings per company: reminders, dunning, collection, minimum amount
insert into dbo.belmefenWorker (kMandant, kFirma, ze, zeArt, zeBCC, zeRG, ma, "in", komplettAusgeliefert, useMinBetrag, mindestbetrag, MSkKundengruppe, INkKundengruppe) values
    (1, 1, 1, 1, 0, 1, 1, 0, 0, 1, 10.00, '', ''),
    (1, 2, 0, 1, 0, 0, 0, 0, 0, 0, 0.00, '', ''),
    (2, 1, 1, 2, 0, 0, 1, 1, 1, 1, 25.00, '3', '3');

insert into dbo.belmefenSelectedPaymentWorker (kMandant, kFirma, kZahlungsart) values
    (1, 1, 1),
    (1, 1, 2),
    (2, 1, 1),
    (2, 1, 2);

-- the default list columns (userID 0, mandID 0)
insert into dbo.vopColumn (id, Name, tbl_Name) values
    (1, N'RechnungsNr', 'cRechnungsNr'),
    (2, N'KundenNr', 'cKundenNr'),
    (3, N'Firma', 'cFirma'),
    (4, N'Vorname', 'cVorname'),
    (5, N'Name', 'cName'),
    (6, N'PLZ', 'cPLZ'),
    (7, N'Ort', 'cOrt'),
    (8, N'Datum', 'dErstellt'),
    (9, N'Betrag', 'fwert'),
    (10, N'Offen', 'fRestWert'),
    (11, N'Mahnstufe', 'Mahnstufe'),
    (12, N'Zahlart', 'ZahlArtName'),
    (13, N'Notiz', 'cText'),
    (14, N'E-Mail', 'cEMail'),
    (15, N'Telefon', 'cTel');

insert into dbo.vopColumnSort (columnID, sort, userID, mandID) values
    (1, 1, 0, 0), (2, 2, 0, 0), (3, 3, 0, 0), (4, 4, 0, 0), (5, 5, 0, 0), (6, 6, 0, 0), (7, 7, 0, 0), (8, 8, 0, 0),
    (9, 9, 0, 0), (10, 10, 0, 0), (11, 11, 0, 0), (12, 12, 0, 0), (13, 13, 0, 0), (14, 0, 0, 0), (15, 0, 0, 0);

-- cases handed to the service: 35 reminder in progress, 39 reminder sent, 55 dunning in progress,
-- 59 dunning finished, 95 collection in progress, 99 collection finished, 1000 cleared
insert into dbo.vopAuftrag (kMandant, kFirma, kRechnung, cRechnungsNr, dErstellt, cKundenNr, cFirma, cAnrede, cVorname, cName,
    cStrasse, cPLZ, cOrt, cLand, cTel, cEMail, nDebitorennr, kKundenGruppe, fwert, fZahlung, fGutschrift, fGutschein, fRestWert,
    fMahnkosten, nVOPStatus, oldnVOPStatus, nSperre) values
    (1, 1, 8, N'R-1008', dateadd(day, -20, convert(date, getdate())), N'K-10008', N'Hoffmann Versand', N'Frau', N'Sophie', N'Hoffmann', N'Am Ring 9', N'90402', N'Nürnberg', N'Deutschland', N'038 123456', N'sophie.hoffmann@example.invalid', 10008, 2, 95.20, 0.00, 0.00, 0.00, 95.20, 0.00, 35, null, 0),
    (1, 1, 9, N'R-1009', dateadd(day, -35, convert(date, getdate())), N'K-10009', null, N'Herr', N'Leon', N'Schulz', N'Kirchgasse 3', N'60311', N'Frankfurt am Main', N'Deutschland', N'039 123456', N'leon.schulz@example.invalid', 10009, 1, 107.10, 0.00, 0.00, 0.00, 107.10, 0.00, 39, null, 0),
    (1, 1, 10, N'R-1010', dateadd(day, -80, convert(date, getdate())), N'K-10010', null, N'Frau', N'Anna', N'Koch', N'Wiesenweg 15', N'28195', N'Bremen', N'Deutschland', N'040 123456', N'anna.koch@example.invalid', 10010, 1, 952.00, 200.00, 0.00, 0.00, 752.00, 0.00, 55, null, 0),
    (1, 1, 11, N'R-1011', dateadd(day, -130, convert(date, getdate())), N'K-10001', null, N'Herr', N'Max', N'Mustermann', N'Hauptstraße 1', N'10115', N'Berlin', N'Deutschland', N'031 123456', N'max.mustermann@example.invalid', 10001, 1, 357.00, 357.00, 0.00, 0.00, 0.00, 0.00, 59, null, 0),
    (1, 1, 12, N'R-1012', dateadd(day, -180, convert(date, getdate())), N'K-10002', null, N'Frau', N'Erika', N'Beispiel', N'Lindenweg 7', N'20095', N'Hamburg', N'Deutschland', N'032 123456', N'erika.beispiel@example.invalid', 10002, 1, 1428.00, 0.00, 0.00, 0.00, 1428.00, 0.00, 95, null, 1),
    (1, 1, 13, N'R-1013', dateadd(day, -230, convert(date, getdate())), N'K-10003', N'Schmidt Bürobedarf', N'Herr', N'Jonas', N'Schmidt', N'Bahnhofstraße 23', N'80331', N'München', N'Deutschland', N'033 123456', N'jonas.schmidt@example.invalid', 10003, 2, 357.00, 157.00, 0.00, 0.00, 200.00, 0.00, 99, null, 0),
    (1, 1, 14, N'R-1014', dateadd(day, -70, convert(date, getdate())), N'K-10004', null, N'Frau', N'Lena', N'Weber', N'Gartenstraße 5', N'50667', N'Köln', N'Deutschland', N'034 123456', N'lena.weber@example.invalid', 10004, 1, 119.00, 119.00, 0.00, 0.00, 0.00, 0.00, 1000, 39, 0),
    (2, 1, 5, N'RN-2005', dateadd(day, -90, convert(date, getdate())), N'NK-505', null, N'Herr', N'Jan', N'Carstens', N'Fischerstraße 6', N'18055', N'Rostock', N'Deutschland', N'035 123456', N'jan.carstens@example.invalid', 10005, 1, 178.50, 0.00, 0.00, 0.00, 178.50, 0.00, 55, null, 0);

-- the service's state of the dunning and collection cases (lastLea: yyyymmdd of the last change)
insert into dbo.vopStatus (kMandant, kFirma, kRechnung, fGesamt, fOffen, nMandart, nStatus, nTituliert, nTZV, nErledigt,
    nAdresse, nAdressDat, lastLea, lastLeaBack, orderhash) values
    (1, 1, 10, 952.00, 752.00, 0, 1, 0, 0, 0, 0, 0, cast(convert(varchar(8), dateadd(day, -5, getdate()), 112) as int), cast(convert(varchar(8), dateadd(day, -5, getdate()), 112) as int), N'hash-1-10'),
    (1, 1, 11, 357.00, 0.00, 0, 1, 0, 0, 1, 0, 0, cast(convert(varchar(8), dateadd(day, -60, getdate()), 112) as int), cast(convert(varchar(8), dateadd(day, -60, getdate()), 112) as int), N'hash-1-11'),
    (1, 1, 12, 1428.00, 1428.00, 1, 1, 0, 1, 0, 0, 0, cast(convert(varchar(8), dateadd(day, -2, getdate()), 112) as int), cast(convert(varchar(8), dateadd(day, -2, getdate()), 112) as int), N'hash-1-12'),
    (1, 1, 13, 357.00, 200.00, 1, 1, 1, 0, 1, 0, 0, cast(convert(varchar(8), dateadd(day, -90, getdate()), 112) as int), cast(convert(varchar(8), dateadd(day, -90, getdate()), 112) as int), N'hash-1-13'),
    (2, 1, 5, 178.50, 178.50, 0, 1, 0, 0, 0, 0, 0, cast(convert(varchar(8), dateadd(day, -3, getdate()), 112) as int), cast(convert(varchar(8), dateadd(day, -3, getdate()), 112) as int), N'hash-2-5');

-- the payment of case R-1010 as already reported to the service
insert into dbo.vopAuftragDetail (kMandant, kFirma, kRechnung, kDetail, cDetail, dErstellt, fwert, cRechnungsNr, cGutschriftNr) values
    (1, 1, 10, 3, 'Zahlung', dateadd(day, -20, convert(date, getdate())), -200.00, 'R-1010', '0');

insert into dbo.vopNotizen (kMandant, kFirma, kRechnung, cText) values
    (1, 1, 10, N'Kunde hat Ratenzahlung angefragt'),
    (1, 1, 12, N'Anwalt eingeschaltet');

insert into dbo.vopKosten (kMandant, kRechnung, kosten) values
    (1, 12, 35.00);

insert into dbo.vopLOG (kMandant, kBenutzer, cAction, kFirma, kRechnung, cData, dErstellt, nLoglevel) values
    (1, 1, N'Auftrag MA', 1, 10, N'Rechnung R-1010 übergeben', dateadd(day, -80, getdate()), 0),
    (1, 1, N'Synchronisierung', 1, 12, N'Rechnung übermittelt', dateadd(day, -2, getdate()), 0);

-- the recycle bin: 40, 49, 52 (oldnBELMEFENStatus: the state to restore)
insert into dbo.belmefenAuftrag (kMandant, kFirma, kRechnung, nBELMEFENStatus, oldnBELMEFENStatus, cRechnungsNr, dErstellt, Mahnstufe,
    cKundenNr, cFirma, cAnrede, cVorname, cName, cStrasse, cPLZ, cOrt, cLand, cTel, cEMail, nDebitorennr, cSperre, kKundenGruppe,
    fZahlung, fGutschrift, fwert, fGutschein, fRestWert, fMahnkosten) values
    (1, 1, 15, 40, null, N'R-1015', dateadd(day, -80, convert(date, getdate())), 0, N'K-10005', N'Fischer & Co. KG', N'Herr', N'Paul', N'Fischer', N'Schillerplatz 2', N'70173', N'Stuttgart', N'Deutschland', N'035 123456', N'paul.fischer@example.invalid', 10005, 'N', 3, 0.00, 0.00, 59.50, 0.00, 59.50, 0.00),
    (1, 1, 16, 49, 35, N'R-1016', dateadd(day, -85, convert(date, getdate())), 0, N'K-10006', null, N'Frau', N'Mia', N'Wagner', N'Rosenstraße 11', N'04109', N'Leipzig', N'Deutschland', N'036 123456', N'mia.wagner@example.invalid', 10006, 'N', 1, 0.00, 0.00, 83.30, 0.00, 83.30, 0.00),
    (1, 1, 17, 52, 39, N'R-1017', dateadd(day, -95, convert(date, getdate())), 0, N'K-10007', null, N'Herr', N'Felix', N'Becker', N'Marktplatz 4', N'01067', N'Dresden', N'Deutschland', N'037 123456', N'felix.becker@example.invalid', 10007, 'N', 1, 0.00, 0.00, 142.80, 0.00, 142.80, 0.00);

-- an upload waiting in the worker's queue: the invoice PDF of the reminder case R-1008
insert into dbo.belmefenUploadTask (kMandant, kFirma, kRechnung, cArt, cRechnungsNr, cKorrekturNr, kKorrektur, kBELMEFENArt, nVersuch, nUpload, dNextVersuch, bDaten) values
    (1, 1, 8, 'ZE', 'R-1008', '', 0, 0, 0, 1, dateadd(day, -1, getdate()), 0x255044462D312E340A25E2E3CFD30A747261696C65720A3C3C3E3E0A2525454F460A);

-- a follow-up for order AU-1003, due today
insert into dbo.vopWVL (kMandant, kBestellung, kUser, cTitel, cAnmerkung, dWVL, nAuftrag) values
    (1, 3, 1, N'Teilzahlung prüfen', N'Zweite Rate fällig', convert(date, getdate()), 1);

-- imported bank transactions of mandant 1 waiting for the payment matching: R-1002 in full,
-- the rest of R-1007, the prepayment of order AU-1021, an outgoing rent payment, an unknown payer
insert into dbo.vopZAUmsatz (kMandant, cIdentity, nKontoID, dImport, dBuchung, cVorname, cName, cVerwendungszweck, cIBAN, cBIC, fWert, nType) values
    (1, 'TX-0001', 1, convert(date, getdate()), dateadd(day, -2, convert(date, getdate())), N'Erika', N'Beispiel', N'Rechnung R-1002 Kunde K-10002', 'DE89370400440532013000', 'COBADEFFXXX', 119.00, 1),
    (1, 'TX-0002', 1, convert(date, getdate()), dateadd(day, -2, convert(date, getdate())), N'Felix', N'Becker', N'R-1007 Restbetrag', 'DE12500105170648489890', 'INGDDEFFXXX', 164.20, 1),
    (1, 'TX-0003', 1, convert(date, getdate()), dateadd(day, -1, convert(date, getdate())), N'Erika', N'Beispiel', N'Vorkasse AU-1021', 'DE89370400440532013000', 'COBADEFFXXX', 452.20, 1),
    (1, 'TX-0004', 1, convert(date, getdate()), dateadd(day, -1, convert(date, getdate())), N'', N'Lager Immobilien GmbH', N'Miete Lager', 'DE44500105175407324931', 'INGDDEFFXXX', -850.00, 2),
    (1, 'TX-0005', 1, convert(date, getdate()), dateadd(day, -1, convert(date, getdate())), N'Karl', N'Unbekannt', N'Danke', 'DE02120300000000202051', 'BYLADEM1001', 37.10, 1),
    -- the collection service's payout for case R-1010, a returned direct debit, a credit paid back
    (1, 'TX-0006', 1, convert(date, getdate()), convert(date, getdate()), N'V.O.P. GmbH', N'& Co. KG', N'VOP2026120400004711 Auszahlung Inkasso', 'DE39570501200000222000', 'GENODEF1S11', 200.00, 1),
    (1, 'TX-0007', 1, convert(date, getdate()), convert(date, getdate()), N'Sophie', N'Hoffmann', N'Ruecklastschrift R-1008 K-10008 Gebuehr 3,00', 'DE27100777770209299700', 'NORSDE51XXX', -98.20, 2),
    (1, 'TX-0008', 1, convert(date, getdate()), convert(date, getdate()), N'Felix', N'Becker', N'Auszahlung Gutschrift GU-1001 zu R-1007', 'DE12500105170648489890', 'INGDDEFFXXX', -50.00, 2);

insert into dbo.vopZASalden (kMandant, kUmsatz, nKontoID, nKontoIban, fSaldo) values
    (1, 1, 1, 'DE75512108001245126199', 12119.00),
    (1, 2, 1, 'DE75512108001245126199', 12283.20),
    (1, 3, 1, 'DE75512108001245126199', 12735.40),
    (1, 4, 1, 'DE75512108001245126199', 11885.40),
    (1, 5, 1, 'DE75512108001245126199', 11922.50);

-- the service's statement of the payout TX-0006
insert into dbo.vopRechnung (kMandant, kFirma, kRechnung, kLaufnr, nRechJahr, nRechNr, dErstellt, fUSt, fSumme, cName1, fZEVOP, fVorschuss, fZahlbetrag, cTransaktion, cRichtung) values
    (1, 1, 10, 1, year(getdate()), 4711, convert(date, getdate()), 0, 752.00, N'Anna Koch', 200.00, 0, 200.00, 'VOP2026120400004711', 'E');

-- the gateway login of the payment matching (credit-limit reset)
insert into dbo.vopPluginValue (cPluginID, cKey, cValue) values
    ('PRIVERELS', 'gwuser', 'gateway-demo'),
    ('PRIVERELS', 'gwpwd', 'demo-gateway-1');

-- ---------------------------------------------------------------- merged files in the lists
-- mandant 2: the collection file of customer NK-503 holds the invoices RN-2008 and RN-2009 (one orderhash)
insert into dbo.vopAuftrag (kMandant, kFirma, kRechnung, cRechnungsNr, dErstellt, cKundenNr, cFirma, cAnrede, cVorname, cName,
    cStrasse, cPLZ, cOrt, cLand, cTel, cEMail, nDebitorennr, kKundenGruppe, fwert, fZahlung, fGutschrift, fGutschein, fRestWert,
    fMahnkosten, nVOPStatus, oldnVOPStatus, nSperre) values
    (2, 1, 8, N'RN-2008', dateadd(day, -60, convert(date, getdate())), N'NK-503', null, N'Herr', N'Ole', N'Hansen', N'Strandallee 1', N'25980', N'Sylt', N'Deutschland', N'033 123456', N'ole.hansen@example.invalid', 10003, 1, 357.00, 0.00, 0.00, 0.00, 357.00, 0.00, 95, null, 0),
    (2, 1, 9, N'RN-2009', dateadd(day, -60, convert(date, getdate())), N'NK-503', null, N'Herr', N'Ole', N'Hansen', N'Strandallee 1', N'25980', N'Sylt', N'Deutschland', N'033 123456', N'ole.hansen@example.invalid', 10003, 1, 595.00, 0.00, 0.00, 0.00, 595.00, 0.00, 95, null, 0);

insert into dbo.vopStatus (kMandant, kFirma, kRechnung, fGesamt, fOffen, nMandart, nStatus, nTituliert, nTZV, nErledigt,
    nAdresse, nAdressDat, lastLea, lastLeaBack, orderhash) values
    (2, 1, 8, 357.00, 357.00, 1, 1, 0, 0, 0, 0, 0, cast(convert(varchar(8), dateadd(day, -4, getdate()), 112) as int), cast(convert(varchar(8), dateadd(day, -4, getdate()), 112) as int), N'hash-2-8'),
    (2, 1, 9, 595.00, 595.00, 1, 1, 0, 0, 0, 0, 0, cast(convert(varchar(8), dateadd(day, -4, getdate()), 112) as int), cast(convert(varchar(8), dateadd(day, -4, getdate()), 112) as int), N'hash-2-8');
