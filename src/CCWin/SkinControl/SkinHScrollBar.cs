using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace CCWin.SkinControl
{
    [System.ComponentModel.ToolboxItem(true)]
    public class SkinHScrollBar : SkinScrollBarBase
    {
        /// <summary>
        /// Always reports horizontal orientation to SkinScrollBarBase through this override.
        /// </summary>
        protected override System.Windows.Forms.Orientation BarOrientation
        {
            get { return System.Windows.Forms.Orientation.Horizontal; }
        }

        public SkinHScrollBar() : base()
        {
            // Runs after the base constructor, so it overrides any value the base constructor set.
            this.VerticalControl = false;
        }
    }
}
