/*
 * Holds the add-in's static state and switches ribbon commands by group.
 * InitializeRibbonTabAndCommands creates and initializes every command once and must run before
 * any Enable method, because those methods read the fields it fills. Panel syncing looks up the
 * active window's document in CADAssyDictionary and either makes a live entry current and fills
 * the panel, or releases the current one and resets the buttons. Closing a document also removes
 * its entry and marks it not alive.
 */
using System.Collections.Generic;
using SpaceClaim.Api.V13;

namespace SCExplode
{
    /// <summary>
    /// Static store shared by the add-in's commands and panel: the current assembly, the panel,
    /// one assembly for each open document, and the ribbon commands enabled by group.
    /// </summary>
    internal static class SCEGlobalClass
    {
        internal static SCEAssembly SCEAssembly { get; set; }
        internal static SCExplodePanel SCExplodePanel { get; set; }
        internal static PanelTab SCExplodePanelTab { get; set; }
        internal static AddSCExplodePanelCapsule AddSCExplodePanelCapsule { get; set; }
        internal static bool FirstTime { get; set; }
        /// <summary>
        /// Nothing here creates this dictionary, so it must be assigned before GetActiveAssembly or
        /// CheckAndRemoveOrphanCADAssy run.
        /// </summary>
        internal static Dictionary<Document, SCEAssembly> CADAssyDictionary { get; set; }
        internal static RecordAnimationCommand RecordAnimationCommand { get; set; }

        static LoadSCExplodeCommand loadSCExplodeCommand;
        static ExitSCExplodeCommand exitSCExplodeCommand;
        static CommandCapsule[] configurationCommands;
        static CommandCapsule[] playFCommands;
        static CommandCapsule[] playBCommands;
        static StopAnimationCommand stopAnimationCommand;

        internal static void InitializeRibbonTabAndCommands()
        {
            loadSCExplodeCommand = new LoadSCExplodeCommand();
            exitSCExplodeCommand = new ExitSCExplodeCommand();
            AddSCExplodePanelCapsule = new AddSCExplodePanelCapsule();
            // The panel capsule is kept in its property and also listed here, so enabling the
            // configuration group switches it too.
            configurationCommands = new CommandCapsule[] { new AddConfigurationCommand(), new InsertConfigurationCommand(),
                new UpdateConfigurationCommand(), new DeleteConfigurationCommand(), new ExplodedLinesCommand(),
                new ScreenShotCommand(), AddSCExplodePanelCapsule };
            playFCommands = new CommandCapsule[] { new PlayFCommand(), new StepFCommand(), new PlayFFCommand() };
            playBCommands = new CommandCapsule[] { new PlayBCommand(), new StepBCommand(), new PlayBBCommand() };
            stopAnimationCommand = new StopAnimationCommand();
            RecordAnimationCommand = new RecordAnimationCommand();

            // ExplodeCommand and InfoCommand are initialized here but kept in no field, so no
            // Enable method reaches them.
            List<CommandCapsule> capsules = new List<CommandCapsule> { new ExplodeCommand(), loadSCExplodeCommand,
                exitSCExplodeCommand, stopAnimationCommand, RecordAnimationCommand, new InfoCommand() };
            capsules.AddRange(configurationCommands);
            capsules.AddRange(playFCommands);
            capsules.AddRange(playBCommands);
            foreach (CommandCapsule capsule in capsules)
                capsule.Initialize();
        }

        static void Enable(bool _enabled, params CommandCapsule[] _capsules)
        {
            foreach (CommandCapsule capsule in _capsules)
                capsule.Command.IsEnabled = _enabled;
        }

        internal static void EnableLoadSCExplodeCommand(bool _enabled) { Enable(_enabled, loadSCExplodeCommand); }
        internal static void EnableExitSCExplodeCommand(bool _enabled) { Enable(_enabled, exitSCExplodeCommand); }
        internal static void EnableConfigurationRibbonGroup(bool _enabled) { Enable(_enabled, configurationCommands); }
        internal static void EnablePlayFButtons(bool _enabled) { Enable(_enabled, playFCommands); }
        internal static void EnablePlayBButtons(bool _enabled) { Enable(_enabled, playBCommands); }
        internal static void EnableStopButton(bool _enabled) { Enable(_enabled, stopAnimationCommand); }
        internal static void EnableRecordButton(bool _enabled) { Enable(_enabled, RecordAnimationCommand); }

        /// <summary>
        /// Stop and record are switched together with both play directions.
        /// </summary>
        internal static void EnableAllPlaybackButtons(bool _enabled)
        {
            EnablePlayFButtons(_enabled);
            EnablePlayBButtons(_enabled);
            EnableStopButton(_enabled);
            EnableRecordButton(_enabled);
        }

        internal static void CmdInfo()
        {
            SCEAboutCmdDlg about = new SCEAboutCmdDlg();
            about.ShowDialog();
        }

        // The entry of the active window's document, or null.
        internal static SCEAssembly GetActiveAssembly()
        {
            SCEAssembly scea = null;
            // Without an active window the lookup is skipped. A document with no entry also gives
            // null, since TryGetValue leaves the out value at its default.
            if (Window.ActiveWindow != null)
                CADAssyDictionary.TryGetValue(Window.ActiveWindow.Document, out scea);
            return scea;
        }

        // Shows the live entry of the active document in the panel, or clears the panel and offers
        // Start.
        internal static void CheckActiveCADAssyAndPopulatePanel()
        {
            SCEAssembly scea = GetActiveAssembly();
            // An entry marked not alive counts as absent, so the panel is released rather than
            // filled.
            if (scea != null && scea.IsAlive)
            {
                SCEAssembly = scea;
                // Playback starts disabled on every refill; load turns off and exit on because an
                // assembly is now current.
                EnableAllPlaybackButtons(false);
                SCExplodePanel.PopulatePanel();
                EnableLoadSCExplodeCommand(false);
                EnableExitSCExplodeCommand(true);
            }
            else
            {
                ReleaseActiveAssembly();
            }
        }

        // Drops a closed document's entry, releasing it first where it is the current one.
        internal static void CheckAndRemoveOrphanCADAssy(Document _document)
        {
            SCEAssembly scea;
            if (!CADAssyDictionary.TryGetValue(_document, out scea)) return;
            // Releasing first lets ExitPanel run while SCEAssembly still refers to this entry and
            // IsAlive is still true. Entries of other documents are dropped without touching the
            // panel.
            if (scea == SCEAssembly) ReleaseActiveAssembly();
            scea.IsAlive = false;
            CADAssyDictionary.Remove(_document);
        }

        static void ReleaseActiveAssembly()
        {
            // ExitPanel runs only when something was current, but the buttons are reset every
            // time, leaving load as the only one of them enabled.
            if (SCEAssembly != null) SCExplodePanel.ExitPanel();
            SCEAssembly = null;
            EnableLoadSCExplodeCommand(true);
            EnableExitSCExplodeCommand(false);
            EnableConfigurationRibbonGroup(false);
            EnableAllPlaybackButtons(false);
        }
    }
}
