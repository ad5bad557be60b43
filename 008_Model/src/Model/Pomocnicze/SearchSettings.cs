using System;
using System.Collections.Generic;
using Model.Obiekty;

namespace Model.Pomocnicze
{
    /// <summary>
    /// The filters of a node search, each option with its value: text for byID (short name),
    /// byName, bySn, byPhrase and byType (node type number); DateTime[2] (from, to) for byAddDate
    /// and byTestDate; List&lt;int&gt; of states for byState; List&lt;ContactPerson&gt; for
    /// byContactPersons; days ahead/behind for Upcoming and Expired.
    /// </summary>
    public class SearchSettings
    {
        public enum searchOption
        {
            byID,
            byName,
            byPhrase,
            bySn,
            byState,
            byType,
            byAddDate,
            byTestDate,
            byContactPersons,
            Expired,
            Upcoming
        }

        private readonly Dictionary<searchOption, object> _filters;

        public SearchSettings(Dictionary<searchOption, object> filters)
        {
            _filters = filters ?? new Dictionary<searchOption, object>();
        }

        /// <summary>Search through an indexed column (short name) instead of filtering the whole tree.</summary>
        public bool UseDirectSearch { get; set; }

        public int filtersCount
        {
            get { return _filters.Count; }
        }

        public IEnumerable<searchOption> UsedFilters
        {
            get { return _filters.Keys; }
        }

        public bool ContainsFilter(searchOption option)
        {
            return _filters.ContainsKey(option);
        }

        /// <summary>The filter's value, or null when the filter is not used.</summary>
        public object getValue(searchOption option)
        {
            object value;
            return _filters.TryGetValue(option, out value) ? value : null;
        }

        /// <summary>The filter's value as text, or null when the filter is not used.</summary>
        public string getTextValue(searchOption option)
        {
            object value = getValue(option);
            return value != null ? value.ToString() : null;
        }

        /// <summary>The (from, to) pair of a date filter, or null when it is not used.</summary>
        public object getDateValues(searchOption option)
        {
            return getValue(option) as DateTime[];
        }

        /// <summary>The list of states of byState, or null when it is not used.</summary>
        public object getStateValues()
        {
            return getValue(searchOption.byState) as List<int>;
        }

        public List<ContactPerson> getPersonList()
        {
            return getValue(searchOption.byContactPersons) as List<ContactPerson>;
        }
    }
}
