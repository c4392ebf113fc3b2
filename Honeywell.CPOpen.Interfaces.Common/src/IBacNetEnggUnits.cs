/*
 * Converts between numeric engineering-unit IDs and their text forms, in both directions.
 */
namespace Honeywell.CPOpen.Interfaces.Common
{
    public interface  IBacNetEnggUnits
    {
        string GetEnggUnit(int unitID);

        int GetUnitID(string strEnggUnit);
    }
}
