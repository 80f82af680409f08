/*
 * Runs a SpaceClaim add-in that animates an assembly between stored component placements.
 * SCExplodeAddin supplies the ribbon and listens to window and document events. Each
 * CommandCapsule subclass is a ribbon button that forwards to the shared SCEGlobalClass state or
 * to the panel it holds. SCEGlobalClass.SCEAssembly marks an active session: Start sets it and
 * opens the panel, Exit clears it, and most buttons return early while it is null. SCETransition
 * turns two configurations into per-component lists of interpolated placement matrices for
 * playback.
 */
namespace SCExplode
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    using SpaceClaim.Api.V13;
    using SpaceClaim.Api.V13.Extensibility;
    using SpaceClaim.Api.V13.Geometry;
    using SpaceClaim.Api.V13.Graphics;
    using Panel = SpaceClaim.Api.V13.Panel;

    /// <summary>
    /// Ribbon button that ends the explode session and returns the assembly to normal editing.
    /// </summary>
    public class ExitSCExplodeCommand : CommandCapsule
    {
        public ExitSCExplodeCommand() : base("SCExplode.ExitSCExplodeCommand", "Exit",
            global::SCExplode.Properties.Resources.SCExplodeExit48, "Exit to edit in SpaceClaim")
        {
        }

        /// <summary>
        /// Greys the button out whenever no session is active, so Exit can only be clicked between
        /// a Start and the next Exit.
        /// </summary>
        protected override void OnUpdate(Command command)
        {
            if (SCEGlobalClass.SCEAssembly == null)
            {
                command.IsEnabled = false;
                return;
            }
            command.IsEnabled = true;
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            // The order matters. The panel is closed first, then the constraints that
            // LoadSubsequentTime disabled are switched back on and the ribbon buttons are swapped.
            // The assembly is marked dead, and the global reference is cleared last because the
            // earlier calls go through it. Once the reference is null, every guarded command
            // returns early.
            try
            {
                if (SCEGlobalClass.SCEAssembly == null) return;
                SCEGlobalClass.SCExplodePanel.ExitPanel();
                SCEGlobalClass.SCEAssembly.EnableActiveConstraints(true);
                SCEGlobalClass.EnableExitSCExplodeCommand(false);
                SCEGlobalClass.EnableLoadSCExplodeCommand(true);
                SCEGlobalClass.EnableConfigurationRibbonGroup(false);
                SCEGlobalClass.EnableAllPlaybackButtons(false);
                SCEGlobalClass.SCEAssembly.IsAlive = false;
                SCEGlobalClass.SCEAssembly = null;
            }
            catch (Exception ex)
            {
                // A failure is shown as the full exception text, and the steps after the failing
                // one do not run.
                MessageBox.Show(ex.ToString());
            }
        }
    }

    public class ScreenShotCommand : CommandCapsule
    {
        public ScreenShotCommand() : base("SCExplode.ScreenShotCommand", "Image",
            global::SCExplode.Properties.Resources.Camera48, "Create a Screenshot of the Configuration")
        {

        }

        protected override void OnUpdate(Command command)
        {
            
        }

        /// <summary>
        /// Does nothing when no session is active. The empty OnUpdate leaves the button's enabled
        /// state as it was last set.
        /// </summary>
        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            if (SCEGlobalClass.SCEAssembly == null) return;
            SCEGlobalClass.SCExplodePanel.CmdScreenShot();
        }
    }

    public class InfoCommand : CommandCapsule
    {
        public InfoCommand() : base("SCExplode.InfoCommand", "Info",
            global::SCExplode.Properties.Resources.Info_32, "Information and License Status")
        {

        }

        protected override void OnUpdate(Command command)
        {
            
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {            
            
            // There is no SCEAssembly guard here, so Info also works before Start has been run.
            SCEGlobalClass.CmdInfo();
           

        }

        

    }

    public class StopAnimationCommand : CommandCapsule
    {
        public StopAnimationCommand() : base("SCExplode.StopAnimationCommand", "Stop", global::SCExplode.Properties.Resources.Stop32,
            "Stop Animation")
        {

        }

        protected override void OnUpdate(Command command)
        {
            
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            // The same session guard as the other playback buttons; the panel does the actual
            // stopping.
            if (SCEGlobalClass.SCEAssembly == null) return;
            SCEGlobalClass.SCExplodePanel.CmdStop();
        }

        
    }

    public class StepBCommand : CommandCapsule
    {
        public StepBCommand() : base("SCExplode.StepBCommand", "Previous",
            global::SCExplode.Properties.Resources.StepB32,
            "Previous Configuration")
        {

        }

        protected override void OnUpdate(Command command)
        {
            
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            // Returns early without a session; otherwise the panel steps back to the previous
            // configuration.
            if (SCEGlobalClass.SCEAssembly == null) return;
            SCEGlobalClass.SCExplodePanel.CmdStepB();
        }

        
    }

    /// <summary>
    /// Add-in entry point. Connect always reports success and Disconnect does nothing, so all setup
    /// happens in Initialize.
    /// </summary>
    public class SCExplodeAddin : AddIn, IExtensibility, ICommandExtensibility, IRibbonExtensibility
    {
        public bool Connect()
        {
            return true;
        }

        public void Disconnect()
        {

        }

        public void Initialize()
        {
            // Builds the dictionary and ribbon before subscribing to events, because each handler
            // checks CADAssyDictionary before acting. The initial ribbon state enables only Start.
            SCEGlobalClass.FirstTime = true;
            SCEGlobalClass.CADAssyDictionary = new Dictionary<Document, SCEAssembly>();
            SCEGlobalClass.InitializeRibbonTabAndCommands();
            SCEGlobalClass.EnableLoadSCExplodeCommand(true);
            SCEGlobalClass.EnableExitSCExplodeCommand(false);
            SCEGlobalClass.EnableConfigurationRibbonGroup(false);
            SCEGlobalClass.EnableAllPlaybackButtons(false);
            Window.ActiveWindowChanged += new EventHandler<EventArgs>(Window_ActiveWindowChanged);
            Document.DocumentSaving += new EventHandler<SaveDocumentEventArgs>(Document_DocumentSaving);
            Document.DocumentRemoved += new EventHandler<SubjectEventArgs<Document>>(Document_DocumentRemoved);
            Document.DocumentOpened += new EventHandler<SubjectEventArgs<Document>>(Document_DocumentOpened);
            
        }

        /// <summary>
        /// Opening a document runs the same check as switching windows, so the panel follows the
        /// active document. The empty catch keeps any error inside the handler.
        /// </summary>
        void Document_DocumentOpened(object sender, SubjectEventArgs<Document> e)
        {
            try
            {
                if (SCEGlobalClass.CADAssyDictionary != null)
                {
                    SCEGlobalClass.CheckActiveCADAssyAndPopulatePanel();
                }
            }
            catch
            { }
        }

        /// <summary>
        /// On save, persists the current session's data. With no session, it saves the assembly
        /// that GetActiveAssembly finds for the active window. Any exception, including one from
        /// that lookup's result, is swallowed here.
        /// </summary>
        void Document_DocumentSaving(object sender, SaveDocumentEventArgs e)
        {
            try
            {
                if (SCEGlobalClass.CADAssyDictionary != null)
                {
                    if (SCEGlobalClass.SCEAssembly != null)
                    {
                        SCEGlobalClass.SCEAssembly.SaveData();
                    }
                    else
                    {
                        SCEAssembly scea = SCEGlobalClass.GetActiveAssembly();
                        scea.SaveData();
                    }
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Hands the removed document to CheckAndRemoveOrphanCADAssy. Errors are swallowed like in
        /// the other handlers.
        /// </summary>
        void Document_DocumentRemoved(object sender, SubjectEventArgs<Document> e)
        {
            try
            {
                if (SCEGlobalClass.CADAssyDictionary != null)
                {
                    SCEGlobalClass.CheckAndRemoveOrphanCADAssy(e.Subject);
                }
            }
            catch
            { }
        }

        void Window_ActiveWindowChanged(object sender, EventArgs e)
        {
            try
            {
                if (SCEGlobalClass.CADAssyDictionary != null)
                {
                    SCEGlobalClass.CheckActiveCADAssyAndPopulatePanel();
                }
            }
            catch
            { }
        }

        /// <summary>
        /// The ribbon layout is stored as a string resource and returned unchanged as the custom
        /// UI.
        /// </summary>
        public string GetCustomUI()
        {
            return global::SCExplode.Properties.Resources.Ribbon;
        }
    }

    public class UpdateConfigurationCommand : CommandCapsule
    {
        public UpdateConfigurationCommand() : base("SCExplode.UpdateConfigurationCommand", "Update", 
            global::SCExplode.Properties.Resources.Update48,
            "Update Selected Configuration")
        {

        }

        protected override void OnUpdate(Command command)
        {
            
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            // Guarded like the other configuration buttons; the panel updates the selected
            // configuration.
            if (SCEGlobalClass.SCEAssembly == null) return;
            SCEGlobalClass.SCExplodePanel.CmdConfigUpdate();
        }
    }

    /// <summary>
    /// Holds a pair of configurations and a step count. PopulateMovingComponents must run before
    /// MovingComponentsList is read, because the list is only created there.
    /// </summary>
    internal class SCETransition
    {
        SCEConfig prevConfig;
        SCEConfig nextConfig;
        List<SCEMovingComponent> movingComponentsList;
        /// <summary>
        /// Number of intervals in a transition. Each moving component gets noOfSteps + 1 matrices,
        /// counting both end placements; the step divisions expect a value above zero.
        /// </summary>
        int noOfSteps;
        
        

        internal SCEConfig PrevConfig
        {
            get { return prevConfig; }
            set { prevConfig = value; }
        }

        internal SCEConfig NextConfig
        {
            get { return nextConfig; }
            set { nextConfig = value; }
        }

        internal List<SCEMovingComponent> MovingComponentsList
        {
            get { return movingComponentsList; }
            set { movingComponentsList = value; }
        }

        internal SCETransition(SCEConfig _prevConfig, SCEConfig _nextConfig, int _noOfSteps)
        {
            prevConfig = _prevConfig;
            nextConfig = _nextConfig;
            noOfSteps = _noOfSteps;
            
        }

        /// <summary>
        /// Rebuilds the list on each call. Top-level components are paired by index, so both
        /// configurations must list the same components in the same order, and nextConfig needs at
        /// least as many entries.
        /// </summary>
        internal void PopulateMovingComponents()
        {
           movingComponentsList = new List<SCEMovingComponent>();
           SCEComponent prevSCEComp;
           SCEComponent nextSCEComp;
           for (int i = 0; i < prevConfig.ComponentsList.Count; i++)
           {
               prevSCEComp = prevConfig.ComponentsList[i];
               nextSCEComp = nextConfig.ComponentsList[i];
               CheckAndAddMovingComponent(prevSCEComp, nextSCEComp);
           }
        }

        /// <summary>
        /// Compares one component's placement in both configurations and records it if it moved. It
        /// then recurses into the child components the same way; children are visited even when
        /// their parent did not move.
        /// </summary>
        void CheckAndAddMovingComponent(SCEComponent _prevSCEComp, SCEComponent _nextSCEComp)
        {
            SCEMovingComponent mc; 
            Matrix prevF = _prevSCEComp.TransF;
            Matrix nextF = _nextSCEComp.TransF;
            // deltaF is the move relative to the previous placement, so prevF * deltaF gives
            // nextF. That is why every frame below is built as prevF times a partial delta.
            Matrix deltaF = prevF.Inverse * nextF;
            Matrix pCRotationF, pCTransF, nCF;
            double translationX, translationY, translationZ, pRotationAngle, stepX, stepY, stepZ, stepR;
            Line axis;

            // An identity delta means the component did not move and gets no entry in the list.
            if (!deltaF.IsIdentity)
            {
                translationX = deltaF.Translation.X;
                translationY = deltaF.Translation.Y;
                translationZ = deltaF.Translation.Z;
                // Rounding to 6 decimals removes numerical noise. For example, a translation of
                // 3e-9 becomes 0, so a pure rotation is not taken for a mixed move.
                translationX = Math.Round(translationX, 6);
                translationY = Math.Round(translationY, 6);
                translationZ = Math.Round(translationZ, 6);
                // The angle is rounded to 3 decimals for the same reason. The Boolean result of
                // TryGetRotation is not checked.
                deltaF.TryGetRotation(out axis, out pRotationAngle);
                pRotationAngle = Math.Round(pRotationAngle, 3);
                mc = new SCEMovingComponent(_prevSCEComp.SCComponent);
                mc.TransFList = new List<Matrix>();
                mc.PrevTransF = prevF;
                mc.NextTransF = nextF;
                if (pRotationAngle == 0 && (translationX != 0 || translationY != 0 || translationZ != 0))
                {
                    // Pure translation. Example with noOfSteps = 4 and a move of 10 along X: stepX
                    // = 2.5, and the loop adds offsets 0, 2.5, 5, 7.5 and 10. That gives five
                    // matrices, the first equal to prevF and the last to nextF.
                    stepX = translationX / this.noOfSteps;
                    stepY = translationY / this.noOfSteps;                    
                    stepZ = translationZ / this.noOfSteps;
                    for (int i = 0; i < this.noOfSteps + 1; i++)
                    {
                        double PX = i * stepX;
                        double PY = i * stepY;
                        double PZ = i * stepZ;
                        pCTransF = Matrix.CreateTranslation(Vector.Create(PX, PY, PZ));
                        nCF = prevF * pCTransF;
                        mc.TransFList.Add(nCF);
                    }
                    this.movingComponentsList.Add(mc);
                }
                else if (pRotationAngle != 0 && (translationX == 0 && translationY == 0 && translationZ == 0))
                {
                    // Pure rotation, with the angle split evenly. Example: an angle of 1.2 over 4
                    // steps gives frames at 0, 0.3, 0.6, 0.9 and 1.2 about the same axis.
                    stepR = pRotationAngle / this.noOfSteps;
                    for (int i = 0; i < this.noOfSteps + 1; i++)
                    {
                        double PA = i * stepR;
                        pCRotationF = Matrix.CreateRotation(axis, PA);
                        nCF = prevF * pCRotationF;
                        mc.TransFList.Add(nCF);
                    }
                    this.movingComponentsList.Add(mc);
                }
                else
                {
                    // In this branch translation and rotation both change. The rotation about the
                    // axis already carries the move across the axis, so pCTransF adds only the
                    // part of the translation along the axis.
                    double along = translationX * axis.Direction.X + translationY * axis.Direction.Y + translationZ * axis.Direction.Z;
                    // along is the dot product of the translation with the axis direction, so each
                    // step adds a slice of its projection on the axis. Example: a translation of
                    // (3, 4, 5) with the axis along Z gives along = 5 and only stepZ nonzero. A
                    // non-identity delta whose translation and angle both round to zero also lands
                    // in this branch, and then every frame equals prevF.
                    stepX = along * axis.Direction.X / this.noOfSteps;
                    stepY = along * axis.Direction.Y / this.noOfSteps;
                    stepZ = along * axis.Direction.Z / this.noOfSteps;
                    stepR = pRotationAngle / this.noOfSteps;
                    for (int i = 0; i < this.noOfSteps + 1; i++)
                    {
                        double PX = i * stepX;
                        double PY = i * stepY;
                        double PZ = i * stepZ;
                        double PA = i * stepR;
                        pCTransF = Matrix.CreateTranslation(Vector.Create(PX, PY, PZ));
                        pCRotationF = Matrix.CreateRotation(axis, PA);
                        // Within each frame the partial translation is applied before the partial
                        // rotation, both on top of prevF.
                        nCF = prevF * pCTransF * pCRotationF;
                        mc.TransFList.Add(nCF);
                    }
                    this.movingComponentsList.Add(mc);
                }               
                
            }

            // Only the previous component's child list is null-checked. The next component's
            // children are read at the same indices, so both trees must have the same shape.
            if (_prevSCEComp.ComponentsList != null)
            {
                for (int i = 0; i < _prevSCEComp.ComponentsList.Count; i++)
                {
                    SCEComponent prevSCEComp = _prevSCEComp.ComponentsList[i];
                    SCEComponent nextSCEComp = _nextSCEComp.ComponentsList[i];
                    CheckAndAddMovingComponent(prevSCEComp, nextSCEComp);
                }
            }

           
        }
    }
    enum AnimationState
    {
        Continue,
        Stop,
        Sleep
    }

    enum AnimationType
    {
        FirstLast,
        LastFirst,
        FirstLastFirst,
        LastFirstLast
    }


    public class PlayFCommand : CommandCapsule
    {
        public PlayFCommand() : base("SCExplode.PlayFCommand", "Play",
            global::SCExplode.Properties.Resources.PlayF32,            
            "Play Forward")
        {

        }

        protected override void OnUpdate(Command command)
        {
            
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            if (SCEGlobalClass.SCEAssembly == null) return;
            // Guarded like the other playback buttons; the panel plays forward.
            SCEGlobalClass.SCExplodePanel.CmdPlayF();
        }

        
    }

    /// <summary>
    /// Supplies the Command that PanelTab.Create needs in LoadFirstTime. Running the command itself
    /// only makes it visible.
    /// </summary>
    public class LoadSCExplodePanelCapsule : CommandCapsule
    {
        public LoadSCExplodePanelCapsule() : base("SCExplode.LoadSCExplodePanelCapsule", "SCExplode")
        {

        }

        protected override void OnUpdate(Command command)
        {
            
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            command.IsVisible = true;
        }
    }
    public class AddSCExplodePanelCapsule : CommandCapsule
    {
        public AddSCExplodePanelCapsule() : base("SCExplode.AddSCExplodePanelCapsule", "SCExplode")
        {

        }

        protected override void OnUpdate(Command command)
        {
            
        }

        /// <summary>
        /// Each run builds a new capsule, panel and tab docked at the bottom, and replaces the ones
        /// stored in SCEGlobalClass.
        /// </summary>
        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            try
            {
                    SCEGlobalClass.AddSCExplodePanelCapsule = new AddSCExplodePanelCapsule();
                    SCEGlobalClass.AddSCExplodePanelCapsule.Initialize();
                    SCEGlobalClass.SCExplodePanel = new SCExplodePanel();
                    SCEGlobalClass.SCExplodePanelTab = PanelTab.Create(SCEGlobalClass.AddSCExplodePanelCapsule.Command, SCEGlobalClass.SCExplodePanel, Panel.Bottom);
                    SCEGlobalClass.SCExplodePanelTab.Activate();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }
    }

    public class LoadSCExplodeCommand : CommandCapsule
    {
        public LoadSCExplodeCommand() : base("SCExplode.LoadSCExplodeCommand", "Start", 
            global::SCExplode.Properties.Resources.SCExplodeStart48, "Start Assembly Explosion Addin")
        {

        }

        protected override void OnUpdate(Command command)
        {
            
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            // The license is checked first. Then an active window is needed whose main part has at
            // least one component, and then the first or a later load runs. A failed license check
            // shows the about dialog instead.
            Boolean licStatus = LicenseManager.CheckLicense();
            if (licStatus)
            {
                if (SpaceClaim.Api.V13.Window.ActiveWindow == null)
                {
                    MessageBox.Show("SCExplode works only for Assembly with Components");
                }
                else if (SpaceClaim.Api.V13.Window.ActiveWindow.Document.MainPart.Components.Count == 0)
                {
                    MessageBox.Show("SCExplode works only for Assembly with Components");
                }
                else
                {
                    // FirstTime decides whether the panel still has to be created; later loads
                    // reuse the existing panel.
                    if (SCEGlobalClass.FirstTime)
                    {
                        LoadFirstTime();
                    }
                    else
                    {
                        LoadSubsequentTime();
                    }
                    // The configuration group is enabled after either load path, even when that
                    // path reported an exception.
                    SCEGlobalClass.EnableConfigurationRibbonGroup(true);
                }   
            }
            else
            {
                SCEAboutCmdDlg about = new SCEAboutCmdDlg();
                about.ShowDialog();
            }
            
        }

        /// <summary>
        /// Creates the first assembly and the panel. It replaces the dictionary built in Initialize
        /// with a new one holding only the active document, and shows the panel floating before
        /// populating it.
        /// </summary>
        static void LoadFirstTime()
        {
            try
            {
                SCEAssembly scea = new SCEAssembly();
                SCEGlobalClass.SCEAssembly = scea;
                SCEGlobalClass.CADAssyDictionary = new Dictionary<Document, SCEAssembly>();
                SCEGlobalClass.CADAssyDictionary.Add(SpaceClaim.Api.V13.Window.ActiveWindow.Document, scea);
                scea.IsAlive = true;
                // Cleared before the panel is built, so any later Start takes the
                // LoadSubsequentTime path even if panel setup fails.
                SCEGlobalClass.FirstTime = false;
                LoadSCExplodePanelCapsule loadSCExplodePanelCapsule = new LoadSCExplodePanelCapsule();
                loadSCExplodePanelCapsule.Initialize();
                SCEGlobalClass.SCExplodePanel = new SCExplodePanel();
                SCEGlobalClass.SCExplodePanelTab = PanelTab.Create(loadSCExplodePanelCapsule.Command, SCEGlobalClass.SCExplodePanel, Panel.Floating);
                SCEGlobalClass.SCExplodePanelTab.Activate();
                SCEGlobalClass.SCExplodePanel.PopulatePanel();
                SCEGlobalClass.EnableLoadSCExplodeCommand(false);
                SCEGlobalClass.EnableExitSCExplodeCommand(true);
             }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// Looks up the active document's assembly. A new document gets a fresh dictionary entry
        /// and a freshly populated panel. A known one becomes current again, has its constraints
        /// gathered and disabled until Exit turns them back on, and has its panel refreshed.
        /// </summary>
        void LoadSubsequentTime()
        {
            try
            {
                SCEAssembly scea = SCEGlobalClass.GetActiveAssembly();
                if (scea == null)
                {
                    scea = new SCEAssembly();
                    SCEGlobalClass.CADAssyDictionary.Add(SpaceClaim.Api.V13.Window.ActiveWindow.Document, scea);
                    SCEGlobalClass.SCEAssembly = scea;
                    SCEGlobalClass.SCExplodePanel.PopulatePanel();
                }
                else
                {
                    SCEGlobalClass.SCEAssembly = scea;
                    scea.PopulateActiveConstraints();
                    scea.EnableActiveConstraints(false);
                    SCEGlobalClass.SCExplodePanel.RefreshOrUpdatePanel();
                }
                // Both paths end with the assembly live, Start disabled and Exit enabled.
                scea.IsAlive = true;
                SCEGlobalClass.EnableLoadSCExplodeCommand(false);
                SCEGlobalClass.EnableExitSCExplodeCommand(true);
                
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        
    }

    public class InsertConfigurationCommand : CommandCapsule
    {
        public InsertConfigurationCommand() : base("SCExplode.InsertConfigurationCommand", "Insert", 
            global::SCExplode.Properties.Resources.Insert48,
            "Insert a new Configuration")
        {

        }

        protected override void OnUpdate(Command command)
        {
            
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            if (SCEGlobalClass.SCEAssembly == null) return;
            // Guarded like the other configuration buttons; the panel inserts a configuration.
            SCEGlobalClass.SCExplodePanel.CmdConfigInsert();
        }
    }

    public class AddConfigurationCommand : CommandCapsule
    {
        public AddConfigurationCommand() : base("SCExplode.AddConfigurationCommand", "Add", 
            global::SCExplode.Properties.Resources.Add48,
            "Add Configuration of Assembly")
        {

        }

        protected override void OnUpdate(Command command)
        {
            
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            if (SCEGlobalClass.SCEAssembly == null) return;
            // Guarded like the other configuration buttons; the panel adds a configuration of the
            // assembly.
            SCEGlobalClass.SCExplodePanel.CmdConfigAdd();
        }
    }
}
