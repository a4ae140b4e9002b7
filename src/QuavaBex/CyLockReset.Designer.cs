namespace QuavaBex
{
    partial class CyLockReset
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
            this.txtResetPwd = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btnResetPwd = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // txtResetPwd
            // 
            this.txtResetPwd.Location = new System.Drawing.Point(70, 74);
            this.txtResetPwd.Name = "txtResetPwd";
            this.txtResetPwd.PasswordChar = '*';
            this.txtResetPwd.Size = new System.Drawing.Size(179, 20);
            this.txtResetPwd.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(49, 28);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(232, 20);
            this.label1.TabIndex = 1;
            this.label1.Text = "Enter the password to reset";
            // 
            // btnResetPwd
            // 
            this.btnResetPwd.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnResetPwd.Location = new System.Drawing.Point(70, 128);
            this.btnResetPwd.Name = "btnResetPwd";
            this.btnResetPwd.Size = new System.Drawing.Size(179, 31);
            this.btnResetPwd.TabIndex = 2;
            this.btnResetPwd.Text = "Reset Password";
            this.btnResetPwd.UseVisualStyleBackColor = true;
            this.btnResetPwd.Click += new System.EventHandler(this.btnResetPwd_Click);
            // 
            // CyLockReset
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ClientSize = new System.Drawing.Size(320, 225);
            this.Controls.Add(this.btnResetPwd);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtResetPwd);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "CyLockReset";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "CyLock - Password Reset";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TextBox txtResetPwd;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnResetPwd;
    }
}
