/*
 * Carries one person's login name, role name, password and real name as plain get/set properties
 * with no checks.
 */
using System;

namespace M_Model
{
    /// <summary>
    /// 人员的实体类
    /// </summary>
    [Serializable]
    public class M_People
    {
        /// <summary>
        /// Starts as an empty string, so reading UserName on a new instance never returns null.
        /// </summary>
        private string _UserName = "";
        /// <summary>
        /// 用户名称即登录验证用户名
        /// </summary>
        public string UserName
        {
            get { return _UserName; }
            set { _UserName = value; }
        }

        private string _RollName = "";
        /// <summary>
        /// 权限角色
        /// </summary>
        public string RollName
        {
            get { return _RollName; }
            set { _RollName = value; }
        }

        private string _Pwd = "";
        /// <summary>
        /// 登录密码
        /// </summary>
        public string Pwd
        {
            get { return _Pwd; }
            set { _Pwd = value; }
        }

        /// <summary>
        /// Unlike the other three fields, this one has no initializer, so RealName is null rather
        /// than an empty string until it is set.
        /// </summary>
        private string _RealName;
        /// <summary>
        /// 真实姓名
        /// </summary>
        public string RealName
        {
            get { return _RealName; }
            set { _RealName = value; }
        }
    }
}
