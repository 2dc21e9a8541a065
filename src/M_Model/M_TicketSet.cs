/*
 * Keeps receipt-printing settings as serializable state: the shop name, the trailing text and a
 * list of per-payment-type items, each exposed through a plain property. The constructor gives
 * empty strings and an empty list, so a fresh instance has no null members until a setter assigns
 * one.
 */
using System.Collections.Generic;
using System;

namespace M_Model
{
    /// <summary>
    /// 打印小票设置向导
    /// </summary>
    [System.Serializable]
    public class M_TicketSet
    {

        /// <summary>
        /// 商家名称
        /// </summary>
        private string printerShopName;
        /// <summary>
        /// 尾部内容
        /// </summary>
        private string overContent;
        /// <summary>
        /// 选择支付类型
        /// </summary>
        private List<M_PayTicketSetItem> payTicketSetArray;

        /// <summary>
        /// 选择支付类型
        /// </summary>
        public List<M_PayTicketSetItem> PayTicketSetArray
        {
            get { return payTicketSetArray; }
            set { payTicketSetArray = value; }
        }
        /// <summary>
        /// 商家名称
        /// </summary>
        public string PrinterShopName
        {
            get { return printerShopName; }
            set { printerShopName = value; }
        }
        /// <summary>
        /// 尾部内容
        /// </summary>
        public string OverContent
        {
            get { return overContent; }
            set { overContent = value; }
        }
        public M_TicketSet()
        {
            printerShopName = "";
            overContent = "";
            // Because the list starts empty, callers can add items right away. Assigning through
            // PayTicketSetArray replaces this list, and null is accepted there.
            payTicketSetArray = new List<M_PayTicketSetItem>();
        }
    }
}
