/*
 * Carries the details of a failed snapshot refresh: an error type plus, depending on the
 * constructor chosen, a message, the server involved and a last-updated time. Any field the chosen
 * constructor leaves out keeps its default, which is null for the strings and DateTime.MinValue
 * for LastUpdated.
 */
using System;

namespace BelnoBex.Quamerio.VatSpy.Snapshots
{
    public class SnapshotRefreshErrorArgs
    {
        public SnapshotRefreshErrorType Type;
        public String Message;
        public String Server;
        public DateTime LastUpdated;

        public SnapshotRefreshErrorArgs(SnapshotRefreshErrorType type)
        {
            Type = type;
        }

        /// <summary>
        /// The two-string overload takes the message first and then the server, while the DateTime
        /// overload below takes only the server.
        /// </summary>
        public SnapshotRefreshErrorArgs(SnapshotRefreshErrorType type, String message, String server)
        {
            Type = type;
            Message = message;
            Server = server;
        }

        public SnapshotRefreshErrorArgs(SnapshotRefreshErrorType type, String server, DateTime lastUpdated)
        {
            Type = type;
            Server = server;
            LastUpdated = lastUpdated;
        }

        public SnapshotRefreshErrorArgs(SnapshotRefreshErrorType type, String message, String server, DateTime lastUpdated)
        {
            Type = type;
            Message = message;
            Server = server;
            LastUpdated = lastUpdated;
        }
    }
}
