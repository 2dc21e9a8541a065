/*
 * Prints a text ticket to a named printer. ParseDocument splits the content into lines, drops runs
 * of marker lines at its start and end, and starts a PrintDocument whose PrintPage handler draws
 * the remaining lines from top to bottom. A line may open with prefixes that UpdateFontStyle
 * strips to choose a font and alignment. A line may also hold delimited sections that are drawn as
 * a QR code or barcode above its text. ParseDocument and the handler share lstFileData,
 * currentLine and formatCenter, and the printer name is read from DocumentText when ParseDocument
 * runs.
 */
using CommonHelper;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Text;

namespace DocumentPrinting
{
    /// <summary>
    /// 小票、标签打印
    /// </summary>
    internal partial class ReportPrinter
    {
        private Font labelFont;
        private Font titleFont;
        /// <summary>
        /// Shared by every line drawn. UpdateFontStyle and the QR, barcode and line-break steps
        /// change its Alignment, and nothing resets it per line, so an alignment set on one line
        /// carries over to later lines until another marker changes it.
        /// </summary>
        private StringFormat formatCenter;
        private PrintDocument pdTicket;
        //单据文件内容
        private string[] lstFileData;
        /// <summary>
        /// Index of the next line to draw; ParseDocument sets it to 0 and the PrintPage handler
        /// advances it.
        /// </summary>
        private int currentLine;
        //打印机名称
        private string portName;

        public ReportPrinter()
        {

            //创建标题样式
            titleFont = new Font("宋体", 16);
            //内容样式
            labelFont = new Font("宋体", 8.5f);

            //文本格式,                    
            formatCenter = new StringFormat();
            // Near is the starting alignment; a line switches to Center only through a centring
            // prefix.
            formatCenter.Alignment = StringAlignment.Near;
            formatCenter.LineAlignment = StringAlignment.Center;
            formatCenter.Trimming = StringTrimming.None;

            portName = "";

            //导入打印参数
            InitPrintTicketParam();

            pdTicket = new PrintDocument();
        }

        /// <summary>
        /// 打印机名称
        /// </summary>
        public object DocumentText
        {
            get { return portName; }
            // Only string values are accepted; any other value, including null, throws an
            // exception whose message comes from LookupText.
            set
            {
                if (value is string)
                {
                    portName = (string)value;
                    return;
                }
                throw new Exception(LookupText(274));
            }
        }

        /// <summary>
        /// 打印小票
        /// </summary>
        /// <param name="ticketContents"></param>
        /// <param name="encoding"></param>
        /// <returns></returns>
        public bool ParseDocument(string ticketContents, Encoding encoding)
        {
            // Collects the indexes of marker lines at the start and end of the ticket. When every
            // line is a marker, both loops can add the same index, which the Contains check below
            // tolerates.
            List<int> lstUnderLine = new List<int>();
            List<string> lstTitle = new List<string>();
            //每行的内容存至数组
            lstFileData = ticketContents.Split(new string[] { "\r\n", Environment.NewLine }, StringSplitOptions.None);

            //开头的标记行
            for (int i = 0; i < lstFileData.Length; i++)
            {
                // Stops at the first line that matches neither looked-up text, so only a leading
                // run of marker lines is removed and matches in the middle are kept.
                if (lstFileData[i].Equals(LookupText(310), StringComparison.OrdinalIgnoreCase)
                    || lstFileData[i].Equals(LookupText(346), StringComparison.OrdinalIgnoreCase))
                {
                    lstUnderLine.Add(i);
                }
                else
                {
                    break;
                }
            }
            //结尾的标记行
            for (int i = lstFileData.Length - 1; i >= 0; i--)
            {
                // Scans backwards against its own three looked-up texts and again stops at the
                // first line that does not match.
                if (lstFileData[i].Equals(LookupText(374), StringComparison.OrdinalIgnoreCase)
                    || lstFileData[i].Equals(LookupText(394), StringComparison.OrdinalIgnoreCase)
                    || lstFileData[i].Equals(LookupText(414), StringComparison.OrdinalIgnoreCase))
                {
                    lstUnderLine.Add(i);
                }
                else
                {
                    break;
                }
            }

            for (int i = 0; i < lstFileData.Length; i++)
            {
                if (!lstUnderLine.Contains(i))
                {
                    lstTitle.Add(lstFileData[i]);
                }
            }

            lstFileData = lstTitle.ToArray();
            pdTicket.DocumentName = "打印小票";
            PrinterSettings printerSettings = new PrinterSettings();
            // The printer is chosen by the name stored through DocumentText.
            printerSettings.PrinterName = portName;
            pdTicket.PrinterSettings = printerSettings;
            currentLine = 0;

            // Removing the handler before adding it keeps exactly one attached when ParseDocument
            // is called again on the same instance, so lines are not drawn twice.
            pdTicket.PrintPage -= PrintDocumentF_PrintPage;
            pdTicket.PrintPage += PrintDocumentF_PrintPage;
            // When the settings do not name a valid printer, nothing prints, yet the method still
            // returns true.
            if (pdTicket.PrinterSettings.IsValid)
            {
                pdTicket.Print();
            }
            return true;
        }

        /// <summary>
        /// 根据行首标记设置对齐方式及字体样式
        /// </summary>
        private void UpdateFontStyle(ref string lineValue, ref Font font)
        {
            // The checks run in sequence on the already shortened value, so one line can carry
            // several prefixes, such as an alignment prefix followed by a font prefix. Each branch
            // cuts a fixed count of leading characters rather than the length of the looked-up
            // text.
            if (lineValue.StartsWith(LookupText(414), StringComparison.OrdinalIgnoreCase))
            {
                lineValue = lineValue.Substring(8);
                formatCenter.Alignment = StringAlignment.Near;
            }
            if (lineValue.StartsWith(LookupText(394), StringComparison.OrdinalIgnoreCase))
            {
                lineValue = lineValue.Substring(8);
            }
            if (lineValue.StartsWith(LookupText(450), StringComparison.OrdinalIgnoreCase))
            {
                lineValue = lineValue.Substring(12);
                formatCenter.Alignment = StringAlignment.Center;
            }
            //标题字体
            if (lineValue.StartsWith(LookupText(478), StringComparison.OrdinalIgnoreCase)
                || lineValue.StartsWith(LookupText(506), StringComparison.OrdinalIgnoreCase))
            {
                lineValue = lineValue.Substring(12);
                font = titleFont;
            }
            //加粗字符
            if (lineValue.StartsWith(LookupText(534), StringComparison.OrdinalIgnoreCase)
                || lineValue.StartsWith(LookupText(562), StringComparison.OrdinalIgnoreCase))
            {
                lineValue = lineValue.Substring(12);
                // Built from the current font, so a bold prefix after a title prefix gives a bold
                // title font; each such call creates a new Font.
                font = new Font(font, FontStyle.Bold);
            }
            //常规字符
            if (lineValue.StartsWith(LookupText(590), StringComparison.OrdinalIgnoreCase)
                || lineValue.StartsWith(LookupText(618), StringComparison.OrdinalIgnoreCase))
            {
                lineValue = lineValue.Substring(12);
                font = new Font(font, FontStyle.Regular);
            }
        }

        private void PrintDocumentF_PrintPage(object sender, PrintPageEventArgs e)
        {
            string strCurrentLineValue;
            float leftMargin;
            float topMargin = 0;
            leftMargin = 0f;
            float maxWidth = e.PageSettings.PrintableArea.Width;
            // PrintableArea is in hundredths of an inch, so text is limited to 2.84 inches: a
            // printable width of 300 gives 284, and a width of 200 stays 200.
            float width = maxWidth >= 284.0f ? 284.0f : maxWidth;
            SizeF layoutSize = new SizeF(width, e.PageSettings.PrintableArea.Height);
            SizeF szThisNodeSize;
            // All remaining lines are drawn on this one page; topMargin grows by each line's
            // height and is not checked against the page height.
            while (currentLine < lstFileData.Length)
            {
                // Cleared for each line so that no-wrap flags set for one line do not affect the
                // next.
                formatCenter.FormatFlags = 0;
                strCurrentLineValue = lstFileData[currentLine];
                Font detailFont = labelFont;

                //格式化字符
                UpdateFontStyle(ref strCurrentLineValue, ref detailFont);

                // The looked-up text may also appear in the middle of a line; each occurrence
                // becomes a line break, so the line is measured and drawn as several rows.
                if (strCurrentLineValue.IndexOf(LookupText(414), StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    strCurrentLineValue = strCurrentLineValue.Replace(LookupText(414), Environment.NewLine);
                    formatCenter.Alignment = StringAlignment.Near;
                }

                //行首为二维码标记时打印二维码
                int start = strCurrentLineValue.IndexOf(LookupText(646)) + 15;
                int end = strCurrentLineValue.LastIndexOf(LookupText(646));
                // start is IndexOf plus 15, so it is 14 when the text is absent and 15 when the
                // line opens with it; only a line that starts with it is handled. The content
                // between the first and last occurrence is encoded, and the text from 15
                // characters after the last occurrence is kept.
                if (start == 15)
                {
                    string qrValue = strCurrentLineValue.Substring(start, end - start);
                    strCurrentLineValue = strCurrentLineValue.Substring(end + 15);
                    formatCenter.Alignment = StringAlignment.Near;
                    // The QR image is drawn 100 by 100 at the left edge, and the following text
                    // starts 100 units lower.
                    int picSize = 100;
                    Bitmap bp = (Bitmap)BarCodes.GetQrCodeDriver(qrValue, picSize, picSize);
                    e.Graphics.DrawImage(bp, 0f, topMargin, picSize, picSize);
                    topMargin += picSize;
                }

                //行首为条形码标记时打印条形码
                int barStart = strCurrentLineValue.IndexOf(LookupText(680)) + 16;
                int barEnd = strCurrentLineValue.LastIndexOf(LookupText(680));
                // Same test as for QR codes, with 16: absence gives 15 and a match at position 0
                // gives 16.
                if (barStart == 16)
                {
                    string printContent = strCurrentLineValue.Substring(barStart, barEnd - barStart);
                    strCurrentLineValue = strCurrentLineValue.Substring(barEnd + 16);
                    formatCenter.Alignment = StringAlignment.Near;
                    // The barcode image is drawn at its own size, but the following text moves
                    // down a fixed 100 units whatever the image height.
                    int barHeight = 100;
                    Bitmap bp = (Bitmap)BarCodes.GetBarCodeDriver(printContent, 2, 50);
                    e.Graphics.DrawImage(bp, 0f, topMargin);
                    topMargin += barHeight;
                }

                //计算要显示的字符串在宽为width的矩形内的字符数和行数
                int charactersFitted = 0;
                int linesFilled = 0;
                szThisNodeSize = e.Graphics.MeasureString(strCurrentLineValue, detailFont, layoutSize, formatCenter, out charactersFitted, out linesFilled);
                // When the text would wrap into several rows and contains the looked-up text, it
                // is measured again with NoWrap and LineLimit, so it takes a single row and its
                // height shrinks to match.
                if (linesFilled > 1 && strCurrentLineValue.Contains(LookupText(716)))
                {
                    //不换行
                    formatCenter.FormatFlags = StringFormatFlags.FitBlackBox | StringFormatFlags.NoWrap | StringFormatFlags.LineLimit;
                    szThisNodeSize = e.Graphics.MeasureString(strCurrentLineValue, detailFont, layoutSize, formatCenter, out charactersFitted, out linesFilled);
                }

                //绘制文字处理
                var drawRectangle = new RectangleF(leftMargin, topMargin, width, szThisNodeSize.Height);
                e.Graphics.DrawString(strCurrentLineValue, detailFont, Brushes.Black, drawRectangle, formatCenter);
                // The rectangle uses the measured height, so the next line starts directly below
                // this one.
                topMargin += szThisNodeSize.Height;

                currentLine++;
            }

            //所有数据打印完成后重置currentLine
            if (currentLine == lstFileData.Length)
            {
                // After a full pass currentLine is 0 again, and HasMorePages set to false ends the
                // job after one page.
                currentLine = 0;
            }
            e.HasMorePages = false;
        }

        /// <summary>
        /// Marker texts and error messages come from Messages by numeric id.
        /// </summary>
        private static string LookupText(int id)
        {
            return (string)Messages.C6iqwqphgp(id);
        }
    }
}
