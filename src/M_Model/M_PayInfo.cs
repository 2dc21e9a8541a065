/*
 * Holds one payment record as plain serializable state: amount, payment code, payer name, order
 * and refund numbers, operator, file name, goods lines and three amounts kept as text. Every
 * property except PayType is a direct get and set over its field. PayType has no field and is
 * worked out from PayName on each read, so it follows any later change to PayName. The constructor
 * fills the amount and four strings so that PayType can be read on a new instance without setting
 * anything first.
 */
using System;
using System.Collections.Generic;

namespace M_Model
{
    /// <summary>
    /// 支付状态对象
    /// </summary>
    [System.Serializable]
    public class M_PayInfo
    {
        /// <summary>
        /// 付款金额
        /// </summary>
        private decimal money;
        /// <summary>
        /// 付款码
        /// </summary>
        private string payCode;
        /// <summary>
        /// 付款名字
        /// </summary>
        private string payName;
        /// <summary>
        /// 文件名
        /// </summary>
        private string fileName;
        /// <summary>
        /// 订单编号
        /// </summary>
        private string orderNumber;

        /// <summary>
        /// 操作人
        /// </summary>
        private string operatorName;
        /// <summary>
        /// 退款单编号
        /// </summary>
        private string returnNumber;
        /// <summary>
        /// 退款单编号
        /// </summary>
        public string ReturnNumber
        {
            get { return returnNumber; }
            set { returnNumber = value; }
        }


        /// <summary>
        /// 操作人
        /// </summary>
        public string OperatorName
        {
            get { return operatorName; }
            set { operatorName = value; }
        }

        /// <summary>
        /// 订单编号
        /// </summary>
        public string OrderNumber
        {
            get { return orderNumber; }
            set { orderNumber = value; }
        }
        /// <summary>
        /// 文件名
        /// </summary>
        public string FileName
        {
            get { return fileName; }
            set { fileName = value; }
        }
        /// <summary>
        /// 金额
        /// </summary>
        public decimal Money
        {
            get { return money; }
            set { money = value; }
        }
        /// <summary>
        /// 支付码
        /// </summary>
        public string PayCode
        {
            get { return payCode; }
            set { payCode = value; }
        }
        /// <summary>
        /// 支付名字
        /// </summary>
        public string PayName
        {
            get { return payName; }
            set { payName = value; }
        }
        /// <summary>
        /// 支付类型
        /// </summary>
        public PayType PayType
        {
            get
            {
                // Zhifubao is the fallback, so a name that contains none of the three keywords
                // below is still reported as Zhifubao.
                PayType _payType = PayType.Zhifubao;
                // Keywords are tested in this order and the first match wins, so a name holding
                // both "支付宝" and "微信" maps to Zhifubao. A null PayName throws here because
                // Contains is called on it.
                if (PayName.Contains("支付宝"))
                    _payType = PayType.Zhifubao;
                else if (PayName.Contains("微信"))
                    _payType = PayType.WeChat;
                else if (PayName.Contains("银闪付"))
                    _payType = PayType.Yunshanfu;
                return _payType;
            }
        }
        /// <summary>
        /// 商品明细
        /// </summary>
        private List<M_Goods> goodsDetailList;
        /// <summary>
        /// 商品明细
        /// </summary>
        public List<M_Goods> goodsDetail
        {
            // The constructor never creates this list, so it stays null until a caller assigns
            // one; code that reads it must check before iterating.
            get { return goodsDetailList; }
            set { goodsDetailList = value; }
        }
        /// <summary>
        /// Unlike Money, which is a decimal, the discount, merchant-received and paid amounts are
        /// held as strings with no parsing or checks here, and they start as null.
        /// </summary>
        private string discountsAmount;
        /// <summary>
        /// 优惠金额
        /// </summary>
        public string DiscountsAmount
        {
            get { return discountsAmount; }
            set { discountsAmount = value; }
        }
        /// <summary>
        /// 商家实收
        /// </summary>
        private string merchantPaidIn;
        public string MerchantPaidIn
        {
            get { return merchantPaidIn; }
            set { merchantPaidIn = value; }
        }
        /// <summary>
        /// 实收金额
        /// </summary>
        private string payAmount;
        public string PayAmount
        {
            get { return payAmount; }
            set { payAmount = value; }
        }
        /// <summary>
        /// Only money and the code, order, file and payer strings get defaults. Operator, refund
        /// number, goods list and the three text amounts remain null.
        /// </summary>
        public M_PayInfo()
        {
            money = 0.00M;
            payCode = "";
            orderNumber = "";
            fileName = "";
            payName = "";
        }

    }
}
