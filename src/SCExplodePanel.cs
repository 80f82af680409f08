/*
 * Hosts the SCExplode side panel: a list of assembly configurations, a settings grid, and the
 * commands that animate, record, screenshot and draw exploded lines between configurations. Every
 * command works on the one shared SCEGlobalClass.SCEAssembly, which holds the configuration list,
 * transitions, settings and animation cursor (CurrentConfig, CurrentStep, FinalConfig,
 * PlayForward). Playback needs simulation data first, so each playback command calls CmdSimulate
 * when HasSimulationData is false, and any edit to configurations or settings clears that flag. A
 * Windows Forms timer advances the animation one step per tick on the UI thread. Each tick keeps
 * the list selection and the playback buttons in step with the assembly's current configuration.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SpaceClaim.Api.V13;
using SpaceClaim.Api.V13.Geometry;
using SpaceClaim.Api.V13.Modeler;
using SpaceClaim.Api.V13.Display;
using Point = SpaceClaim.Api.V13.Geometry.Point;
using Application = SpaceClaim.Api.V13.Application;

namespace SCExplode
{
    public class SCExplodePanel : UserControl
    {
        /// <summary>
        /// Panel-side copy of the shown configuration index. timer_Tick compares it with
        /// SCEAssembly.CurrentConfig to detect that the animation reached another configuration.
        /// Command methods set it before SelectConfig, so the selection handler sees the same
        /// index.
        /// </summary>
        private int currentConfigUI;
        /// <summary>
        /// Ticks on the UI thread. Its interval is taken from the settings only in CmdSimulate, and
        /// each tick advances the animation by one step.
        /// </summary>
        private System.Windows.Forms.Timer timer;
        /// <summary>
        /// True from a successful StartVideo in CmdRecord until StopRecording. While set, a Stop
        /// state in timer_Tick may reverse direction or end the video instead of just halting.
        /// </summary>
        bool isRecording;
        private SplitContainer splitContainer1;
        private ListBox listBoxConfigs;
        private PropertyGrid propertyGrid1;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem mnuRemove;
        private ToolStrip toolStrip1;
        private ToolStripTextBox txtConfigRename;
        private ToolStripButton cmdConfigRename;
        private ToolStripButton cmdMoveItemUp;
        private ToolStripButton cmdMoveItemDown;
        /// <summary>
        /// Container disposed in Dispose; the context menu is created with it.
        /// </summary>
        private IContainer components = null;

        public SCExplodePanel()
        {
            InitializeComponent();

            // Owner drawing with fixed row height (ItemHeight 16) lets listBoxConfigs_DrawItem
            // paint alternating row colours.
            this.listBoxConfigs.DrawMode = DrawMode.OwnerDrawFixed;
            this.listBoxConfigs.DrawItem += new DrawItemEventHandler(this.listBoxConfigs_DrawItem);

            // The interval stays at the timer default until CmdSimulate sets it from the settings.
            timer = new System.Windows.Forms.Timer();
            timer.Tick += timer_Tick;
            // Reads SCEGlobalClass.SCEAssembly, so the shared assembly must exist before the panel
            // is constructed.
            RefreshPlaybackButtons();

            isRecording = false;
            SCEGlobalClass.SCEAssembly.IsAnimating = false;
        }

        #region CONFIGURATIONS
        /// <summary>
        /// Adds a configuration at the end of the list and selects it. The simulation flag is
        /// cleared before the selection, so the selection handler re-simulates with the new
        /// configuration included. Any exception is shown in full in a message box.
        /// </summary>
        internal void CmdConfigAdd()
        {
            try
            {
                SCEGlobalClass.SCEAssembly.CreateConfig();
                UpdateConfigList();
                SCEGlobalClass.SCEAssembly.HasSimulationData = false;
                SCEGlobalClass.SCEAssembly.IsAnimating = false;
                // Selecting the new last item raises SelectedIndexChanged, which simulates and
                // shows that configuration.
                SelectConfig(SCEGlobalClass.SCEAssembly.ConfigsList.Count - 1);

                // Returns at once when the selection handler has already simulated successfully.
                CmdSimulate();
                RefreshPlaybackButtons();
            }
            catch(Exception e) { MessageBox.Show(e.ToString()); }
        }

        //Configuration Delete
        internal void CmdConfigDelete()
        {
            RemoveConfig();
        }

        private void UpdateConfigList()
        {
            // The data source is set to null before being set again, so the list box rebinds and
            // shows changes made to the list in place. The list's binding keeps its old position,
            // which a removal can leave past the end; a new binding context starts it again.
            listBoxConfigs.DataSource = null;
            // Example: three items with position 2, two of them removed, leaves count 1; 2 >= 1,
            // so a fresh binding context replaces the stale position.
            if (listBoxConfigs.BindingContext[SCEGlobalClass.SCEAssembly.ConfigsList].Position >= SCEGlobalClass.SCEAssembly.ConfigsList.Count)
                listBoxConfigs.BindingContext = new BindingContext();
            listBoxConfigs.DataSource = SCEGlobalClass.SCEAssembly.ConfigsList;
        }

        /// <summary>
        /// Runs on every selection change, including changes made by code through SelectConfig.
        /// </summary>
        private void listBoxConfigs_SelectedIndexChanged(object sender, EventArgs e)
        {
            int selectedIndex = listBoxConfigs.SelectedIndex;
            // The index is -1 while the data source is unbound or the selection is cleared, so
            // there is nothing to show.
            if (selectedIndex < 0) { return; }

            try
            {
                // Transition data must exist before ShowConfig and before the highlight reads
                // TransitionsList.
                if (!SCEGlobalClass.SCEAssembly.HasSimulationData)
                {
                    this.CmdSimulate();
                }
                // Both indices are set together so that timer_Tick sees no mismatch and does not
                // reselect.
                currentConfigUI = selectedIndex; SCEGlobalClass.SCEAssembly.CurrentConfig = selectedIndex;
                SCEGlobalClass.SCEAssembly.ShowConfig();
                // During animation, timer_Tick refreshes the buttons and highlights transitions
                // itself, so this branch covers only a static selection.
                if (!SCEGlobalClass.SCEAssembly.IsAnimating)
                {
                    RefreshPlaybackButtons();
                    HighlightMovingComponentsOfSelectedConfig();
                }
                // Fills the rename box so the rename button edits the current name.
                txtConfigRename.Text = SCEGlobalClass.SCEAssembly.ConfigsList[currentConfigUI].DisplayName;
            }
            catch { MessageBox.Show("An error has occurred due to mismatch in Assembly Configurations Data"); }
        }

        // Selects only the configuration at _index, with one SelectedIndexChanged. Clearing a
        // multiple selection first would make mono's data-bound list select its first item again,
        // so the list takes single selection for this.
        private void SelectConfig(int _index)
        {
            listBoxConfigs.SelectionMode = SelectionMode.One;
            listBoxConfigs.SelectedIndex = _index;
            listBoxConfigs.SelectionMode = SelectionMode.MultiExtended;
        }

        /// <summary>
        /// Transition i is read here as the one leading into configuration i+1. Selecting
        /// configuration 2 therefore selects the components of TransitionsList[1]. Configuration 0
        /// selects nothing and leaves the window selection unchanged. The new selection replaces
        /// the old one and holds the components themselves.
        /// </summary>
        private void HighlightMovingComponentsOfSelectedConfig()
        {
            if (SCEGlobalClass.SCEAssembly.TransitionsList.Count > 0)
            {
                if (currentConfigUI > 0)
                {
                    List<SCEMovingComponent> _list = SCEGlobalClass.SCEAssembly.TransitionsList[currentConfigUI - 1].MovingComponentsList;
                    ICollection<IDocObject> _selection = new List<IDocObject>();
                    foreach (SCEMovingComponent mc in _list)
                    {
                        _selection.Add(mc.SCComponent);
                    }
                    Window.ActiveWindow.ActiveContext.Selection = _selection;
                }
            }
        }

        /// <summary>
        /// Used only while animating. Going forward, it selects the transition that led into
        /// currentConfigUI (index currentConfigUI-1). Going backward, it selects the transition at
        /// index currentConfigUI. It selects the design bodies of each moving component's master
        /// part rather than the components. When no index applies, for example moving forward at
        /// configuration 0, the list stays empty and the selection is set to nothing.
        /// </summary>
        private void HighlightMovingComponentsOfTransition()
        {
            if (SCEGlobalClass.SCEAssembly.TransitionsList.Count > 0)
            {
                if (SCEGlobalClass.SCEAssembly.IsAnimating)
                {
                    List<SCEMovingComponent> _list = new List<SCEMovingComponent>();

                    if (SCEGlobalClass.SCEAssembly.PlayForward)
                    {
                        if (currentConfigUI > 0)
                        {
                            _list = SCEGlobalClass.SCEAssembly.TransitionsList[currentConfigUI - 1].MovingComponentsList;
                        }
                    }
                    else
                    {
                        if (currentConfigUI < SCEGlobalClass.SCEAssembly.TransitionsList.Count)
                        {
                            _list = SCEGlobalClass.SCEAssembly.TransitionsList[currentConfigUI].MovingComponentsList;
                        }
                    }

                    ICollection<IDocObject> _selection = new List<IDocObject>();
                    foreach (SCEMovingComponent mc in _list)
                    {
                        Part part = mc.SCComponent.Content.Master;
                        foreach (DesignBody db in part.Bodies)
                        {
                            _selection.Add(db);
                        }
                    }
                    // An empty collection here leaves nothing selected in the active window.
                    Window.ActiveWindow.ActiveContext.Selection = _selection;
                }
            }
        }

        /// <summary>
        /// Paints selected rows light grey, even rows white smoke and odd rows white. The index can
        /// be -1, for example when the list is empty; painting is then skipped, but the focus
        /// rectangle is still drawn.
        /// </summary>
        private void listBoxConfigs_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
        {
            //Check to see if the item is selected.
            Boolean IsItemSelected = ((e.State & DrawItemState.Selected) == DrawItemState.Selected);
            int _index = e.Index; //get the index of the item that needs to be drawn.
            if (_index >= 0 && _index < this.listBoxConfigs.Items.Count)
            {
                //Create a graphics object
                Graphics _graphics = e.Graphics;
                //Paint the item's background.
                Color _color;
                if (IsItemSelected)
                {
                    _color = System.Drawing.Color.LightGray;
                }
                else
                {
                    if (_index % 2 == 0)
                    { _color = System.Drawing.Color.WhiteSmoke; } else { _color = System.Drawing.Color.White; }
                }
                // The brush is disposed after each row because a new one is created per draw.
                using (SolidBrush _brush = new SolidBrush(_color)) _graphics.FillRectangle(_brush, e.Bounds);
                //Draw the text
                _graphics.DrawString(this.listBoxConfigs.Items[e.Index].ToString(), e.Font, Brushes.Black, e.Bounds, StringFormat.GenericDefault);
            }
            e.DrawFocusRectangle();
        }
        #endregion

        #region SIMULATION AND ANIMATION
        /// <summary>
        /// Does nothing when simulation data already exists. Callers that want a fresh run clear
        /// HasSimulationData first.
        /// </summary>
        internal void CmdSimulate()
        {
            if (!SCEGlobalClass.SCEAssembly.HasSimulationData)
            {
                // Set before simulating, so a settings change applied through the grid also
                // changes the playback speed.
                timer.Interval = SCEGlobalClass.SCEAssembly.SCESettings.GetTimeInterval();
                //Populate the Animation Data
                bool _simulated = SCEGlobalClass.SCEAssembly.Simulate();
                if (_simulated)
                {
                    SCEGlobalClass.SCEAssembly.HasSimulationData = _simulated;
                    RefreshPlaybackButtons();
                    // Nothing plays right after a simulation, so Stop is disabled.
                    SCEGlobalClass.EnableStopButton(false);
                }
                else { MessageBox.Show("No configurations exist. Add Configurations and then transition/animation data will be populated"); }
                // Reassigned on both paths. After a failure the flag stays false, so the next
                // command tries to simulate again.
                SCEGlobalClass.SCEAssembly.HasSimulationData = _simulated;
            }
        }

        //PLAY F
        internal void CmdPlayF()
        {
            // The result of the simulation is not checked here; the timer starts either way.
            if (!SCEGlobalClass.SCEAssembly.HasSimulationData) { CmdSimulate(); }
            // Forward play starts at step 0 of whatever configuration is current and runs until
            // the last configuration.
            SCEGlobalClass.SCEAssembly.PlayForward = true;
            SCEGlobalClass.SCEAssembly.CurrentStep = 0;
            SCEGlobalClass.SCEAssembly.FinalConfig = SCEGlobalClass.SCEAssembly.ConfigsList.Count - 1;
            SCEGlobalClass.EnableStopButton(true);
            SCEGlobalClass.SCEAssembly.IsAnimating = true;
            timer.Start();
        }

        //PLAY B
        internal void CmdPlayB()
        {
            if (!SCEGlobalClass.SCEAssembly.HasSimulationData) { CmdSimulate(); }
            // Backward play starts at the last step, No_Of_Steps, of the current configuration and
            // runs down to configuration 0.
            SCEGlobalClass.SCEAssembly.PlayForward = false;
            SCEGlobalClass.SCEAssembly.CurrentStep = SCEGlobalClass.SCEAssembly.SCESettings.No_Of_Steps;
            SCEGlobalClass.SCEAssembly.FinalConfig = 0;
            SCEGlobalClass.EnableStopButton(true);
            SCEGlobalClass.SCEAssembly.IsAnimating = true;
            timer.Start();
        }

        /// <summary>
        /// Advances the animation by one step in the current direction and reacts to the returned
        /// AnimationState. Stop ends playback, or turns it around while recording a round trip;
        /// Sleep pauses between transitions. After the step, it syncs the list and highlight if the
        /// configuration changed.
        /// </summary>
        void timer_Tick(object sender, EventArgs e)
        {
            AnimationState _state;

            if (SCEGlobalClass.SCEAssembly.PlayForward)
            {
                _state = SCEGlobalClass.SCEAssembly.AnimateForward();
                if (_state == AnimationState.Stop)
                {
                    if (isRecording)
                    {
                        // For a round-trip recording, reaching the last configuration turns
                        // playback backward toward 0 without stopping the timer. The video then
                        // also captures the return leg.
                        if (VideoRecorderGlobalClass.AnimationType == AnimationType.FirstLastFirst)
                        {
                            SCEGlobalClass.SCEAssembly.CurrentConfig = SCEGlobalClass.SCEAssembly.ConfigsList.Count - 1;
                            SCEGlobalClass.SCEAssembly.PlayForward = false;
                            SCEGlobalClass.SCEAssembly.CurrentStep = SCEGlobalClass.SCEAssembly.SCESettings.No_Of_Steps;
                            SCEGlobalClass.SCEAssembly.FinalConfig = 0;
                        }
                        else
                        {
                            // Every other recording type ends the video at the end of the forward
                            // pass.
                            timer.Stop();
                            StopRecording();
                            SCEGlobalClass.SCEAssembly.IsAnimating = false;
                            RefreshPlaybackButtons();
                        }
                    }
                    else
                    {
                        timer.Stop();
                        SCEGlobalClass.SCEAssembly.IsAnimating = false;
                        RefreshPlaybackButtons();
                    }
                }
            }
            else
            {
                _state = SCEGlobalClass.SCEAssembly.AnimateBackward();
                if (_state == AnimationState.Stop)
                {
                    if (isRecording)
                    {
                        // Mirror of the forward case: after the backward pass, LastFirstLast plays
                        // forward again to the last configuration.
                        if (VideoRecorderGlobalClass.AnimationType == AnimationType.LastFirstLast)
                        {
                            SCEGlobalClass.SCEAssembly.CurrentConfig = 0;
                            SCEGlobalClass.SCEAssembly.PlayForward = true;
                            SCEGlobalClass.SCEAssembly.CurrentStep = 0;
                            SCEGlobalClass.SCEAssembly.FinalConfig = SCEGlobalClass.SCEAssembly.ConfigsList.Count - 1;
                        }
                        else
                        {
                            timer.Stop();
                            StopRecording();
                            SCEGlobalClass.SCEAssembly.IsAnimating = false;
                            RefreshPlaybackButtons();
                        }
                    }
                    else
                    {
                        timer.Stop();
                        SCEGlobalClass.SCEAssembly.IsAnimating = false;
                        RefreshPlaybackButtons();
                    }
                }
            }

            // The assembly moved to another configuration during this step. currentConfigUI is
            // updated before SelectConfig, so the selection handler's own assignments match.
            if (SCEGlobalClass.SCEAssembly.CurrentConfig != currentConfigUI)
            {
                currentConfigUI = SCEGlobalClass.SCEAssembly.CurrentConfig;
                SelectConfig(currentConfigUI);
                RefreshPlaybackButtons();
                // Runs after RefreshPlaybackButtons, and the selection handler skips highlighting
                // while animating, so this is the only highlight during playback.
                HighlightMovingComponentsOfTransition();
            }
            // The timer is stopped before the blocking sleep and started again after it, so no
            // tick is queued during the pause.
            if (_state == AnimationState.Sleep)
            {
                timer.Stop();
                this.SleepAndRestartTimer();
            }
        }

        /// <summary>
        /// Blocks the UI thread for Transition_Time_Lag seconds; 0.5 gives 500 ms. The cast
        /// truncates toward zero, so 0.0015 s gives 1 ms.
        /// </summary>
        private void SleepAndRestartTimer()
        {
            System.Threading.Thread.Sleep((int)(SCEGlobalClass.SCEAssembly.SCESettings.Transition_Time_Lag * 1000d));
            timer.Start();
        }

        //STOP
        internal void CmdStop()
        {
            // Stopping the timer first means no further tick can move the animation while the
            // state is reset.
            timer.Stop();

            // Resets the step to the start of the transition in the current direction.
            // CurrentConfig keeps the configuration reached, so the next play restarts from there.
            if (SCEGlobalClass.SCEAssembly.PlayForward) { SCEGlobalClass.SCEAssembly.CurrentStep = 0; }
            else { SCEGlobalClass.SCEAssembly.CurrentStep = SCEGlobalClass.SCEAssembly.SCESettings.No_Of_Steps; }
            // An active video is closed before the buttons are reset.
            if (isRecording) { StopRecording(); }
            RefreshPlaybackButtons();
            SCEGlobalClass.SCEAssembly.IsAnimating = false;
            // These calls come after RefreshPlaybackButtons, which may enable Record at the list
            // ends, so both buttons end up disabled.
            SCEGlobalClass.EnableStopButton(false);
            SCEGlobalClass.EnableRecordButton(false);
        }

        //STEP F
        internal void CmdStepF()
        {
            if (!SCEGlobalClass.SCEAssembly.HasSimulationData) { CmdSimulate(); }
            // At the last configuration, stepping forward has nothing to do.
            if (SCEGlobalClass.SCEAssembly.CurrentConfig < SCEGlobalClass.SCEAssembly.ConfigsList.Count - 1)
            {
                SCEGlobalClass.SCEAssembly.PlayForward = true;
                SCEGlobalClass.SCEAssembly.CurrentStep = 0;
                // FinalConfig one past the current makes the animation stop after a single
                // transition; from 1 of 4 configurations it stops at 2.
                SCEGlobalClass.SCEAssembly.FinalConfig = SCEGlobalClass.SCEAssembly.CurrentConfig + 1;
                // During a single step, Stop and Record stay disabled.
                SCEGlobalClass.EnableStopButton(false);
                SCEGlobalClass.EnableRecordButton(false);
                SCEGlobalClass.SCEAssembly.IsAnimating = true;
                timer.Start();
            }
        }

        //STEP B
        internal void CmdStepB()
        {
            if (!SCEGlobalClass.SCEAssembly.HasSimulationData) { CmdSimulate(); }
            // At configuration 0, stepping backward has nothing to do.
            if (SCEGlobalClass.SCEAssembly.CurrentConfig > 0)
            {
                SCEGlobalClass.SCEAssembly.PlayForward = false;
                SCEGlobalClass.SCEAssembly.CurrentStep = SCEGlobalClass.SCEAssembly.SCESettings.No_Of_Steps;
                // Example: from configuration 3, the animation runs backward from No_Of_Steps and
                // stops at 2.
                SCEGlobalClass.SCEAssembly.FinalConfig = SCEGlobalClass.SCEAssembly.CurrentConfig - 1;
                SCEGlobalClass.EnableStopButton(false);
                SCEGlobalClass.EnableRecordButton(false);
                SCEGlobalClass.SCEAssembly.IsAnimating = true;
                timer.Start();
            }
        }

        //GO TO LAST
        internal void CmdPlayFF()
        {
            //Check
            if (!SCEGlobalClass.SCEAssembly.HasSimulationData) { CmdSimulate(); }

            //Setup Animation
            currentConfigUI = SCEGlobalClass.SCEAssembly.ConfigsList.Count - 1;
            // Jumps straight to the last configuration with no animation; ShowConfig places the
            // components.
            SCEGlobalClass.SCEAssembly.CurrentConfig = currentConfigUI;
            SCEGlobalClass.SCEAssembly.ShowConfig();
            // currentConfigUI already equals the new index, so the handler raised here leaves the
            // state unchanged.
            SelectConfig(currentConfigUI);
            SCEGlobalClass.SCEAssembly.IsAnimating = false;
            RefreshPlaybackButtons();
        }

        //GO TO FIRST
        internal void CmdPlayBB()
        {
            //Check
            if (!SCEGlobalClass.SCEAssembly.HasSimulationData) { CmdSimulate(); }

            //Setup Animation
            currentConfigUI = 0;
            // Same jump as CmdPlayFF, but to the first configuration.
            SCEGlobalClass.SCEAssembly.CurrentConfig = currentConfigUI;
            SCEGlobalClass.SCEAssembly.ShowConfig();
            SelectConfig(currentConfigUI);
            SCEGlobalClass.SCEAssembly.IsAnimating = false;
            RefreshPlaybackButtons();
        }

        //RECORD
        internal void CmdRecord()
        {
            if (!SCEGlobalClass.SCEAssembly.HasSimulationData) { CmdSimulate(); }
            //RECORD STARTS FROM HERE
            if (!isRecording)
            {
                //Command
                VideoRecorderCmdDlg videoRecorderCmdDlg = new VideoRecorderCmdDlg();
                // The dialog sets the values read from VideoRecorderGlobalClass below; only its
                // result is kept after it is disposed.
                DialogResult _result = videoRecorderCmdDlg.ShowDialog(this);
                videoRecorderCmdDlg.Dispose();
                if (_result == DialogResult.OK)
                {
                    //START RECORDING
                    System.Threading.Thread.Sleep(100);
                    try
                    {
                        // If StartVideo throws, the error is shown and nothing is recorded or played.
                        Application.StartVideo(
                        VideoRecorderGlobalClass.FilePath,
                        VideoRecorderGlobalClass.VideoCapture,
                        VideoRecorderGlobalClass.VideoCodec.Codec,
                        PixelDepth.Bits32,
                        VideoRecorderGlobalClass.Compressed);
                    }
                    catch (Exception ex) { MessageBox.Show(ex.ToString()); return; }

                    // Only Stop stays usable while the video is being recorded.
                    SCEGlobalClass.EnablePlayBButtons(false);
                    SCEGlobalClass.EnablePlayFButtons(false);
                    SCEGlobalClass.RecordAnimationCommand.Command.IsChecked = true;
                    SCEGlobalClass.EnableStopButton(true);
                    isRecording = true;
                    // FirstLast and FirstLastFirst always start at configuration 0 and play
                    // forward. Every other type starts at the last configuration and plays
                    // backward. The recording covers the whole list regardless of which item is
                    // selected.
                    if (VideoRecorderGlobalClass.AnimationType == AnimationType.FirstLast || VideoRecorderGlobalClass.AnimationType == AnimationType.FirstLastFirst)
                    {
                        SCEGlobalClass.SCEAssembly.CurrentConfig = 0;
                        SCEGlobalClass.SCEAssembly.PlayForward = true;
                        SCEGlobalClass.SCEAssembly.CurrentStep = 0;
                        SCEGlobalClass.SCEAssembly.FinalConfig = SCEGlobalClass.SCEAssembly.ConfigsList.Count - 1;
                    }
                    else
                    {
                        SCEGlobalClass.SCEAssembly.CurrentConfig = SCEGlobalClass.SCEAssembly.ConfigsList.Count - 1;
                        SCEGlobalClass.SCEAssembly.PlayForward = false;
                        SCEGlobalClass.SCEAssembly.CurrentStep = SCEGlobalClass.SCEAssembly.SCESettings.No_Of_Steps;
                        SCEGlobalClass.SCEAssembly.FinalConfig = 0;
                    }

                    SCEGlobalClass.SCEAssembly.IsAnimating = true;
                    timer.Start();
                }
            }
        }

        /// <summary>
        /// Closes the video, tells the user, and returns the panel to idle. RefreshPlaybackButtons
        /// can enable Stop and Record, so they are disabled after it.
        /// </summary>
        private void StopRecording()
        {
            Application.StopVideo();
            MessageBox.Show("Recording Complete");
            SCEGlobalClass.RecordAnimationCommand.Command.IsChecked = false;
            RefreshPlaybackButtons();
            SCEGlobalClass.EnableStopButton(false);
            SCEGlobalClass.EnableRecordButton(false);
            SCEGlobalClass.SCEAssembly.IsAnimating = false;
            // Cleared last, so the flag is false before the next tick can read it.
            isRecording = false;
        }
        #endregion

        #region COMMON METHODS
        /// <summary>
        /// SelectedObject is cleared first so the grid rebinds to the current settings object. When
        /// the grid is hidden, it keeps no reference to the settings.
        /// </summary>
        private void EnableSettingsGrid(bool _visible)
        {
            propertyGrid1.Visible = _visible;
            propertyGrid1.SelectedObject = null;

            if (_visible)
            {
                propertyGrid1.SelectedObject = SCEGlobalClass.SCEAssembly.SCESettings;
            }
        }
        #endregion

        #region REFRESH AND POPULATE DATA

        //Panel refresh
        private void RefreshPlaybackButtons()
        {
            // A null or empty list disables every playback button.
            if (SCEGlobalClass.SCEAssembly.ConfigsList == null)
            {
                SCEGlobalClass.EnableAllPlaybackButtons(false);
                return;
            }
            if (SCEGlobalClass.SCEAssembly.ConfigsList.Count == 0)
            {
                SCEGlobalClass.EnableAllPlaybackButtons(false);
                return;
            }

            int _selIndex = SCEGlobalClass.SCEAssembly.CurrentConfig;

            // At the first configuration only forward play is possible, and at the last only
            // backward play. With a single configuration, index 0 takes the first branch.
            if (_selIndex == 0)
            {
                SCEGlobalClass.EnablePlayFButtons(true);
                SCEGlobalClass.EnablePlayBButtons(false);
                SCEGlobalClass.EnableRecordButton(true);
                SCEGlobalClass.EnableStopButton(false);
            }
            else if (_selIndex == SCEGlobalClass.SCEAssembly.ConfigsList.Count - 1)
            {
                SCEGlobalClass.EnablePlayFButtons(false);
                SCEGlobalClass.EnablePlayBButtons(true);
                SCEGlobalClass.EnableRecordButton(true);
                SCEGlobalClass.EnableStopButton(false);
            }
            else
            {
                // In the middle, both directions are enabled, while Record and Stop keep whatever
                // state they had.
                SCEGlobalClass.EnablePlayFButtons(true);
                SCEGlobalClass.EnablePlayBButtons(true);
            }
        }

        /// <summary>
        /// Enables the panel's ribbon group and settings grid. It binds the list only when a
        /// configuration list exists.
        /// </summary>
        internal void PopulatePanel()
        {
            SCEGlobalClass.EnableConfigurationRibbonGroup(true);
            EnableSettingsGrid(true);
            if (SCEGlobalClass.SCEAssembly.ConfigsList != null)
            {
                this.PopulateBrowser();
            }
        }

        private void PopulateBrowser()
        {
            listBoxConfigs.DataSource = null;
            listBoxConfigs.DataSource = SCEGlobalClass.SCEAssembly.ConfigsList;
            // Selecting the first item raises the selection handler, which simulates if needed and
            // shows configuration 0.
            if (SCEGlobalClass.SCEAssembly.ConfigsList.Count > 0)
                SelectConfig(0);
        }

        /// <summary>
        /// Re-entry path: if the document's component count no longer matches the stored
        /// configurations, all configurations are discarded; otherwise the list is rebound.
        /// </summary>
        internal void RefreshOrUpdatePanel()
        {
            SCEAssembly _assembly = SCEGlobalClass.SCEAssembly;

            if (_assembly.ConfigsList.Count > 0)
            {
                if (IsAssemblyDirty())
                {
                    MessageBox.Show("Some Changes were Made in Assembly outside SCExplode. Deleting all the Configurations");
                    // Clearing the list also makes all stored transitions stale, so the simulation
                    // flag is reset with it.
                    _assembly.ConfigsList.Clear();
                    SCEGlobalClass.SCEAssembly.HasSimulationData = false;
                }
                else
                {
                    this.PopulateBrowser();
                }

                SCEGlobalClass.SCEAssembly.IsAnimating = false;
                RefreshPlaybackButtons();
            }
            SCEGlobalClass.EnableConfigurationRibbonGroup(true);
            EnableSettingsGrid(true);
        }

        /// <summary>
        /// Compares only the number of top-level components in the active document's main part with
        /// the first configuration's component list. The caller guarantees at least one
        /// configuration, so index 0 exists. Five components before and five after counts as
        /// unchanged.
        /// </summary>
        private bool IsAssemblyDirty()
        {
            SCEAssembly SCEassembly = SCEGlobalClass.SCEAssembly;
            Part _part = Window.ActiveWindow.Document.MainPart;
            if (_part.Components.Count != SCEassembly.ConfigsList[0].ComponentsList.Count) { return true; }
            return false;
        }

        internal void ExitPanel()
        {
            // Unbinding detaches the list from the shared configuration list when the panel
            // closes.
            if (this.listBoxConfigs != null)
            {
                listBoxConfigs.DataSource = null;
            }
            SCEGlobalClass.EnableAllPlaybackButtons(false);
            SCEGlobalClass.EnableConfigurationRibbonGroup(false);
            SCEGlobalClass.SCEAssembly.IsAnimating = false;
            EnableSettingsGrid(false);
        }

        #endregion

        #region UI
        private void mnuRemove_Click(object sender, EventArgs e)
        {
            this.RemoveConfig();
        }

        /// <summary>
        /// One selected item is removed by index through the assembly. Several are first collected
        /// as objects and then removed by reference, because removing by index would shift the
        /// later indices. With indices 1 and 3 of 5 selected, removing index 1 moves the old item 3
        /// to index 2.
        /// </summary>
        private void RemoveConfig()
        {
            if (listBoxConfigs.SelectedItems.Count >= 0)
            {
                if (listBoxConfigs.SelectedItems.Count == 1)
                {
                    SCEGlobalClass.SCEAssembly.RemoveConfig(listBoxConfigs.SelectedIndex);
                }
                else
                {
                    List<SCEConfig> _list = new List<SCEConfig>();
                    int i; int j; SCEConfig _config;
                    for (i = 0; i < listBoxConfigs.SelectedItems.Count; i++)
                    {
                        j = listBoxConfigs.SelectedIndices[i];
                        _config = SCEGlobalClass.SCEAssembly.ConfigsList[j];
                        _list.Add(_config);
                    }
                    foreach (SCEConfig config in _list)
                    {
                        SCEGlobalClass.SCEAssembly.ConfigsList.Remove(config);
                    }
                }

                // Rebinding shows the shorter list, and the cleared simulation flag makes
                // CmdSimulate rebuild the transitions without the removed configurations.
                UpdateConfigList();
                SCEGlobalClass.SCEAssembly.HasSimulationData = false;
                listBoxConfigs.SelectedItems.Clear();
                CmdSimulate();
                SCEGlobalClass.SCEAssembly.IsAnimating = false;
                RefreshPlaybackButtons();
            }
        }

        /// <summary>
        /// Renames the configuration at currentConfigUI, not necessarily the highlighted row. The
        /// rebind redraws the new name. Any exception, such as a stale index, is ignored.
        /// </summary>
        private void cmdConfigRename_Click(object sender, EventArgs e)
        {
            if (currentConfigUI < 0) { return; }
            try
            {
                SCEGlobalClass.SCEAssembly.ConfigsList[currentConfigUI].DisplayName = txtConfigRename.Text;
                UpdateConfigList();
            }
            catch { }
        }

        private void listBoxConfigs_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                // IndexFromPoint gives -1 over empty space; assigning it clears the selection, and
                // no menu appears.
                listBoxConfigs.SelectedIndex = listBoxConfigs.IndexFromPoint(e.Location);
                if (listBoxConfigs.SelectedIndex != -1)
                {
                    contextMenuStrip1.Show();
                }
            }
        }

        /// <summary>
        /// Any settings edit invalidates the transitions and re-simulates at once; this also
        /// re-reads the timer interval.
        /// </summary>
        private void propertyGrid1_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            SCEGlobalClass.SCEAssembly.HasSimulationData = false;
            CmdSimulate();
        }

        internal void CmdConfigUpdate()
        {
            // Exactly one selected configuration is required; the update applies to
            // currentConfigUI.
            if (this.listBoxConfigs.SelectedItems.Count == 0) { MessageBox.Show("Select a Configuration to Update"); }
            else if (this.listBoxConfigs.SelectedItems.Count > 1) { MessageBox.Show("Select only one Configuration to Update"); }
            else
            {
                SCEGlobalClass.SCEAssembly.UpdateConfig(currentConfigUI);
                SCEGlobalClass.SCEAssembly.HasSimulationData = false;
                SCEGlobalClass.SCEAssembly.IsAnimating = false;
                CmdSimulate();
            }
        }

        private void cmdMoveItemUp_Click(object sender, EventArgs e)
        {
            MoveItem(-1);
        }

        private void cmdMoveItemDown_Click(object sender, EventArgs e)
        {
            MoveItem(+1);
        }

        /// <summary>
        /// Moves the selected configuration one place in the given direction (-1 up, +1 down)
        /// within the shared list. Remove then Insert at the target index works both ways. From
        /// index 2 moving up, the item is removed and inserted at 1. From index 1 moving down, the
        /// list first shrinks so that inserting at 2 puts it after the old item 2.
        /// </summary>
        private void MoveItem(int direction)
        {
            if (listBoxConfigs.SelectedItem == null || listBoxConfigs.SelectedIndex < 0) return; // No selected item - nothing to do

            // Calculate new index using move direction
            int newIndex = listBoxConfigs.SelectedIndex + direction;

            // Moves past either end are ignored.
            if (newIndex < 0 || newIndex >= listBoxConfigs.Items.Count) return; // Index out of range - nothing to do

            SCEConfig selected = (SCEConfig)listBoxConfigs.SelectedItem;

            // Removed the SelectedItem from the data source
            SCEGlobalClass.SCEAssembly.ConfigsList.Remove(selected);

            // Insert the moved item back into the data source
            SCEGlobalClass.SCEAssembly.ConfigsList.Insert(newIndex, selected);

            listBoxConfigs.DataSource = null;
            // Setting the data source to null and back forces the list to show the new order.
            listBoxConfigs.DataSource = SCEGlobalClass.SCEAssembly.ConfigsList;

            // Keeps the moved item selected at its new place.
            SelectConfig(newIndex);

            // Cleared after the selection, so the handler raised by SelectConfig may still have
            // used the old transitions. The next selection or playback command re-simulates.
            SCEGlobalClass.SCEAssembly.HasSimulationData = false;
        }

        private void listBoxConfigs_KeyDown(object sender, KeyEventArgs e)
        {
            // With an empty list, these keys are ignored.
            if (listBoxConfigs.Items.Count <= 0) { return; }
            switch (e.KeyCode)
            {
                // These keys trigger remove, move up and move down. The arrows are handled here, so
                // the list does not also move its selection.
                case Keys.Delete:
                    this.RemoveConfig();
                    break;

                case Keys.Up: //UP Arrow
                    MoveItem(-1);
                    e.Handled = true;
                    break;

                case Keys.Down: //DOWN Arrow
                    MoveItem(+1);
                    e.Handled = true;
                    break;

                default:
                    break;
            }
        }

        //Configuration Insert
        internal void CmdConfigInsert()
        {
            // Inserts a new configuration right after the selected one and selects it. From index
            // 1 the new item lands at 2.
            if (listBoxConfigs.SelectedItem == null || listBoxConfigs.SelectedIndex < 0) return; // No selected item - nothing to do
            int _index = listBoxConfigs.SelectedIndex;
            SCEGlobalClass.SCEAssembly.InsertConfig(_index + 1);
            UpdateConfigList();
            SCEGlobalClass.SCEAssembly.HasSimulationData = false;
            SCEGlobalClass.SCEAssembly.IsAnimating = false;
            SelectConfig(_index + 1);
            CmdSimulate();
            RefreshPlaybackButtons();
        }


        //Take Screenshot
        internal void CmdScreenShot()
        {
            // FilterIndex is 1-based and follows the order of the filter pairs, so each case maps
            // one filter entry to an export format. The JPG entry accepts both extensions. Cancel
            // exports nothing.
            SaveFileDialog fileDialog = new SaveFileDialog();
            fileDialog.Title = "SCExplode: Save Screenshot";
            fileDialog.Filter = "BMP|*.bmp|DWG|*.dwg|DXF|*.dxf|GIF|*.gif|JPG|*.jpg;*.jpeg|PNG|*.png|TIFF|*.tif;*.tiff";
            DialogResult _result = fileDialog.ShowDialog();
            if (_result == DialogResult.OK)
            {
                string _filePath = fileDialog.FileName;
                switch (fileDialog.FilterIndex)
                {
                    case 1:
                        Window.ActiveWindow.Export(WindowExportFormat.Bmp, _filePath);
                        break;
                    case 2:
                        Window.ActiveWindow.Export(WindowExportFormat.Dwg, _filePath);
                        break;
                    case 3:
                        Window.ActiveWindow.Export(WindowExportFormat.Dxf, _filePath);
                        break;
                    case 4:
                        Window.ActiveWindow.Export(WindowExportFormat.Gif, _filePath);
                        break;
                    case 5:
                        Window.ActiveWindow.Export(WindowExportFormat.Jpeg, _filePath);
                        break;
                    case 6:
                        Window.ActiveWindow.Export(WindowExportFormat.Png, _filePath);
                        break;
                    case 7:
                        Window.ActiveWindow.Export(WindowExportFormat.Tiff, _filePath);
                        break;
                }
            }
        }

        // Create Exploded Lines
        internal void CmdExplodedLines()
        {
            // A selection is required, but lines are drawn for every transition, not only the
            // selected one.
            if (listBoxConfigs.SelectedItem == null || listBoxConfigs.SelectedIndex < 0) return; // No selected item - nothing to do
            if (SCEGlobalClass.SCEAssembly.TransitionsList.Count <= 0) { return; }
            // The document changes are made inside a write block as one named task.
            WriteBlock.ExecuteTask("SCExplode.CreateExplodedLines", delegate
            {
                SCETransition _transition;
                Matrix _transInPrevConfig;
                Matrix _transInNextConfig;
                Matrix _cgTransf;
                Vector _cgVectorf;
                Vector _cgVectorFPrev;
                Vector _cgVectorFNext;
                CurveSegment _curveSegment;
                DesignCurve _designCurve;
                Point _pointA;
                Point _pointB;
                // For each moving component in each transition, a line is drawn from its centre of
                // gravity in the previous configuration to its centre in the next. Each call adds
                // new curves; earlier ones are kept.
                for (int iConfig = 0; iConfig < SCEGlobalClass.SCEAssembly.TransitionsList.Count; iConfig++)
                {
                    _transition = SCEGlobalClass.SCEAssembly.TransitionsList[iConfig];
                    foreach (SCEMovingComponent mvCmp in _transition.MovingComponentsList)
                    {
                        _transInPrevConfig = mvCmp.PrevTransF;
                        _transInNextConfig = mvCmp.NextTransF;
                        _cgVectorf = this.GetCGVectorOfAComponent(mvCmp.SCComponent);
                        _cgTransf = Matrix.CreateTranslation(_cgVectorf);

                        // The transform multiplied by a translation to the centre of gravity
                        // yields the centre's position as the product's translation. With centre
                        // (1,0,0), an identity previous transform and a next transform that shifts
                        // (0,0,5), the two points are (1,0,0) and (1,0,5).
                        _cgVectorFPrev = (_transInPrevConfig * _cgTransf).Translation;
                        _pointA = Point.Create(_cgVectorFPrev.X, _cgVectorFPrev.Y, _cgVectorFPrev.Z);
                        _cgVectorFNext = (_transInNextConfig * _cgTransf).Translation;
                        _pointB = Point.Create(_cgVectorFNext.X, _cgVectorFNext.Y, _cgVectorFNext.Z);
                        // A component that does not move between the two configurations gets no
                        // zero-length line.
                        if (!_pointA.Equals(_pointB))
                        {
                            _curveSegment = CurveSegment.Create(_pointA, _pointB);
                            // The curve is added to the assembly part as a construction line.
                            _designCurve = DesignCurve.Create(SCEGlobalClass.SCEAssembly.SCAssembly, _curveSegment);
                            _designCurve.Name = "ExplodedLine";
                            _designCurve.IsConstruction = true;
                        }
                    }
                }
            });
        }

        //Get a vector for a component containing a solid body
        private Vector GetCGVectorOfAComponent(SpaceClaim.Api.V13.Component component)
        {
            // Combines the mass properties of every body in the component's content and takes the
            // origin of the principal axes as the centre of gravity. A component with no bodies
            // uses the world origin.
            Point _origin;
            if (component.Content.Bodies.Count > 0)
            {
                MassProperties _massProperties = null;
                bool _isFirstBody = true;
                foreach (IDesignBody db in component.Content.Bodies)
                {
                    if (_isFirstBody)
                    {
                        _massProperties = db.Master.MassProperties;
                        _isFirstBody = false;
                    }
                    else
                    {
                        MassProperties _properties = db.Master.MassProperties * 1;
                        _massProperties += _properties;
                    }
                }
                _origin = _massProperties.PrincipleAxes.Origin;
            }
            else { _origin = Point.Create(0, 0, 0); }

            // Each coordinate is rounded to 6 decimal places, so 0.12345678 becomes 0.123457.
            Vector _cgVectorf = Vector.Create(Math.Round(_origin.X, 6), Math.Round(_origin.Y, 6), Math.Round(_origin.Z, 6));
            return _cgVectorf;
        }
        #endregion

        #region Component Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the components container, which owns the context menu. The base call
            // disposes the child controls.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SCExplodePanel));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.listBoxConfigs = new System.Windows.Forms.ListBox();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuRemove = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.txtConfigRename = new System.Windows.Forms.ToolStripTextBox();
            this.cmdConfigRename = new System.Windows.Forms.ToolStripButton();
            this.propertyGrid1 = new System.Windows.Forms.PropertyGrid();
            this.cmdMoveItemUp = new System.Windows.Forms.ToolStripButton();
            this.cmdMoveItemDown = new System.Windows.Forms.ToolStripButton();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.listBoxConfigs);
            this.splitContainer1.Panel1.Controls.Add(this.toolStrip1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.propertyGrid1);
            this.splitContainer1.Size = new System.Drawing.Size(186, 376);
            this.splitContainer1.SplitterDistance = 273;
            this.splitContainer1.TabIndex = 8;
            // 
            // listBoxConfigs
            // 
            this.listBoxConfigs.ContextMenuStrip = this.contextMenuStrip1;
            this.listBoxConfigs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listBoxConfigs.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listBoxConfigs.FormattingEnabled = true;
            this.listBoxConfigs.ItemHeight = 16;
            this.listBoxConfigs.Location = new System.Drawing.Point(0, 0);
            this.listBoxConfigs.Name = "listBoxConfigs";
            this.listBoxConfigs.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.listBoxConfigs.Size = new System.Drawing.Size(186, 248);
            this.listBoxConfigs.TabIndex = 2;
            this.listBoxConfigs.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.listBoxConfigs_DrawItem);
            this.listBoxConfigs.SelectedIndexChanged += new System.EventHandler(this.listBoxConfigs_SelectedIndexChanged);
            this.listBoxConfigs.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listBoxConfigs_KeyDown);
            this.listBoxConfigs.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listBoxConfigs_MouseDown);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuRemove});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.ShowImageMargin = false;
            this.contextMenuStrip1.Size = new System.Drawing.Size(93, 26);
            // 
            // mnuRemove
            // 
            this.mnuRemove.Name = "mnuRemove";
            this.mnuRemove.Size = new System.Drawing.Size(92, 22);
            this.mnuRemove.Text = "Remove";
            this.mnuRemove.ToolTipText = "Remove Configuration";
            this.mnuRemove.Click += new System.EventHandler(this.mnuRemove_Click);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.txtConfigRename,
            this.cmdConfigRename,
            this.cmdMoveItemUp,
            this.cmdMoveItemDown});
            this.toolStrip1.Location = new System.Drawing.Point(0, 248);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStrip1.Size = new System.Drawing.Size(186, 25);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // txtConfigRename
            // 
            this.txtConfigRename.Name = "txtConfigRename";
            this.txtConfigRename.Size = new System.Drawing.Size(100, 25);
            // 
            // cmdConfigRename
            // 
            this.cmdConfigRename.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdConfigRename.Image = ((System.Drawing.Image)(resources.GetObject("cmdConfigRename.Image")));
            this.cmdConfigRename.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdConfigRename.Name = "cmdConfigRename";
            this.cmdConfigRename.Size = new System.Drawing.Size(23, 22);
            this.cmdConfigRename.Text = "Rename Configuration";
            this.cmdConfigRename.Click += new System.EventHandler(this.cmdConfigRename_Click);
            // 
            // propertyGrid1
            // 
            this.propertyGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyGrid1.HelpVisible = false;
            this.propertyGrid1.Location = new System.Drawing.Point(0, 0);
            this.propertyGrid1.Name = "propertyGrid1";
            this.propertyGrid1.Size = new System.Drawing.Size(186, 99);
            this.propertyGrid1.TabIndex = 0;
            this.propertyGrid1.ToolbarVisible = false;
            this.propertyGrid1.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.propertyGrid1_PropertyValueChanged);
            // 
            // cmdMoveItemUp
            // 
            this.cmdMoveItemUp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdMoveItemUp.Image = ((System.Drawing.Image)(resources.GetObject("cmdMoveItemUp.Image")));
            this.cmdMoveItemUp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdMoveItemUp.Name = "cmdMoveItemUp";
            this.cmdMoveItemUp.Size = new System.Drawing.Size(23, 22);
            this.cmdMoveItemUp.Text = "Move Up";
            this.cmdMoveItemUp.Click += new System.EventHandler(this.cmdMoveItemUp_Click);
            // 
            // cmdMoveItemDown
            // 
            this.cmdMoveItemDown.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdMoveItemDown.Image = ((System.Drawing.Image)(resources.GetObject("cmdMoveItemDown.Image")));
            this.cmdMoveItemDown.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdMoveItemDown.Name = "cmdMoveItemDown";
            this.cmdMoveItemDown.Size = new System.Drawing.Size(23, 20);
            this.cmdMoveItemDown.Text = "Move Down";
            this.cmdMoveItemDown.Click += new System.EventHandler(this.cmdMoveItemDown_Click);
            // 
            // SCExplodePanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "SCExplodePanel";
            this.Size = new System.Drawing.Size(186, 376);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.contextMenuStrip1.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
