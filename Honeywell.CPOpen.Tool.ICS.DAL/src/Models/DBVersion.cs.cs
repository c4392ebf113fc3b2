/*
 * Holds one schema version number with its UpCode text. Version carries the SQLite.Net Unique
 * attribute, so no two rows share a version.
 */
using Honeywell.CPOpen.Tool.ICS.DAL.AttributeWrapper;
using SQLite.Net.Attributes;

namespace Honeywell.CPOpen.Tool.ICS.DAL.Models
{
    public class DBVersion
    {
        public DBVersion()
        {
        }

        [CustomNotNull]
        [UniqueAttribute]
        public int Version { get; set; }

        [CustomNotNull]
        public string UpCode { get; set; }
    }
}
