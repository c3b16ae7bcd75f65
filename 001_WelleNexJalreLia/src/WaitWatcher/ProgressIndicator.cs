using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace WelleNex.JalreLia.WaitWatcher
{
    /// <summary>
    /// Ladeanzeige: Kreise im Ring, deren hellster Punkt umläuft, solange die Anzeige gestartet ist
    /// </summary>
    public class ProgressIndicator : Control
    {
        private const int CircleCount = 8;

        private readonly Timer _Timer = new Timer();
        private int _Position;
        private Color _CircleColor = Color.White;

        public ProgressIndicator()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw
                     | ControlStyles.SupportsTransparentBackColor | ControlStyles.UserPaint, true);

            _Timer.Interval = 100;
            _Timer.Tick += (sender, e) =>
            {
                _Position = (_Position + 1) % CircleCount;
                Invalidate();
            };
        }

        /// <summary>
        /// Farbe der Kreise
        /// </summary>
        public Color CircleColor
        {
            get { return _CircleColor; }
            set { _CircleColor = value; Invalidate(); }
        }

        public void Start()
        {
            _Timer.Start();
        }

        public void Stop()
        {
            _Timer.Stop();
            _Position = 0;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

            float size = Math.Min(ClientSize.Width, ClientSize.Height);
            float circle = size / 6f;
            float radius = (size - circle) / 2f;
            PointF center = new PointF(ClientSize.Width / 2f, ClientSize.Height / 2f);

            for (int i = 0; i < CircleCount; i++)
            {
                // der aktuelle Kreis ist voll, die folgenden werden blasser
                int distance = (_Position - i + CircleCount) % CircleCount;
                int alpha = 255 - distance * 200 / CircleCount;
                double angle = 2 * Math.PI * i / CircleCount - Math.PI / 2;

                using (SolidBrush brush = new SolidBrush(Color.FromArgb(alpha, _CircleColor)))
                {
                    e.Graphics.FillEllipse(brush,
                        center.X + (float)(radius * Math.Cos(angle)) - circle / 2,
                        center.Y + (float)(radius * Math.Sin(angle)) - circle / 2,
                        circle, circle);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                _Timer.Dispose();
            base.Dispose(disposing);
        }
    }
}
