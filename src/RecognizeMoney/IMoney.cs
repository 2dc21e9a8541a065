using System.Collections.Generic;

namespace RecognizeMoney
{
    /// <summary>
    /// 识别到金额时的回调 (the sender is the recogniser that read it, or null)
    /// </summary>
    public delegate void RecognizeHandle(decimal money, IMoney sender);

    /// <summary>
    /// 串口写入金额时的回调: the port's name and the amount of the money code found on it
    /// </summary>
    public delegate void OnWriteSerialPortHandle(string portName, double money);

    /// <summary>
    /// 串口监视控件收到写入时的回调: the port's name and the text written to it
    /// </summary>
    public delegate void OnWriteSerialPortHandleOCX(string portName, string text);

    /// <summary>
    /// 金额识别 (each way of reading the till's amount)
    /// </summary>
    public interface IMoney
    {
        event RecognizeHandle RecognizeEvent;

        void StartService();

        void StopService();

        bool SaveConfig(object _selected);

        bool FindText(object _obj, out List<object> list);
    }
}
