/*
 * A fixed-size modal dialog that shows the product name and version, with one OK button that
 * closes it through its DialogResult and also answers Enter.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Caltabex.Forms
{
    public class AboutBox : Form
    {
        private IContainer components;
        private Label lbProduct;
        private Button btOk;

        public AboutBox()
        {
            InitializeComponent();
            // The version comes from the assembly that holds this form.
            lbProduct.Text = Application.ProductName + ", версия " + typeof(AboutBox).Assembly.GetName().Version;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            lbProduct = new Label();
            btOk = new Button();
            SuspendLayout();

            lbProduct.AutoSize = true;
            lbProduct.Location = new Point(12, 12);
            lbProduct.Name = "lbProduct";
            lbProduct.TabIndex = 0;

            btOk.DialogResult = DialogResult.OK;
            btOk.Location = new Point(137, 38);
            btOk.Name = "btOk";
            btOk.Size = new Size(75, 23);
            btOk.TabIndex = 1;
            btOk.Text = "OK";
            btOk.UseVisualStyleBackColor = true;

            AcceptButton = btOk;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(224, 73);
            Controls.Add(btOk);
            Controls.Add(lbProduct);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "AboutBox";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "О программе";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
