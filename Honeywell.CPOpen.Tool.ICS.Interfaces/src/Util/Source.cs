/*
 * Database is 0, so default(Source) is Database.
 */
namespace Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util
{
    public enum Source
    {
        Database = 0,
        Controller = 1,
        Both = 2
    }
}
