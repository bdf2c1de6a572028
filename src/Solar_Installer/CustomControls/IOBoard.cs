/*
 * Lays out a fixed panel of input options and does nothing beyond building and disposing it. The
 * constructor creates every child control, and Dispose releases the designer container only when
 * one exists.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Solar_Installer.CustomControls
{
    /// <summary>
    /// Three sensor inputs show as separate check boxes and again as list entries, beside a fourth
    /// entry for Fahrenheit display; no handler links the two, so their states are independent.
    /// </summary>
    public class IOBoard : UserControl
    {
        private IContainer components;
        private CheckBox checkBoxPowerMeter;
        private CheckBox checkBoxSolarSensor;
        private CheckBox checkBoxTemperature;
        private CheckedListBox checkedListBox1;

        public IOBoard()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            // Nothing shown assigns components, so here it stays null and only the base disposal
            // runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.checkBoxPowerMeter = new CheckBox();
            this.checkBoxSolarSensor = new CheckBox();
            this.checkBoxTemperature = new CheckBox();
            this.checkedListBox1 = new CheckedListBox();
            this.SuspendLayout();
            // 
            // checkBoxPowerMeter
            // 
            this.checkBoxPowerMeter.AutoSize = true;
            this.checkBoxPowerMeter.Location = new Point(71, 31);
            this.checkBoxPowerMeter.Name = "checkBoxPowerMeter";
            this.checkBoxPowerMeter.Size = new Size(113, 17);
            this.checkBoxPowerMeter.TabIndex = 0;
            this.checkBoxPowerMeter.Text = "Power Meter Input";
            this.checkBoxPowerMeter.UseVisualStyleBackColor = true;
            // 
            // checkBoxSolarSensor
            // 
            this.checkBoxSolarSensor.AutoSize = true;
            this.checkBoxSolarSensor.Location = new Point(71, 55);
            this.checkBoxSolarSensor.Name = "checkBoxSolarSensor";
            this.checkBoxSolarSensor.Size = new Size(86, 17);
            this.checkBoxSolarSensor.TabIndex = 1;
            this.checkBoxSolarSensor.Text = "Solar Sensor";
            this.checkBoxSolarSensor.UseVisualStyleBackColor = true;
            // 
            // checkBoxTemperature
            // 
            this.checkBoxTemperature.AutoSize = true;
            this.checkBoxTemperature.Location = new Point(71, 79);
            this.checkBoxTemperature.Name = "checkBoxTemperature";
            this.checkBoxTemperature.Size = new Size(122, 17);
            this.checkBoxTemperature.TabIndex = 2;
            this.checkBoxTemperature.Text = "Temperature Sensor";
            this.checkBoxTemperature.UseVisualStyleBackColor = true;
            // 
            // checkedListBox1
            // 
            this.checkedListBox1.FormattingEnabled = true;
            this.checkedListBox1.Items.AddRange(new object[] {
                "Power Meter Input",
                "Solar Sensor",
                "Temperature Sensor",
                "Display Temperature in Fahrenheit"});
            this.checkedListBox1.Location = new Point(71, 102);
            this.checkedListBox1.Name = "checkedListBox1";
            this.checkedListBox1.Size = new Size(188, 64);
            this.checkedListBox1.TabIndex = 3;
            // 
            // IOBoard
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.checkedListBox1);
            this.Controls.Add(this.checkBoxTemperature);
            this.Controls.Add(this.checkBoxSolarSensor);
            this.Controls.Add(this.checkBoxPowerMeter);
            this.Name = "IOBoard";
            this.Size = new Size(326, 226);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
