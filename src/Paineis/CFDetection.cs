using System.IO;
using System.Threading;

namespace SELTEZA.Paineis
{
    /// <summary>
    /// Watches for a card: polls the machine's ready removable drives; Drive is the root of the
    /// one found, else null.
    /// </summary>
    public class CFDetection
    {
        private Timer timer;
        private volatile string drive;

        public string Drive { get { return drive; } }

        public void Run()
        {
            if (timer == null)
                timer = new Timer(Poll, null, 0, 2000);
        }

        public void Stop()
        {
            if (timer != null)
                timer.Dispose();
            timer = null;
        }

        private void Poll(object state)
        {
            string found = null;
            try
            {
                foreach (DriveInfo d in DriveInfo.GetDrives())
                    if (d.DriveType == DriveType.Removable && d.IsReady)
                    {
                        found = d.RootDirectory.FullName;
                        break;
                    }
            }
            catch (IOException) { }
            drive = found;
        }

        /// <summary>
        /// Releases the card. Stand-in for the device's eject: the editor stops using the drive,
        /// and unmounting the card is left to the system.
        /// </summary>
        public void Eject()
        {
            drive = null;
        }
    }
}
