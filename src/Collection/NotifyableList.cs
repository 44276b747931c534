using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Collections.ObjectModel;

namespace OpenPowerPoint.Collection
{
    /// <summary>
    /// Each listener sees an "add", "remove", "replace" or "clear" event before the change happens
    /// and can cancel it by changing NewValue in the arguments.
    /// </summary>
    public class NotifyableList<T> : ObservableCollection<T>, INotify
        where T : INotify
    {
        /// <summary>
        /// NewValue is settable so a listener can cancel the pending change in place.
        /// </summary>
        public class SProperty : EventArgs
        {
            public string Property { get; private set; }
            public object OldValue { get; private set; }
            public object NewValue { get; set; }
            public SProperty(string property, object oldValue, object newValue)
            {
                Property = property;
                OldValue = oldValue;
                NewValue = newValue;
            }
        }
        public delegate void PropertyChangedDelegate(object sender, SProperty e);
        public event NotifyableList<INotify>.PropertyChangedDelegate PropertyChanged;
        protected virtual void OnPropertyChanged(object sender, NotifyableList<INotify>.SProperty property)
        {
            // Copy to temporary variable to be thread-safe.
            NotifyableList<INotify>.PropertyChangedDelegate eventHandler = PropertyChanged;
            if (eventHandler != null)
                eventHandler(sender, property);
        }
        /// <summary>
        /// The source is copied with ToList first, and every item is subscribed so its own changes
        /// are forwarded.
        /// </summary>
        public NotifyableList(IEnumerable<T> collection) : base(collection.ToList())
        {
            foreach (T item in this)
                item.PropertyChanged += OnPropertyChanged;
        }
        public NotifyableList() { }
        /// <summary>
        /// Unhooks the items when the list is finalized.
        /// </summary>
        ~NotifyableList()
        {
            foreach (T item in this)
                item.PropertyChanged -= OnPropertyChanged;
        }
        protected override void InsertItem(int index, T item)
        {
            NotifyableList<INotify>.SProperty property = new NotifyableList<INotify>.SProperty("add", null, item);
            OnPropertyChanged(this, property);
            // A listener that sets NewValue to null cancels the insert, and the item is then never
            // subscribed.
            if (property.NewValue == null) return;
            base.InsertItem(index, item);
            item.PropertyChanged += OnPropertyChanged;
        }
        protected override void ClearItems()
        {
            NotifyableList<INotify>.SProperty property = new NotifyableList<INotify>.SProperty("clear", this.ToList(), null);
            OnPropertyChanged(this, property);
            // Clear is cancelled when a listener sets NewValue to anything non-null; OldValue
            // holds a copy of the items made before clearing.
            if (property.NewValue != null) return;
            foreach (T item in this)
                item.PropertyChanged -= OnPropertyChanged;
            base.ClearItems();
        }
        protected override void RemoveItem(int index)
        {
            NotifyableList<INotify>.SProperty property = new NotifyableList<INotify>.SProperty("remove", this[index], null);
            OnPropertyChanged(this, property);
            // Remove is cancelled in the same way, by a non-null NewValue.
            if (property.NewValue != null) return;
            this[index].PropertyChanged -= OnPropertyChanged;
            base.RemoveItem(index);
        }
        protected override void SetItem(int index, T item)
        {
            NotifyableList<INotify>.SProperty property = new NotifyableList<INotify>.SProperty("replace", this[index], item);
            OnPropertyChanged(this, property);
            // Replace is cancelled as an insert is, by setting NewValue to null; otherwise the old
            // item is unsubscribed and the new one subscribed in its place.
            if (property.NewValue == null) return;
            this[index].PropertyChanged -= OnPropertyChanged;
            base.SetItem(index, item);
            item.PropertyChanged += OnPropertyChanged;
        }

        public void AddRange(IEnumerable<T> enumerable)
        {
            foreach (var item in enumerable)
                this.Add(item);
        }

        public void InsertRange(int index, IEnumerable<T> items)
        {
            var range = items.ToList();
            // Inserting in reverse at the same index keeps the range in its original order.
            for (int i = range.Count - 1; i >= 0; i--)
                this.Insert(index, range[i]);
        }

        public void RemoveAll(Predicate<T> match)
        {
            // Matches are copied first so that removing them does not alter the sequence being
            // enumerated.
            var list = FindAll(match);
            foreach (var item in list)
                this.Remove(item);
        }
        private IEnumerable<T> FindAll(Predicate<T> match)
        {
            return this.Where(new Func<T, bool>(match)).ToList();
        }

        public void RemoveRange(int index, int count)
        {
            // Removes by position from the end of the range, so an equal item outside the range
            // stays and a cancelled remove does not shift the positions still to come.
            for (int i = index + count - 1; i >= index; i--)
                this.RemoveAt(i);
        }
    }
}
