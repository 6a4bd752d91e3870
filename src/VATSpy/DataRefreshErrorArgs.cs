using System;

namespace VATSpy
{
    /// <summary>
    /// Fields a constructor does not take keep their defaults: Message and Server stay null, and
    /// LastUpdated stays DateTime.MinValue.
    /// </summary>
    public class DataRefreshErrorArgs
    {
        public DataRefreshErrorType Type;
        public String Message;
        public DataServer Server;
        public DateTime LastUpdated;

        public DataRefreshErrorArgs(DataRefreshErrorType type)
        {
            Type = type;
        }

        public DataRefreshErrorArgs(DataRefreshErrorType type, String message, DataServer server)
        {
            Type = type;
            Message = message;
            Server = server;
        }

        public DataRefreshErrorArgs(DataRefreshErrorType type, DataServer server, DateTime lastUpdated)
        {
            Type = type;
            Server = server;
            LastUpdated = lastUpdated;
        }

        public DataRefreshErrorArgs(DataRefreshErrorType type, String message, DataServer server, DateTime lastUpdated)
        {
            Type = type;
            Message = message;
            Server = server;
            LastUpdated = lastUpdated;
        }
    }
}
