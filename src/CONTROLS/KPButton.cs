/*
 * Provides a keypad button that cannot take focus and uses a 13-point sans-serif font. While
 * FixedSize is true, every paint resets its size to 73 by 30 pixels.
 */
using System.Windows.Forms;

namespace Telvora.Softphone.WinApp.CONTROLS {
    public class KPButton : Button {
        public bool FixedSize { get; set; } = true;

        public KPButton() {
            this.SetStyle(ControlStyles.Selectable, false);
            this.Font = new Font(FontFamily.GenericSansSerif, 13.0f, FontStyle.Regular);
        }
        protected override void OnPaint(PaintEventArgs pevent) {
            base.OnPaint(pevent);
            if (FixedSize) {
                Width = 73;
                Height = 30;
            }

        }
    }
}
