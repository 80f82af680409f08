/*
 * A command labelled Delete that, while an assembly is current, passes the click to the shared
 * panel's CmdConfigDelete and otherwise does nothing.
 */
using System.Drawing;
using SpaceClaim.Api.V13;
using SpaceClaim.Api.V13.Extensibility;

namespace SCExplode
{
    public class DeleteConfigurationCommand : CommandCapsule
    {
        public DeleteConfigurationCommand() : base("SCExplode.DeleteConfigurationCommand", "Delete",
            global::SCExplode.Properties.Resources.Delete48, "Delete Selected Configuration")
        {
        }

        /// <summary>
        /// Enabling is left to SCEGlobalClass, which switches this command with the configuration
        /// group.
        /// </summary>
        protected override void OnUpdate(Command command)
        {
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            if (SCEGlobalClass.SCEAssembly == null) return;
            SCEGlobalClass.SCExplodePanel.CmdConfigDelete();
        }
    }
}
