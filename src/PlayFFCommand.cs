/*
 * A command labelled Final that forwards the click to the shared panel's CmdPlayFF, doing nothing
 * while no assembly is current.
 */
using System.Drawing;
using SpaceClaim.Api.V13;
using SpaceClaim.Api.V13.Extensibility;

namespace SCExplode
{
    public class PlayFFCommand : CommandCapsule
    {
        public PlayFFCommand() : base("SCExplode.PlayFFCommand", "Final",
            global::SCExplode.Properties.Resources.PlayFF32, "Final Configuration")
        {
        }

        /// <summary>
        /// SCEGlobalClass enables it together with the other forward playback commands.
        /// </summary>
        protected override void OnUpdate(Command command)
        {
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            if (SCEGlobalClass.SCEAssembly == null) return;
            SCEGlobalClass.SCExplodePanel.CmdPlayFF();
        }
    }
}
