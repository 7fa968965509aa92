namespace Telvora.Softphone.WinApp
{
    partial class SpeedDialForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblName = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.lblTarget = new System.Windows.Forms.Label();
            this.txtTarget = new System.Windows.Forms.TextBox();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnRemove = new System.Windows.Forms.Button();
            this.SpeedDialGrid = new System.Windows.Forms.DataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.SpeedDialGrid)).BeginInit();
            this.SuspendLayout();
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(12, 15);
            this.lblName.Text = "Name";
            this.txtName.Location = new System.Drawing.Point(70, 12);
            this.txtName.Size = new System.Drawing.Size(220, 23);
            this.lblTarget.AutoSize = true;
            this.lblTarget.Location = new System.Drawing.Point(12, 44);
            this.lblTarget.Text = "Target";
            this.txtTarget.Location = new System.Drawing.Point(70, 41);
            this.txtTarget.Size = new System.Drawing.Size(220, 23);
            this.btnAdd.Location = new System.Drawing.Point(296, 11);
            this.btnAdd.Size = new System.Drawing.Size(75, 23);
            this.btnAdd.Text = "Add";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            this.btnRemove.Location = new System.Drawing.Point(296, 40);
            this.btnRemove.Size = new System.Drawing.Size(75, 23);
            this.btnRemove.Text = "Remove";
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            this.SpeedDialGrid.AllowUserToAddRows = false;
            this.SpeedDialGrid.ReadOnly = true;
            this.SpeedDialGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.SpeedDialGrid.Columns.Add("colName", "Name");
            this.SpeedDialGrid.Columns.Add("colTarget", "Target");
            this.SpeedDialGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.SpeedDialGrid.Location = new System.Drawing.Point(12, 72);
            this.SpeedDialGrid.Size = new System.Drawing.Size(359, 220);
            this.ClientSize = new System.Drawing.Size(383, 304);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.lblName, this.txtName, this.lblTarget, this.txtTarget, this.btnAdd, this.btnRemove, this.SpeedDialGrid });
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SpeedDialForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Speed Dial";
            ((System.ComponentModel.ISupportInitialize)(this.SpeedDialGrid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.Label lblTarget;
        private System.Windows.Forms.TextBox txtTarget;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Button btnRemove;
        public System.Windows.Forms.DataGridView SpeedDialGrid;
    }
}
