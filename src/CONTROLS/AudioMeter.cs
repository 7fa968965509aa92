using Telvora.Softphone.LOGGING;

using System.Windows.Forms;


namespace Telvora.Softphone.WinApp.CONTROLS {
    public class AudioMeter : Control {

        public int Minimum { get; set; }
        public int Maximum { get; set; } = 100;
        /// <summary>
        /// Clamped to Minimum..Maximum; an unchanged value skips the repaint.
        /// </summary>
        public int Value { get => _value;
            set {
                if (value == _value) return;
                if (value < Minimum) {
                    _value = Minimum;
                } else if (value > Maximum) {
                    _value = Maximum;
                } else {
                    _value = value;
                }
                this.Invalidate();
            }
        }
        public int SmallStep { get; set; } = 1;
        public int LargeStep { get; set; } = 5;
        public Color ValueColor { get; set; } = Color.Green;

        private float _factor = 0.5f;
        /// <summary>
        /// Clamped to 0..1; FactorChanged fires only on a real change, after the repaint is queued.
        /// </summary>
        public float Factor { get => _factor;
            set {
                if (value == _factor) return;
                if (value < 0) {
                    _factor = 0;
                } else if (value > 1) {
                    _factor = 1;
                } else {
                    _factor = value;
                }
                this.Invalidate();
                FactorChanged?.Invoke(_factor);
            }
        }
        public int ThumpWidth { get; set; } = 10;
        public Color ThumpColor { get; set; } = SystemColors.ControlDarkDark;
        public event Action<float> FactorChanged;
        private int _value = 0;
        private Rectangle _thumpRect;
        /// <summary>
        /// Set only by a press inside the handle; release or leaving the control ends the drag.
        /// </summary>
        private bool _flagThumpMove = false;

        public AudioMeter() {
            this.BackColor = SystemColors.ControlLight;
            Height = 10;

        }

        protected override void OnMouseDown(MouseEventArgs e) {
            if (e.Location.X >= _thumpRect.Left && e.Location.X <= _thumpRect.X + _thumpRect.Width) {
                if (e.Location.Y >= _thumpRect.Top && e.Location.Y <= _thumpRect.Top + _thumpRect.Height) {
                    _flagThumpMove = true;
                }
            }
        }

        protected override void OnMouseUp(MouseEventArgs e) {
            _flagThumpMove = false;
        }

        protected override void OnMouseLeave(EventArgs e) {
            _flagThumpMove = false;
        }

        protected override void OnMouseMove(MouseEventArgs e) {
            if (!_flagThumpMove) return;

            // Maximum cancels out, so Factor is e.X / Width: X 50 on Width 200 gives 0.25.
            // Positions outside the control clamp to 0 or 1.
            float pixelScale = (float)Maximum / Width;
            float newPos = e.X * pixelScale;
            Factor = newPos / Maximum;
        }

        protected override void OnPaint(PaintEventArgs e) {
            base.OnPaint(e);

            // Pixels per unit, measured from zero rather than Minimum: Value 40, Maximum 100,
            // Width 200 draws 80 px.
            float scale = (float)Width / Maximum;

            DrawBorder(e);

            DrawValue(e, scale);

            DrawThump(e, scale);
        }

        private void DrawBorder(PaintEventArgs e) {
            var borderRect = new Rectangle(this.ClientRectangle.Location, new Size(ClientRectangle.Width - 1, ClientRectangle.Height - 1));
            e.Graphics.DrawRectangle(SystemPens.ControlDark, borderRect);
        }

        private void DrawValue(PaintEventArgs e, float scale) {
            var rect = ClientRectangle;
            using var valueBrush = new SolidBrush(ValueColor);
            var valueRect = new Rectangle(rect.Location, new Size((int)(Value * scale), rect.Height));
            e.Graphics.FillRectangle(valueBrush, valueRect);
        }

        private void DrawThump(PaintEventArgs e, float scale) {
            // Factor*Maximum is cut to a whole unit first: 0.255 with Maximum 100 gives 25, then
            // 50 px on Width 200.
            int newWidth = (int)((int)(Factor * Maximum) * scale);
            if (newWidth < 2) newWidth = 2;
            // Keeps the handle 2 px inside each edge: Width 200, ThumpWidth 10 caps the left at
            // 188.
            if (newWidth + ThumpWidth >= Width) newWidth = Width - ThumpWidth - 2;
            int newHeight = 2;
            int newSize = ClientRectangle.Height - 4;
            var newLocation = new Point(newWidth, newHeight);
            // Stored for the hit test in OnMouseDown, so it reflects the last paint.
            _thumpRect = new Rectangle(newLocation, new Size(ThumpWidth, newSize));
            using var thumpBrush = new System.Drawing.Drawing2D.LinearGradientBrush(_thumpRect, ThumpColor, ControlPaint.Light(ThumpColor), 20.0f);
            e.Graphics.FillRectangle(thumpBrush, _thumpRect);
        }
    }
}
