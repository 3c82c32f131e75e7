/*
 * Extends ObservableCollection so that a batch of additions or index replacements goes straight
 * into the underlying Items list, which raises no per-item events. After the batch, one Count
 * change, one indexer change and one Reset collection change are raised for the whole batch, so
 * bound views refresh once.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

namespace Braretix.XpressCompanion.Core.Helpers
{
    public class BatchableObservableCollection<T> : ObservableCollection<T>
    {
        public BatchableObservableCollection() : base()
        {
        }

        public BatchableObservableCollection(IEnumerable<T> enumerable) : base(enumerable)
        {
        }

        public BatchableObservableCollection(List<T> list) : base(list)
        {
        }

        /// <summary>
        /// Appends in enumeration order and raises a Reset even when the enumerable is empty; for
        /// example, adding three items to a list of two gives five items and one Reset instead of
        /// three Add events.
        /// </summary>
        public void AddRange(IEnumerable<T> enumerable)
        {
            foreach (T item in enumerable)
                Items.Add(item);

            OnPropertyChanged(new PropertyChangedEventArgs("Count"));
            OnPropertyChanged(new PropertyChangedEventArgs("Items[]"));
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        /// <summary>
        /// Overwrites the position given by each key with its value, so keys must be existing
        /// indexes from 0 to Count-1 or the list indexer throws; nothing is inserted, so Count
        /// stays the same.
        /// </summary>
        public void ReplaceRange(Dictionary<int, T> replacementIndexDictionary)
        {
            foreach (var replacementIndex in replacementIndexDictionary.Keys)
                Items[replacementIndex] = replacementIndexDictionary[replacementIndex];

            OnPropertyChanged(new PropertyChangedEventArgs("Count"));
            OnPropertyChanged(new PropertyChangedEventArgs("Items[]"));
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        public void RemoveRange(IEnumerable<int> indexesToRemove)
        {
            OnPropertyChanged(new PropertyChangedEventArgs("Count"));
            OnPropertyChanged(new PropertyChangedEventArgs("Items[]"));
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }
    }
}
