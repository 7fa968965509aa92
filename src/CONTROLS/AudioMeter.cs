/*
 * Draws a horizontal level meter that fills from the left edge in proportion to Value and overlays
 * a draggable thumb whose position is Factor, a fraction from 0 to 1. Each paint first computes
 * one scale in pixels per unit (Width / Maximum) and uses it for both the fill and the thumb.
 * DrawThumb stores the thumb rectangle in _thumbRect, and OnMouseDown hit-tests against it. The
 * thumb hit-test therefore depends on at least one paint having run. Moving the mouse while
 * dragging sets Factor, which repaints the control and raises FactorChanged.
 */
using Telvora.Softphone.LOGGING;

using System.Windows.Forms;


namespace Telvora.Softphone.WinApp.CONTROLS {
    public class AudioMeter : Control {

        public int Minimum { get; set; }
        public int Maximum { get; set; } = 100;
        /// <summary>
        /// Out-of-range input is clamped to [Minimum, Maximum], so with Maximum 100, setting 130
        /// stores 100. Setting the current value returns early without a repaint.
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
        /// Factor is clamped to 0..1, and setting an equal value does nothing. FactorChanged fires
        /// only on a real change, after the repaint has been queued.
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
        public int ThumbWidth { get; set; } = 10;
        public Color ThumbColor { get; set; } = SystemColors.ControlDarkDark;
        public event Action<float> FactorChanged;
        private int _value = 0;
        /// <summary>
        /// Rebuilt on every paint by DrawThumb. It stays an empty rectangle until the first paint,
        /// so no press can start a drag before then.
        /// </summary>
        private Rectangle _thumbRect;
        /// <summary>
        /// Set by a press inside the thumb and cleared on release or when the mouse leaves, so
        /// moves only drag the thumb between those events.
        /// </summary>
        private bool _flagThumbMove = false;

        public AudioMeter() {
            this.BackColor = SystemColors.ControlLight;
            Height = 10;

        }

        protected override void OnMouseDown(MouseEventArgs e) {
            // Both edges count as inside the thumb, and the check covers the X range first and
            // then the Y range.
            if (e.Location.X >= _thumbRect.Left && e.Location.X <= _thumbRect.X + _thumbRect.Width) {
                if (e.Location.Y >= _thumbRect.Top && e.Location.Y <= _thumbRect.Top + _thumbRect.Height) {
                    _flagThumbMove = true;
                }
            }
        }

        protected override void OnMouseUp(MouseEventArgs e) {
            _flagThumbMove = false;
        }

        protected override void OnMouseLeave(EventArgs e) {
            _flagThumbMove = false;
        }

        protected override void OnMouseMove(MouseEventArgs e) {
            if (!_flagThumbMove) return;

            // Multiplying by Maximum and then dividing by it cancels, so Factor is X / Width. For
            // example, Width 200 and X 50 give 0.25. Any X past either edge is clamped by the
            // Factor setter.
            float pixelScale = (float)Maximum / Width;
            float newPos = e.X * pixelScale;
            Factor = newPos / Maximum;
        }

        protected override void OnPaint(PaintEventArgs e) {
            base.OnPaint(e);

            // Pixels per unit, for example Width 200 and Maximum 100 give 2.
            float scale = (float)Width / Maximum;

            // The drawing order puts the fill over the border and the thumb on top of both.
            DrawBorder(e);

            DrawValue(e, scale);

            DrawThumb(e, scale);
        }

        private void DrawBorder(PaintEventArgs e) {
            var borderRect = new Rectangle(this.ClientRectangle.Location, new Size(ClientRectangle.Width - 1, ClientRectangle.Height - 1));
            e.Graphics.DrawRectangle(SystemPens.ControlDark, borderRect);
        }

        private void DrawValue(PaintEventArgs e, float scale) {
            var rect = ClientRectangle;
            using var valueBrush = new SolidBrush(ValueColor);
            // The fill width is Value times scale, measured from the left edge, so Value 40 at
            // scale 2 gives 80 px.
            var valueRect = new Rectangle(rect.Location, new Size((int)(Value * scale), rect.Height));
            e.Graphics.FillRectangle(valueBrush, valueRect);
        }

        private void DrawThumb(PaintEventArgs e, float scale) {
            // Factor is turned into whole units first and then into pixels. For example, 0.25 ×
            // 100 gives 25 units, and at scale 2 that is 50 px.
            int thumbLeft = (int)((int)(Factor * Maximum) * scale);
            // Keeps the thumb 2 px from the left border.
            if (thumbLeft < 2) thumbLeft = 2;
            // Keeps the handle 2 px inside each edge: Width 200, ThumbWidth 10 caps the left at
            // 188.
            if (thumbLeft + ThumbWidth >= Width) thumbLeft = Width - ThumbWidth - 2;
            int thumbTop = 2;
            // Leaves a 2 px margin at both the top and the bottom.
            int thumbHeight = ClientRectangle.Height - 4;
            var thumbLocation = new Point(thumbLeft, thumbTop);
            _thumbRect = new Rectangle(thumbLocation, new Size(ThumbWidth, thumbHeight));
            // The thumb is shaded from ThumbColor to a lighter tint of it along a 20-degree
            // gradient.
            using var thumbBrush = new System.Drawing.Drawing2D.LinearGradientBrush(_thumbRect, ThumbColor, ControlPaint.Light(ThumbColor), 20.0f);
            e.Graphics.FillRectangle(thumbBrush, _thumbRect);
        }
    }
}
