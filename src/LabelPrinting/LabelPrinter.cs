/*
 * Prints a block of text as a label. Print splits the text into lines, drops marker lines from the
 * start and end, and stores the rest in lines. It then points the shared PrintDocument at the
 * chosen printer and starts printing. OnPrintPage walks lines from lineIndex and reads prefix
 * markers that pick centring, left alignment or the bold title font. It draws a QR code for lines
 * that open with a code delimiter and stacks every line down the page. The fonts and the
 * StringFormat are built once and reused, so an alignment set for one line carries over to the
 * next.
 */
using System;
using CommonHelper;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Text;
namespace LabelPrinting
{
    internal partial class LabelPrinter
    {
        private object normalFont;
        private object titleFont;
        private object stringFormat;
        private object printDocument;
        /// <summary>
        /// Holds a string array: the split text while Print runs, then only the kept lines that
        /// OnPrintPage draws.
        /// </summary>
        private object lines;
        /// <summary>
        /// Index of the next line OnPrintPage draws; Print resets it to 0 before each job.
        /// </summary>
        private int lineIndex;
        private object printerName;

        public LabelPrinter()
        {
            normalFont = new Font(GetString(290), 8.5f);
            titleFont = new Font(GetString(290), 16f, FontStyle.Bold);
            // A single format object is shared by every line; OnPrintPage changes its Alignment
            // and FormatFlags, so Near is only the starting alignment.
            StringFormat format = new StringFormat();
            format.Alignment = StringAlignment.Near;
            format.LineAlignment = StringAlignment.Center;
            format.Trimming = StringTrimming.None;
            stringFormat = format;
            printerName = "";
            InitializeInstance(this);
            printDocument = new PrintDocument();
        }

        public bool Print(string text, Encoding encoding)
        {
            List<int> skipped = new List<int>();
            // Empty entries are kept, so a blank line still takes up a row.
            lines = text.Split(new string[] { GetString(298), Environment.NewLine }, StringSplitOptions.None);
            string[] items = (string[])lines;

            // Collects the leading run of lines that match either marker and stops at the first
            // other line.
            for (int i = 0; i < items.Length; i++)
            {
                if (!items[i].Equals(GetString(310), StringComparison.OrdinalIgnoreCase)
                    && !items[i].Equals(GetString(346), StringComparison.OrdinalIgnoreCase))
                    break;
                skipped.Add(i);
            }

            // Scans the trailing run from the end; if every line matches, both loops add the same
            // indices, and Contains treats the duplicates as one.
            for (int i = items.Length - 1; i >= 0; i--)
            {
                if (!items[i].Equals(GetString(374), StringComparison.OrdinalIgnoreCase)
                    && !items[i].Equals(GetString(394), StringComparison.OrdinalIgnoreCase)
                    && !items[i].Equals(GetString(414), StringComparison.OrdinalIgnoreCase))
                    break;
                skipped.Add(i);
            }

            List<string> kept = new List<string>();
            for (int i = 0; i < items.Length; i++)
            {
                if (skipped.Contains(i))
                    continue;
                kept.Add(items[i]);
            }
            lines = kept.ToArray();

            PrintDocument document = (PrintDocument)printDocument;
            document.DocumentName = GetString(434);
            PrinterSettings settings = new PrinterSettings();
            settings.PrinterName = (string)printerName;
            document.PrinterSettings = settings;
            lineIndex = 0;
            // Removing the handler before adding it keeps exactly one handler attached across
            // repeated Print calls.
            document.PrintPage -= new PrintPageEventHandler(OnPrintPage);
            document.PrintPage += new PrintPageEventHandler(OnPrintPage);
            // When the printer settings are not valid, nothing is printed, yet the method still
            // returns true.
            if (document.PrinterSettings.IsValid)
                document.Print();
            return true;
        }

        public object PrinterName
        {
            get
            {
                return printerName;
            }
            set
            {
                // Only strings are stored; any other value, including null, throws.
                if (value is string)
                {
                    printerName = (string)value;
                    return;
                }
                throw new Exception(GetString(274));
            }
        }

        private void OnPrintPage(object sender, PrintPageEventArgs e)
        {
            Graphics graphics = e.Graphics;
            StringFormat format = (StringFormat)stringFormat;
            string[] items = (string[])lines;
            float top = 0f;
            float left = 0f;
            RectangleF area = e.PageSettings.PrintableArea;
            // Caps the layout width at 284 in PrintableArea units, so wider paper still gets a
            // narrow column.
            float width = area.Width > 284f ? 284f : area.Width;
            SizeF layoutSize = new SizeF(width, area.Height);

            while (lineIndex < items.Length)
            {
                // FormatFlags are reset for each line so that the no-wrap flags from one line do
                // not leak into the next; Alignment is not reset.
                format.FormatFlags = 0;
                string line = items[lineIndex];
                Font font = (Font)normalFont;
                left = 0f;

                // Each marker strips a fixed-length prefix; the centre test repeats below so that
                // a centre marker following the other prefixes is still seen.
                if (line.StartsWith(GetString(450), StringComparison.OrdinalIgnoreCase))
                {
                    line = line.Substring(12);
                    format.Alignment = StringAlignment.Center;
                }
                if (line.StartsWith(GetString(478), StringComparison.OrdinalIgnoreCase)
                    || line.StartsWith(GetString(506), StringComparison.OrdinalIgnoreCase))
                {
                    line = line.Substring(12);
                    font = (Font)titleFont;
                }
                if (line.StartsWith(GetString(414), StringComparison.OrdinalIgnoreCase))
                {
                    line = line.Substring(8);
                    format.Alignment = StringAlignment.Near;
                }
                if (line.StartsWith(GetString(394), StringComparison.OrdinalIgnoreCase))
                {
                    line = line.Substring(8);
                }
                if (line.StartsWith(GetString(450), StringComparison.OrdinalIgnoreCase))
                {
                    line = line.Substring(12);
                    format.Alignment = StringAlignment.Center;
                }
                // When the marker appears after position 0, it becomes a line break inside the
                // same string.
                if (line.IndexOf(GetString(414), StringComparison.OrdinalIgnoreCase) > 0)
                {
                    line = line.Replace(GetString(414), Environment.NewLine);
                    format.Alignment = StringAlignment.Near;
                }

                // A code block counts only when the delimiter is at position 0; delimiters are
                // treated as 15 characters long. With delimiters at 0 and 30, the payload is
                // characters 15 to 29 and the caption starts at 45.
                int start = line.IndexOf(GetString(534));
                int end = line.LastIndexOf(GetString(534));
                if (start == 0)
                {
                    string code = line.Substring(start + 15, end - start - 15);
                    line = line.Substring(end + 15);
                    format.Alignment = StringAlignment.Near;
                    int size = 100;
                    // Draws a 100 by 100 image at the left edge and moves the text below it.
                    Bitmap image = (Bitmap)BarCodes.GetQrCodeDriver(code, size, size);
                    graphics.DrawImage(image, 0f, top, size, size);
                    top += size;
                }

                int charsFitted = 0;
                int linesFilled = 0;
                SizeF measured = graphics.MeasureString(line, font, layoutSize, format, out charsFitted, out linesFilled);
                // Wrapped lines that contain this substring are measured again without wrapping,
                // which keeps them to one row.
                if (linesFilled > 1 && line.Contains(GetString(568)))
                {
                    format.FormatFlags = StringFormatFlags.FitBlackBox | StringFormatFlags.NoWrap | StringFormatFlags.LineLimit;
                    measured = graphics.MeasureString(line, font, layoutSize, format, out charsFitted, out linesFilled);
                }

                RectangleF bounds = new RectangleF(left, top, width, measured.Height);
                graphics.DrawString(line, font, Brushes.Black, bounds, format);
                top += measured.Height;
                lineIndex++;
            }

            // Everything is drawn on a single page; after the last line, lineIndex returns to 0.
            if (lineIndex == items.Length)
                lineIndex = 0;
            e.HasMorePages = false;
        }

        /// <summary>
        /// Resolves a numeric id through the resource string table; the font name and every marker
        /// come from here.
        /// </summary>
        private static string GetString(int id)
        {
            return (string)Resources.StringTable.iM6NHUAVT3(id);
        }
    }
}
