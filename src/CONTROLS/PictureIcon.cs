/*
 * Provides a clickable picture box that shows NormalImage, OnImage or OffImage according to State.
 * While the mouse hovers, it swaps the background to HoverColor and restores the earlier
 * background when the mouse leaves.
 */
using System.Windows.Forms;

namespace Telvora.Softphone.WinApp.CONTROLS {
    public class PictureIcon : PictureBox {
        public Image NormalImage { get; set; }
        public Image OffImage { get; set; }
        public Image OnImage { get; set; }
        public Color HoverColor { get; set; } = Color.Transparent;
        public IconState State { get => _state;
            set {
                _state = value; 
                // Image is replaced even when State has not changed. Any value outside the three
                // enum members clears it to null.
                Image = value switch {
                    IconState.Normal => NormalImage,
                    IconState.On => OnImage,
                    IconState.Off => OffImage,
                    _ => null,
                };

            }
        }

        public enum IconState {
            Normal,
            On,
            Off
        }

        private IconState _state;

        /// <summary>
        /// The back color that the hover color stands in for until the mouse leaves.
        /// </summary>
        private Color? _backColor;

        public PictureIcon() {
            // The image is centered at its own size without scaling.
            SizeMode = PictureBoxSizeMode.CenterImage;

            Cursor = Cursors.Hand;
        }

        protected override void OnMouseHover(EventArgs e) {
            base.OnMouseHover(e);
            // The ??= keeps the first saved color, so a repeated hover before a leave never saves
            // HoverColor as the color to restore.
            _backColor ??= BackColor;
            BackColor = HoverColor;
        }

        protected override void OnMouseLeave(EventArgs e) {
            base.OnMouseLeave(e);
            BackColor = _backColor ?? BackColor;
            // Clearing this lets the next hover save whatever the background is at that moment.
            _backColor = null;
        }

        protected override void OnMouseDown(MouseEventArgs e) {
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e) {
            base.OnMouseUp(e);
        }
    }
}
