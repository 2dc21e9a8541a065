using System;

namespace M_Model
{
    /// <summary>临时商品</summary>
    [Serializable]
    public class M_GoodManage
    {
    }
}
