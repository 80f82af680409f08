using System.Drawing;
using System.Drawing.Imaging;
using SpaceClaim.Api.V13;
using SpaceClaim.Api.V13.Extensibility;
using Line = SpaceClaim.Api.V13.Geometry.Line;
using Point = SpaceClaim.Api.V13.Geometry.Point;
using Vector = SpaceClaim.Api.V13.Geometry.Vector;

//note that in inherited commands, execution choices may be overridden
//the overrides will affect how and when they are exectued

namespace SCExplode
{
    /// <summary>
    /// Toolbar button that plays the animation backward to the first configuration. The id
    /// string passed to the base must stay unique among the add-in's commands.
    /// </summary>
    public class PlayBCommand : CommandCapsule
    {
        public PlayBCommand()
            : base("SCExplode.PlayBCommand", "Reverse",
            Properties.Resources.PlayB24, "Play Backward")
        {
        }

        /// <summary>
        /// Left empty: the add-in enables and disables the playback buttons as a group.
        /// </summary>
        protected override void OnUpdate(Command command)
        {
        }

        protected override void OnExecute(Command command,
            ExecutionContext context, Rectangle buttonRect)
        {
            #region Error Messages
            // no Assembly
            if (SCEGlobalClass.SCEAssembly == null) return;
            #endregion Error Messages

            // Only the assembly is checked before this call; SCExplodePanel is used without its
            // own null check.
            SCEGlobalClass.SCExplodePanel.CmdPlayB();
        }
    }
}
