using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Host;
using SpaceClaim.Api.V13;
using SpaceClaim.Api.V13.Geometry;
using Xunit;
using Application = System.Windows.Forms.Application;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SCExplode.Tests
{
    // Joins the add-in to the stand-in host as the host program does, and plays the user's part.
    static class Harness
    {
        static HostForm host;

        // A new host with the example assembly open in each of the given number of windows.
        internal static HostForm Open(int documents = 1)
        {
            // The last test's host, documents and event handlers go first: the add-in is static.
            if (host != null) host.Dispose();
            foreach (Type type in typeof(Window).Assembly.GetTypes())
                foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.NonPublic))
                    if (typeof(Delegate).IsAssignableFrom(field.FieldType)) field.SetValue(null, null);
            foreach (Window window in Window.All.ToList()) window.Document.Close();
            string folder = Path.Combine(Path.GetTempPath(), "SCExplodeTests", Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            string[] files = Enumerable.Range(1, documents).Select(i => Path.Combine(folder, "Gearbox" + i + ".xml")).ToArray();
            foreach (string file in files) File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Gearbox.xml"), file);
            host = new HostForm(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SCExplode.Manifest.xml"), files);
            host.Show();
            return host;
        }

        // Start as it runs once the licence check has passed: the check itself is never passed.
        internal static void Start()
        {
            string load = SCEGlobalClass.FirstTime ? "LoadFirstTime" : "LoadSubsequentTime";
            typeof(LoadSCExplodeCommand).GetMethod(load, BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance)
                .Invoke(new LoadSCExplodeCommand(), null);
            SCEGlobalClass.EnableConfigurationRibbonGroup(true);
            SCEGlobalClass.SCEAssembly.SCESettings.Transition_Time_Lag = 0;
        }

        // Starts and adds a configuration before each host action and one after the last. Actions
        // joined by ';' are done between the same two configurations.
        internal static void Configs(params string[] actions)
        {
            Start();
            foreach (string action in actions)
            {
                Run("AddConfigurationCommand");
                foreach (string step in action.Split(';')) host.RunAction(step);
            }
            Run("AddConfigurationCommand");
        }

        internal static void Run(string command)
        {
            Command.GetCommand("SCExplode." + command).Execute();
            Application.DoEvents();
        }

        internal static bool Enabled(string command)
        {
            return Command.GetCommand("SCExplode." + command).IsEnabled;
        }

        internal static T Panel<T>(string field)
        {
            return (T)typeof(SCExplodePanel).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(SCEGlobalClass.SCExplodePanel);
        }

        // A click on the first item, then the others added to the selection; none clears it.
        internal static void Select(params int[] indices)
        {
            ListBox list = Panel<ListBox>("listBoxConfigs");
            // Mono's data-bound list may select the first item again as the selection is cleared.
            if (indices.Length == 0) while (list.SelectedIndices.Count > 0) list.SelectedIndex = -1;
            else
            {
                Rectangle item = list.GetItemRectangle(indices[0]);
                MouseEventArgs click = new MouseEventArgs(MouseButtons.Left, 1, item.X + 2, item.Y + 2, 0);
                foreach (string handler in new[] { "OnMouseDown", "OnMouseUp" })
                    typeof(Control).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, new object[] { click });
            }
            foreach (int index in indices.Skip(1)) list.SetSelected(index, true);
        }

        internal static void Click(string field)
        {
            Panel<ToolStripItem>(field).PerformClick();
        }

        internal static Component Component(string name)
        {
            return Window.ActiveWindow.Document.MainPart.Components.First(c => c.Name == name);
        }

        // Runs a command and pumps messages until the animation it starts has ended.
        internal static void Play(string command)
        {
            Run(command);
            DateTime end = DateTime.Now.AddSeconds(30);
            while (SCEGlobalClass.SCEAssembly.IsAnimating && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(5);
            }
            Assert.False(SCEGlobalClass.SCEAssembly.IsAnimating);
        }

        // Runs the action and answers each modal dialog it opens, in turn, with the given answers,
        // then by closing it. Returns each dialog's message, or its title.
        internal static List<string> Dialogs(Action action, params Action<Form>[] answers)
        {
            List<string> seen = new List<string>();
            Form last = null;
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += delegate
            {
                Form form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
                if (form == null || form == last) return;
                last = form;
                FieldInfo message = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                seen.Add(message != null ? (string)message.GetValue(form) : form.Text);
                // Answered from the message loop: a dialog opened within a tick would get no ticks.
                Action<Form> answer = seen.Count <= answers.Length ? answers[seen.Count - 1] : f => f.Close();
                form.BeginInvoke((Action)(() => answer(form)));
            };
            timer.Start();
            try { action(); }
            finally { timer.Stop(); }
            return seen;
        }

        internal static T Find<T>(Control parent, Func<T, bool> match = null) where T : Control
        {
            return All(parent).OfType<T>().First(c => match == null || match(c));
        }

        static IEnumerable<Control> All(Control parent)
        {
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }

        internal static void Near(Matrix expected, Matrix actual)
        {
            for (int row = 0; row < 3; row++)
                for (int column = 0; column < 4; column++)
                    Assert.Equal(expected[row, column], actual[row, column], 6);
        }
    }
}
