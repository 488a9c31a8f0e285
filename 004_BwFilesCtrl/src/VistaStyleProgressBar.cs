/*
 * A hand-drawn progress bar control. Value is clamped to 0..MaxValue, and every property change
 * invalidates the control. OnPaint fills a vertical gradient in proportion to Value inside a
 * one-pixel grey frame.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace VistaStyleProgressBar
{
    /// <summary>
    /// A progress bar painted by hand, so that it takes a transparent BackColor: a gradient from
    /// StartColor over Value percent of MaxValue inside a grey frame.
    /// </summary>
    public class ProgressBar : Control
    {
        private int _value = 0;
        private int _maxValue = 100;
        private Color _startColor = Color.FromArgb(210, 202, 0);

        public ProgressBar()
        {
            // UserPaint with AllPaintingInWmPaint and double buffering stops flicker.
            // SupportsTransparentBackColor allows a transparent BackColor, and ResizeRedraw
            // repaints on resize.
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
        }

        public int Value
        {
            get { return _value; }
            // Clamped against the current MaxValue: 150 with a max of 100 stores 100. Lowering
            // MaxValue later does not clamp again.
            set { _value = value < 0 ? 0 : value > _maxValue ? _maxValue : value; Invalidate(); }
        }

        public int MaxValue
        {
            get { return _maxValue; }
            set { _maxValue = value; Invalidate(); }
        }

        public Color StartColor
        {
            get { return _startColor; }
            set { _startColor = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Rectangle frame = new Rectangle(0, 0, Width - 1, Height - 1);
            // Integer arithmetic: a Width of 102, Value 50 and MaxValue 100 gives 100*50/100 = 50
            // pixels. A MaxValue of 0 or less draws no bar.
            int w = _maxValue <= 0 ? 0 : (Width - 2) * _value / _maxValue;
            // Skips the brush when there is nothing to fill, because LinearGradientBrush rejects
            // an empty rectangle.
            if (w > 0 && Height > 2)
            {
                Rectangle bar = new Rectangle(1, 1, w, Height - 2);
                using (LinearGradientBrush b = new LinearGradientBrush(bar, ControlPaint.Light(_startColor), _startColor, LinearGradientMode.Vertical))
                    e.Graphics.FillRectangle(b, bar);
            }
            // Drawn last, so the frame stays on top of the bar's edge.
            e.Graphics.DrawRectangle(Pens.Gray, frame);
        }
    }
}
