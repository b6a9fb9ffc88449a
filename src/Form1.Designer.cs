namespace ProjectAC
{
    partial class Form1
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.CurrentTimeLabel = new System.Windows.Forms.Label();
            this.MainClock = new System.Windows.Forms.Timer(this.components);
            this.SetAlarm1Button = new System.Windows.Forms.Button();
            this.SetAlarm2Button = new System.Windows.Forms.Button();
            this.SetAlarm3Button = new System.Windows.Forms.Button();
            this.AlarmGroupBox = new System.Windows.Forms.GroupBox();
            this.SetLabelTextBox = new System.Windows.Forms.TextBox();
            this.AlarmTuneButton = new System.Windows.Forms.Button();
            this.button4 = new System.Windows.Forms.Button();
            this.SetAlarmTimeTextBox = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.SnoozeButton = new System.Windows.Forms.Button();
            this.AwakeButton = new System.Windows.Forms.Button();
            this.AlarmLabel = new System.Windows.Forms.Label();
            this.AlarmGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // CurrentTimeLabel
            // 
            this.CurrentTimeLabel.AutoSize = true;
            this.CurrentTimeLabel.Font = new System.Drawing.Font("Sitka Small", 21.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CurrentTimeLabel.ForeColor = System.Drawing.Color.RoyalBlue;
            this.CurrentTimeLabel.Location = new System.Drawing.Point(73, 42);
            this.CurrentTimeLabel.Name = "CurrentTimeLabel";
            this.CurrentTimeLabel.Size = new System.Drawing.Size(73, 43);
            this.CurrentTimeLabel.TabIndex = 0;
            this.CurrentTimeLabel.Text = "- - -";
            // 
            // MainClock
            // 
            this.MainClock.Enabled = true;
            this.MainClock.Interval = 1000;
            this.MainClock.Tick += new System.EventHandler(this.MainClock_Tick);
            // 
            // SetAlarm1Button
            // 
            this.SetAlarm1Button.Location = new System.Drawing.Point(51, 109);
            this.SetAlarm1Button.Name = "SetAlarm1Button";
            this.SetAlarm1Button.Size = new System.Drawing.Size(401, 27);
            this.SetAlarm1Button.TabIndex = 1;
            this.SetAlarm1Button.Text = "Alarm 1";
            this.SetAlarm1Button.UseVisualStyleBackColor = true;
            this.SetAlarm1Button.Click += new System.EventHandler(this.SetAlarm1Button_Click);
            // 
            // SetAlarm2Button
            // 
            this.SetAlarm2Button.Location = new System.Drawing.Point(51, 142);
            this.SetAlarm2Button.Name = "SetAlarm2Button";
            this.SetAlarm2Button.Size = new System.Drawing.Size(401, 27);
            this.SetAlarm2Button.TabIndex = 2;
            this.SetAlarm2Button.Text = "Alarm 2";
            this.SetAlarm2Button.UseVisualStyleBackColor = true;
            // 
            // SetAlarm3Button
            // 
            this.SetAlarm3Button.Location = new System.Drawing.Point(51, 175);
            this.SetAlarm3Button.Name = "SetAlarm3Button";
            this.SetAlarm3Button.Size = new System.Drawing.Size(401, 27);
            this.SetAlarm3Button.TabIndex = 3;
            this.SetAlarm3Button.Text = "Alarm 3";
            this.SetAlarm3Button.UseVisualStyleBackColor = true;
            // 
            // AlarmGroupBox
            // 
            this.AlarmGroupBox.Controls.Add(this.SetLabelTextBox);
            this.AlarmGroupBox.Controls.Add(this.AlarmTuneButton);
            this.AlarmGroupBox.Controls.Add(this.button4);
            this.AlarmGroupBox.Controls.Add(this.SetAlarmTimeTextBox);
            this.AlarmGroupBox.Controls.Add(this.button1);
            this.AlarmGroupBox.ForeColor = System.Drawing.Color.CadetBlue;
            this.AlarmGroupBox.Location = new System.Drawing.Point(-7, 102);
            this.AlarmGroupBox.Name = "AlarmGroupBox";
            this.AlarmGroupBox.Size = new System.Drawing.Size(514, 100);
            this.AlarmGroupBox.TabIndex = 4;
            this.AlarmGroupBox.TabStop = false;
            // 
            // SetLabelTextBox
            // 
            this.SetLabelTextBox.Font = new System.Drawing.Font("Sitka Small", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SetLabelTextBox.Location = new System.Drawing.Point(250, 18);
            this.SetLabelTextBox.Name = "SetLabelTextBox";
            this.SetLabelTextBox.Size = new System.Drawing.Size(230, 31);
            this.SetLabelTextBox.TabIndex = 10;
            this.SetLabelTextBox.Text = "Set Label";
            this.SetLabelTextBox.Click += new System.EventHandler(this.SetLabelTextBox_Click);
            this.SetLabelTextBox.Leave += new System.EventHandler(this.SetLabelTextBox_Leave);
            // 
            // AlarmTuneButton
            // 
            this.AlarmTuneButton.Location = new System.Drawing.Point(333, 55);
            this.AlarmTuneButton.Name = "AlarmTuneButton";
            this.AlarmTuneButton.Size = new System.Drawing.Size(126, 23);
            this.AlarmTuneButton.TabIndex = 3;
            this.AlarmTuneButton.Text = "Select Alarm Tune";
            this.AlarmTuneButton.UseVisualStyleBackColor = true;
            this.AlarmTuneButton.Click += new System.EventHandler(this.AlarmTuneButton_Click);
            // 
            // button4
            // 
            this.button4.Location = new System.Drawing.Point(187, 55);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(126, 23);
            this.button4.TabIndex = 1;
            this.button4.Text = "Set alarm";
            this.button4.UseVisualStyleBackColor = true;
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // SetAlarmTimeTextBox
            // 
            this.SetAlarmTimeTextBox.Font = new System.Drawing.Font("Sitka Small", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SetAlarmTimeTextBox.Location = new System.Drawing.Point(14, 18);
            this.SetAlarmTimeTextBox.Name = "SetAlarmTimeTextBox";
            this.SetAlarmTimeTextBox.Size = new System.Drawing.Size(230, 31);
            this.SetAlarmTimeTextBox.TabIndex = 0;
            this.SetAlarmTimeTextBox.Text = "hh:mm";
            this.SetAlarmTimeTextBox.Click += new System.EventHandler(this.SetAlarmTimeTextBox_Click);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(40, 55);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(126, 23);
            this.button1.TabIndex = 2;
            this.button1.Text = "Go back";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Sitka Small", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.SystemColors.ButtonFace;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(140, 18);
            this.label1.TabIndex = 6;
            this.label1.Text = "PC Alarm Clock LiTE";
            // 
            // SnoozeButton
            // 
            this.SnoozeButton.Location = new System.Drawing.Point(112, 208);
            this.SnoozeButton.Name = "SnoozeButton";
            this.SnoozeButton.Size = new System.Drawing.Size(125, 24);
            this.SnoozeButton.TabIndex = 8;
            this.SnoozeButton.Text = "Snooze";
            this.SnoozeButton.UseVisualStyleBackColor = true;
            this.SnoozeButton.Click += new System.EventHandler(this.SnoozeButton_Click);
            // 
            // AwakeButton
            // 
            this.AwakeButton.Location = new System.Drawing.Point(269, 208);
            this.AwakeButton.Name = "AwakeButton";
            this.AwakeButton.Size = new System.Drawing.Size(125, 24);
            this.AwakeButton.TabIndex = 9;
            this.AwakeButton.Text = "OK, I'm awake!";
            this.AwakeButton.UseVisualStyleBackColor = true;
            this.AwakeButton.Click += new System.EventHandler(this.AwakeButton_Click);
            // 
            // AlarmLabel
            // 
            this.AlarmLabel.AutoSize = true;
            this.AlarmLabel.Font = new System.Drawing.Font("Sitka Text", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AlarmLabel.ForeColor = System.Drawing.Color.DodgerBlue;
            this.AlarmLabel.Location = new System.Drawing.Point(12, 237);
            this.AlarmLabel.Name = "AlarmLabel";
            this.AlarmLabel.Size = new System.Drawing.Size(33, 28);
            this.AlarmLabel.TabIndex = 10;
            this.AlarmLabel.Text = "---";
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.LightSkyBlue;
            this.ClientSize = new System.Drawing.Size(482, 266);
            this.Controls.Add(this.AlarmLabel);
            this.Controls.Add(this.AwakeButton);
            this.Controls.Add(this.SnoozeButton);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.AlarmGroupBox);
            this.Controls.Add(this.SetAlarm3Button);
            this.Controls.Add(this.SetAlarm2Button);
            this.Controls.Add(this.SetAlarm1Button);
            this.Controls.Add(this.CurrentTimeLabel);
            this.MaximizeBox = false;
            this.Name = "Form1";
            this.Text = "PC Alarm Clock";
            this.AlarmGroupBox.ResumeLayout(false);
            this.AlarmGroupBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label CurrentTimeLabel;
        private System.Windows.Forms.Timer MainClock;
        private System.Windows.Forms.Button SetAlarm1Button;
        private System.Windows.Forms.Button SetAlarm2Button;
        private System.Windows.Forms.Button SetAlarm3Button;
        private System.Windows.Forms.GroupBox AlarmGroupBox;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.TextBox SetAlarmTimeTextBox;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button AlarmTuneButton;
        private System.Windows.Forms.Button SnoozeButton;
        private System.Windows.Forms.Button AwakeButton;
        private System.Windows.Forms.TextBox SetLabelTextBox;
        private System.Windows.Forms.Label AlarmLabel;
    }
}
