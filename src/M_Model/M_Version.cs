/*
 * Holds one version record: identifier, platform, compatibility version, tag, creation and update
 * times, description, location, a code field, three reserve fields and a status. Every member is a
 * string with a plain get/set property and no initializer, so each reads null until it is
 * assigned. The times and the status are kept as text and are not parsed here.
 */
namespace M_Model
{
    /// <summary>
    /// 通行助手版本信息实体
    /// </summary>
    public class M_Version
    {
        /// <summary>
        /// 表ID
        /// </summary>
        private string _ID;
        public string ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        /// <summary>
        /// 操作系统
        /// </summary>
        private string _PLAT;
        public string PLAT
        {
            get { return _PLAT; }
            set { _PLAT = value; }
        }

        /// <summary>
        /// 兼容版本
        /// </summary>
        private string _Compatibility_Version;
        /// <summary>
        /// libES或者vhmi要更新，或者是存储格式有更新时，版本跳至x.0格式
        /// </summary>
        public string Compatibility_Version
        {
            // Like TAG, this is a plain string, and nothing here checks the x.0 form described
            // above.
            get { return _Compatibility_Version; }
            set { _Compatibility_Version = value; }
        }

        /// <summary>
        /// 版本号
        /// </summary>
        private string _TAG;
        /// <summary>
        /// 小数点右侧每发布一次新版通行助手加1
        /// </summary>
        public string TAG
        {
            // Kept as text, so comparing tags as strings does not compare them numerically; for
            // example "1.10" sorts before "1.9".
            get { return _TAG; }
            set { _TAG = value; }
        }

        /// <summary>
        /// 版本创建时间
        /// </summary>
        private string _CREATE_TIME;
        /// <summary>
        /// Stored as a string, so ordering or comparing times needs parsing by the caller, and no
        /// format is enforced here.
        /// </summary>
        public string CREATE_TIME
        {
            get { return _CREATE_TIME; }
            set { _CREATE_TIME = value; }
        }

        /// <summary>
        /// 版本更新时间
        /// </summary>
        private string _UPDATE_TIME;
        public string UPDATE_TIME
        {
            get { return _UPDATE_TIME; }
            set { _UPDATE_TIME = value; }
        }

        /// <summary>
        /// 版本备注信息
        /// </summary>
        private string _DESCRIPTION;
        public string DESCRIPTION
        {
            get { return _DESCRIPTION; }
            set { _DESCRIPTION = value; }
        }

        /// <summary>
        /// 版本物理地址
        /// </summary>
        private string _URL;
        public string URL
        {
            get { return _URL; }
            set { _URL = value; }
        }

        /// <summary>
        /// 没用，可以用来放MD5
        /// </summary>
        private string _CODE;
        /// <summary>
        /// Only holds a string; nothing here computes or checks any hash placed in it.
        /// </summary>
        public string CODE
        {
            get { return _CODE; }
            set { _CODE = value; }
        }

        /// <summary>
        /// 保留字段1
        /// </summary>
        private string _RESERVE1;
        public string RESERVE1
        {
            get { return _RESERVE1; }
            set { _RESERVE1 = value; }
        }

        /// <summary>
        /// 保留字段2
        /// </summary>
        private string _RESERVE2;
        public string RESERVE2
        {
            get { return _RESERVE2; }
            set { _RESERVE2 = value; }
        }

        /// <summary>
        /// 保留字段3
        /// </summary>
        private string _RESERVE3;
        public string RESERVE3
        {
            get { return _RESERVE3; }
            set { _RESERVE3 = value; }
        }

        /// <summary>
        /// 版本状态 0为正式  非0为测试
        /// </summary>
        private string _STATUS;
        /// <summary>
        /// Because this is a string, the zero versus non-zero rule in the comment above becomes a
        /// text comparison with "0", and the class itself applies no such check.
        /// </summary>
        public string STATUS
        {
            get { return _STATUS; }
            set { _STATUS = value; }
        }
    }
}
