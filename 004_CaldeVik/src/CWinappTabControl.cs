/*
 * At run time the tab control reports its whole bounds as its display area; in the designer the
 * base layout is kept.
 */
using System.Windows.Forms;
using System.Drawing;

namespace CaldeVik
{
    internal class CWinappTabControl : TabControl
    {
        public override Rectangle DisplayRectangle
        {
            get
            {
                if (!DesignMode)
                {
                    return new Rectangle(0, 0, Width, Height);
                }

                return base.DisplayRectangle;
            }
        }
    }
}
