// Stand-in for the CAD host's API: the document model, kept in memory and stored as a plain XML file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using SpaceClaim.Api.V13.Geometry;

namespace SpaceClaim.Api.V13
{
    public interface IDocObject
    {
    }

    public interface IComponent
    {
        Component Master { get; }
    }

    public interface IDesignBody
    {
        DesignBody Master { get; }
    }

    public class Part : IDocObject
    {
        internal readonly Dictionary<string, string> Attributes = new Dictionary<string, string>();

        public string Name { get; set; }
        public Part Master { get { return this; } }
        public List<Component> Components { get; } = new List<Component>();
        public List<DesignBody> Bodies { get; } = new List<DesignBody>();
        public List<MatingCondition> MatingConditions { get; } = new List<MatingCondition>();
        public List<DesignCurve> Curves { get; } = new List<DesignCurve>();

        public bool TryGetTextAttribute(string name, out string text)
        {
            return Attributes.TryGetValue(name, out text);
        }

        public void SetTextAttribute(string name, string text)
        {
            Attributes[name] = text;
        }

        public void RemoveTextAttribute(string name)
        {
            Attributes.Remove(name);
        }
    }

    public class Component : IDocObject, IComponent
    {
        public string Name { get; set; }
        public Matrix Placement { get; set; } = Matrix.Identity;
        public Part Content { get; internal set; }
        public Component Master { get { return this; } }
    }

    public class DesignBody : IDocObject, IDesignBody
    {
        internal Point Min, Max;

        public string Name { get; set; }
        public DesignBody Master { get { return this; } }

        /// <summary>
        /// Mass here is the volume of the axis-aligned box between Min and Max, and the center is
        /// that box's midpoint. The host API computes mass properties from the body's actual shape.
        /// So a body read from the XML file acts as a solid box, e.g. min 0 0 0 and max 2 3 4 give
        /// mass 24 centered at 1 1.5 2.
        /// </summary>
        public MassProperties MassProperties
        {
            get
            {
                double volume = Math.Abs((Max.X - Min.X) * (Max.Y - Min.Y) * (Max.Z - Min.Z));
                return new MassProperties(volume, Point.Create((Min.X + Max.X) / 2, (Min.Y + Max.Y) / 2, (Min.Z + Max.Z) / 2));
            }
        }
    }

    public class MassProperties
    {
        internal MassProperties(double mass, Point center)
        {
            Mass = mass;
            Center = center;
        }

        public double Mass { get; }
        public Point Center { get; }

        /// <summary>
        /// This stub always returns the world X and Y directions at the center, whatever the body's
        /// shape. The host API derives principal axes from the body's inertia.
        /// </summary>
        public Frame PrincipleAxes
        {
            get { return Frame.Create(Center, Direction.Create(1, 0, 0), Direction.Create(0, 1, 0)); }
        }

        public static MassProperties operator +(MassProperties a, MassProperties b)
        {
            double m = a.Mass + b.Mass;
            return new MassProperties(m, Point.Create((a.Center.X * a.Mass + b.Center.X * b.Mass) / m,
                (a.Center.Y * a.Mass + b.Center.Y * b.Mass) / m, (a.Center.Z * a.Mass + b.Center.Z * b.Mass) / m));
        }

        public static MassProperties operator *(MassProperties a, double factor)
        {
            return new MassProperties(a.Mass * factor, a.Center);
        }
    }

    public class MatingCondition
    {
        public string Name { get; set; }
        public bool IsEnabled { get; set; }
    }

    public class DesignCurve : IDocObject
    {
        public string Name { get; set; }
        public bool IsConstruction { get; set; }
        public CurveSegment Shape { get; private set; }

        public static DesignCurve Create(Part part, CurveSegment shape)
        {
            DesignCurve curve = new DesignCurve { Shape = shape };
            part.Curves.Add(curve);
            return curve;
        }
    }

    public class SubjectEventArgs<T> : EventArgs
    {
        public SubjectEventArgs(T subject)
        {
            Subject = subject;
        }

        public T Subject { get; }
    }

    public class SaveDocumentEventArgs : EventArgs
    {
    }

    public class Document
    {
        public Part MainPart { get; private set; }
        public string Path { get; private set; }

        public static event EventHandler<SubjectEventArgs<Document>> DocumentOpened;
        public static event EventHandler<SaveDocumentEventArgs> DocumentSaving;
        public static event EventHandler<SubjectEventArgs<Document>> DocumentRemoved;

        // Host side: reads the file, shows it in a new active window, then reports it opened.
        public static Document Open(string path)
        {
            XmlDocument xml = new XmlDocument();
            xml.Load(path);
            Document document = new Document { Path = path, MainPart = ReadPart((XmlElement)xml.DocumentElement.SelectSingleNode("Part")) };
            Window window = new Window(document);
            Window.all.Add(window);
            window.Activate();
            DocumentOpened?.Invoke(null, new SubjectEventArgs<Document>(document));
            return document;
        }

        // Host side: lets listeners store their data, then writes the file back.
        public void Save()
        {
            DocumentSaving?.Invoke(this, new SaveDocumentEventArgs());
            XmlDocument xml = new XmlDocument();
            WritePart(xml.AppendChild(xml.CreateElement("Document")), MainPart);
            xml.Save(Path);
        }

        // Host side: closes the document's windows, then activates the last window left, if any.
        public void Close()
        {
            Window.all.RemoveAll(w => w.Document == this);
            DocumentRemoved?.Invoke(this, new SubjectEventArgs<Document>(this));
            if (Window.all.Count > 0)
            {
                Window.all[Window.all.Count - 1].Activate();
            }
            else
            {
                Window.SetActive(null);
            }
        }

        static Part ReadPart(XmlElement element)
        {
            Part part = new Part { Name = element.GetAttribute("name") };
            foreach (XmlElement e in element.ChildNodes.OfType<XmlElement>())
            {
                string name = e.GetAttribute("name");
                switch (e.Name)
                {
                    case "Body":
                        part.Bodies.Add(new DesignBody { Name = name, Min = ReadPoint(e.GetAttribute("min")), Max = ReadPoint(e.GetAttribute("max")) });
                        break;
                    case "Component":
                        double[] v = Numbers(e.GetAttribute("placement"));
                        Matrix placement = Matrix.Identity;
                        for (int i = 0; i < 12; i++) placement[i / 4, i % 4] = v[i];
                        part.Components.Add(new Component { Name = name, Placement = placement, Content = ReadPart((XmlElement)e.SelectSingleNode("Part")) });
                        break;
                    case "MatingCondition":
                        part.MatingConditions.Add(new MatingCondition { Name = name, IsEnabled = bool.Parse(e.GetAttribute("enabled")) });
                        break;
                    case "Attribute":
                        part.Attributes[name] = e.InnerText;
                        break;
                    case "Curve":
                        DesignCurve curve = DesignCurve.Create(part, CurveSegment.Create(ReadPoint(e.GetAttribute("start")), ReadPoint(e.GetAttribute("end"))));
                        curve.Name = name;
                        curve.IsConstruction = bool.Parse(e.GetAttribute("construction"));
                        break;
                }
            }
            return part;
        }

        static void WritePart(XmlNode parent, Part part)
        {
            XmlElement element = Element(parent, "Part", part.Name);
            foreach (DesignBody body in part.Bodies)
            {
                XmlElement e = Element(element, "Body", body.Name);
                e.SetAttribute("min", Text(body.Min));
                e.SetAttribute("max", Text(body.Max));
            }
            foreach (Component component in part.Components)
            {
                Matrix m = component.Placement;
                XmlElement e = Element(element, "Component", component.Name);
                e.SetAttribute("placement", Text(Enumerable.Range(0, 12).Select(i => m[i / 4, i % 4]).ToArray()));
                WritePart(e, component.Content);
            }
            foreach (MatingCondition condition in part.MatingConditions)
            {
                Element(element, "MatingCondition", condition.Name).SetAttribute("enabled", condition.IsEnabled ? "true" : "false");
            }
            foreach (KeyValuePair<string, string> attribute in part.Attributes)
            {
                Element(element, "Attribute", attribute.Key).InnerText = attribute.Value;
            }
            foreach (DesignCurve curve in part.Curves)
            {
                XmlElement e = Element(element, "Curve", curve.Name);
                e.SetAttribute("construction", curve.IsConstruction ? "true" : "false");
                e.SetAttribute("start", Text(curve.Shape.StartPoint));
                e.SetAttribute("end", Text(curve.Shape.EndPoint));
            }
        }

        static XmlElement Element(XmlNode parent, string tag, string name)
        {
            XmlElement e = (parent.OwnerDocument ?? (XmlDocument)parent).CreateElement(tag);
            e.SetAttribute("name", name ?? "");
            parent.AppendChild(e);
            return e;
        }

        static double[] Numbers(string text)
        {
            return text.Split((char[])null, StringSplitOptions.RemoveEmptyEntries).Select(s => double.Parse(s, CultureInfo.InvariantCulture)).ToArray();
        }

        static Point ReadPoint(string text)
        {
            double[] v = Numbers(text);
            return Point.Create(v[0], v[1], v[2]);
        }

        static string Text(params double[] values)
        {
            return string.Join(" ", values.Select(v => v.ToString("R", CultureInfo.InvariantCulture)));
        }

        static string Text(Point p)
        {
            return Text(p.X, p.Y, p.Z);
        }
    }

    public delegate void Task();

    public static class WriteBlock
    {
        // Host side: raised after each task so the host can show the change.
        public static event EventHandler Executed;

        public static void ExecuteTask(string name, Task task)
        {
            task();
            Application.RecordFrame(name);
            Executed?.Invoke(null, EventArgs.Empty);
        }
    }
}
