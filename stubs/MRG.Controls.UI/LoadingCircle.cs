// Stand-in for the MRG LoadingCircle control: only the members that the wizard's designers set. While
// Active, it draws NumberSpoke spokes between the inner and outer radius, the brightest one turning
// every RotationSpeed milliseconds.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace MRG.Controls.UI
{
    public class LoadingCircle : Control
    {
        public enum StylePresets
        {
            MacOSX,
            Firefox,
            IE7,
            Custom
        }

        private readonly Timer timer = new Timer();
        private int progress;

        public LoadingCircle()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
            timer.Tick += (s, e) => { progress = (progress + 1) % Math.Max(NumberSpoke, 1); Invalidate(); };
            Color = Color.DarkGray;
            NumberSpoke = 12;
            InnerCircleRadius = 8;
            OuterCircleRadius = 10;
            SpokeThickness = 2;
            RotationSpeed = 80;
        }

        public Color Color { get; set; }
        public int NumberSpoke { get; set; }
        public int InnerCircleRadius { get; set; }
        public int OuterCircleRadius { get; set; }
        public int SpokeThickness { get; set; }
        /// <summary>
        /// Setting a preset here only stores it and leaves the spoke count, radii and thickness
        /// unchanged, unlike the MRG control, whose setter applies the preset's values.
        /// </summary>
        public StylePresets StylePreset { get; set; }

        public int RotationSpeed
        {
            get { return timer.Interval; }
            set { timer.Interval = Math.Max(value, 1); }
        }

        public bool Active
        {
            get { return timer.Enabled; }
            set { timer.Enabled = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (!Active)
                return;

            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            PointF centre = new PointF(Width / 2f, Height / 2f);
            for (int i = 0; i < NumberSpoke; i++)
            {
                double angle = 2 * Math.PI * ((progress + i) % NumberSpoke) / NumberSpoke;
                int alpha = 255 * (i + 1) / NumberSpoke;
                using (Pen pen = new Pen(Color.FromArgb(alpha, Color), SpokeThickness) { StartCap = LineCap.Round, EndCap = LineCap.Round })
                {
                    e.Graphics.DrawLine(pen,
                        centre.X + (float)(InnerCircleRadius * Math.Cos(angle)), centre.Y + (float)(InnerCircleRadius * Math.Sin(angle)),
                        centre.X + (float)(OuterCircleRadius * Math.Cos(angle)), centre.Y + (float)(OuterCircleRadius * Math.Sin(angle)));
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                timer.Dispose();
            base.Dispose(disposing);
        }
    }
}
