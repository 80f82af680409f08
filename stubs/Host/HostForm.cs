// The stand-in host program: loads the add-in from its manifest, shows its ribbon and panels,
// opens assemblies (one window each) and takes typed host actions.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using SpaceClaim.Api.V13;
using SpaceClaim.Api.V13.Extensibility;
using SpaceClaim.Api.V13.Geometry;
using Panel = SpaceClaim.Api.V13.Panel;
using Point = SpaceClaim.Api.V13.Geometry.Point;
using Timer = System.Windows.Forms.Timer;

namespace Host
{
    public class HostForm : Form
    {
        readonly FlowLayoutPanel ribbon = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink };
        readonly TabControl windows = new TabControl { Dock = DockStyle.Top, Height = 24 };
        readonly TreeView tree = new TreeView { Dock = DockStyle.Fill, HideSelection = false };
        readonly ListBox curves = new ListBox { Dock = DockStyle.Right, Width = 420 };
        readonly Label status = new Label { Dock = DockStyle.Bottom, Height = 20 };
        readonly TextBox input = new TextBox { Dock = DockStyle.Bottom };
        readonly ToolTip tips = new ToolTip();
        readonly Timer timer = new Timer { Interval = 200 };
        readonly List<CheckBox> buttons = new List<CheckBox>();
        List<Window> shownWindows = new List<Window>();
        object shownSelection;
        bool syncing;

        public HostForm(string manifestPath, params string[] files)
        {
            Text = "Host";
            Size = new Size(1200, 850);
            Controls.AddRange(new Control[] { tree, curves, windows, ribbon, status, input });
            windows.SelectedIndexChanged += delegate
            {
                if (!syncing && windows.SelectedIndex >= 0) Perform(() => Window.All[windows.SelectedIndex].Activate());
            };
            input.KeyDown += (s, e) =>
            {
                if (e.KeyCode != Keys.Enter) return;
                e.SuppressKeyPress = true;
                RunAction(input.Text);
                input.Clear();
            };
            timer.Tick += delegate
            {
                UpdateButtons();
                if (Window.ActiveWindow != null && Window.ActiveWindow.ActiveContext.Selection != shownSelection) RefreshView();
            };
            PanelTab.Activated += OnPanelActivated;
            WriteBlock.Executed += OnChanged;
            Window.ActiveWindowChanged += OnChanged;

            XmlDocument manifest = new XmlDocument();
            manifest.Load(manifestPath);
            XmlElement entry = (XmlElement)manifest.GetElementsByTagName("AddIn")[0];
            string folder = Path.GetDirectoryName(Path.GetFullPath(manifestPath));
            // The add-in's own dependencies are looked up beside it, whatever version it names.
            AppDomain.CurrentDomain.AssemblyResolve += (s, e) =>
            {
                string file = Path.Combine(folder, new AssemblyName(e.Name).Name + ".dll");
                return File.Exists(file) ? Assembly.LoadFrom(file) : null;
            };
            Assembly assembly = Assembly.LoadFrom(Path.Combine(folder, entry.GetAttribute("assembly")));
            AddIn = Activator.CreateInstance(assembly.GetType(entry.GetAttribute("typename"), true));
            if (((IExtensibility)AddIn).Connect())
            {
                (AddIn as ICommandExtensibility)?.Initialize();
                IRibbonExtensibility ribbonSource = AddIn as IRibbonExtensibility;
                if (ribbonSource != null) BuildRibbon(ribbonSource.GetCustomUI());
            }

            foreach (string file in files) Document.Open(file);
            RefreshView();
            UpdateButtons();
            timer.Start();
        }

        // The loaded add-in instance.
        public object AddIn { get; private set; }

        // The control an add-in docked at the bottom (Panel.Bottom), or null.
        public Control DockedPanel { get; private set; }

        // The tool window showing an add-in's floating panel (Panel.Floating), or null.
        public Form FloatingWindow { get; private set; }

        void BuildRibbon(string customUI)
        {
            XmlDocument xml = new XmlDocument();
            xml.LoadXml(customUI);
            foreach (XmlElement tab in xml.GetElementsByTagName("tab"))
            {
                Command tabCommand = Command.GetCommand(tab.GetAttribute("command"));
                ribbon.Controls.Add(new Label
                {
                    Text = tabCommand?.Text, Image = tabCommand?.Image, Size = new Size(90, 90),
                    ImageAlign = ContentAlignment.TopCenter, TextAlign = ContentAlignment.BottomCenter,
                    Font = new Font(Font, FontStyle.Bold)
                });
                foreach (XmlElement group in tab.GetElementsByTagName("group"))
                {
                    GroupBox box = new GroupBox { Text = group.GetAttribute("label"), AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink };
                    FlowLayoutPanel row = new FlowLayoutPanel { Location = new System.Drawing.Point(6, 18), AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, WrapContents = false };
                    foreach (XmlElement button in group.GetElementsByTagName("button"))
                    {
                        string name = button.GetAttribute("command");
                        Command command = Command.GetCommand(name);
                        CheckBox b = new CheckBox
                        {
                            Appearance = Appearance.Button, AutoCheck = false, AutoSize = true, Tag = name,
                            Text = command?.Text, Image = command?.Image, TextImageRelation = TextImageRelation.ImageAboveText
                        };
                        tips.SetToolTip(b, command?.Hint);
                        b.Click += delegate { Perform(() => Command.GetCommand(name)?.Execute()); };
                        row.Controls.Add(b);
                        buttons.Add(b);
                    }
                    box.Controls.Add(row);
                    ribbon.Controls.Add(box);
                }
            }
        }

        void UpdateButtons()
        {
            foreach (CheckBox b in buttons)
            {
                Command command = Command.GetCommand((string)b.Tag);
                if (command == null) continue;
                command.Update();
                b.Enabled = command.IsEnabled;
                b.Visible = command.IsVisible;
                b.Checked = command.IsChecked;
                b.BackColor = command.IsChecked ? Color.LightSkyBlue : SystemColors.Control;
            }
        }

        void OnPanelActivated(object sender, EventArgs e)
        {
            PanelTab tab = (PanelTab)sender;
            if (tab.Panel == Panel.Floating)
            {
                if (FloatingWindow == null)
                {
                    FloatingWindow = new Form { Owner = this, FormBorderStyle = FormBorderStyle.SizableToolWindow, ShowInTaskbar = false, Size = new Size(700, 450) };
                    FloatingWindow.FormClosing += (s, a) =>
                    {
                        a.Cancel = a.CloseReason == CloseReason.UserClosing;
                        FloatingWindow.Hide();
                    };
                }
                FloatingWindow.Text = tab.Command?.Text;
                FloatingWindow.Controls.Clear();
                tab.Control.Dock = DockStyle.Fill;
                FloatingWindow.Controls.Add(tab.Control);
                FloatingWindow.Show();
                return;
            }
            if (DockedPanel != null && DockedPanel != tab.Control) Controls.Remove(DockedPanel);
            DockedPanel = tab.Control;
            DockedPanel.Dock = DockStyle.Bottom;
            DockedPanel.Height = 280;
            Controls.Add(DockedPanel);
            DockedPanel.BringToFront();
            curves.BringToFront();
            tree.BringToFront();
        }

        void OnChanged(object sender, EventArgs e)
        {
            RefreshView();
        }

        void Perform(Action action)
        {
            try
            {
                action();
            }
            catch (Exception ex)
            {
                status.Text = ex.Message;
            }
            RefreshView();
            UpdateButtons();
        }

        // Shows the open windows as tabs and the active document's components, selection and curves.
        void RefreshView()
        {
            if (!shownWindows.SequenceEqual(Window.All))
            {
                syncing = true;
                windows.TabPages.Clear();
                for (int i = 0; i < Window.All.Count; i++)
                    windows.TabPages.Add((i + 1) + ": " + Path.GetFileNameWithoutExtension(Window.All[i].Document.Path));
                shownWindows = Window.All.ToList();
                syncing = false;
            }
            syncing = true;
            windows.SelectedIndex = shownWindows.IndexOf(Window.ActiveWindow);
            syncing = false;

            // This host shows the model only as text: a tree of bodies and components with their
            // placements, plus a list of curve end points. SpaceClaim instead draws the geometry
            // in its graphics window. The tree here only marks the selection, and clicking a node
            // selects nothing.
            tree.BeginUpdate();
            tree.Nodes.Clear();
            curves.Items.Clear();
            Window window = Window.ActiveWindow;
            if (window != null)
            {
                shownSelection = window.ActiveContext.Selection;
                Part part = window.Document.MainPart;
                AddNodes(tree.Nodes, part, window.ActiveContext.Selection ?? new List<IDocObject>());
                tree.ExpandAll();
                foreach (DesignCurve c in part.Curves)
                {
                    curves.Items.Add(string.Format(CultureInfo.InvariantCulture, "{0}{1} ({2:0.###} {3:0.###} {4:0.###}) -> ({5:0.###} {6:0.###} {7:0.###})",
                        c.Name, c.IsConstruction ? " [construction]" : "", c.Shape.StartPoint.X, c.Shape.StartPoint.Y, c.Shape.StartPoint.Z,
                        c.Shape.EndPoint.X, c.Shape.EndPoint.Y, c.Shape.EndPoint.Z));
                }
            }
            tree.EndUpdate();
        }

        static void AddNodes(TreeNodeCollection nodes, Part part, ICollection<IDocObject> selection)
        {
            foreach (DesignBody body in part.Bodies) Mark(nodes.Add("body " + body.Name), selection.Contains(body));
            foreach (Component c in part.Components)
            {
                TreeNode node = nodes.Add(c.Name + "  " + Describe(c.Placement));
                Mark(node, selection.Contains(c));
                AddNodes(node.Nodes, c.Content, selection);
            }
        }

        static void Mark(TreeNode node, bool selected)
        {
            if (!selected) return;
            node.Text = "[selected] " + node.Text;
            node.BackColor = Color.Gold;
        }

        static string Describe(Matrix m)
        {
            Vector t = m.Translation;
            Line axis;
            double angle;
            string rotation = m.TryGetRotation(out axis, out angle)
                ? string.Format(CultureInfo.InvariantCulture, "rotated {0:0.###} deg about ({1:0.###} {2:0.###} {3:0.###}) through ({4:0.###} {5:0.###} {6:0.###})",
                    angle * 180 / Math.PI, axis.Direction.X, axis.Direction.Y, axis.Direction.Z, axis.Origin.X, axis.Origin.Y, axis.Origin.Z)
                : "no rotation";
            return string.Format(CultureInfo.InvariantCulture, "at ({0:0.###} {1:0.###} {2:0.###}), {3}", t.X, t.Y, t.Z, rotation);
        }

        // Typed host actions: open PATH, save, close, window N, move NAME dx dy dz,
        // rotate NAME ax ay az degrees [px py pz] (moves and rotations in the parent part's coordinates).
        public void RunAction(string line)
        {
            string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0) return;
            Func<int, double> number = i => double.Parse(w[i], CultureInfo.InvariantCulture);
            string[] known = { "open", "save", "close", "window", "move", "rotate" };
            if (!known.Contains(w[0]))
            {
                status.Text = "Unknown action '" + w[0] + "'. Use: " + string.Join(", ", known);
                return;
            }
            status.Text = "";
            Perform(() =>
            {
                switch (w[0])
                {
                    case "open":
                        Document.Open(line.Trim().Substring(4).Trim());
                        break;
                    case "save":
                        Window.ActiveWindow.Document.Save();
                        break;
                    case "close":
                        Window.ActiveWindow.Document.Close();
                        break;
                    case "window":
                        Window.All[int.Parse(w[1]) - 1].Activate();
                        break;
                    case "move":
                        Component moved = Find(w[1]);
                        Matrix shift = Matrix.CreateTranslation(Vector.Create(number(2), number(3), number(4)));
                        WriteBlock.ExecuteTask("Host.Move", () => moved.Placement = shift * moved.Placement);
                        break;
                    case "rotate":
                        Component turned = Find(w[1]);
                        Point through = w.Length > 8 ? Point.Create(number(6), number(7), number(8)) : Point.Create(0, 0, 0);
                        Line axis = Line.Create(through, Direction.Create(number(2), number(3), number(4)));
                        Matrix turn = Matrix.CreateRotation(axis, number(5) * Math.PI / 180);
                        WriteBlock.ExecuteTask("Host.Rotate", () => turned.Placement = turn * turned.Placement);
                        break;
                }
            });
        }

        static Component Find(string name)
        {
            return Flatten(Window.ActiveWindow.Document.MainPart).FirstOrDefault(c => c.Name == name)
                ?? throw new ArgumentException("No component named " + name);
        }

        static IEnumerable<Component> Flatten(Part part)
        {
            return part.Components.SelectMany(c => new[] { c }.Concat(Flatten(c.Content)));
        }

        protected override void Dispose(bool disposing)
        {
            PanelTab.Activated -= OnPanelActivated;
            WriteBlock.Executed -= OnChanged;
            Window.ActiveWindowChanged -= OnChanged;
            timer.Dispose();
            FloatingWindow?.Dispose();
            (AddIn as IExtensibility)?.Disconnect();
            base.Dispose(disposing);
        }
    }
}
