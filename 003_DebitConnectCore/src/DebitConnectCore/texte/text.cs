/*
 * Holds the program's help texts as designVorlage objects and shows them in a noticeForm.
 * showWelcomeForm and showNoticeForm go through ZeigeEinmal, which checks and sets a per-user
 * registry flag so that each text opens only once. showNoticeFormContextMenu goes straight to
 * Zeige and ignores the flag. setTutorialMode resets the flags of the listed texts, so those texts
 * show again the next time they are asked for.
 */
using System;
using System.Windows.Forms;

namespace DebitConnectCore.texte
{
    /// <summary>
    /// The program's welcome and notice texts and the small notice window that shows them. A
    /// welcome or notice text is shown once per user (until "Tutorial starten" shows them again);
    /// from the context menu's help entry always.
    /// </summary>
    public static class text
    {
        /// <summary>
        /// Flag names are built as prefix + user ID + "." + text key; for user 5 and tzeAuftrag
        /// that is "Hinweis.5.zeAuftrag". The value "1" marks the text as seen.
        /// </summary>
        private const string GelesenPrefix = "Hinweis.";

        /// <summary>
        /// Each key must be unique, since it is part of the registry flag name; two texts sharing a
        /// key would share one seen flag.
        /// </summary>
        public static designVorlage tWillkommen = new designVorlage("Willkommen", "Willkommen",
            "Links im Menü wählen Sie die Firma und die Liste, die Sie bearbeiten möchten. Mit der rechten Maustaste erreichen Sie die Aktionen zu den ausgewählten Rechnungen.");
        public static designVorlage tWorker = new designVorlage("Worker", "Automatisierung",
            "Der DebitConnect Worker versendet Zahlungserinnerungen, Mahnungen und Inkassoaufträge zeitgesteuert. Hier legen Sie fest, wann er welche Aufgaben übernimmt.");
        public static designVorlage tzeAuftrag = new designVorlage("zeAuftrag", "Zahlungserinnerungen",
            "Diese Liste zeigt die offenen Rechnungen, für die eine Zahlungserinnerung versendet werden kann. Wählen Sie die Rechnungen aus und klicken Sie auf Versenden.");
        public static designVorlage tZeBearbeitung = new designVorlage("ZeBearbeitung", "Zahlungserinnerungen in Bearbeitung",
            "Diese Zahlungserinnerungen wurden beauftragt und werden gerade versendet.");
        public static designVorlage tZeErledigt = new designVorlage("ZeErledigt", "Zahlungserinnerungen versendet",
            "Für diese Rechnungen wurde eine Zahlungserinnerung versendet. Bleibt die Zahlung aus, können Sie von hier aus eine Mahnung beauftragen.");
        public static designVorlage tmaAuftrag = new designVorlage("maAuftrag", "Mahnungen",
            "Diese Liste zeigt die Rechnungen, für die eine Mahnung beauftragt werden kann. Wählen Sie die Rechnungen aus und klicken Sie auf Versenden.");
        public static designVorlage tMaBearbeitung = new designVorlage("MaBearbeitung", "Mahnungen und Inkasso in Bearbeitung",
            "Diese Akten werden im Mahnservice oder im Inkasso bearbeitet. Über die Akteneinsicht sehen Sie den Stand jeder Akte.");
        public static designVorlage tMaErledigt = new designVorlage("MaErledigt", "Erledigte Akten",
            "Diese Akten sind abgeschlossen.");
        public static designVorlage tinAuftrag = new designVorlage("inAuftrag", "Inkasso",
            "Diese Liste zeigt die Rechnungen, die an das Inkasso übergeben werden können. Wählen Sie die Rechnungen aus und klicken Sie auf Versenden.");
        public static designVorlage tInBearbeitung = new designVorlage("InBearbeitung", "Inkasso in Bearbeitung",
            "Diese Akten werden im Inkasso bearbeitet.");
        public static designVorlage tInErledigt = new designVorlage("InErledigt", "Akten",
            "Über die Akteneinsicht sehen Sie den Stand jeder Akte; die Synchronisation holt den neuesten Stand vom Dienst.");
        public static designVorlage tPapierkorb = new designVorlage("Papierkorb", "Papierkorb",
            "Rechnungen im Papierkorb erscheinen in keiner Liste. Sie können sie wiederherstellen oder endgültig entfernen.");
        public static designVorlage tAuftragspruefung = new designVorlage("Auftragspruefung", "Bonitätsprüfung",
            "Diese Liste zeigt die Aufträge ohne Rechnung. Prüfen Sie die Bonität Ihrer Kunden, bevor Sie liefern.");
        /// <summary>
        /// This text and the next are not in setTutorialMode's list, so once shown through a
        /// once-only method they stay marked as seen.
        /// </summary>
        public static designVorlage amahnservice = new designVorlage("amahnservice", "Mahnservice nicht möglich",
            "Für das Land dieses Schuldners ist der Mahnservice nicht möglich. Möchten Sie stattdessen ein Inkassoverfahren beauftragen?");
        public static designVorlage aauslandsinkasso = new designVorlage("aauslandsinkasso", "Auslandsinkasso",
            "Der Schuldner hat seinen Sitz im Ausland. Möchten Sie dennoch ein Inkassoverfahren beauftragen?");

        /// <summary>
        /// Shows the welcome text of a view, once per user.
        /// </summary>
        public static void showWelcomeForm(designVorlage vorlage, object owner = null)
        {
            // Behaves like showNoticeForm, except that the owner is optional here.
            ZeigeEinmal(vorlage, owner);
        }

        /// <summary>
        /// Shows the notice of a proposal list, once per user.
        /// </summary>
        public static void showNoticeForm(designVorlage vorlage, object owner)
        {
            ZeigeEinmal(vorlage, owner);
        }

        /// <summary>
        /// Shows the help text of the current view (context menu "Hilfe").
        /// </summary>
        public static void showNoticeFormContextMenu(designVorlage vorlage)
        {
            // Neither reads nor sets the seen flag, so the help entry opens the text every time.
            Zeige(vorlage, null);
        }

        /// <summary>
        /// Shows every text again, as on the first start.
        /// </summary>
        public static void setTutorialMode()
        {
            // Writes "0" rather than removing the flag; ZeigeEinmal skips only a text whose flag
            // is exactly "1".
            foreach (var vorlage in new[] { tWillkommen, tWorker, tzeAuftrag, tZeBearbeitung, tZeErledigt, tmaAuftrag, tMaBearbeitung,
                         tMaErledigt, tinAuftrag, tInBearbeitung, tInErledigt, tPapierkorb, tAuftragspruefung })
            {
                Core.setRegKey("0", GelesenPrefix + userClass.userID + "." + vorlage.key);
            }
        }

        private static void ZeigeEinmal(designVorlage vorlage, object owner)
        {
            // A null text returns before any registry access, so no flag is written for it.
            if (vorlage == null)
            {
                return;
            }
            var name = GelesenPrefix + userClass.userID + "." + vorlage.key;
            // Any value other than "1" shows the text, including whatever getRegKey gives for a
            // flag never written.
            if (Core.getRegKey(name) == "1")
            {
                return;
            }
            // The flag is set before the window opens, so the text counts as seen even if the user
            // closes it at once.
            Core.setRegKey("1", name);
            Zeige(vorlage, owner);
        }

        private static void Zeige(designVorlage vorlage, object owner)
        {
            if (vorlage == null)
            {
                return;
            }
            var form = new noticeForm(vorlage);
            // An owner that is not a window, or null, falls back to a window without an owner.
            // Show is modeless, so the call returns while the text is still open.
            var ownerWindow = owner as IWin32Window;
            if (ownerWindow != null)
            {
                form.Show(ownerWindow);
            }
            else
            {
                form.Show();
            }
        }
    }
}
