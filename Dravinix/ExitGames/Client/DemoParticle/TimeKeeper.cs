/*
 * Signals when a periodic action is due, using Environment.TickCount milliseconds. The caller
 * checks ShouldExecute and then calls Reset.
 */
using System;

namespace ExitGames.Client.DemoParticle
{
    public class TimeKeeper
    {
        private bool shouldExecute;

        private int lastExecutionTime = Environment.TickCount;

        public TimeKeeper(int interval)
        {
            this.IsEnabled = true;
            this.Interval = interval;
        }

        public int Interval { get; set; }

        public bool IsEnabled { get; set; }

        public bool ShouldExecute
        {
            get
            {
                // With Interval 100 and Reset at tick 5000, this reads true from tick 5101.
                return this.IsEnabled && (this.shouldExecute || Environment.TickCount - this.lastExecutionTime > this.Interval);
            }

            set
            {
                this.shouldExecute = value;
            }
        }

        public void Reset()
        {
            this.shouldExecute = false;
            this.lastExecutionTime = Environment.TickCount;
        }
    }
}
