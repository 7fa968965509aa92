/*
 * Shows speed dial entries in a read-only grid and turns the Add and Remove clicks into calls to
 * two callbacks given at construction. The owner fills Items, calls ShowDataGrid to rebuild the
 * rows, and reads the typed name and target through LabelUrl and TargetUrl.
 */
using System;
using System.Windows.Forms;

namespace Telvora.Softphone.WinApp
{
    /// <summary>
    /// The speed dial editor; Add and Remove hand on to the phone window, which keeps the entries.
    /// </summary>
    public partial class SpeedDialForm : Form
    {
        private readonly Action<object> _add;
        private readonly Action<object> _remove;

        public SpeedDialForm(Action<object> add, Action<object> remove)
        {
            InitializeComponent();

            this._add = add;
            this._remove = remove;
        }

        public class SpeedDialFormItem
        {
            public string Name { get; set; }
            public string TargetUri { get; set; }
        }

        public SpeedDialFormItem[] Items { get; set; } = new SpeedDialFormItem[0];

        public string LabelUrl { get => this.txtName.Text; set => this.txtName.Text = value; }

        public string TargetUrl { get => this.txtTarget.Text; set => this.txtTarget.Text = value; }

        /// <summary>
        /// Rows are cleared before one row per item is added, so repeated calls never duplicate
        /// entries; the rows are rebuilt whatever visible is.
        /// </summary>
        public void ShowDataGrid(bool visible)
        {
            this.SpeedDialGrid.Visible = visible;
            this.SpeedDialGrid.Rows.Clear();
            foreach (var item in this.Items)
            {
                this.SpeedDialGrid.Rows.Add(item.Name, item.TargetUri);
            }
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            // The argument is always null, so the callback must read the fields or the grid
            // selection itself.
            this._add(null);
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            this._remove(null);
        }
    }
}
