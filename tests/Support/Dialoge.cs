using System;
using System.Linq;
using System.Windows.Forms;

namespace DebitConnect.Tests.Support
{
    /// <summary>
    /// Answers the modal dialogs and message boxes a job opens, as the user would: a timer on the
    /// test's UI thread ticks inside the dialog's message loop and hands each new form to the answer.
    /// </summary>
    public sealed class Dialoge : IDisposable
    {
        private readonly Timer _timer = new Timer { Interval = 50 };
        private readonly Func<Form, bool> _answer;

        /// <summary>
        /// answer gets every form that opens (message boxes too) and returns true once it has answered it.
        /// </summary>
        public Dialoge(Func<Form, bool> answer)
        {
            var known = Application.OpenForms.Cast<Form>().ToList();
            _answer = answer;
            _timer.Tick += (sender, e) =>
            {
                foreach (var form in Application.OpenForms.Cast<Form>().Except(known).ToList())
                {
                    if (form.Visible && _answer(form))
                    {
                        known.Add(form);
                    }
                }
            };
            _timer.Start();
        }

        /// <summary>
        /// Answers every message box with the given result and records their texts.
        /// </summary>
        public static Dialoge MessageBoxes(DialogResult result, System.Collections.Generic.List<string> texte = null)
        {
            return new Dialoge(form =>
            {
                if (!form.GetType().Name.Contains("MessageBox"))
                {
                    return false;
                }
                // Mono's message box draws its text, which it keeps in a field of its own
                var text = form.GetType().GetFields(System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .Where(f => f.FieldType == typeof(string)).Select(f => (string)f.GetValue(form));
                texte?.Add(string.Join(" ", text) + " " + form.Text);
                form.DialogResult = result;
                return true;
            });
        }

        public void Dispose()
        {
            _timer.Stop();
            _timer.Dispose();
        }
    }
}
