/*
 * Declares producing ChangedItem lists, either by comparing an old and a new value or from one
 * value alone.
 */
using Honeywell.CPOpen.Tool.ICS.DAL.Models;
using System.Collections.Generic;

namespace Honeywell.CPOpen.Tool.ICS.DAL.Interfaces
{
    public interface IEntityComparer
    {
        IList<ChangedItem> Compare<T>(T oldValue, T newValue);

        IList<ChangedItem> GetEntityValues<T>(T newValue); 

    }
}
