using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace DebitConnect.Tests.Support
{
    /// <summary>
    /// Reaches into a form as its user would: its fields, its handlers, its buttons and inputs.
    /// </summary>
    public static class Formulare
    {
        /// <summary>
        /// A control or other field of the form (also one its base form declares).
        /// </summary>
        public static T Feld<T>(object form, string name)
        {
            FieldInfo feld = null;
            for (var typ = form.GetType(); feld == null; typ = typ.BaseType)
                feld = typ.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance);
            return (T)feld.GetValue(form);
        }

        /// <summary>
        /// Runs a handler of the form as its button or menu item does (or another of its methods);
        /// the form need not be shown.
        /// </summary>
        public static object Handler(object form, string methode, params object[] args)
        {
            MethodInfo handler = null;
            for (var typ = form.GetType(); handler == null; typ = typ.BaseType)
                handler = typ.GetMethod(methode, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
            return handler.Invoke(form, args.Length > 0 || handler.GetParameters().Length == 0 ? args : new object[] { form, EventArgs.Empty });
        }

        /// <summary>
        /// Clicks a button of a dialog, on the dialog's own thread.
        /// </summary>
        public static bool Klick(Form form, string knopf)
        {
            var button = (Button)form.Controls.Find(knopf, true).Single();
            form.BeginInvoke(new Action(button.PerformClick));
            return true;
        }

        /// <summary>
        /// Fills an input of a dialog: ticks a check box, sets a number, picks a list entry by its
        /// text, or types the text.
        /// </summary>
        public static bool Setze(Form form, string feld, object wert)
        {
            var control = form.Controls.Find(feld, true).Single();
            if (control is CheckBox box)
            {
                box.Checked = (bool)wert;
            }
            else if (control is NumericUpDown zahl)
            {
                zahl.Value = decimal.Parse((string)wert);
            }
            else if (control is ComboBox auswahl)
            {
                auswahl.SelectedIndex = auswahl.FindStringExact((string)wert);
            }
            else
            {
                control.Text = (string)wert;
            }
            return true;
        }
    }
}
