using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using ZXing;
using ZXing.OneD;
using ZXing.QrCode;

namespace CommonHelper
{
    /// <summary>
    /// 二维码、条码: ESC/POS commands for the thermal printer (PrinterContent), bitmaps for the
    /// driver path (ReportPrinter, LabelPrinter).
    /// </summary>
    public static class BarCodes
    {
        /// <summary>
        /// 打印二维码的指令 (GS ( k: model 2, store the data, print)
        /// </summary>
        /// <param name="content">二维码内容</param>
        /// <param name="level">纠错等级 0-3 (L, M, Q, H)</param>
        public static byte[] GetQrCode(string content, int level)
        {
            byte[] data = Encoding.UTF8.GetBytes(content);
            int len = data.Length + 3;
            List<byte> list = new List<byte>();
            list.AddRange(new byte[] { 0x1D, 0x28, 0x6B, 0x04, 0x00, 0x31, 0x41, 0x32, 0x00 });//模型2
            list.AddRange(new byte[] { 0x1D, 0x28, 0x6B, 0x03, 0x00, 0x31, 0x43, 0x06 });//模块大小
            list.AddRange(new byte[] { 0x1D, 0x28, 0x6B, 0x03, 0x00, 0x31, 0x45, (byte)(0x30 + level) });//纠错等级
            list.AddRange(new byte[] { 0x1D, 0x28, 0x6B, (byte)(len % 256), (byte)(len / 256), 0x31, 0x50, 0x30 });//存储数据
            list.AddRange(data);
            list.AddRange(new byte[] { 0x1D, 0x28, 0x6B, 0x03, 0x00, 0x31, 0x51, 0x30 });//打印
            list.Add(0x0A);
            return list.ToArray();
        }

        /// <summary>
        /// 打印条码的指令 (GS k, CODE128 code set B, readable text below)
        /// </summary>
        public static byte[] GetBarCode(Encoding encoding, string content)
        {
            byte[] data = encoding.GetBytes("{B" + content);
            List<byte> list = new List<byte>();
            list.AddRange(new byte[] { 0x1D, 0x68, 0x50 });//高度
            list.AddRange(new byte[] { 0x1D, 0x77, 0x02 });//宽度
            list.AddRange(new byte[] { 0x1D, 0x48, 0x02 });//文字在条码下方
            list.AddRange(new byte[] { 0x1D, 0x6B, 0x49, (byte)data.Length });
            list.AddRange(data);
            list.Add(0x0A);
            return list.ToArray();
        }

        /// <summary>
        /// 驱动打印的二维码图片
        /// </summary>
        public static Image GetQrCodeDriver(string content, int width, int height)
        {
            BarcodeWriter writer = new BarcodeWriter();
            writer.Format = BarcodeFormat.QR_CODE;
            writer.Options = new QrCodeEncodingOptions() { Width = width, Height = height, Margin = 0, CharacterSet = "UTF-8" };
            return writer.Write(content);
        }

        /// <summary>
        /// 驱动打印的条码图片 (CODE128)
        /// </summary>
        /// <param name="content">条码内容</param>
        /// <param name="barWidth">单个模块宽度(像素)</param>
        /// <param name="height">高度(像素)</param>
        public static Image GetBarCodeDriver(string content, int barWidth, int height)
        {
            bool[] modules = new Code128Writer().encode(content);
            Bitmap bmp = new Bitmap(modules.Length * barWidth, height);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.White);
                for (int i = 0; i < modules.Length; i++)
                {
                    if (modules[i])
                    {
                        g.FillRectangle(Brushes.Black, i * barWidth, 0, barWidth, height);
                    }
                }
            }
            return bmp;
        }
    }
}
