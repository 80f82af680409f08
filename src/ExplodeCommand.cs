/*
 * Registers a toolbar command with an id, label, icon resource and tooltip through the
 * CommandCapsule base; both its update and execute handlers are empty, so running it performs no
 * action.
 */
using System.Drawing;
using SpaceClaim.Api.V13;
using SpaceClaim.Api.V13.Extensibility;

namespace SCExplode
{
    public class ExplodeCommand : CommandCapsule
    {
        public ExplodeCommand()
            :
            base("SCExplode.ExplodeCommand", "Explode", SCExplode.Properties.Resources.SCExplode48,
            "Explode Assembly to create Animation")
        {
        }

        protected override void OnUpdate(Command command)
        {
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
        }
    }
}
