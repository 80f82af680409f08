using System.Drawing;
using System.Drawing.Imaging;
using SpaceClaim.Api.V13;
using SpaceClaim.Api.V13.Extensibility;
using SpaceClaim.Api.V13.Geometry;
using PathLine = SpaceClaim.Api.V13.Geometry.Line;
using Color = System.Drawing.Color;

//note that in inherited commands, execution choices may be overridden
//the overrides will affect how and when they are exectued

namespace SCExplode
{
    /// <summary>
    /// Toolbar button that jumps back to the assembled, initial configuration.
    /// </summary>
    public class PlayBBCommand : CommandCapsule
    {
        public PlayBBCommand()
            : base("SCExplode.PlayBBCommand", "Initial",
            Properties.Resources.PlayBB32, "Initial Configuration")
        {
        }

        /// <summary>
        /// Left empty: the add-in enables and disables the playback buttons as a group.
        /// </summary>
        protected override void OnUpdate(Command command)
        {
        }

        protected override void OnExecute(Command command,
            ExecutionContext context, System.Drawing.Rectangle buttonRect)
        {
            #region Error Messages
            // no Assembly
            if (SCEGlobalClass.SCEAssembly == null) return;
            #endregion Error Messages

            // Only the assembly is checked before this call; SCExplodePanel is used without its
            // own null check.
            SCEGlobalClass.SCExplodePanel.CmdPlayBB();
        }

    }
}
