/*
 * Holds one ticket print setting item, a name and a selection flag, as plain get/set properties
 * with no validation.
 */
using System;

namespace M_Model
{
    /// <summary>
    /// 票据打印设置实体类
    /// </summary>
    [Serializable]
    public class M_PayTicketSetItem
    {
        /// <summary>
        /// 项目名称
        /// </summary>
        private string _name = "";
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// 是否选中
        /// </summary>
        private bool _checked=true;
        /// <summary>
        /// Defaults to true, so a newly built item counts as selected until it is cleared.
        /// </summary>
        public bool Checked
        {
            get { return _checked; }
            set { _checked = value; }
        }
    }
}
