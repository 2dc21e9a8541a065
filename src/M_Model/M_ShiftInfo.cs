/*
 * Describes one shift: its index, name, a person's real name, and a start time with an optional
 * end time.
 */
using System;

namespace M_Model
{
    /// <summary>
    /// 班次实体类
    /// </summary>
    [Serializable]
    public class M_ShiftInfo
    {
        /// <summary>
        /// 班次序号
        /// </summary>
        private int _Index;
        public int Index
        {
            get { return _Index; }
            set { _Index = value; }
        }

        /// <summary>
        /// 班次名称
        /// </summary>
        private string _Name;
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        private string _RealName;
        public string RealName
        {
            get { return _RealName; }
            set { _RealName = value; }
        }


        /// <summary>
        /// 开始时间
        /// </summary>
        private DateTime _StartTime = DateTime.Now;
        /// <summary>
        /// The backing field is set to DateTime.Now when the object is built, so an unset start
        /// time holds the construction time, not the default DateTime.
        /// </summary>
        public DateTime StartTime
        {
            get { return _StartTime; }
            set { _StartTime = value; }
        }

        /// <summary>
        /// 结束时间
        /// </summary>
        private DateTime? _EndTime;
        /// <summary>
        /// Nullable, so a shift with no end time yet holds null, and callers must check HasValue
        /// before reading the time.
        /// </summary>
        public DateTime? EndTime
        {
            get { return _EndTime; }
            set { _EndTime = value; }
        }
    }
}
