/*
 * Holds the system buttons drawn on a CCSkinMain form in an array that grows on demand, with
 * _count marking how many leading slots are in use. Add, AddRange and Insert attach each button to
 * the owner by setting its OwnerForm. Add, AddRange, Insert, Remove, RemoveAt and Clear ask the
 * owner to invalidate so the buttons are redrawn. The typed public members do the work; the
 * explicit IList and ICollection members check that an object is a CmSysButton and forward to
 * them. Dispose releases the buttons currently counted, then marks the collection disposed.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;

namespace CCWin
{
    /// <summary> 
    /// CmSysButton集合类
    /// </summary>
    public class CustomSysButtonCollection : IList, ICollection, IEnumerable, IDisposable
    {
        #region 构造函数
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CustomSysButtonCollection(CCSkinMain owner)
        {
            Owner = owner;
        }
        #endregion

        #region 属性

        /// <summary>
        /// The IsDisposed flag makes this run once, so later calls return at once. With disposing
        /// true, each of the first _count buttons is disposed, and slots past the count are not
        /// visited.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void Dispose(bool disposing)
        {
            if (IsDisposed)
                return;
            if (disposing)
            {
                //清除所有前，进行单个释放操作
                if (_items != null && _items.Length > 0)
                {
                    CmSysButton temp;
                    CmSysButton[] onCanRelease = _items;
                    for (int i = 0; i < _count; i++)
                    {
                        temp = onCanRelease[i];
                        temp.Dispose();
                    }
                }
            }
            IsDisposed = true;
        }
        #endregion

        #region IDisposable 成员

        /// <summary>
        /// 释放资源入口
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            Dispose(true);
            // Cleanup has already run, so the runtime is told it need not call a finalizer for
            // this object.
            GC.SuppressFinalize(this);
        }

        #endregion

        #region 检查是否已释放
        /// <summary>
        /// 是否已经释放
        /// </summary>
        private bool IsDisposed = false;
        #endregion
        /// <summary>
        /// 元素数
        /// </summary>
        private int _count = 0;
        /// <summary>
        /// This array stays null until the first add and goes back to null on Clear, so IndexOf and
        /// CopyTo check for null before using it. Only indexes below _count hold buttons that
        /// belong to the collection.
        /// </summary>
        private CmSysButton[] _items;
        /// <summary>
        /// This is the form given to the constructor. Each button added is bound to it through
        /// OwnerForm, and it is invalidated after each add, insert, remove or clear.
        /// </summary>
        private CCSkinMain Owner;
        public int Count
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _count; }
        }
        /// <summary>
        /// Makes room for sizeToAdd more buttons. A null array starts at the larger of sizeToAdd
        /// and 4, and a full array grows to the larger of the needed size and double its length.
        /// Example: with 4 of 4 slots used, adding 1 gives max(5, 8) = 8 slots, while adding a
        /// range of 10 gives max(14, 8) = 14.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void EnsureCapacity(int sizeToAdd)
        {
            if (_items == null)
            {
                _items = new CmSysButton[Math.Max(sizeToAdd, (4))];
            }
            else if (_count + sizeToAdd > _items.Length)
            {
                CmSysButton[] newItems = new CmSysButton[Math.Max(_count + sizeToAdd, _items.Length * 2)];
                _items.CopyTo(newItems, 0);
                _items = newItems;
            }
        }

        #region 公有方法
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int IndexOf(CmSysButton item)
        {
            if (_items == null)
                return -1;
            // Only the first _count slots are searched, so unused slots past the count are never
            // matched.
            return Array.IndexOf(_items, item, 0, _count);
        }
        /// <summary>
        /// 提供外部添加元素的方法
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Add(CmSysButton item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            // Room is reserved before the duplicate check. If the button is already present, it is
            // skipped and the count stays the same.
            EnsureCapacity(1);
            //检查该元素是否已经存在，存在则不添加
            if (IndexOf(item) == -1)
            {
                //绑定控件
                item.OwnerForm = Owner;
                // The post-increment stores the button at the old count and then advances it.
                // Example: with 2 buttons, the new one lands in slot 2 and Count becomes 3.
                _items[_count++] = item;
                Owner.Invalidate();
            }
        }
        //add an array of the item to the collection
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddRange(CmSysButton[] items)
        {
            if (items == null)
                throw new ArgumentNullException("items");
            // Space for the whole array is reserved up front, so the loop writes slots without
            // growing again. Any duplicates that are skipped leave part of that space unused.
            EnsureCapacity(items.Length);
            try
            {
                foreach (CmSysButton item in items)
                {
                    // A null entry stops the loop partway. The buttons before it stay added, and
                    // the finally block still invalidates the owner.
                    if (item == null)
                        throw new ArgumentNullException("item");
                    if (IndexOf(item) == -1)
                    {
                        //绑定控件
                        item.OwnerForm = Owner;
                        _items[_count++] = item;
                    }
                }
                return;
            }
            finally
            {
                // This runs both on normal exit and when an exception is thrown, so the form is
                // repainted once for the whole range rather than once per button.
                Owner.Invalidate();
            }
        }
        //remove an existing item in the collection
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Remove(CmSysButton item)
        {
            int index = IndexOf(item);

            if (index != -1)
            {
                RemoveAt(index);
                return;
            }
        }
        //remove an existing item in the collection by its index
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RemoveAt(int index)
        {
            int i;
            // An index outside 0 to Count - 1 throws before anything is shifted or repainted.
            if (index >= 0 && index < _count)
            {
                // The count drops first, then each later button shifts one slot left over the
                // removed one. Example: removing index 1 from [A, B, C] leaves [A, C] with Count
                // 2.
                _count--;
                int Sourcecount = _count;
                for (i = index; i < Sourcecount; i++)
                {
                    _items[i] = _items[i + 1];
                }
            }
            else
            {
                throw new IndexOutOfRangeException();
            }
            Owner.Invalidate();
        }
        //remove all existing items in the collection
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Clear()
        {
            // Count reads zero at once, and the next add allocates a fresh array through
            // EnsureCapacity.
            _count = 0;
            _items = null;
            Owner.Invalidate();
        }
        //insert an new item in the specified index of the collection
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Insert(int index, CmSysButton item)
        {
            int i;
            // The index may name an existing slot or Count, which appends.
            if (index > _count || index < 0)
                throw new IndexOutOfRangeException();
            else if (item == null)
                throw new ArgumentNullException("item");
            EnsureCapacity(1);
            // EnsureCapacity has already guaranteed that slot _count exists, so starting the shift
            // there stays inside the array. Walking downward moves each button one slot right
            // before its old slot is overwritten.
            for (i = _count; i > index; i--)
            {
                _items[i] = _items[i - 1];
            }
            item.OwnerForm = Owner;
            _items[index] = item;
            _count++;
            Owner.Invalidate();
        }
        //whether the specified item falls in the collection
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Contains(CmSysButton item)
        {
            return !(IndexOf(item) == -1);
        }
        //copy the entire values into the specified array
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CopyTo(Array array, int index)
        {
            // Only the first _count buttons are copied, placed from index onward in the target. A
            // collection whose array is still null copies nothing.
            if (array == null) throw new ArgumentNullException("array");
            if (_items != null)
                Array.Copy(_items, 0, array, index, _count);
        }
        //get or set the item in the specified index of the collection
        public CmSysButton this[int index]
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (index < 0 || index >= _count)
                    throw new IndexOutOfRangeException();
                return _items[index];
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (index < 0 || index >= _count)
                    throw new IndexOutOfRangeException();
                _items[index] = value;
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        int IList.Add(object value)
        {
            if (!(value is CmSysButton))
                throw new ArgumentException("要添加的菜单不是一个MenuItem");
            Add((CmSysButton)value);
            // The index is looked up after adding, so for a button already in the collection this
            // returns that button's existing position.
            return IndexOf((CmSysButton)value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void IList.Clear()
        {
            Clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        bool IList.Contains(object value)
        {
            if (!(value is CmSysButton))
                throw new ArgumentException("要查询的菜单不是一个MenuItem");
            return Contains((CmSysButton)value);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        int IList.IndexOf(object value)
        {
            if (!(value is CmSysButton))
                throw new ArgumentException("要查询的菜单不是一个MenuItem");
            return IndexOf((CmSysButton)value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void IList.Insert(int index, object value)
        {
            if (!(value is CmSysButton))
                throw new ArgumentException("要插入的菜单不是一个MenuItem");
            Insert(index, (CmSysButton)value);
        }

        bool IList.IsFixedSize
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return false; }
        }

        bool IList.IsReadOnly
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return false; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void IList.Remove(object value)
        {
            if (!(value is CmSysButton))
                throw new ArgumentException("要移除的菜单不是一个MenuItem");
            Remove((CmSysButton)value);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void IList.RemoveAt(int index)
        {
            RemoveAt(index);
        }
        object IList.this[int index]
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this[index];
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (!(value is CmSysButton))
                    throw new ArgumentException("要插入的菜单不是一个MenuItem");
                this[index] = (CmSysButton)value;
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void ICollection.CopyTo(Array array, int index)
        {
            CopyTo(array, index);
        }

        int ICollection.Count
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _count; }
        }

        bool ICollection.IsSynchronized
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return true; }
        }

        object ICollection.SyncRoot
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this; }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        IEnumerator IEnumerable.GetEnumerator()
        {
            // The count is read once when enumeration starts, so the loop runs that many times
            // even if buttons are added later. Each slot is read from the array at the moment its
            // item is yielded.
            int count = _count;
            for (int index = 0; index < count; index++)
            {
                yield return _items[index];
            }
        }


        #endregion
    }
}
