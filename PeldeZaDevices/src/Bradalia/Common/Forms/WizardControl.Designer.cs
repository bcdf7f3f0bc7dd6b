namespace Bradalia.Common.Forms
{
  partial class WizardControl
  {
    private System.ComponentModel.IContainer components = null;
    
    private System.Windows.Forms.TableLayoutPanel controlPanel;
    private System.Windows.Forms.Button previousButton;
    private System.Windows.Forms.Button nextButton;
    private System.Windows.Forms.Button finishButton;
    private System.Windows.Forms.Button cancelButton;
    private System.Windows.Forms.Panel pagePanel;
    
    private void InitializeComponent() {
      this.controlPanel = new System.Windows.Forms.TableLayoutPanel();
      this.previousButton = new System.Windows.Forms.Button();
      this.nextButton = new System.Windows.Forms.Button();
      this.finishButton = new System.Windows.Forms.Button();
      this.cancelButton = new System.Windows.Forms.Button();
      this.pagePanel = new System.Windows.Forms.Panel();
      this.controlPanel.SuspendLayout();
      this.SuspendLayout();
      // 
      // controlPanel
      // 
      this.controlPanel.ColumnCount = 5;
      this.controlPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.controlPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this.controlPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this.controlPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this.controlPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this.controlPanel.Controls.Add(this.previousButton, 1, 0);
      this.controlPanel.Controls.Add(this.nextButton, 2, 0);
      this.controlPanel.Controls.Add(this.finishButton, 3, 0);
      this.controlPanel.Controls.Add(this.cancelButton, 4, 0);
      this.controlPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.controlPanel.Location = new System.Drawing.Point(0, 370);
      this.controlPanel.Name = "controlPanel";
      this.controlPanel.RowCount = 1;
      this.controlPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.controlPanel.Size = new System.Drawing.Size(640, 40);
      this.controlPanel.TabIndex = 0;
      // 
      // previousButton
      // 
      this.previousButton.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this.previousButton.Location = new System.Drawing.Point(255, 8);
      this.previousButton.Name = "previousButton";
      this.previousButton.Size = new System.Drawing.Size(91, 23);
      this.previousButton.TabIndex = 0;
      this.previousButton.Text = "< Назад";
      this.previousButton.UseVisualStyleBackColor = true;
      // 
      // nextButton
      // 
      this.nextButton.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this.nextButton.Location = new System.Drawing.Point(352, 8);
      this.nextButton.Name = "nextButton";
      this.nextButton.Size = new System.Drawing.Size(91, 23);
      this.nextButton.TabIndex = 1;
      this.nextButton.Text = "Вперед >";
      this.nextButton.UseVisualStyleBackColor = true;
      // 
      // finishButton
      // 
      this.finishButton.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this.finishButton.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.finishButton.Location = new System.Drawing.Point(449, 8);
      this.finishButton.Name = "finishButton";
      this.finishButton.Size = new System.Drawing.Size(91, 23);
      this.finishButton.TabIndex = 2;
      this.finishButton.Text = "Готово";
      this.finishButton.UseVisualStyleBackColor = true;
      // 
      // cancelButton
      // 
      this.cancelButton.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.cancelButton.Location = new System.Drawing.Point(546, 8);
      this.cancelButton.Name = "cancelButton";
      this.cancelButton.Size = new System.Drawing.Size(91, 23);
      this.cancelButton.TabIndex = 3;
      this.cancelButton.Text = "Отмена";
      this.cancelButton.UseVisualStyleBackColor = true;
      // 
      // pagePanel
      // 
      this.pagePanel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.pagePanel.Location = new System.Drawing.Point(0, 0);
      this.pagePanel.Name = "pagePanel";
      this.pagePanel.Size = new System.Drawing.Size(640, 370);
      this.pagePanel.TabIndex = 1;
      // 
      // WizardControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.pagePanel);
      this.Controls.Add(this.controlPanel);
      this.Name = "WizardControl";
      this.Size = new System.Drawing.Size(640, 410);
      this.controlPanel.ResumeLayout(false);
      this.ResumeLayout(false);
    }
  }
}
