using System;

namespace M_Model
{
    /// <summary>
    /// 商品明细
    /// </summary>
    [Serializable]
    public class M_Goods
    {
    }
}
