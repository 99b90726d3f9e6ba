/*
 * A List of FilterData whose three constructors, empty, with capacity and from a collection, pass
 * straight to List.
 */
using JalraNia.DataElements;
using System.Collections.Generic;

namespace selriFen.WPF_Model.ObjectLists
{
    public class FilterDatasList : List<FilterData>
    {
        public FilterDatasList()
        {
            
        }
        public FilterDatasList(int capacity) : base(capacity) { }

        public FilterDatasList(IEnumerable<FilterData> collection) : base(collection) { }
    }
}
