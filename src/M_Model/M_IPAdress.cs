using System;

namespace M_Model
{
    /// <summary>当前登录的服务器列表</summary>
    [Serializable]
    public class M_IPAdress
    {
    }
}
