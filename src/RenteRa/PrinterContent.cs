/*
 * Turns print text into one byte array for the printer, with optional QR code and barcode
 * sections. The text is cut into leading text, QR content, barcode content and trailing text. The
 * bytes of each part that is not blank are appended in that order: plain text is encoded after
 * Regex.Unescape, and QR and barcode content go through BarCodes. NetPrinterHelper.Print(string)
 * calls GetByte.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using CommonHelper;

namespace RenteRa
{
    /// <summary>
    /// 	<para>Title	: 打印内容处理助手</para>
    /// </summary>
    public class PrinterContent
    {
        /// <summary>
        /// 获取对应格式的字节码
        /// </summary>
        public static Byte[] GetByte(string _content, Encoding _Encode)
        {
            // The text is turned into bytes with the target encoding and read back with it before
            // any marker search, so only characters that encoding cannot represent change here.
            _content = _Encode.GetString(_Encode.GetBytes(_content));

            // The same marker opens and closes a section: QR content lies between the first and
            // the last "<QRCODE>". For example, "A<QRCODE>xyz<QRCODE>B" gives 1 and 12, so qrCode
            // = Substring(9, 3) = "xyz" and endStr = "B".
            int barStartIndex_QrCode = _content.IndexOf("<QRCODE>");
            int barEndIndex_QrCode = _content.LastIndexOf("<QRCODE>");
            int startIndex = _content.IndexOf("<BARCODE>");
            int endIndex = _content.LastIndexOf("<BARCODE>");
            string startStr = string.Empty;
            string qrCode = string.Empty;//二维码
            string barCodeCont = string.Empty;//条形码
            string endStr = string.Empty;
            List<Byte> list = new List<byte>();

            if (barStartIndex_QrCode >= 0) //存在二维码
            {
                startStr = _content.Substring(0, barStartIndex_QrCode);
                // Skips the length of the marker itself, 8 for "<QRCODE>" and 9 for "<BARCODE>".
                qrCode = _content.Substring(barStartIndex_QrCode + 8, barEndIndex_QrCode - barStartIndex_QrCode - 8);
                // When both sections are present, the trailing text is whatever follows the last
                // "<BARCODE>".
                if (startIndex >= 0)  //存在条码
                {
                    //条码内容
                    barCodeCont = _content.Substring(startIndex + 9, endIndex - startIndex - 9);
                    endStr = _content.Substring(endIndex + 9);
                }
                else
                {
                    barCodeCont = null;
                    endStr = _content.Substring(barEndIndex_QrCode + 8);
                }
            }
            else
            {
                qrCode = null;
                if (startIndex >= 0)  //存在条码
                {
                    startStr = _content.Substring(0, startIndex);
                    barCodeCont = _content.Substring(startIndex + 9, endIndex - startIndex - 9);
                    endStr = _content.Substring(endIndex + 9);
                }
                else
                {
                    // With no markers, the whole text is sent as plain text.
                    startStr = _content;
                    endStr = null;
                    barCodeCont = null;
                }
            }

            // Parts that are empty or whitespace only are left out. Regex.Unescape turns escapes
            // written literally in the text, such as \n or \x1B, into real characters, so control
            // codes can be embedded in plain text.
            if (!string.IsNullOrWhiteSpace(startStr))
            {
                list.AddRange(_Encode.GetBytes(Regex.Unescape(startStr)));
            }
            if (!string.IsNullOrWhiteSpace(qrCode))
            {
                list.AddRange(BarCodes.GetQrCode(qrCode, 0));//打印二维码
            }
            if (!string.IsNullOrWhiteSpace(barCodeCont))
            {
                list.AddRange(BarCodes.GetBarCode(_Encode, barCodeCont));//打印条码
            }
            if (!string.IsNullOrWhiteSpace(endStr))
            {
                list.AddRange(_Encode.GetBytes(Regex.Unescape(endStr)));
            }

            // Output order is fixed: leading text, QR code, barcode, trailing text.
            return list.ToArray();
        }
        /// <summary>
        /// 获取用于测试的打印文本
        /// </summary>
        public static string GetTestPrinterContent
        {
            get
            {
                // Fixed sample text for a test print.
                return "This is im is a test for the barcode"
                    + "<BARCODE START>123456<BARCODE END>"
                    + "<FOOTER>";
            }
        }
    }
}
