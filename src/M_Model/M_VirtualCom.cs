/*
 * Pairs an input and an output SerialPort for one virtual serial link; the class only holds the
 * two references and does not open, close or dispose them.
 */
using System;
using System.IO.Ports;

namespace M_Model
{
    /// <summary>
    /// 虚拟串口实体
    /// </summary>
    [Serializable]
    public class M_VirtualCom
    {
        /// <summary>
        /// 输入串口
        /// </summary>
        private SerialPort _PortIn;
        public SerialPort PortIn
        {
            get { return _PortIn; }
            set { _PortIn = value; }
        }

        /// <summary>
        /// 输出串口
        /// </summary>
        private SerialPort _PortOut;
        public SerialPort PortOut
        {
            get { return _PortOut; }
            set { _PortOut = value; }
        }
    }
}
