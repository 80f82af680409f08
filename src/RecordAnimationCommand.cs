/*
 * A command labelled Record that hands the click to the shared panel's CmdRecord, doing nothing
 * while no assembly is current.
 */
using System.Drawing;
using SpaceClaim.Api.V13;
using SpaceClaim.Api.V13.Extensibility;

namespace SCExplode
{
    public class RecordAnimationCommand : CommandCapsule
    {
        public RecordAnimationCommand() : base("SCExplode.RecordAnimationCommand", "Record",
            global::SCExplode.Properties.Resources.Record32, "Record Animation")
        {
        }

        /// <summary>
        /// Its enabled state is set from SCEGlobalClass through EnableRecordButton, which holds
        /// this instance.
        /// </summary>
        protected override void OnUpdate(Command command)
        {
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            if (SCEGlobalClass.SCEAssembly == null) return;
            SCEGlobalClass.SCExplodePanel.CmdRecord();
        }
    }
}
