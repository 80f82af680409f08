/*
 * Covers the add-in's life cycle in the host form: ribbon state after load, Start with and without
 * a licence, Exit, docking the panel, save and reopen, and switching or closing windows.
 * SCEGlobalClass holds the current SCEAssembly and a per-document dictionary, and several tests
 * check that these and the panel's list box follow the active document. Each test begins with
 * Harness.Open, and the rest read state set up by Start or Configs.
 */
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Host;
using SpaceClaim.Api.V13;
using SpaceClaim.Api.V13.Extensibility;
using SpaceClaim.Api.V13.Geometry;
using Xunit;
using Panel = SpaceClaim.Api.V13.Panel;

namespace SCExplode.Tests
{
    // Load, Start, Exit, the panels, documents saved and reopened, windows switched and closed.
    public class SessionTests
    {
        [Fact]
        public void LoadShowsTheRibbonWithOnlyStartAndInfoEnabled()
        {
            HostForm host = Harness.Open();
            string[] commands = XDocument.Parse(((IRibbonExtensibility)host.AddIn).GetCustomUI())
                .Descendants("button").Select(b => (string)b.Attribute("command")).ToArray();
            // The custom UI must declare 18 buttons; before Start only the Start and Info commands
            // may be enabled, and each other one must be disabled.
            Assert.Equal(18, commands.Length);
            foreach (string name in commands)
                Assert.Equal(name == "SCExplode.LoadSCExplodeCommand" || name == "SCExplode.InfoCommand", Command.GetCommand(name).IsEnabled);
        }

        [Fact]
        public void StartUnlicensedShowsTheAboutDialogAndLoadsNothing()
        {
            Harness.Open();
            // Without a licence, Start only shows the About dialog.
            Assert.Equal(new[] { "SCExplode - About" }, Harness.Dialogs(() => Harness.Run("LoadSCExplodeCommand")));
            Assert.Null(SCEGlobalClass.SCEAssembly);
            Assert.True(Harness.Enabled("LoadSCExplodeCommand"));
            Assert.False(Harness.Enabled("AddConfigurationCommand"));
        }

        [Fact]
        public void StartSwitchesConstraintsOffAndALaterStartKeepsTheConfigurations()
        {
            HostForm host = Harness.Open();
            // Held before Start so its state can still be read after Start and Exit.
            MatingCondition mate = Window.ActiveWindow.Document.MainPart.MatingConditions[0];
            Harness.Start();
            Assert.False(mate.IsEnabled);
            Assert.Same(SCEGlobalClass.SCExplodePanel, host.FloatingWindow.Controls[0]);
            Assert.True(Harness.Enabled("ExitSCExplodeCommand") && Harness.Enabled("AddConfigurationCommand"));
            Assert.False(Harness.Enabled("LoadSCExplodeCommand"));
            Harness.Run("AddConfigurationCommand");
            SCEAssembly first = SCEGlobalClass.SCEAssembly;
            Harness.Run("ExitSCExplodeCommand");
            Harness.Start();
            // Exit and a later Start hand back the same SCEAssembly object, so its configurations
            // survive.
            Assert.Same(first, SCEGlobalClass.SCEAssembly);
            Assert.False(mate.IsEnabled);
            Assert.Equal(1, Harness.Panel<ListBox>("listBoxConfigs").Items.Count);
        }

        [Fact]
        public void ALaterStartOnAnAssemblyChangedOutsideDeletesItsConfigurations()
        {
            Harness.Open();
            Harness.Configs("move Cover 0 0 50");
            Harness.Run("ExitSCExplodeCommand");
            // Removing a component while the add-in is stopped is what makes the next Start
            // discard the stored configurations.
            Window.ActiveWindow.Document.MainPart.Components.RemoveAt(0);
            Assert.Equal(new[] { "Some Changes were Made in Assembly outside SCExplode. Deleting all the Configurations" },
                Harness.Dialogs(Harness.Start));
            Assert.Empty(SCEGlobalClass.SCEAssembly.ConfigsList);
            // No further warning appears, and numbering restarts at Config_1.
            Assert.Empty(Harness.Dialogs(() => Harness.Run("AddConfigurationCommand")));
            Assert.Equal("Config_1", Assert.Single(Harness.Panel<ListBox>("listBoxConfigs").Items.Cast<SCEConfig>()).DisplayName);
        }

        [Fact]
        public void ExitTurnsConstraintsBackOnAndOffersStart()
        {
            Harness.Open();
            Harness.Configs("move Cover 0 0 50");
            Harness.Run("ExitSCExplodeCommand");
            Assert.True(Window.ActiveWindow.Document.MainPart.MatingConditions[0].IsEnabled);
            Assert.Null(SCEGlobalClass.SCEAssembly);
            Assert.True(Harness.Enabled("LoadSCExplodeCommand"));
            // Exit must disable the session commands; three of them are checked here.
            Assert.False(Harness.Enabled("ExitSCExplodeCommand") || Harness.Enabled("AddConfigurationCommand") || Harness.Enabled("PlayFCommand"));
            Assert.Equal(0, Harness.Panel<ListBox>("listBoxConfigs").Items.Count);
        }

        [Fact]
        public void PanelCommandDocksAPanelAtTheBottom()
        {
            HostForm host = Harness.Open();
            Harness.Start();
            Harness.Run("AddSCExplodePanelCapsule");
            Assert.Same(SCEGlobalClass.SCExplodePanel, host.DockedPanel);
            Assert.Equal(DockStyle.Bottom, host.DockedPanel.Dock);
            // The tab itself also reports the bottom panel.
            Assert.Equal(Panel.Bottom, SCEGlobalClass.SCExplodePanelTab.Panel);
        }

        [Fact]
        public void SavedConfigurationsAreReadBackWithTheirSubAssemblyPlacements()
        {
            HostForm host = Harness.Open();
            Harness.Configs("move Shaft 30 0 0");
            // The moved placement is kept so it can be compared after the document is saved,
            // closed and reopened.
            Matrix moved = Harness.Component("Shaft").Placement;
            string path = Window.ActiveWindow.Document.Path;
            host.RunAction("save");
            host.RunAction("close");
            host.RunAction("open " + path);
            Harness.Start();
            Assert.Equal(2, SCEGlobalClass.SCEAssembly.ConfigsList.Count);
            // After reopening, the first configuration is active and Shaft sits at its unmoved
            // translation (20,40,30); selecting index 1 brings back the moved placement.
            Harness.Near(Matrix.CreateTranslation(Vector.Create(20, 40, 30)), Harness.Component("Shaft").Placement);
            Harness.Select(1);
            Harness.Near(moved, Harness.Component("Shaft").Placement);
            // The first transition holds exactly one moving component, from the single move made.
            Assert.Single(SCEGlobalClass.SCEAssembly.TransitionsList[0].MovingComponentsList);
        }

        [Fact]
        public void WindowSwitchShowsEachDocumentsConfigurationsAndCloseDropsItsEntry()
        {
            // Two documents are opened, and Configs with no moves runs on the active second one,
            // which ends up with one configuration.
            HostForm host = Harness.Open(2);
            Harness.Configs();
            Document second = Window.ActiveWindow.Document;
            host.RunAction("window 1");
            // The first document has no session of its own, so switching to it clears the current
            // assembly and offers Start.
            Assert.Null(SCEGlobalClass.SCEAssembly);
            Assert.True(Harness.Enabled("LoadSCExplodeCommand"));
            Harness.Configs("move Cover 0 0 50");
            host.RunAction("window 2");
            Assert.Same(SCEGlobalClass.CADAssyDictionary[second], SCEGlobalClass.SCEAssembly);
            Assert.Equal(1, Harness.Panel<ListBox>("listBoxConfigs").Items.Count);
            host.RunAction("close");
            // Closing the active second document drops its dictionary entry, and the panel falls
            // back to the first document's two configurations.
            Assert.False(SCEGlobalClass.CADAssyDictionary.ContainsKey(second));
            Assert.Equal(2, Harness.Panel<ListBox>("listBoxConfigs").Items.Count);
        }
    }
}
