/*
 * Holds one component's placement matrix for a configuration, a child list for subassemblies, and
 * a pending change matrix with a flag marking it for update. Every field is a plain property set
 * by callers; only UpdateTransformation combines them.
 */
using System.Collections.Generic;
using SpaceClaim.Api.V13;
using SpaceClaim.Api.V13.Geometry;

namespace SCExplode
{
    /// <summary>
    /// The placement of one component in a configuration, with its children when it is a
    /// subassembly.
    /// </summary>
    class SCEComponent
    {
        Component scComponent;
        Matrix transF;
        List<SCEComponent> componentsList;
        bool isSubAssembly;
        bool needsUpdate;
        Matrix updateDeltaTrans;

        public SCEComponent(Component _scComponent)
        {
            scComponent = _scComponent;
        }

        // TransF becomes TransF * UpdateDeltaTrans, the component's current placement.
        internal void UpdateTransformation()
        {
            // The delta is applied on the right, and matrix products are not commutative, so
            // swapping the operands can give a different placement. A second call applies the same
            // delta again, and this method leaves NeedsUpdate unchanged.
            transF = transF * updateDeltaTrans;
        }

        public Component SCComponent
        {
            get { return scComponent; }
            set { scComponent = value; }
        }

        public Matrix TransF
        {
            get { return transF; }
            set { transF = value; }
        }

        public List<SCEComponent> ComponentsList
        {
            get { return componentsList; }
            set { componentsList = value; }
        }

        public bool IsSubAssembly
        {
            get { return isSubAssembly; }
            set { isSubAssembly = value; }
        }

        public bool NeedsUpdate
        {
            get { return needsUpdate; }
            set { needsUpdate = value; }
        }

        public Matrix UpdateDeltaTrans
        {
            get { return updateDeltaTrans; }
            set { updateDeltaTrans = value; }
        }
    }
}
