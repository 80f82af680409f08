/*
 * A command labelled Lines that, while an assembly is current, hands the click to the shared
 * panel's CmdExplodedLines and otherwise does nothing.
 */
using System.Drawing;
using SpaceClaim.Api.V13;
using SpaceClaim.Api.V13.Extensibility;

namespace SCExplode
{
    public class ExplodedLinesCommand : CommandCapsule
    {
        public ExplodedLinesCommand() : base("SCExplode.ExplodedLinesCommand", "Lines",
            global::SCExplode.Properties.Resources.ExplodedLines48, "Create Exploded Lines")
        {
        }

        /// <summary>
        /// SCEGlobalClass enables this command together with the rest of the configuration group.
        /// </summary>
        protected override void OnUpdate(Command command)
        {
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            if (SCEGlobalClass.SCEAssembly == null) return;
            SCEGlobalClass.SCExplodePanel.CmdExplodedLines();
        }
    }
}
