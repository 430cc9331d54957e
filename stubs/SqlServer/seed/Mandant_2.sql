-- Plain stand-in data for SQL Server with the ERP's databases, which cannot be had here.
-- Seed of the database Mandant_2 (mandant 2).
-- A small sample data set (the ERP tables come from mandant/tables.sql). T-SQL, run through the
-- stand-in's rewriting on the first start; dates are relative to it.

-- ---------------------------------------------------------------- sample data

insert into dbo.tversion (cVersion) values ('1.6');

insert into dbo.tFirma (kFirma, cName, cStrasse, cPLZ, cOrt, cLand, cMail) values
    (1, N'Nordlicht Technik GmbH', N'Werftstraße 20', N'24148', N'Kiel', N'Deutschland', N'info@nordlicht.example.invalid');

insert into dbo.tFirmaHistory (kFirmaHistory, kFirma, cName) values
    (1, 1, N'Nordlicht Technik GmbH');

insert into dbo.tWorkflowQueue (nEvent, kWorkflow, kObjektPk, kBenutzer, dStartDate, nStatus) values
    (3, 3, 1, 1, dateadd(day, -5, getdate()), 2);

insert into dbo.tEMailEinstellung (kEMailEinstellungen, kFirma, cName) values
    (1, 1, N'Nordlicht Technik GmbH Versand');

insert into dbo.tkunde (kKunde, cKundenNr, cVorname, cName, kKundenGruppe, cSperre, nMahnstopp, nDebitorennr, cGeburtstag, dErstellt, cEbayName) values
    (1, N'NK-501', N'Tim', N'Jansen', 1, 'N', 0, 10001, null, dateadd(day, -500, convert(date, getdate())), null),
    (2, N'NK-502', N'Nele', N'Petersen', 2, 'N', 0, 10002, null, dateadd(day, -450, convert(date, getdate())), null),
    (3, N'NK-503', N'Ole', N'Hansen', 1, 'N', 0, 10003, null, dateadd(day, -400, convert(date, getdate())), null),
    (4, N'NK-504', N'Frieda', N'Lorenzen', 3, 'N', 0, 10004, null, dateadd(day, -380, convert(date, getdate())), null),
    (5, N'NK-505', N'Jan', N'Carstens', 1, 'N', 0, 10005, null, dateadd(day, -300, convert(date, getdate())), null);

insert into Verkauf.tAuftrag (kAuftrag, cAuftragsNr, cExterneAuftragsnummer, kKunde, kFirma, kFirmaHistory, kZahlungsart, kVersandArt, kPlattform, nType, nStorno, nKomplettAusgeliefert, cStatus, cInet, cVerwendungszweck, dErstellt, dBezahlt) values
    (1, N'NL-2001', null, 1, 1, 1, 1, 1, 1, 1, 0, 1, N'Offen', 'N', null, dateadd(day, -35, convert(date, getdate())), null),
    (2, N'NL-2002', null, 2, 1, 1, 2, 1, 1, 1, 0, 1, N'Offen', 'N', null, dateadd(day, -50, convert(date, getdate())), null),
    (3, N'NL-2003', null, 3, 1, 1, 1, 1, 1, 1, 0, 1, N'Offen', 'N', null, dateadd(day, -30, convert(date, getdate())), dateadd(day, -10, convert(date, getdate()))),
    (4, N'NL-2004', null, 4, 1, 1, 2, 1, 1, 1, 0, 1, N'Offen', 'N', null, dateadd(day, -75, convert(date, getdate())), null),
    (5, N'NL-2005', null, 5, 1, 1, 1, 1, 1, 1, 0, 1, N'Offen', 'N', null, dateadd(day, -110, convert(date, getdate())), null),
    (6, N'NL-2006', null, 1, 1, 1, 1, 1, 1, 1, 1, 0, N'Storniert', 'N', null, dateadd(day, -40, convert(date, getdate())), null),
    (7, N'NL-2007', null, 2, 1, 1, 2, 1, 1, 1, 0, 0, N'Offen', 'N', null, dateadd(day, -4, convert(date, getdate())), null);

insert into Verkauf.tAuftragPosition (kAuftragPosition, kAuftrag, cName, fAnzahl, fVkNetto, fMwSt, nType) values
    (1, 1, N'Solarmodul 400W', 4, 180.0, 19, 1),
    (2, 2, N'Wechselrichter', 1, 900.0, 19, 1),
    (3, 3, N'Kabelset', 3, 40.0, 19, 1),
    (4, 4, N'Speicher 5kWh', 1, 2500.0, 19, 1),
    (5, 5, N'Montageschiene', 10, 15.0, 19, 1),
    (6, 6, N'Laderegler', 2, 60.0, 19, 1),
    (7, 7, N'Service-Pauschale', 1, 150.0, 19, 1);

insert into Verkauf.tAuftragPositionEckdaten (kAuftragPosition, fAnzahlOffen) values
    (1, 0),
    (2, 0),
    (3, 0),
    (4, 0),
    (5, 0),
    (6, 2),
    (7, 1);

insert into Verkauf.tAuftragAdresse (kAuftrag, nTyp, cFirma, cAnrede, cTitel, cVorname, cName, cStrasse, cAdressZusatz, cPLZ, cOrt, cLand, cISO, cTel, cFax, cMobil, cMail) values
    (1, 1, null, N'Herr', null, N'Tim', N'Jansen', N'Deichstraße 8', null, N'24103', N'Kiel', N'Deutschland', 'DE', N'031 123456', null, null, N'tim.jansen@example.invalid'),
    (2, 1, N'Petersen Elektro', N'Frau', null, N'Nele', N'Petersen', N'Hafenweg 12', null, N'23552', N'Lübeck', N'Deutschland', 'DE', N'032 123456', null, null, N'nele.petersen@example.invalid'),
    (3, 1, null, N'Herr', null, N'Ole', N'Hansen', N'Strandallee 1', null, N'25980', N'Sylt', N'Deutschland', 'DE', N'033 123456', null, null, N'ole.hansen@example.invalid'),
    (4, 1, N'Lorenzen Energie GmbH', N'Frau', null, N'Frieda', N'Lorenzen', N'Moorweg 4', null, N'26122', N'Oldenburg', N'Deutschland', 'DE', N'034 123456', null, null, N'frieda.lorenzen@example.invalid'),
    (5, 1, null, N'Herr', null, N'Jan', N'Carstens', N'Fischerstraße 6', null, N'18055', N'Rostock', N'Deutschland', 'DE', N'035 123456', null, null, N'jan.carstens@example.invalid'),
    (6, 1, null, N'Herr', null, N'Tim', N'Jansen', N'Deichstraße 8', null, N'24103', N'Kiel', N'Deutschland', 'DE', N'031 123456', null, null, N'tim.jansen@example.invalid'),
    (7, 1, N'Petersen Elektro', N'Frau', null, N'Nele', N'Petersen', N'Hafenweg 12', null, N'23552', N'Lübeck', N'Deutschland', 'DE', N'032 123456', null, null, N'nele.petersen@example.invalid');

insert into dbo.tRechnung (kRechnung, cRechnungsNr, tBestellung_kBestellung, tKunde_kKunde, kFirma, dErstellt, nZahlungsziel, nStorno, nMahnstop, cBezahlt) values
    (1, N'RN-2001', 1, 1, 1, dateadd(day, -35, convert(date, getdate())), 14, 0, 0, N'N'),
    (2, N'RN-2002', 2, 2, 1, dateadd(day, -50, convert(date, getdate())), 14, 0, 0, N'N'),
    (3, N'RN-2003', 3, 3, 1, dateadd(day, -30, convert(date, getdate())), 14, 0, 0, N'Y'),
    (4, N'RN-2004', 4, 4, 1, dateadd(day, -75, convert(date, getdate())), 14, 0, 0, N'N'),
    (5, N'RN-2005', 5, 5, 1, dateadd(day, -110, convert(date, getdate())), 14, 0, 0, N'N'),
    (6, N'RN-2006', 6, 1, 1, dateadd(day, -40, convert(date, getdate())), 14, 1, 0, N'N'),
    (7, N'RN-2007', 7, 2, 1, dateadd(day, -4, convert(date, getdate())), 14, 0, 0, N'N');

insert into dbo.tZahlung (kZahlung, kBestellung, kRechnung, cName, dDatum, fBetrag, kBenutzer, nAnzahlung, cHinweis, kZahlungsart, nKeinExport, cSKRManuell, cExternalTransactionId) values
    (1, 2, 2, N'Überweisung', dateadd(day, -20, convert(date, getdate())), 500.0, 1, 0, N'Teilzahlung', 2, 0, null, null),
    (2, 3, 3, N'Überweisung', dateadd(day, -10, convert(date, getdate())), 142.8, 1, 0, null, 1, 0, null, null);

insert into dbo.tZahlungsErinnerung (kRechnung, kMahnstufe, nMahnstufeAktuell, dErstellt, nFrist, kBenutzer, kFirma, cText) values
    (4, 1, 1, dateadd(day, -45, convert(date, getdate())), 7, 1, 1, N'Zahlungserinnerung'),
    (5, 1, 1, dateadd(day, -80, convert(date, getdate())), 7, 1, 1, N'Zahlungserinnerung'),
    (5, 2, 2, dateadd(day, -60, convert(date, getdate())), 7, 1, 1, N'1. Mahnung');

insert into dbo.tmahnung (kRechnung, nStuffe, dErstellt, fBruttoBetrag) values
    (4, 1, dateadd(day, -45, convert(date, getdate())), 0.00),
    (5, 1, dateadd(day, -80, convert(date, getdate())), 0.00),
    (5, 2, dateadd(day, -60, convert(date, getdate())), 5.00);

insert into dbo.tLieferschein (kLieferschein, kBestellung, dErstellt) values
    (1, 1, dateadd(day, -34, convert(date, getdate()))),
    (2, 2, dateadd(day, -49, convert(date, getdate()))),
    (3, 3, dateadd(day, -29, convert(date, getdate()))),
    (4, 4, dateadd(day, -74, convert(date, getdate()))),
    (5, 5, dateadd(day, -109, convert(date, getdate())));

insert into dbo.tVersand (kVersand, kLieferschein, dVersendet) values
    (1, 1, dateadd(day, -33, convert(date, getdate()))),
    (2, 2, dateadd(day, -48, convert(date, getdate()))),
    (3, 3, dateadd(day, -28, convert(date, getdate()))),
    (4, 4, dateadd(day, -73, convert(date, getdate()))),
    (5, 5, dateadd(day, -108, convert(date, getdate())));

-- ---------------------------------------------------------------- a customer with merged files
-- two more invoices of customer NK-503, in collection as one file (eazybusiness: vopAuftrag/vopStatus
-- with one orderhash), so the dunning list "in progress" shows them as one case that expands
insert into Verkauf.tAuftrag (kAuftrag, cAuftragsNr, cExterneAuftragsnummer, kKunde, kFirma, kFirmaHistory, kZahlungsart, kVersandArt, kPlattform, nType, nStorno, nKomplettAusgeliefert, cStatus, cInet, cVerwendungszweck, dErstellt, dBezahlt) values
    (8, N'NL-2008', null, 3, 1, 1, 1, 1, 1, 1, 0, 1, N'Offen', 'N', null, dateadd(day, -140, convert(date, getdate())), null),
    (9, N'NL-2009', null, 3, 1, 1, 1, 1, 1, 1, 0, 1, N'Offen', 'N', null, dateadd(day, -125, convert(date, getdate())), null);

insert into Verkauf.tAuftragPosition (kAuftragPosition, kAuftrag, cName, fAnzahl, fVkNetto, fMwSt, nType) values
    (8, 8, N'Solarmodul 400W', 2, 150.0, 19, 1),
    (9, 9, N'Wechselrichter', 1, 500.0, 19, 1);

insert into Verkauf.tAuftragPositionEckdaten (kAuftragPosition, fAnzahlOffen) values
    (8, 0),
    (9, 0);

insert into Verkauf.tAuftragAdresse (kAuftrag, nTyp, cFirma, cAnrede, cTitel, cVorname, cName, cStrasse, cAdressZusatz, cPLZ, cOrt, cLand, cISO, cTel, cFax, cMobil, cMail) values
    (8, 1, null, N'Herr', null, N'Ole', N'Hansen', N'Strandallee 1', null, N'25980', N'Sylt', N'Deutschland', 'DE', N'033 123456', null, null, N'ole.hansen@example.invalid'),
    (9, 1, null, N'Herr', null, N'Ole', N'Hansen', N'Strandallee 1', null, N'25980', N'Sylt', N'Deutschland', 'DE', N'033 123456', null, null, N'ole.hansen@example.invalid');

insert into dbo.tRechnung (kRechnung, cRechnungsNr, tBestellung_kBestellung, tKunde_kKunde, kFirma, dErstellt, nZahlungsziel, nStorno, nMahnstop, cBezahlt) values
    (8, N'RN-2008', 8, 3, 1, dateadd(day, -140, convert(date, getdate())), 14, 0, 0, N'N'),
    (9, N'RN-2009', 9, 3, 1, dateadd(day, -125, convert(date, getdate())), 14, 0, 0, N'N');
