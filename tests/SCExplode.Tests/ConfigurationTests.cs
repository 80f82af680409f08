/*
 * Checks how the add-in's configuration commands and panel controls change the list of
 * configurations and the transitions built between neighbouring ones. Each test opens a fresh host
 * and calls Harness.Configs, which adds one configuration before each host action and one after
 * the last, so N actions give N + 1 configurations named Config_1 onward and N transitions. Panel
 * controls are reached by their field names through Harness.Panel, and placements are compared
 * with Harness.Near. For each moved component, a transition holds its placements before and after
 * and one matrix for each frame, 11 frames unless the step setting is changed.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Host;
using SpaceClaim.Api.V13.Geometry;
using Xunit;

namespace SCExplode.Tests
{
    // Configurations captured, edited and selected, and the transitions built between them.
    public class ConfigurationTests
    {
        static string[] Names()
        {
            return SCEGlobalClass.SCEAssembly.ConfigsList.Select(c => c.DisplayName).ToArray();
        }

        /// <summary>
        /// Each row gives host actions done between two configurations, then the point (x, y) the
        /// rotation axis passes through, the angle in degrees about z, and the expected x and z
        /// shifts.
        /// </summary>
        [Theory]
        [InlineData("move Cover 30 0 0", 0, 0, 0, 30, 0)]
        [InlineData("rotate Cover 0 0 1 85.94366926962348", 0, 0, 85.94366926962348, 0, 0)]
        [InlineData("rotate Cover 0 0 1 85.94366926962348 60 40 0", 60, 40, 85.94366926962348, 0, 0)]
        [InlineData("move Cover 0 0 30;rotate Cover 0 0 1 85.94366926962348", 0, 0, 85.94366926962348, 0, 30)]
        public void AddCapturesConfigurationsAndTheFramesBetweenThem(string action, double x, double y, double degrees, double dx, double dz)
        {
            Harness.Open();
            Harness.Configs(action);
            Assert.Equal(new[] { "Config_1", "Config_2" }, Names());
            SCEMovingComponent moving = Assert.Single(SCEGlobalClass.SCEAssembly.TransitionsList[0].MovingComponentsList);
            Assert.Equal("Cover", moving.SCComponent.Name);
            Assert.Equal(11, moving.TransFList.Count);
            // Frame 5 of 11 lies halfway, so it must equal half the shift and half the angle
            // (degrees * π / 360 is half the angle in radians) applied to the start placement; for
            // "move Cover 30 0 0" that is a shift of 15 along x and no turn.
            Matrix half = Matrix.CreateTranslation(Vector.Create(dx / 2, 0, dz / 2))
                * Matrix.CreateRotation(Line.Create(Point.Create(x, y, 0), Direction.Create(0, 0, 1)), degrees * Math.PI / 360);
            Harness.Near(half * moving.PrevTransF, moving.TransFList[5]);
            // The last frame reaches the end placement, which is also where the cover was left in
            // the window.
            Harness.Near(moving.NextTransF, moving.TransFList[10]);
            Harness.Near(moving.NextTransF, Harness.Component("Cover").Placement);
        }

        [Fact]
        public void InsertAddsACopyAfterTheSelectedConfiguration()
        {
            Harness.Open();
            Harness.Configs("move Cover 0 0 50");
            Harness.Select(0);
            // The copy takes its source's name plus _copy, goes right after it and becomes the
            // selection; three configurations now give two transitions.
            Harness.Run("InsertConfigurationCommand");
            Assert.Equal(new[] { "Config_1", "Config_1_copy", "Config_2" }, Names());
            Assert.Equal(1, Harness.Panel<ListBox>("listBoxConfigs").SelectedIndex);
            Assert.Equal(2, SCEGlobalClass.SCEAssembly.TransitionsList.Count);
        }

        [Fact]
        public void UpdateCarriesANewPlacementIntoLaterConfigurations()
        {
            HostForm host = Harness.Open();
            Harness.Configs("move Cover 0 0 50");
            Harness.Select(0);
            // Config_1 is shown, so these host moves are what Update stores into the selected
            // configuration.
            host.RunAction("move Cover 10 0 0");
            host.RunAction("move Gear 0 0 20");
            Harness.Run("UpdateConfigurationCommand");
            // The test takes index 1 of each configuration's component list to be the cover.
            SCEComponent[] cover = SCEGlobalClass.SCEAssembly.ConfigsList.Select(c => c.ComponentsList[1]).ToArray();
            Harness.Near(Matrix.CreateTranslation(Vector.Create(10, 0, 60)), cover[0].TransF);
            // The 10-unit x move made while Config_1 was shown is also added to Config_2, on top
            // of that configuration's own z of 110.
            Harness.Near(Matrix.CreateTranslation(Vector.Create(10, 0, 110)), cover[1].TransF);
            Assert.False(cover[0].NeedsUpdate);
            // The gear moved inside the shaft, which itself stayed.
            foreach (SCEConfig config in SCEGlobalClass.SCEAssembly.ConfigsList)
                Harness.Near(Matrix.CreateTranslation(Vector.Create(0, 0, 30)), config.ComponentsList[2].ComponentsList[0].TransF);
        }

        [Fact]
        public void UpdateWithNothingSelectedAsksForASelection()
        {
            Harness.Open();
            Harness.Configs("move Cover 0 0 50");
            // Select with no index clears the list selection.
            Harness.Select();
            Assert.Equal(new[] { "Select a Configuration to Update" }, Harness.Dialogs(() => Harness.Run("UpdateConfigurationCommand")));
        }

        [Theory]
        [InlineData(1, "Config_3", 160)]
        [InlineData(2, "Config_2", 110)]
        public void DeleteRemovesTheSelectedConfigurationAndRebuildsTheTransitions(int selected, string kept, double coverZ)
        {
            Harness.Open();
            Harness.Configs("move Cover 0 0 50", "move Cover 0 0 50");
            Harness.Select(selected);
            Harness.Run("DeleteConfigurationCommand");
            Assert.Equal(new[] { "Config_1", kept }, Names());
            // The one rebuilt transition must end, in frame 10 of 11, at the cover height of the
            // configuration kept.
            Harness.Near(Matrix.CreateTranslation(Vector.Create(0, 0, coverZ)),
                Assert.Single(SCEGlobalClass.SCEAssembly.TransitionsList).MovingComponentsList[0].TransFList[10]);
        }

        [Fact]
        public void RemoveFromTheContextMenuRemovesEverySelectedConfiguration()
        {
            Harness.Open();
            Harness.Configs("move Cover 0 0 50", "move Cover 0 0 50");
            Harness.Select(0, 2);
            // The first context menu item removes both selected configurations at once; the one
            // left has no neighbour, so no transition remains.
            Harness.Panel<ContextMenuStrip>("contextMenuStrip1").Items[0].PerformClick();
            Assert.Equal(new[] { "Config_2" }, Names());
            Assert.Empty(SCEGlobalClass.SCEAssembly.TransitionsList);
        }

        [Fact]
        public void RenameNamesTheSelectedConfiguration()
        {
            Harness.Open();
            Harness.Configs("move Cover 0 0 50");
            Harness.Select(1);
            // Selecting a configuration fills the rename box with its current name.
            Assert.Equal("Config_2", Harness.Panel<ToolStripTextBox>("txtConfigRename").Text);
            Harness.Panel<ToolStripTextBox>("txtConfigRename").Text = "Exploded";
            Harness.Click("cmdConfigRename");
            Assert.Equal(new[] { "Config_1", "Exploded" }, Names());
            // The list box must show the new name too, so its items are refreshed after a rename.
            Assert.Equal("Exploded", Harness.Panel<ListBox>("listBoxConfigs").Items[1].ToString());
        }

        [Fact]
        public void MoveUpAndDownReorderTheSelectedConfiguration()
        {
            Harness.Open();
            Harness.Configs("move Cover 0 0 50", "move Cover 0 0 50");
            Harness.Select(2);
            // Config_3 moves up one place and stays selected at its new index.
            Harness.Click("cmdMoveItemUp");
            Assert.Equal(new[] { "Config_1", "Config_3", "Config_2" }, Names());
            Assert.Equal(1, Harness.Panel<ListBox>("listBoxConfigs").SelectedIndex);
            Harness.Click("cmdMoveItemUp");
            // The first click puts Config_3 first; the second finds it already there and changes
            // nothing, as the next order shows.
            Harness.Click("cmdMoveItemUp");
            Assert.Equal(new[] { "Config_3", "Config_1", "Config_2" }, Names());
            Harness.Click("cmdMoveItemDown");
            Assert.Equal(new[] { "Config_1", "Config_3", "Config_2" }, Names());
        }

        [Fact]
        public void SelectShowsTheConfigurationAndHighlightsItsMovedComponents()
        {
            Harness.Open();
            // Config_2 differs from Config_1 only by the cover's lift; the housing moves only on
            // the way to Config_3.
            Harness.Configs("move Cover 0 0 50", "move Housing 0 0 -20");
            Harness.Select(1);
            Harness.Near(Matrix.CreateTranslation(Vector.Create(0, 0, 110)), Harness.Component("Cover").Placement);
            // Showing Config_2 keeps the housing at its first placement, since its move belongs to
            // Config_3.
            Harness.Near(Matrix.Identity, Harness.Component("Housing").Placement);
            // Selecting a configuration highlights the moved components themselves, while playback
            // selects their bodies.
            Assert.Equal(new object[] { Harness.Component("Cover") }, SpaceClaim.Api.V13.Window.ActiveWindow.ActiveContext.Selection);
            Harness.Select(0);
            Harness.Near(Matrix.CreateTranslation(Vector.Create(0, 0, 60)), Harness.Component("Cover").Placement);
        }

        [Fact]
        public void ASettingChangedInTheGridRebuildsTheTransitions()
        {
            Harness.Open();
            Harness.Configs("move Cover 0 0 50");
            PropertyGrid grid = Harness.Panel<PropertyGrid>("propertyGrid1");
            Assert.Same(SCEGlobalClass.SCEAssembly.SCESettings, grid.SelectedObject);
            PropertyDescriptor steps = TypeDescriptor.GetProperties(grid.SelectedObject)["No_Of_Steps"];
            // Setting the value through its descriptor raises no grid event, so the grid's
            // protected change handler is invoked by reflection as a user edit would invoke it,
            // with 10 as the old value.
            steps.SetValue(grid.SelectedObject, 4);
            typeof(PropertyGrid).GetMethod("OnPropertyValueChanged", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(grid, new object[] { new PropertyValueChangedEventArgs(grid.SelectedGridItem, 10) });
            // Frames are one more than the step count: 4 steps give 5 frames, as 10 give 11.
            Assert.Equal(5, SCEGlobalClass.SCEAssembly.TransitionsList[0].MovingComponentsList[0].TransFList.Count);
        }
    }
}
