/*
 * Lists entity kinds with implicit values counting up from Controller at 0 to InstallChecklist at
 * 18. Inserting or reordering members renumbers everything after them.
 */
namespace Honeywell.CPOpen.Interfaces.Common
{
    public enum EntityEnum : int
    {
        Controller = 0,
        Plant,
        Controlloop,
        Point,
        Calendar,
        Schedule,
        Macro,
        LogicPoints,
        Snippets,
        Project,
        BuildingManager,
        Pegasus,
        Common,
        CalendarEntryName,
        ExceptionScheduleName,
        WebServerUserList,
        WebServerFAList,
        Segment,
        InstallChecklist,
    }
}
