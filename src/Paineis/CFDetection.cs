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
                // The mount table is read once for the whole pass.
                string[] mounts = File.Exists("/proc/mounts") ? File.ReadAllLines("/proc/mounts") : new string[0];
                foreach (DriveInfo d in DriveInfo.GetDrives())
                    if ((d.DriveType == DriveType.Removable || RemovableOnLinux(d, mounts)) && d.IsReady)
                    {
                        found = d.RootDirectory.FullName;
                        break;
                    }
            }
            catch (IOException) { }
            drive = found;
        }

        /// <summary>
        /// Mono on Linux reports no drive as Removable: there a mounted drive counts when the
        /// system marks its block device removable (/sys/block/&lt;device&gt;/removable is 1, the
        /// device taken from the mount table's lines; a partition's is its disk's).
        /// </summary>
        private static bool RemovableOnLinux(DriveInfo d, string[] mounts)
        {
            foreach (string line in mounts)
            {
                string[] f = line.Split(' ');
                if (f.Length < 2 || f[1].Replace("\\040", " ") != d.Name)
                    continue;
                string dev = Path.GetFileName(f[0]);
                foreach (string disk in Directory.GetDirectories("/sys/block"))
                    if (Path.GetFileName(disk) == dev || Directory.Exists(Path.Combine(disk, dev)))
                        return File.ReadAllText(Path.Combine(disk, "removable")).Trim() == "1";
            }
            return false;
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
