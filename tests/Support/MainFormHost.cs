using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ComponentOwl.BetterListView;
using DebitConnectCore;
using TELVORIX;
using Xunit;

namespace DebitConnect.Tests.Support
{
    /// <summary>
    /// The main window as the program builds it after a login (session, companies, the first
    /// company's tree), not shown: tests open its views and use its handlers as a user would.
    /// </summary>
    public sealed class MainFormHost : IDisposable
    {
        public MainForm Form { get; }

        public MainFormHost(string user = "admin", string password = "admin", string mandant = "Muster Handel")
        {
            var core = new Core();
            typeof(MainForm).Assembly.GetType("TELVORIX.Program").GetField("core").SetValue(null, core);
            Assert.False(core.config.init(mandant, "", 0, user, password).isError);
            MainForm.IsDemoLogin = false;
            Form = new MainForm();
            CreateHandles(Form);
            // The companies are loaded and the first is chosen as its combo box does, but without the
            // question about reminders without a dunning level that the choice asks first.
            MainForm.CanLogIn = false;
            Set("_fixNoticeShowed", true);
            Call("enableContent");
            Get<ComboBox>("CompanySelectionDropDown").SelectedIndex = 0;
            MainForm.CanLogIn = true;
            Set("_fixNoticeShowed", true);
            Call("GenerateTreeView", "1");
            Call("SetContextMenu");
        }

        public BetterListView List => Get<BetterListView>("mainView");

        /// <summary>
        /// Selects the tree node of a view, as a click on it does.
        /// </summary>
        public void Open(MainForm.Actions action)
        {
            var tree = Get<TreeView>("treeView1");
            tree.SelectedNode = tree.Nodes.Find(action.ToString(), true).Single();
        }

        /// <summary>
        /// The texts of one column of the list, by the column's header text.
        /// </summary>
        public string[] Column(string header)
        {
            var index = List.Columns.Cast<ColumnHeader>().ToList().FindIndex(c => c.Text == header);
            Assert.True(index >= 0, "no column " + header);
            return List.Items.Cast<BetterListViewItem>().Select(i => i.SubItems[index].Text).ToArray();
        }

        public object Call(string name, params object[] args)
        {
            return typeof(MainForm).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static).Invoke(Form, args);
        }

        public T Get<T>(string name)
        {
            var field = typeof(MainForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static);
            return (T)(field != null ? field.GetValue(Form)
                : typeof(MainForm).GetProperty(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static).GetValue(Form));
        }

        public void Set(string name, object value)
        {
            var field = typeof(MainForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static);
            if (field != null)
            {
                field.SetValue(Form, value);
            }
            else
            {
                typeof(MainForm).GetProperty(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static).SetValue(Form, value);
            }
        }

        public void Dispose()
        {
            Form.Dispose();
        }

        private static void CreateHandles(Control control)
        {
            _ = control.Handle;
            foreach (Control child in control.Controls)
            {
                CreateHandles(child);
            }
        }
    }
}
