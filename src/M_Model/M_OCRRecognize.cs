namespace M_Model
{
    /// <summary>
    /// OCR识别对象
    /// </summary>
    [System.Serializable]
    public class M_OCRRecognize
    {
        /// <summary>
        /// X坐标
        /// </summary>
        private int _X;
        /// <summary>
        /// Y坐标
        /// </summary>
        private int _Y;
        /// <summary>
        /// 宽度
        /// </summary>
        private int width;
        /// <summary>
        /// 高度
        /// </summary>
        private int height;
        /// <summary>
        /// 毫秒
        /// </summary>
        private int milliSecond;

        /// <summary>
        /// 高度
        /// </summary>
        public int Height
        {
            get { return height; }
            set { height = value; }
        }
       
        /// <summary>
        /// 宽度
        /// </summary>
        public int Width
        {
            get { return width; }
            set { width = value; }
        }
      
        /// <summary>
        /// Y坐标
        /// </summary>
        public int Y
        {
            get { return _Y; }
            set { _Y = value; }
        }
       
        /// <summary>
        /// X坐标
        /// </summary>
        public int X
        {
            get { return _X; }
            set { _X = value; }
        }
      
        /// <summary>
        /// 毫秒
        /// </summary>
        public int MillSecond
        {
            get { return milliSecond; }
            set { milliSecond = value; }
        }

        /// <summary>
        /// A new instance starts with a 119 x 71 area whose top-left corner is at (24, 861), and
        /// 1000 milliseconds. No setter checks its range, so zero or negative sizes and times are
        /// stored as given.
        /// </summary>
        public M_OCRRecognize()
        {
            this.X = 24;
            this.Y = 861;
            this.Height = 71;
            this.Width = 119;
            this.MillSecond = 1000;
		}
    }
}
