// Stands in for BSE.Windows.Forms (no package serves it): the captioned Panel and the expanding XPanderPanelList
// with its XPanderPanels, as plain WinForms panels with the members 005_BwIntegrator uses. A caption bar shows
// the Text; the list stacks its panels in Controls order, one expanded, the others down to their caption.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace BSE.Windows.Forms
{
    static class Caption
    {
        public const int Height = 25;

        public static void Paint(Control c, Graphics g, bool expanded)
        {
            Rectangle r = new Rectangle(0, 0, c.Width, Height);
            if (r.Width <= 0) return;
            using (LinearGradientBrush b = new LinearGradientBrush(r, SystemColors.GradientActiveCaption, SystemColors.ActiveCaption, LinearGradientMode.Vertical))
                g.FillRectangle(b, r);
            Color fore = c.Enabled ? SystemColors.ActiveCaptionText : SystemColors.GrayText;
            using (Font f = new Font(c.Font, FontStyle.Bold))
                TextRenderer.DrawText(g, c.Text, f, new Rectangle(6, 0, r.Width - 30, Height), fore, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
            if (expanded) return;
            Point m = new Point(r.Width - 15, Height / 2);
            using (SolidBrush b = new SolidBrush(fore))
                g.FillPolygon(b, new Point[] { new Point(m.X - 4, m.Y - 2), new Point(m.X + 4, m.Y - 2), new Point(m.X, m.Y + 3) });
        }
    }

    /// <summary>A panel with a caption bar that shows its Text; ShowCaptionbar shows or hides the bar.</summary>
    public class Panel : System.Windows.Forms.Panel
    {
        private bool _showCaptionbar = true;

        public Panel()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
            Padding = new Padding(0, Caption.Height, 0, 0);
        }

        public bool ShowCaptionbar
        {
            get { return _showCaptionbar; }
            set
            {
                _showCaptionbar = value;
                Padding = new Padding(0, value ? Caption.Height : 0, 0, 0);
                Invalidate();
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (_showCaptionbar) Caption.Paint(this, e.Graphics, true);
        }
    }

    public class XPanderStateChangeEventArgs : EventArgs
    {
    }

    /// <summary>
    /// One panel of an XPanderPanelList. A click on its caption expands it; PanelExpanding is raised each time
    /// it goes from collapsed to expanded. Collapsed, it lays out its controls as if expanded, hidden below the caption.
    /// </summary>
    public class XPanderPanel : System.Windows.Forms.Panel
    {
        internal bool Expanded;
        internal int Room;
        public event EventHandler<XPanderStateChangeEventArgs> PanelExpanding;

        public XPanderPanel()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
            Padding = new Padding(0, Caption.Height, 0, 0);
        }

        internal void SetExpanded(bool value)
        {
            if (value && !Expanded && PanelExpanding != null) PanelExpanding(this, new XPanderStateChangeEventArgs());
            Expanded = value;
            Invalidate();
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            XPanderPanelList list = Parent as XPanderPanelList;
            if (e.Button == MouseButtons.Left && e.Y < Caption.Height && list != null) list.Expand(this);
        }

        public override Rectangle DisplayRectangle
        {
            get
            {
                Rectangle r = base.DisplayRectangle;
                if (!Expanded) r.Height += Room;
                return r;
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Caption.Paint(this, e.Graphics, Expanded);
        }
    }

    /// <summary>Stacks its XPanderPanels top to bottom in Controls order (their Dock is not used); the expanded one takes the room left.</summary>
    public class XPanderPanelList : System.Windows.Forms.Panel
    {
        public void Expand(XPanderPanel panel)
        {
            foreach (Control c in Controls)
            {
                XPanderPanel p = c as XPanderPanel;
                if (p != null && p != panel) p.SetExpanded(false);
            }
            panel.SetExpanded(true);
            PerformLayout();
            panel.PerformLayout();
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            int count = 0;
            foreach (Control c in Controls) if (c is XPanderPanel) count++;
            int room = Math.Max(0, ClientSize.Height - count * Caption.Height);
            int y = 0;
            foreach (Control c in Controls)
            {
                XPanderPanel p = c as XPanderPanel;
                if (p == null) continue;
                int h = Caption.Height + (p.Expanded ? room : 0);
                bool again = p.Room != room;
                p.Room = room;
                p.SetBounds(0, y, ClientSize.Width, h);
                if (again) p.PerformLayout();
                y += h;
            }
        }
    }
}
