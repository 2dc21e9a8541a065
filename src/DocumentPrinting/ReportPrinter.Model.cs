namespace DocumentPrinting
{
    /// <summary>
    /// 小票打印: the members that DriverPrinterHelper and the constructor call.
    /// </summary>
    internal partial class ReportPrinter
    {
        /// <summary>
        /// 打印机名称 (DriverPrinterHelper sets it as its Model)
        /// </summary>
        public object Model
        {
            get { return DocumentText; }
            set { DocumentText = value; }
        }

        /// <summary>
        /// 导入打印参数: the fonts and format are set in the constructor; nothing else is kept.
        /// </summary>
        private void InitPrintTicketParam()
        {
        }
    }
}
