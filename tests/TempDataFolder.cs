/*
 * Creates a unique temp folder per use, points XDG_DATA_HOME at its data subfolder, and on Dispose
 * restores the old value and deletes the folder tree.
 */
using System;
using System.IO;

namespace Valrevio.Tests
{
    // Points the user's local data folder (XDG_DATA_HOME under Mono) at a new temporary folder.
    sealed class TempDataFolder : IDisposable
    {
        readonly string m_Root = Path.Combine(Path.GetTempPath(), "valrevio-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Read at field initialization, before the constructor overwrites it; if it was null,
        /// Dispose unsets the variable again.
        /// </summary>
        readonly string m_OldDataHome = Environment.GetEnvironmentVariable("XDG_DATA_HOME");

        public string DataDir { get; }

        public TempDataFolder()
        {
            DataDir = Path.Combine(m_Root, "data");
            Directory.CreateDirectory(DataDir);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", DataDir);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", m_OldDataHome);
            Directory.Delete(m_Root, true);
        }
    }
}
