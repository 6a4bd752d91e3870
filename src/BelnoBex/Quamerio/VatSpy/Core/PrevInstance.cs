using System;
using System.IO;
using System.Windows.Forms;

namespace BelnoBex.Quamerio.VatSpy.Core
{
    /// <summary>
    /// The first copy of the program locks a file in the temp folder and holds the lock until it
    /// ends. A locked file region excludes other processes under Mono as well as on Windows,
    /// where a named mutex, FileShare.None or the process list would not under Mono.
    /// </summary>
    static class PrevInstance
    {
        // Kept open, and so locked, for the life of the process.
        private static FileStream mLockFile;

        public static bool Exists()
        {
            string path = Path.Combine(Path.GetTempPath(), Application.ProductName + "-" + Environment.UserName + ".lock");
            var stream = new FileStream(path, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);

            try
            {
                stream.Lock(0, 1);
            }
            catch (IOException)
            {
                // Another copy holds the lock.
                stream.Dispose();
                return true;
            }

            mLockFile = stream;
            return false;
        }
    }
}
