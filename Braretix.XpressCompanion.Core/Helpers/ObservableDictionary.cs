using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;

namespace Braretix.XpressCompanion.Core.Helpers
{
    /// <summary>
    /// A dictionary that tells bindings when its content changes; a missing key reads as the
    /// default value, so a field without an error binds to nothing.
    /// </summary>
    public class ObservableDictionary<TKey, TValue> : INotifyCollectionChanged, INotifyPropertyChanged
    {
        private readonly Dictionary<TKey, TValue> m_Dictionary = new Dictionary<TKey, TValue>();

        public event NotifyCollectionChangedEventHandler CollectionChanged;
        public event PropertyChangedEventHandler PropertyChanged;

        public TValue this[TKey key]
        {
            get
            {
                TValue value;
                m_Dictionary.TryGetValue(key, out value);
                return value;
            }
            set
            {
                m_Dictionary[key] = value;
                OnChanged();
            }
        }

        public bool ContainsKey(TKey key)
        {
            return m_Dictionary.ContainsKey(key);
        }

        public void Clear()
        {
            m_Dictionary.Clear();
            OnChanged();
        }

        private void OnChanged()
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Item[]"));
            CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }
    }
}
