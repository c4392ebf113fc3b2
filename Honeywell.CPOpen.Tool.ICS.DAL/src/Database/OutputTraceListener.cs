/*
 * Receives SQLite.Net trace messages and discards them without output.
 */
using SQLite.Net;
using SQLite.Net.Interop;

namespace Honeywell.CPOpen.Tool.ICS.DAL.Database
{
    public class OutputTraceListener : ITraceListener
    {
        public void Receive(string message)
        {
        }
    }
}
