/*
 * Pairs a moving component with a list of per-step matrices and two single matrices named previous
 * and next. All of them are plain properties with no checks, so the list stays null until a caller
 * assigns it.
 */
using System.Collections.Generic;
using SpaceClaim.Api.V13;
using SpaceClaim.Api.V13.Geometry;

namespace SCExplode
{
    /// <summary>
    /// A component that moves in a transition, with its placement for every animation step.
    /// </summary>
    class SCEMovingComponent
    {
        Component scComponent;
        List<Matrix> transFList;
        Matrix prevTransF;
        Matrix nextTransF;

        /// <summary>
        /// Only the component is set here; the matrices keep their default values until assigned.
        /// </summary>
        public SCEMovingComponent(Component _scComponent)
        {
            scComponent = _scComponent;
        }

        public Component SCComponent
        {
            get { return scComponent; }
            set { scComponent = value; }
        }

        public List<Matrix> TransFList
        {
            get { return transFList; }
            set { transFList = value; }
        }

        public Matrix PrevTransF
        {
            get { return prevTransF; }
            set { prevTransF = value; }
        }

        public Matrix NextTransF
        {
            get { return nextTransF; }
            set { nextTransF = value; }
        }
    }
}
