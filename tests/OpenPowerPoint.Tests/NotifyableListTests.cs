/*
 * Exercises NotifyableList through a minimal INotify item whose Raise method fires that item's own
 * PropertyChanged event. The tests subscribe to the list's PropertyChanged and check the notices
 * named add, remove, replace and clear. They check that each notice fires before the list changes,
 * and that a listener can stop a change by writing NewValue. They also check that the list relays
 * an item's own events only while that item is in it. Names reads the list back in enumeration
 * order, so contents can be compared as strings.
 */
using System.Collections.Generic;
using OpenPowerPoint.Collection;
using Xunit;
using SProperty = OpenPowerPoint.Collection.NotifyableList<OpenPowerPoint.Collection.INotify>.SProperty;

namespace OpenPowerPoint.Tests
{
    public class NotifyableListTests
    {
        /// <summary>
        /// The smallest INotify an item can be; the tests only need to fire its event on demand and
        /// tell items apart by Name.
        /// </summary>
        class Item : INotify
        {
            public string Name;
            public Item(string name) { Name = name; }
            public event NotifyableList<INotify>.PropertyChangedDelegate PropertyChanged;
            public void Raise(string property)
            {
                // The sender is the item itself, so the forwarding tests can tell which item an
                // event relayed by the list came from.
                PropertyChanged?.Invoke(this, new SProperty(property, null, Name));
            }
        }

        static List<string> Names(NotifyableList<Item> list)
        {
            var names = new List<string>();
            foreach (var item in list)
                names.Add(item.Name);
            return names;
        }

        [Fact]
        public void NoticesComeBeforeEachChange()
        {
            var list = new NotifyableList<Item>();
            var a = new Item("a");
            var seen = new List<string>();
            list.PropertyChanged += (sender, e) =>
            {
                Assert.Same(list, sender);
                // Appending Count shows whether the list had changed yet when the notice fired;
                // "add0" means the notice came while the list was still empty.
                seen.Add(e.Property + list.Count);
                if (e.Property == "add") Assert.Same(a, e.NewValue);
                if (e.Property == "remove") Assert.Same(a, e.OldValue);
                // A clear notice hands the whole previous contents over as OldValue.
                if (e.Property == "clear") Assert.Equal(new[] { a }, (IEnumerable<Item>)e.OldValue);
            };

            list.Add(a);
            list.Remove(a);
            list.Add(a);
            list.Clear();

            // Each count is the size before the operation: add at 0, remove at 1, add again at 0,
            // clear at 1.
            Assert.Equal(new[] { "add0", "remove1", "add0", "clear1" }, seen);
            Assert.Empty(list);
        }

        [Fact]
        public void ListenersCancelThroughNewValue()
        {
            var list = new NotifyableList<Item>(new[] { new Item("a") });
            var cancelled = new Item("b");
            // Null is written for add and replace, and "keep" for everything else; the contents
            // check below shows that the add, the replace, RemoveAt and Clear were all stopped
            // this way.
            list.PropertyChanged += (sender, e) => e.NewValue = e.Property == "add" || e.Property == "replace" ? null : "keep";

            list.Add(cancelled);
            list[0] = cancelled;
            list.RemoveAt(0);
            list.Clear();

            Assert.Equal(new[] { "a" }, Names(list));
            var forwarded = 0;
            list.PropertyChanged += (sender, e) => forwarded++;
            // The cancelled item never entered the list, so the list does not relay its events and
            // the counter stays at zero.
            cancelled.Raise("Name");
            Assert.Equal(0, forwarded);
        }

        [Fact]
        public void ItemEventsAreForwardedWhileTheItemIsListed()
        {
            var a = new Item("a");
            var b = new Item("b");
            var list = new NotifyableList<Item>(new[] { a });
            list.Add(b);
            var forwarded = new List<object>();
            // Only "Name" events are recorded, so the list's own add notice for b is left out; the
            // sender of a relayed event is the item, not the list.
            list.PropertyChanged += (sender, e) => { if (e.Property == "Name") forwarded.Add(sender); };

            a.Raise("Name");
            b.Raise("Name");
            list.Remove(a);
            a.Raise("Name");
            list.Clear();
            b.Raise("Name");

            // The raise from a after Remove and the raise from b after Clear are both dropped.
            Assert.Equal(new object[] { a, b }, forwarded);
        }

        [Fact]
        public void ReplacingAnItemIsNoticedAndMovesTheForwarding()
        {
            var a = new Item("a");
            var b = new Item("b");
            var list = new NotifyableList<Item>(new[] { a });
            var seen = new List<string>();
            list.PropertyChanged += (sender, e) => seen.Add(e.Property == "replace"
                ? "replace " + ((Item)e.OldValue).Name + " by " + ((Item)e.NewValue).Name
                : e.Property + " from " + ((Item)sender).Name);

            list[0] = b;
            a.Raise("Name");
            b.Raise("Name");

            // After the replace, events from a are no longer relayed, while events from b are.
            Assert.Equal(new[] { "replace a by b", "Name from b" }, seen);
            Assert.Same(b, list[0]);
        }

        [Fact]
        public void RangeOperations()
        {
            var list = new NotifyableList<Item>(new[] { new Item("a"), new Item("e") });

            // The three items go in at index 1 in the order given, ahead of e.
            list.InsertRange(1, new[] { new Item("b"), new Item("c"), new Item("d") });
            Assert.Equal(new[] { "a", "b", "c", "d", "e" }, Names(list));

            list.RemoveRange(1, 2);
            Assert.Equal(new[] { "a", "d", "e" }, Names(list));

            // Every item the predicate matches is removed, so only d is left.
            list.RemoveAll(x => x.Name != "d");
            Assert.Equal(new[] { "d" }, Names(list));
        }
    }
}
