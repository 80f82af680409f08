using System.ComponentModel;

namespace SCExplode
{
    /// <summary>
    /// Animation settings, edited in the panel's property grid.
    /// </summary>
    class SCESettings
    {
        int no_Of_Steps = 10;
        double transition_Time_Lag = 0.5;

        [Description("Number of animation steps in each transition")]
        public int No_Of_Steps
        {
            get { return no_Of_Steps; }
            set { no_Of_Steps = value; }
        }

        [Description("Pause between two transitions, in seconds")]
        public double Transition_Time_Lag
        {
            get { return transition_Time_Lag; }
            set { transition_Time_Lag = value; }
        }

        // Each transition plays in one second, so the timer ticks once a step.
        public int GetTimeInterval()
        {
            return 1000 / no_Of_Steps;
        }
    }
}
