// Stand-in for the Multimedia.Timer library (a periodic high-resolution timer), which can't be
// had here: a System.Threading.Timer that raises Tick every Period ms, posted to the thread that
// called Start when that thread has a synchronization context (the UI thread).
using System;
using System.Threading;

namespace Multimedia
{
    public class Timer
    {
        private System.Threading.Timer timer;
        private SynchronizationContext context;
        private int period = 1;

        public int Period
        {
            get { return period; }
            set { period = value; if (timer != null) timer.Change(period, period); }
        }

        public event EventHandler Tick;

        public void Start()
        {
            context = SynchronizationContext.Current;
            if (timer == null)
                timer = new System.Threading.Timer(Fire, null, period, period);
            else
                timer.Change(period, period);
        }

        public void Stop()
        {
            if (timer != null)
                timer.Change(Timeout.Infinite, Timeout.Infinite);
        }

        private void Fire(object state)
        {
            if (context != null)
                context.Post(s => Raise(), null);
            else
                Raise();
        }

        private void Raise()
        {
            EventHandler h = Tick;
            if (h != null) h(this, EventArgs.Empty);
        }
    }
}
