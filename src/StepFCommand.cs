using System.Drawing;
using SpaceClaim.Api.V13;
using SpaceClaim.Api.V13.Extensibility;

namespace SCExplode
{
    public class StepFCommand : CommandCapsule
    {
        public StepFCommand() : base("SCExplode.StepFCommand", "Next",
            global::SCExplode.Properties.Resources.StepF32, "Next Configuration")
        {
        }

        /// <summary>
        /// Left empty: IsEnabled is set through SCEGlobalClass.EnablePlayFButtons.
        /// </summary>
        protected override void OnUpdate(Command command)
        {
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            // Ignored until an assembly is current, as the panel acts on it.
            if (SCEGlobalClass.SCEAssembly == null) return;
            SCEGlobalClass.SCExplodePanel.CmdStepF();
        }
    }
}
