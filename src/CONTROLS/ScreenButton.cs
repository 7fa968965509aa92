using System.Windows.Forms;

namespace Telvora.Softphone.WinApp.CONTROLS {
    /// <summary>
    /// Paints only what Control paints; components holds designer-created parts and is disposed
    /// with the control.
    /// </summary>
    public class ScreenButton : Control {
        private System.ComponentModel.IContainer components;

        public ScreenButton() {
            InitializeComponent();
        }

        protected override void OnPaint(PaintEventArgs pe) {
            base.OnPaint(pe);
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        // Required method for Designer support - do not modify
        // the contents of this method with the code editor.
        private void InitializeComponent() {
            components = new System.ComponentModel.Container();
        }

        #endregion
    }
}
