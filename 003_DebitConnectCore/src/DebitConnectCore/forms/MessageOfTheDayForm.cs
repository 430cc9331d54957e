/*
 * Displays a list of messages one at a time: _index marks the current one, and each button click
 * changes it and redraws through ShowMessage.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TELVORIX._Klassen;

namespace DebitConnectCore.forms
{
    /// <summary>
    /// Shows the messages of the day one at a time; the buttons step through them.
    /// </summary>
    public partial class MessageOfTheDayForm : Form
    {
        private readonly List<MessageOfTheDay.Message> _messages;
        private int _index;

        public MessageOfTheDayForm(List<MessageOfTheDay.Message> messages, int index)
        {
            InitializeComponent();
            _messages = messages;
            // Clamps the start index into the list: index 7 with 3 messages gives 2 and -1 gives
            // 0. An empty list also gives 0, which ShowMessage covers with its placeholder.
            _index = Math.Max(0, Math.Min(index, messages.Count - 1));
            ShowMessage();
        }

        private void ShowMessage()
        {
            var hasMessage = _messages.Count > 0;
            lblCaption.Text = hasMessage ? _messages[_index].caption : "Keine Nachrichten";
            tbText.Text = hasMessage ? _messages[_index].text : "";
            lblDate.Text = hasMessage ? _messages[_index].timestamp : "";
            lblCount.Text = hasMessage ? (_index + 1) + " / " + _messages.Count : "";
            // The buttons are enabled only while a step stays in range, so the click handlers
            // change _index without bounds checks.
            btnBack.Enabled = _index > 0;
            btnNext.Enabled = _index < _messages.Count - 1;
        }

        private void btnBack_Click(object sender, EventArgs e)
        {
            _index--;
            ShowMessage();
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            _index++;
            ShowMessage();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
