// Stand-in for System.Drawing.PieChart.PieChartControl: a pie chart drawn with Graphics.FillPie, with a tilted 3D rim and per-slice tooltips.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace System.Drawing.PieChart
{
    public enum ShadowStyle
    {
        NoShadow,
        UniformShadow,
        GradualShadow
    }

    public enum EdgeColorType
    {
        NoEdge,
        SystemColor,
        SurfaceColor,
        ContrastColor,
        DarkerThanSurface,
        LighterThanSurface
    }

    public class PieChartControl : Control
    {
        private decimal[] mValues_O = new decimal[0];
        private float[] mDisplacements_O = new float[0];
        private string[] mTexts_O = new string[0];
        private Color[] mColors_O = new Color[0];
        private string[] mToolTips_O;
        private readonly ToolTip mToolTip_O = new ToolTip();
        private int mToolTipSlice_i = -1;

        public PieChartControl()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            FitChart = false;
            SliceRelativeHeight = 0f;
            InitialAngle = 0f;
            EdgeLineWidth = 1f;
            ShadowStyle = ShadowStyle.NoShadow;
            EdgeColorType = EdgeColorType.SystemColor;
        }

        public int LeftMargin { get; set; }
        public int RightMargin { get; set; }
        public int TopMargin { get; set; }
        public int BottomMargin { get; set; }
        /// <summary>True: the pie fills the client area (an ellipse); false: it stays round.</summary>
        public bool FitChart { get; set; }
        /// <summary>Height of the 3D rim, relative to the pie's height.</summary>
        public float SliceRelativeHeight { get; set; }
        /// <summary>Start angle of the first slice, in degrees, clockwise from the x axis.</summary>
        public float InitialAngle { get; set; }
        public float EdgeLineWidth { get; set; }
        public ShadowStyle ShadowStyle { get; set; }
        public EdgeColorType EdgeColorType { get; set; }

        public decimal[] Values
        {
            get { return mValues_O; }
            set { mValues_O = value ?? new decimal[0]; Invalidate(); }
        }

        /// <summary>How far each slice is pulled out of the pie, relative to its radius.</summary>
        public float[] SliceRelativeDisplacements
        {
            get { return mDisplacements_O; }
            set { mDisplacements_O = value ?? new float[0]; Invalidate(); }
        }

        public string[] Texts
        {
            get { return mTexts_O; }
            set { mTexts_O = value ?? new string[0]; Invalidate(); }
        }

        public Color[] Colors
        {
            get { return mColors_O; }
            set { mColors_O = value ?? new Color[0]; Invalidate(); }
        }

        public string[] ToolTips
        {
            get { return mToolTips_O; }
            set { mToolTips_O = value; mToolTipSlice_i = -1; mToolTip_O.SetToolTip(this, null); }
        }

        private RectangleF PieBounds()
        {
            float width = ClientSize.Width - LeftMargin - RightMargin;
            float height = ClientSize.Height - TopMargin - BottomMargin;
            float rim = height * SliceRelativeHeight;
            height -= rim;
            if (!FitChart)
            {
                width = height = Math.Min(width, height);
            }
            return new RectangleF(LeftMargin, TopMargin, Math.Max(width, 1f), Math.Max(height, 1f));
        }

        private Color SliceColor(int _Index_i)
        {
            return mColors_O.Length > 0 ? mColors_O[_Index_i % mColors_O.Length] : Color.Gray;
        }

        private Color EdgeColor(Color _Surface_O)
        {
            switch (EdgeColorType)
            {
                case EdgeColorType.SurfaceColor: return _Surface_O;
                case EdgeColorType.ContrastColor: return Color.FromArgb(255 - _Surface_O.R, 255 - _Surface_O.G, 255 - _Surface_O.B);
                case EdgeColorType.DarkerThanSurface: return ControlPaint.Dark(_Surface_O);
                case EdgeColorType.LighterThanSurface: return ControlPaint.Light(_Surface_O);
                default: return SystemColors.WindowText;
            }
        }

        /// <summary>Start and sweep angles of each slice, in degrees.</summary>
        private float[,] SliceAngles()
        {
            float[,] angles = new float[mValues_O.Length, 2];
            decimal total = 0;
            foreach (decimal value in mValues_O)
            {
                total += Math.Max(value, 0);
            }
            float start = InitialAngle;
            for (int i = 0; i < mValues_O.Length; i++)
            {
                float sweep = total > 0 ? (float)(Math.Max(mValues_O[i], 0) * 360 / total) : 0f;
                angles[i, 0] = start;
                angles[i, 1] = sweep;
                start += sweep;
            }
            return angles;
        }

        private RectangleF Displaced(RectangleF _Pie_O, int _Index_i, float _Start_f, float _Sweep_f)
        {
            float displacement = _Index_i < mDisplacements_O.Length ? mDisplacements_O[_Index_i] : 0f;
            double middle = (_Start_f + _Sweep_f / 2) * Math.PI / 180;
            _Pie_O.Offset((float)(Math.Cos(middle) * displacement * _Pie_O.Width / 2), (float)(Math.Sin(middle) * displacement * _Pie_O.Height / 2));
            return _Pie_O;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            g.SmoothingMode = Drawing2D.SmoothingMode.AntiAlias;
            RectangleF pie = PieBounds();
            float rim = (ClientSize.Height - TopMargin - BottomMargin) * SliceRelativeHeight;
            float[,] angles = SliceAngles();

            // The rim: the pie drawn again and again below itself, darker (or shaded down to the
            // bottom with GradualShadow).
            for (int step = (int)Math.Ceiling(rim); step > 0; step--)
            {
                for (int i = 0; i < mValues_O.Length; i++)
                {
                    if (angles[i, 1] <= 0f) continue;
                    Color dark = ControlPaint.Dark(SliceColor(i), ShadowStyle == ShadowStyle.GradualShadow ? 0.1f + 0.4f * step / rim : 0.2f);
                    using (Brush brush = new SolidBrush(ShadowStyle == ShadowStyle.NoShadow ? SliceColor(i) : dark))
                    {
                        RectangleF r = Displaced(pie, i, angles[i, 0], angles[i, 1]);
                        r.Offset(0, step);
                        g.FillPie(brush, r.X, r.Y, r.Width, r.Height, angles[i, 0], angles[i, 1]);
                    }
                }
            }

            for (int i = 0; i < mValues_O.Length; i++)
            {
                if (angles[i, 1] <= 0f) continue;
                RectangleF r = Displaced(pie, i, angles[i, 0], angles[i, 1]);
                using (Brush brush = new SolidBrush(SliceColor(i)))
                {
                    g.FillPie(brush, r.X, r.Y, r.Width, r.Height, angles[i, 0], angles[i, 1]);
                }
                if (EdgeColorType != EdgeColorType.NoEdge && EdgeLineWidth > 0f)
                {
                    using (Pen pen = new Pen(EdgeColor(SliceColor(i)), EdgeLineWidth))
                    {
                        g.DrawPie(pen, r.X, r.Y, r.Width, r.Height, angles[i, 0], angles[i, 1]);
                    }
                }
                if (i < mTexts_O.Length && !string.IsNullOrEmpty(mTexts_O[i]))
                {
                    double middle = (angles[i, 0] + angles[i, 1] / 2) * Math.PI / 180;
                    SizeF size = g.MeasureString(mTexts_O[i], Font);
                    float x = r.X + r.Width / 2 + (float)(Math.Cos(middle) * r.Width / 4) - size.Width / 2;
                    float y = r.Y + r.Height / 2 + (float)(Math.Sin(middle) * r.Height / 4) - size.Height / 2;
                    using (Brush brush = new SolidBrush(ForeColor))
                    {
                        g.DrawString(mTexts_O[i], Font, brush, x, y);
                    }
                }
            }
        }

        /// <summary>Index of the slice under a point of the client area, or -1.</summary>
        private int SliceAt(Point _Point_O)
        {
            RectangleF pie = PieBounds();
            float[,] angles = SliceAngles();
            for (int i = 0; i < mValues_O.Length; i++)
            {
                if (angles[i, 1] <= 0f) continue;
                RectangleF r = Displaced(pie, i, angles[i, 0], angles[i, 1]);
                double dx = (_Point_O.X - (r.X + r.Width / 2)) / (r.Width / 2);
                double dy = (_Point_O.Y - (r.Y + r.Height / 2)) / (r.Height / 2);
                if (dx * dx + dy * dy > 1) continue;
                double angle = Math.Atan2(dy, dx) * 180 / Math.PI;
                double fromStart = ((angle - angles[i, 0]) % 360 + 360) % 360;
                if (fromStart <= angles[i, 1]) return i;
            }
            return -1;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            int slice = SliceAt(e.Location);
            if (slice != mToolTipSlice_i)
            {
                mToolTipSlice_i = slice;
                mToolTip_O.SetToolTip(this, (mToolTips_O != null && slice >= 0 && slice < mToolTips_O.Length) ? mToolTips_O[slice] : null);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                mToolTip_O.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
