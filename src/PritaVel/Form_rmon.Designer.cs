namespace PritaVel
{
    partial class Form_rmon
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
            this.components = new System.ComponentModel.Container();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.NUM_SCREEN_SIZE = new System.Windows.Forms.NumericUpDown();
            this.PB_SHOW_RMON = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.NUM_SCREEN_SIZE)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PB_SHOW_RMON)).BeginInit();
            this.SuspendLayout();
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 1000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // NUM_SCREEN_SIZE
            // 
            this.NUM_SCREEN_SIZE.Location = new System.Drawing.Point(313, 248);
            this.NUM_SCREEN_SIZE.Name = "NUM_SCREEN_SIZE";
            this.NUM_SCREEN_SIZE.Size = new System.Drawing.Size(135, 21);
            this.NUM_SCREEN_SIZE.TabIndex = 3;
            this.NUM_SCREEN_SIZE.Value = new decimal(new int[] { 2, 0, 0, 0 });
            this.NUM_SCREEN_SIZE.Visible = false;
            // 
            // PB_SHOW_RMON
            // 
            this.PB_SHOW_RMON.BackColor = System.Drawing.Color.White;
            this.PB_SHOW_RMON.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PB_SHOW_RMON.Location = new System.Drawing.Point(0, 0);
            this.PB_SHOW_RMON.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.PB_SHOW_RMON.Name = "PB_SHOW_RMON";
            this.PB_SHOW_RMON.Size = new System.Drawing.Size(792, 472);
            this.PB_SHOW_RMON.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.PB_SHOW_RMON.TabIndex = 2;
            this.PB_SHOW_RMON.TabStop = false;
            this.PB_SHOW_RMON.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.PB_SHOW_RMON_MouseDoubleClick);
            // 
            // Form_rmon
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(792, 472);
            this.Controls.Add(this.NUM_SCREEN_SIZE);
            this.Controls.Add(this.PB_SHOW_RMON);
            this.Name = "Form_rmon";
            this.Text = "RWC5020A : Remote Monitor";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form_rmon_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.NUM_SCREEN_SIZE)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PB_SHOW_RMON)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.NumericUpDown NUM_SCREEN_SIZE;
        private System.Windows.Forms.PictureBox PB_SHOW_RMON;
    }
}
