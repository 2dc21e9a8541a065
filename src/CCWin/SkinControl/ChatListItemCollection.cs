using System;

using System.Collections;

namespace CCWin.SkinControl
{
    /// <summary>
    /// 聊天上下文ListBox的Item集合类型
    /// </summary>
    public class ChatListItemCollection : IList, ICollection {

        private int _count;

        private ChatListItem[] _values;

        private ChatListBox _owner;

        public int Count {
            get { return _count; }
        }

        /// <summary>
        /// Creates a new instance of the ChatListItemCollection class.
        /// </summary>
        public ChatListItemCollection(ChatListBox owner) {

            _owner = owner;
        }


        /// <summary>
        /// Ensure there is room for the given number of additional items in the collection.
        /// </summary>
        /// <param name="a"></param>
        private void EnsureSpace(int a) {

            ChatListItem[] next;

            // First time
            //
            if (_values == null) {

                // By default, we allocate a capacity of 4 for the collection. We do not want
                // to allocate extra for 'a', since if we are going to increase the capacity again later we
                // might find _count to be greater in which capacity for allocation will be computed based on _count
                //
                _values = new ChatListItem[Math.Max(a, 4)];
                return;
            }

            // Expand the capacity if needed by double it.
            //
            if ((_count + a) > _values.Length) {

                // Allocate more memory
                //
                next = new ChatListItem[Math.Max(_count + a, _values.Length * 2)];

                // Copy the items
                //
                _values.CopyTo(next, 0);
                _values = next;
            }
        }


        /// <summary>
        /// Return the index of item in the collection. 
        /// </summary>
        /// <param name="item"></param>
        public int IndexOf(ChatListItem item) {

            // The array is null until the first add and again after Clear.
            if (_values == null) {

                return -1;
            }

            // The search covers only the first _count slots, because RemoveAt leaves the old last
            // reference in the slot just past _count.
            return Array.IndexOf(_values, item, 0, _count);
        }

        /// <summary>
        /// Add the given item to the end of collection only if the given item does not already exist in
        /// the collection.
        /// </summary>
        /// <param name="item"></param>
        public void Add(ChatListItem item) {
            if (item == null) {

                throw new System.ArgumentNullException("错误！集合不能为空！");
            }

            // Determine if the given item already exists in the collection. If yes, then do not
            // add it.
            //
            EnsureSpace(1);
            if (-1 == IndexOf(item)) {

                _values[_count++] = item;
                item.OwnerChatListBox = _owner;
                _owner.Invalidate();
            }
        }

        /// <summary>
        /// <para>Add the given items to the end of the collection, skipping those that already exist in
        /// the collection.</para>
        /// </summary>
        /// <param name="items"></param>
        public void AddRange(ChatListItem[] items) {

            if (items != null) {

                // Room for the whole array is reserved before the loop, even if some entries turn
                // out to be duplicates, so the writes below never need to grow the array partway
                // through. For example, with 3 items, capacity 4 and 5 new items, capacity becomes
                // max(8, 8) = 8.
                EnsureSpace(items.Length);
                // If a null entry throws partway, the items before it stay added and the finally
                // block still redraws the owner.
                try {

                    foreach (ChatListItem a in items) {

                        if (a == null) {

                            throw new System.ArgumentNullException("错误！集合不能为空！");
                        }

                        if (-1 == IndexOf(a)) {

                            _values[_count++] = a;
                            a.OwnerChatListBox = _owner;
                        }
                    }
                }
                finally {

                    _owner.Invalidate();

                }
            }
            else {

                throw new System.ArgumentNullException("items");
            }
        }

        /// <summary>
        /// Determine if the list contains a given item. If yes, then remove the given item from the list
        /// by reducing the count of the list by 1.
        /// </summary>
        /// <param name="item"></param>
        public void Remove(ChatListItem item) {

            int index;
            index = IndexOf(item);

            if (-1 != index) {

                RemoveAt(index);
            }
        }

        /// <summary>
        /// <para>Remove the item at the given valid index, and shift all the items on the right
        /// of the given index to the left by one.</para>
        /// </summary>
        /// <param name="index"></param>
        public void RemoveAt(int index) {

            int i = 0;
            int count = 0;

            // Make sure that the index is within range
            //
            if (index < 0 || index >= _count) {

                throw new System.IndexOutOfRangeException("索引超出范围！");
            }

            // Move the items after the given index to the left
            //
            count = _count;

            // Each item after index moves one slot left. The last slot keeps its old reference but
            // now lies outside _count.
            for (i = index; i < count - 1; ++i) {

                _values[i] = _values[i + 1];
            }

            --_count;
            _owner.Invalidate();
        }




        /// <summary>
        /// Remove all items from the collection.
        /// </summary>
        public void Clear() {
            _count = 0;
            // Dropping the array means the next add allocates a fresh array of at least 4 slots.
            _values = null;
            _owner.Invalidate();
        }

        /// <summary>
        /// Insert the given item before the position of the given index.
        /// </summary>
        /// <param name="index"></param>
        /// <param name="item"></param>
        public void Insert(int index, ChatListItem item) {
            int i = 0;

            // Make sure the index is within range
            //
            if (index < 0 || index > _count) {

                throw new System.IndexOutOfRangeException("索引超出范围！");
            }

            // Check if item is valid
            //
            if (item == null) {

                throw new System.ArgumentNullException("错误！集合不能为空！");
            }

            EnsureSpace(1);

            // Move the items from the given index on to the right one by one.
            //
            for (i = _count; i > index; --i) {

                // Move one to the right
                //
                _values[i] = _values[i - 1];
            }

            // There is no duplicate check here, unlike Add, so the same item can be present twice.
            item.OwnerChatListBox = _owner;

            // Assign the value at the empty slot
            //
            _values[index] = item;

            ++_count;
            _owner.Invalidate();
        }

        /// <summary>
        /// Determine if the given item exists in the collection.
        /// </summary>
        /// <param name="item"></param>
        public bool Contains(ChatListItem item) {

            return IndexOf(item) != -1;
        }

        /// <summary>
        /// Copy the items of the collection to the given array, starting at the given index.
        /// </summary>
        /// <param name="array"></param>
        /// <param name="index"></param>
        public void CopyTo(Array array, int index) {
            if (array == null) {

                throw new System.ArgumentNullException("array");
            }

            if (_values != null) {

                // Only the first _count slots are copied. A collection that has never been filled
                // copies nothing.
                Array.Copy(_values, 0, array, index, _count);
            }
        }

        public ChatListItem this[int index] {
            // Perform a bound check and return the value at the given index. If index is out of range,
            // throw an IndexOutOfRangeException.
            //
            get {

                if (index < 0 || index >= _count) {

                    throw new System.IndexOutOfRangeException("索引超出范围！");
                }

                return _values[index];
            }

            // Set the value at the given valid index.
            //
            set {

                if (index < 0 || index >= _count) {

                    throw new System.IndexOutOfRangeException("索引超出范围！");
                }

                _values[index] = value;
            }
        }

        int IList.Add(object value) {
            if (!(value is ChatListItem)) {
                throw new ArgumentException("错误！集合不能为空！");
            }
            Add((ChatListItem)value);
            // If the item was already present, Add skips it and this returns the position it
            // already had.
            return IndexOf((ChatListItem)value);
        }

        void IList.Clear() {
            Clear();
        }

        bool IList.Contains(object value) {
            if (!(value is ChatListItem)) {
                throw new ArgumentException("错误！集合不能为空！");
            }
            return Contains((ChatListItem)value);
        }

        int IList.IndexOf(object value) {
            if (!(value is ChatListItem)) {
                throw new ArgumentException("错误！集合不能为空！");
            }
            return IndexOf((ChatListItem)value);
        }

        void IList.Insert(int index, object value) {
            if (!(value is ChatListItem)) {
                throw new ArgumentException("错误！集合不能为空！");
            }
            Insert(index, (ChatListItem)value);
        }

        bool IList.IsFixedSize {
            get { return false; }
        }

        bool IList.IsReadOnly {
            get { return false; }
        }

        void IList.Remove(object value) {
            if (!(value is ChatListItem)) {
                throw new ArgumentException("错误！集合不能为空！");
            }
            Remove((ChatListItem)value);
        }

        void IList.RemoveAt(int index) {
            RemoveAt(index);
        }

        object IList.this[int index] {
            get { return (this[index]); }
            set {
                if (!(value is ChatListItem)) {
                    throw new ArgumentException("错误！集合不能为空！");
                }
                this[index] = (ChatListItem)value;
            }
        }

        void ICollection.CopyTo(Array array, int index) {
            CopyTo(array, index);
        }

        int ICollection.Count {
            get { return _count; }
        }

        bool ICollection.IsSynchronized {
            get { return true; }
        }

        object ICollection.SyncRoot {
            get { return this; }
        }

        IEnumerator IEnumerable.GetEnumerator() {
            // The count is read once, on the first MoveNext, so items added after enumeration
            // starts are not visited.
            int snapshotCount = _count;
            for (int index = 0; index < snapshotCount; index++) {
                yield return _values[index];
            }
        }
    }



}
