/*
 * Keeps the export folder and custom e-mail field settings as strings under named keys, read and
 * written only through Core.getRegKey and Core.setRegKey via two private wrappers. Each getter
 * turns an empty or unreadable stored value into a default, and each setter writes its value back
 * as text.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace DebitConnectCore
{
    public static class Configuration
    {
        private const string DocumentExportPathKeyName = "documentExportPath";

        public static string GetDocumentExportPath()
        {
            // An empty value falls back to a DebitConnect folder under the user's Personal folder.
            // That folder is created but not stored, so each such call computes it again.
            var returnValue = GetRegKey(DocumentExportPathKeyName);

            if (String.IsNullOrEmpty(returnValue))
            {
                returnValue = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "DebitConnect");
                Directory.CreateDirectory(returnValue);
            }

            return returnValue;
        }

        public static bool SetDocumentExportPath(string path)
        {
            var returnValue = false;

            try
            {
                // The folder is created before the key is written, so a path that cannot be
                // created is never saved. A failure in either step is shown in a message box and
                // returns false.
                Directory.CreateDirectory(path);
                SetRegKey(path, DocumentExportPathKeyName);
                returnValue = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

            return returnValue;
        }

        private const string UseCustomEmailFieldKeyName = "useCustomEmailField";

        public static bool GetUseCustomEmailField()
        {
            var returnValue = false;

            var value = GetRegKey(UseCustomEmailFieldKeyName);

            if (!String.IsNullOrEmpty(value))
            {
                // Parsing ignores case, so "true" and "True" both read as true; any other text
                // leaves the result false.
                Boolean.TryParse(value, out returnValue);
            }

            return returnValue;
        }

        public static void SetUseCustomEmailField(bool useCustomEmailField)
        {
            SetRegKey(useCustomEmailField ? Boolean.TrueString : Boolean.FalseString, UseCustomEmailFieldKeyName);
        }

        private const string CustomEmailFieldIdKeyName = "customEmailFieldId";

        public static int GetCustomEmailFieldId()
        {
            // -1 is returned when the stored value is missing or not an integer.
            var returnValue = -1;

            // TryParse sets its out value to 0 when it fails, so only a read value is kept.
            int value;
            if (int.TryParse(GetRegKey(CustomEmailFieldIdKeyName), out value))
            {
                returnValue = value;
            }

            return returnValue;
        }

        public static void SetCustomEmailFieldId(int customEmailFieldId)
        {
            SetRegKey(customEmailFieldId.ToString(), CustomEmailFieldIdKeyName);
        }

        
        /// <summary>
        /// The value comes before the key here, so callers pass (value, keyName).
        /// </summary>
        static private void SetRegKey(string value, string key)
        {
            DebitConnectCore.Core.setRegKey(value, key);
        }

        static private string GetRegKey(string key)
        {
            return DebitConnectCore.Core.getRegKey(key);
        }
    }

    public class errorClass //Fehlerklasse inkl. Fehlermeldung
    {
        public bool isError = false;
        public string errMsg = "";
    }

    public class workerData
    {
        public bool isRunning;
        public string runningOn;
    }
}
