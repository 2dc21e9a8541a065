using System.Text;

namespace RenteRa
{
    /// <summary>
    /// 读取返回流数据处理
    /// </summary>
    /// <param name="bytes">返回数据</param>
    /// <param name="isSendOverByte">是否将读取的数据转发到打印机</param>
    public delegate void ReceiveByteHandle(byte[] bytes, out bool isSendOverByte);

    /// <summary>
    /// 小票数据转发接口 (SocketTransferData, SerialPortTransferData, LPTPrinterTransferData)
    /// </summary>
    public interface ITransDataPrinter
    {
        bool Start();
        bool Stop();
        bool WriteByte(byte[] bs, bool isCloseStream = true);
        bool WriteByte(string content, Encoding _encode);
    }
}
