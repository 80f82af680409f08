// Stand-in for the CAD host's API: windows, commands, panels, video capture and the add-in interfaces.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SpaceClaim.Api.V13.Geometry;

namespace SpaceClaim.Api.V13
{
    public enum WindowExportFormat
    {
        Bmp, Dwg, Dxf, Gif, Jpeg, Png, Tiff
    }

    public class WindowContext
    {
        public ICollection<IDocObject> Selection { get; set; } = new List<IDocObject>();
    }

    public class Window
    {
        internal static readonly List<Window> all = new List<Window>();

        internal Window(Document document)
        {
            Document = document;
        }

        public static Window ActiveWindow { get; private set; }
        public static event EventHandler<EventArgs> ActiveWindowChanged;

        // Host side: the open windows, oldest first.
        public static IList<Window> All
        {
            get { return all.AsReadOnly(); }
        }

        public Document Document { get; }
        public WindowContext ActiveContext { get; } = new WindowContext();

        // Host side: makes this the active window.
        public void Activate()
        {
            SetActive(this);
        }

        internal static void SetActive(Window window)
        {
            ActiveWindow = window;
            ActiveWindowChanged?.Invoke(null, EventArgs.Empty);
        }

        // No renderer: pictures list the components and their placements, Dwg/Dxf get the same listing as text.
        public void Export(WindowExportFormat format, string path)
        {
            List<string> lines = new List<string> { format + " view of " + Document.MainPart.Name };
            lines.AddRange(Listing(Document.MainPart, ""));
            if (format == WindowExportFormat.Dwg || format == WindowExportFormat.Dxf)
            {
                File.WriteAllLines(path, lines);
                return;
            }
            using (Bitmap bitmap = new Bitmap(640, 20 * lines.Count + 20))
            using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bitmap))
            using (Font font = new Font(FontFamily.GenericMonospace, 10))
            {
                g.Clear(Color.White);
                for (int i = 0; i < lines.Count; i++) g.DrawString(lines[i], font, Brushes.Black, 10, 10 + 20 * i);
                ImageFormat[] formats = { ImageFormat.Bmp, null, null, ImageFormat.Gif, ImageFormat.Jpeg, ImageFormat.Png, ImageFormat.Tiff };
                bitmap.Save(path, formats[(int)format]);
            }
        }

        internal static IEnumerable<string> Listing(Part part, string indent)
        {
            foreach (Component c in part.Components)
            {
                Vector t = c.Placement.Translation;
                Line axis;
                double angle;
                c.Placement.TryGetRotation(out axis, out angle);
                yield return string.Format(CultureInfo.InvariantCulture, "{0}{1} at ({2:0.###} {3:0.###} {4:0.###}) turned {5:0.###} deg", indent, c.Name, t.X, t.Y, t.Z, angle * 180 / Math.PI);
                foreach (string line in Listing(c.Content, indent + "  ")) yield return line;
            }
        }
    }

    public class ExecutionContext
    {
    }

    public class Command
    {
        internal static readonly Dictionary<string, Command> registry = new Dictionary<string, Command>();
        readonly CommandCapsule capsule;

        internal Command(CommandCapsule capsule)
        {
            this.capsule = capsule;
        }

        public string Name { get; internal set; }
        public string Text { get; set; }
        public string Hint { get; set; }
        public Image Image { get; set; }
        public bool IsEnabled { get; set; } = true;
        public bool IsVisible { get; set; } = true;
        public bool IsChecked { get; set; }

        public static Command GetCommand(string name)
        {
            Command command;
            registry.TryGetValue(name, out command);
            return command;
        }

        // Host side: what a click on the command's button does.
        public void Execute()
        {
            capsule.Execute(this);
        }

        // Host side: lets the command refresh its state before it is shown.
        public void Update()
        {
            capsule.Update(this);
        }
    }

    public abstract class CommandCapsule
    {
        readonly string name, text, hint;
        readonly Image image;

        protected CommandCapsule(string name, string text)
            : this(name, text, null, null)
        {
        }

        protected CommandCapsule(string name, string text, Image image, string hint)
        {
            this.name = name;
            this.text = text;
            this.image = image;
            this.hint = hint;
        }

        public Command Command { get; private set; }

        public void Initialize()
        {
            Command = new Command(this) { Name = name, Text = text, Image = image, Hint = hint };
            Command.registry[name] = Command;
        }

        protected virtual void OnUpdate(Command command)
        {
        }

        protected virtual void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
        }

        internal void Execute(Command command)
        {
            OnExecute(command, new ExecutionContext(), Rectangle.Empty);
        }

        internal void Update(Command command)
        {
            OnUpdate(command);
        }
    }

    public enum Panel
    {
        Bottom, Floating
    }

    public class PanelTab
    {
        // Host side: raised by Activate (sender is the tab) so the host shows the control.
        public static event EventHandler Activated;

        public Command Command { get; private set; }
        public Control Control { get; private set; }
        public Panel Panel { get; private set; }

        public static PanelTab Create(Command command, Control control, Panel panel)
        {
            return new PanelTab { Command = command, Control = control, Panel = panel };
        }

        public void Activate()
        {
            Activated?.Invoke(this, EventArgs.Empty);
        }
    }

    public enum VideoCapture
    {
        Window, Screen
    }

    public enum PixelDepth
    {
        Bits16, Bits24, Bits32
    }

    public class VideoCodec
    {
        public string Name { get; private set; }
        public string Codec { get; private set; }

        public override string ToString()
        {
            return Name;
        }

        static readonly List<VideoCodec> codecs = new List<VideoCodec>
        {
            new VideoCodec { Name = "Motion JPEG", Codec = "MJPG" },
            new VideoCodec { Name = "Xvid MPEG-4", Codec = "XVID" }
        };

        public static IList<VideoCodec> GetCodecs()
        {
            return codecs;
        }
    }

    // The capture device writes one text line a shown frame.
    public static class Application
    {
        static StreamWriter video;
        static int frames;

        public static void StartVideo(string path, VideoCapture capture, string codec, PixelDepth depth, bool compressed)
        {
            video = new StreamWriter(path);
            frames = 0;
            video.WriteLine("video capture={0} codec={1} depth={2} compressed={3}", capture, codec, depth, compressed);
        }

        public static void StopVideo()
        {
            if (video == null) return;
            video.WriteLine("end frames={0}", frames);
            video.Close();
            video = null;
        }

        internal static void RecordFrame(string task)
        {
            if (video == null) return;
            Window window = Window.ActiveWindow;
            video.WriteLine("frame {0} {1}: {2}", ++frames, task, window == null ? "" : string.Join("; ", Window.Listing(window.Document.MainPart, "").Select(s => s.Trim())));
        }
    }
}

namespace SpaceClaim.Api.V13.Extensibility
{
    public abstract class AddIn
    {
    }

    public interface IExtensibility
    {
        bool Connect();
        void Disconnect();
    }

    public interface ICommandExtensibility
    {
        void Initialize();
    }

    public interface IRibbonExtensibility
    {
        string GetCustomUI();
    }
}

namespace SpaceClaim.Api.V13.Modeler
{
    public enum BodyKind
    {
    }
}

namespace SpaceClaim.Api.V13.Display
{
    public enum GraphicsStyle
    {
    }
}

namespace SpaceClaim.Api.V13.Graphics
{
    public enum PrimitiveKind
    {
    }
}
