// Stand-in for Belvovex.Common.RestrictedCollection<T> of the maker's shared library (not shipped):
// an observable collection that holds at most the number of items given to its constructor;
// an item added to a full collection is not taken.
using System.Collections.ObjectModel;

namespace Belvovex.Common
{
    public class RestrictedCollection<T> : ObservableCollection<T>
    {
        public RestrictedCollection(int maxCount)
        {
            MaxCount = maxCount;
        }

        public int MaxCount { get; }

        protected override void InsertItem(int index, T item)
        {
            if (Count >= MaxCount)
                return;
            base.InsertItem(index, item);
        }
    }
}
