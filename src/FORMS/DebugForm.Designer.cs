namespace Telvora.Softphone.WinApp.FORMS {
    partial class DebugForm {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.RichTextBox txtResult;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            txtResult = new System.Windows.Forms.RichTextBox();
            SuspendLayout();
            // 
            // txtResult
            // 
            txtResult.Dock = System.Windows.Forms.DockStyle.Fill;
            txtResult.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            txtResult.ForeColor = System.Drawing.Color.FromArgb(60, 60, 60);
            txtResult.Location = new System.Drawing.Point(0, 0);
            txtResult.Name = "txtResult";
            txtResult.Size = new System.Drawing.Size(548, 288);
            txtResult.TabIndex = 0;
            txtResult.Text = "";

            // 
            // DebugForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;

            ClientSize = new System.Drawing.Size(548, 288);
            Controls.Add(txtResult);
            Name = "DebugForm";
            Text = "DebugForm";
            FormClosing += DebugForm_FormClosing;
            Load += DebugForm_Load;
            ResumeLayout(false);
        }

        #endregion
    }
}
