/*
 * Drives the screenshot and exploded-lines commands after setting up configurations with
 * Harness.Configs. It then checks what they leave on disk and in the main part: one file per
 * export format, and one construction curve per moved component.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SpaceClaim.Api.V13;
using SpaceClaim.Api.V13.Geometry;
using Xunit;

namespace SCExplode.Tests
{
    // What the add-in leaves behind: pictures of the view and exploded lines in the assembly.
    public class OutputTests
    {
        [Fact]
        public void ScreenshotWritesTheViewInEachChosenFormat()
        {
            Harness.Open();
            Harness.Configs("move Cover 0 0 50");
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            string[] files = { "view.bmp", "view.dwg", "view.dxf", "view.gif", "view.jpg", "view.png", "view.tif" };
            for (int i = 0; i < files.Length; i++)
            {
                // Copied so the lambda captures this iteration's index rather than the shared loop
                // variable.
                int type = i;
                Harness.Dialogs(() => Harness.Run("ScreenShotCommand"), form =>
                {
                    // The format list is the combo with seven items and the path box is the one
                    // with none. Index i must pick the format matching files[i], so both orders
                    // must agree.
                    Harness.Find<ComboBox>(form, c => c.Items.Count == 7).SelectedIndex = type;
                    Harness.Find<ComboBox>(form, c => c.Items.Count == 0).Text = Path.Combine(folder, files[type]);
                    Harness.Find<Button>(form, b => b.Text == "Save").PerformClick();
                });
            }
            // Directory.GetFiles gives no set order, so the names are sorted; files is already
            // alphabetical.
            Assert.Equal(files, Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(f => f));
            Assert.Contains("Cover", File.ReadAllText(Path.Combine(folder, "view.dxf")));
            // These are the first two bytes of the PNG signature.
            Assert.Equal(new byte[] { 0x89, (byte)'P' }, File.ReadAllBytes(Path.Combine(folder, "view.png")).Take(2));
        }

        [Fact]
        public void ExplodedLinesJoinTheCentresOfMassOfEachMovedComponent()
        {
            Harness.Open();
            Harness.Configs("move Cover 0 0 50", "move Shaft 30 0 0");
            Harness.Run("ExplodedLinesCommand");
            DesignCurve[] lines = Window.ActiveWindow.Document.MainPart.Curves.ToArray();
            Assert.All(lines, line => Assert.True(line.Name == "ExplodedLine" && line.IsConstruction));
            // Each line ends at its start moved by that component's offset: (60,40,64) plus
            // (0,0,50) gives (60,40,114), and (20,40,80) plus (30,0,0) gives (50,40,80).
            Assert.Equal(new[] { Point.Create(60, 40, 64), Point.Create(20, 40, 80) }, lines.Select(l => l.Shape.StartPoint));
            Assert.Equal(new[] { Point.Create(60, 40, 114), Point.Create(50, 40, 80) }, lines.Select(l => l.Shape.EndPoint));
        }
    }
}
