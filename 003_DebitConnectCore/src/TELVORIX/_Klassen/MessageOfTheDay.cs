/*
 * Shows the message-of-the-day form from a JSON list of messages fetched over HTTP and sorted
 * oldest first. A forced Show opens the form at the newest message. Otherwise the form opens at
 * the oldest message newer than the stored last-read time, and the newest timestamp is then stored
 * as read. A later unforced Show therefore opens only when a newer message arrives.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using DebitConnectCore;
using DebitConnectCore.forms;

namespace TELVORIX._Klassen
{
    public class MessageOfTheDay
    {
        public class Message
        {
            public string timestamp { get; set; }
            public string caption { get; set; }
            public string text { get; set; }
        }

        private const string LastReadTimeRegKeyName = "Motd.LastReadTime";

        /// <summary>
        /// The address is read once, when the instance is built: a non-empty motdUrl setting wins,
        /// and otherwise the built-in default is used.
        /// </summary>
        private readonly Uri _messagesUri = new Uri(Core.getRegKey("motdUrl") != "" ? Core.getRegKey("motdUrl") : "https://updates.example/downloads/motd.json");

        public void Show(bool force = false)
        {
            var messages = ObtainMessages();

            if (force)
            {
                // After sorting, Count - 1 is the newest message; with no messages the index
                // passed is -1. A forced show leaves the last-read time unchanged.
                var messageForm = new MessageOfTheDayForm(messages, messages.Count - 1);
                messageForm.Show();
            }
            else
            {
                int oldestNewMessageIndex;
                if(NewMessagesPresent(messages, out oldestNewMessageIndex))
                {
                    var messageForm = new MessageOfTheDayForm(messages, oldestNewMessageIndex);
                    messageForm.Show();

                    // The list is sorted oldest first, so the last timestamp is the newest; it is
                    // stored as received in the JSON.
                    SetLastReadDate(messages[messages.Count - 1].timestamp);
                }
            }
        }

        private string GetLastReadDate()
        {
            return DebitConnectCore.Core.getRegKey(LastReadTimeRegKeyName);
        }

        private void SetLastReadDate(string dateTime)
        {
            DebitConnectCore.Core.setRegKey(dateTime, LastReadTimeRegKeyName);
        }

        private List<Message> ObtainMessages()
        {
            using (var webClient = new WebClient())
            {
                webClient.Encoding = Encoding.UTF8;

                var messages = new List<Message>();

                try
                {
                    var json = webClient.DownloadString(this._messagesUri);

                    if (!String.IsNullOrWhiteSpace(json))//if a message is set
                    {
                        messages = JsonSerializer.Deserialize<List<Message>>(json);
                    }
                }
                catch (Exception ex)
                {
                    // A failed download or parse leaves the list empty. If logging that error also
                    // fails, the second error is dropped so the caller still gets a list.
                    try
                    { 
                        new db().logExceptions(ex, false, "ObtainMessages()", "0");
                    }
                    catch (Exception)
                    {
                        //Exception intentionally suppressed
                    }
                }

                // Sorting runs outside the try, so each timestamp must be text that DateTime.Parse
                // can read.
                return messages.OrderBy(message => DateTime.Parse(message.timestamp)).ToList();
            }
        }

        /// <summary>
        /// Depends on the oldest-first order, so the first newer message marks the start:
        /// timestamps 1, 2, 3 with last read 2 give index 2. With no newer message it returns false
        /// and the index equals Count.
        /// </summary>
        private bool NewMessagesPresent(List<Message> messages, out int oldestNewMessageIndex)
        {
            bool areNewMessagesPresent = false;

            var lastReadDate = GetLastReadDate();

            oldestNewMessageIndex = 0;

            if (messages.Count > 0)//a message is set
            {
                DateTime lastReadDateTime;
                if (DateTime.TryParse(lastReadDate, out lastReadDateTime))//check for previous entry of the LastReadDate
                {
                    //parsing of the LastReadDate was successful, compare the message dates of the messages against the LastReadDate date
                    foreach (var message in messages)
                    {
                        if (DateTime.Parse(message.timestamp) > lastReadDateTime)
                        {
                            areNewMessagesPresent = true;
                            break;
                        }

                        oldestNewMessageIndex++;
                    }
                }
                else
                {
                    //there was no date within the LastReadDate, so one message is new
                    areNewMessagesPresent = true;
                }                    
            }

            return areNewMessagesPresent;
        }
    }
}
