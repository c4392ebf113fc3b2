/*
 * FilterData is a mutable id and name pair shown in filter lists, and FilterDataComparer treats
 * two entries as equal only when both fields match.
 */
using System.Collections.Generic;

namespace Honeywell.CPOpen.Tool.ICS.Presentation.Interfaces
{
    public class FilterData
    {
        private int _id;
        private string _name;

        public FilterData(int id, string name)
        {
            _id = id;
            _name = name;
        }

        public int Id
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
            }
        }

        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        /// <summary>
        /// Anything that displays the item by its string form shows its name.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }

    public class FilterDataComparer : IEqualityComparer<FilterData>
    {
        public bool Equals(FilterData x, FilterData y)
        {
            // Names compare with ordinal, case-sensitive string.Equals, and two null names count
            // as equal.
            return x.Id == y.Id && string.Equals(x.Name, y.Name);
        }

        public int GetHashCode(FilterData obj)
        {
            // Hashing on Id alone agrees with Equals, because equal entries always share an Id.
            return obj.Id;
        }
    }
}
