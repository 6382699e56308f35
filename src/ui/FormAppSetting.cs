/*
 * Shows an application setting's seven text fields in a dialog, lets the user edit them and saves
 * them through the shared Entry instance. The constructor loads the given setting, or a new one
 * from Entry when none is given, into the text boxes. The save button copies the boxes back into
 * that same object, asks Entry to save it, and closes only on a non-null answer. Cancel clears the
 * held setting, so getResult returns null after a cancel and the edited object after a save.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Shareable.domain;

namespace Shareable.ui {
    public class FormAppSetting : System.Windows.Forms.Form {
        // Constructor.
        public FormAppSetting(AppSetting appSetting, bool newEntry) {
            InitializeComponent();

            if (null == appSetting)
                // Create a new setting.
                appSetting = Entry.Instance.getNewAppSetting();

            _appSetting = appSetting;
            // Passed unchanged to saveAppSetting; the form does not derive it from whether a
            // setting was supplied.
            _newEntry = newEntry;
            fillTextBoxes(_appSetting);
        }

        public AppSetting getResult() {
            return _appSetting;
        }

        // The save button click handler.
        private void MyApplicationSettingsBtnSave_Click(object sender, EventArgs e) {
            bool result = false;

            // Writes the edits into the held object, which is the caller's own when one was
            // passed, before saving, so it carries the new text even if saving fails.
            fillAppSetting(_appSetting);
            // Any non-null return counts as success; null keeps the dialog open and shows an
            // error.
            result = Entry.Instance.saveAppSetting(_appSetting, _newEntry) != null;
            if (result) {
                Close();
            }
            else {
                MessageBox.Show("Cannot save setting.");
            }
        }

        // The cancel button click handler.
        private void MyApplicationSettingsBtnCancel_Click(object sender, EventArgs e) {
            // Clearing the field is how a caller can tell a cancel from a save through getResult.
            _appSetting = null;
            Close();
        }

        // Fill the text boxes with the application setting.
        private void fillTextBoxes(AppSetting appSetting) {
            txtApplicationName.Text = appSetting.getApplicationName().ToString();
            txtCode.Text = appSetting.getCode().ToString();
            txtValue.Text = appSetting.getValue().ToString();
            txtType.Text = appSetting.getType().ToString();
            txtControlName.Text = appSetting.getControlName().ToString();
            txtPropertyName.Text = appSetting.getPropertyName().ToString();
            txtPage.Text = appSetting.getPage().ToString();
        }

        // Fill out the application setting object.
        public void fillAppSetting(AppSetting appSetting) {
            // Text is copied as typed, with no trimming or checks, so an empty box sets an empty
            // string.
            appSetting.setApplicationName(txtApplicationName.Text);
            appSetting.setCode(txtCode.Text);
            appSetting.setValue(txtValue.Text);
            appSetting.setType(txtType.Text);
            appSetting.setControlName(txtControlName.Text);
            appSetting.setPropertyName(txtPropertyName.Text);
            appSetting.setPage(txtPage.Text);
        }

        // Dispose the component.
        protected override void Dispose(bool disposing) {
            // InitializeComponent never assigns components, so it stays null and this branch is
            // skipped.
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        // Required designer variable.
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The setting being edited; set to null after a cancel.
        /// </summary>
        private AppSetting _appSetting;

        private bool _newEntry;
        private TableLayoutPanel tableLayoutPanel;
        private Panel panel;
        private Button btnSubmit;
        private Button btnCancel;
        private Label lblApplicationName;
        private TextBox txtApplicationName;
        private Label lblCode;
        private TextBox txtCode;
        private Label lblValue;
        private TextBox txtValue;
        private Label lblType;
        private TextBox txtType;
        private Label lblControlName;
        private TextBox txtControlName;
        private Label lblPropertyName;
        private TextBox txtPropertyName;
        private Label lblPage;
        private TextBox txtPage;

        // Required method for designer support.
        private void InitializeComponent() {
            this.panel = new Panel();
            this.btnSubmit = new Button();
            this.btnCancel = new Button();
            this.lblApplicationName = new Label();
            this.txtApplicationName = new TextBox();
            this.lblCode = new Label();
            this.txtCode = new TextBox();
            this.lblValue = new Label();
            this.txtValue = new TextBox();
            this.lblType = new Label();
            this.txtType = new TextBox();
            this.lblControlName = new Label();
            this.txtControlName = new TextBox();
            this.lblPropertyName = new Label();
            this.txtPropertyName = new TextBox();
            this.lblPage = new Label();
            this.txtPage = new TextBox();
            this.tableLayoutPanel = new TableLayoutPanel();
            this.panel.SuspendLayout();
            this.tableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            //
            // panel
            //
            this.panel.Controls.Add(this.btnSubmit);
            this.panel.Controls.Add(this.btnCancel);
            this.panel.Location = new Point(145, 213);
            this.panel.Name = "";
            this.panel.Size = new Size(298, 28);
            this.panel.TabIndex = 14;
            //
            // btnSubmit
            //
            this.btnSubmit.Location = new Point(0, 1);
            this.btnSubmit.Name = "";
            this.btnSubmit.Size = new Size(90, 27);
            this.btnSubmit.TabIndex = 0;
            this.btnSubmit.Text = "";
            this.btnSubmit.UseVisualStyleBackColor = true;
            this.btnSubmit.Click += new EventHandler(this.MyApplicationSettingsBtnSave_Click);
            //
            // btnCancel
            //
            this.btnCancel.Location = new Point(96, 1);
            this.btnCancel.Name = "";
            this.btnCancel.Size = new Size(90, 27);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.MyApplicationSettingsBtnCancel_Click);
            //
            // lblApplicationName
            //
            this.lblApplicationName.Anchor = AnchorStyles.Right;
            this.lblApplicationName.AutoSize = true;
            this.lblApplicationName.Location = new Point(33, 7);
            this.lblApplicationName.Name = "";
            this.lblApplicationName.Size = new Size(106, 16);
            this.lblApplicationName.TabIndex = 0;
            this.lblApplicationName.Text = "";
            //
            // txtApplicationName
            //
            this.txtApplicationName.Anchor = AnchorStyles.Left;
            this.txtApplicationName.BorderStyle = BorderStyle.FixedSingle;
            this.txtApplicationName.Location = new Point(145, 4);
            this.txtApplicationName.Name = "";
            this.txtApplicationName.Size = new Size(223, 22);
            this.txtApplicationName.TabIndex = 1;
            //
            // lblCode
            //
            this.lblCode.Anchor = AnchorStyles.Right;
            this.lblCode.AutoSize = true;
            this.lblCode.Location = new Point(101, 37);
            this.lblCode.Name = "";
            this.lblCode.Size = new Size(38, 16);
            this.lblCode.TabIndex = 2;
            this.lblCode.Text = "";
            //
            // txtCode
            //
            this.txtCode.Anchor = AnchorStyles.Left;
            this.txtCode.BorderStyle = BorderStyle.FixedSingle;
            this.txtCode.Location = new Point(145, 34);
            this.txtCode.Name = "";
            this.txtCode.Size = new Size(223, 22);
            this.txtCode.TabIndex = 3;
            //
            // lblValue
            //
            this.lblValue.Anchor = AnchorStyles.Right;
            this.lblValue.AutoSize = true;
            this.lblValue.Location = new Point(99, 67);
            this.lblValue.Name = "";
            this.lblValue.Size = new Size(40, 16);
            this.lblValue.TabIndex = 4;
            this.lblValue.Text = "";
            //
            // txtValue
            //
            this.txtValue.Anchor = AnchorStyles.Left;
            this.txtValue.BorderStyle = BorderStyle.FixedSingle;
            this.txtValue.Location = new Point(145, 64);
            this.txtValue.Name = "";
            this.txtValue.Size = new Size(223, 22);
            this.txtValue.TabIndex = 5;
            //
            // lblType
            //
            this.lblType.Anchor = AnchorStyles.Right;
            this.lblType.AutoSize = true;
            this.lblType.Location = new Point(104, 97);
            this.lblType.Name = "";
            this.lblType.Size = new Size(35, 16);
            this.lblType.TabIndex = 6;
            this.lblType.Text = "";
            //
            // txtType
            //
            this.txtType.Anchor = AnchorStyles.Left;
            this.txtType.BorderStyle = BorderStyle.FixedSingle;
            this.txtType.Location = new Point(145, 94);
            this.txtType.Name = "";
            this.txtType.Size = new Size(223, 22);
            this.txtType.TabIndex = 7;
            //
            // lblControlName
            //
            this.lblControlName.Anchor = AnchorStyles.Right;
            this.lblControlName.AutoSize = true;
            this.lblControlName.Location = new Point(56, 127);
            this.lblControlName.Name = "";
            this.lblControlName.Size = new Size(83, 16);
            this.lblControlName.TabIndex = 8;
            this.lblControlName.Text = "";
            //
            // txtControlName
            //
            this.txtControlName.Anchor = AnchorStyles.Left;
            this.txtControlName.BorderStyle = BorderStyle.FixedSingle;
            this.txtControlName.Location = new Point(145, 124);
            this.txtControlName.Name = "";
            this.txtControlName.Size = new Size(223, 22);
            this.txtControlName.TabIndex = 9;
            //
            // lblPropertyName
            //
            this.lblPropertyName.Anchor = AnchorStyles.Right;
            this.lblPropertyName.AutoSize = true;
            this.lblPropertyName.Location = new Point(48, 157);
            this.lblPropertyName.Name = "";
            this.lblPropertyName.Size = new Size(91, 16);
            this.lblPropertyName.TabIndex = 10;
            this.lblPropertyName.Text = "";
            //
            // txtPropertyName
            //
            this.txtPropertyName.Anchor = AnchorStyles.Left;
            this.txtPropertyName.BorderStyle = BorderStyle.FixedSingle;
            this.txtPropertyName.Location = new Point(145, 154);
            this.txtPropertyName.Name = "";
            this.txtPropertyName.Size = new Size(223, 22);
            this.txtPropertyName.TabIndex = 11;
            //
            // lblPage
            //
            this.lblPage.Anchor = AnchorStyles.Right;
            this.lblPage.AutoSize = true;
            this.lblPage.Location = new Point(101, 187);
            this.lblPage.Name = "";
            this.lblPage.Size = new Size(38, 16);
            this.lblPage.TabIndex = 12;
            this.lblPage.Text = "";
            //
            // txtPage
            //
            this.txtPage.Anchor = AnchorStyles.Left;
            this.txtPage.BorderStyle = BorderStyle.FixedSingle;
            this.txtPage.Location = new Point(145, 184);
            this.txtPage.Name = "";
            this.txtPage.Size = new Size(223, 22);
            this.txtPage.TabIndex = 13;
            //
            // tableLayoutPanel
            //
            this.tableLayoutPanel.ColumnCount = 2;
            this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 30.40685F));
            this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 69.59315F));
            this.tableLayoutPanel.Controls.Add(this.lblApplicationName, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.txtApplicationName, 1, 0);
            this.tableLayoutPanel.Controls.Add(this.lblCode, 0, 1);
            this.tableLayoutPanel.Controls.Add(this.txtCode, 1, 1);
            this.tableLayoutPanel.Controls.Add(this.lblValue, 0, 2);
            this.tableLayoutPanel.Controls.Add(this.txtValue, 1, 2);
            this.tableLayoutPanel.Controls.Add(this.lblType, 0, 3);
            this.tableLayoutPanel.Controls.Add(this.txtType, 1, 3);
            this.tableLayoutPanel.Controls.Add(this.lblControlName, 0, 4);
            this.tableLayoutPanel.Controls.Add(this.txtControlName, 1, 4);
            this.tableLayoutPanel.Controls.Add(this.lblPropertyName, 0, 5);
            this.tableLayoutPanel.Controls.Add(this.txtPropertyName, 1, 5);
            this.tableLayoutPanel.Controls.Add(this.lblPage, 0, 6);
            this.tableLayoutPanel.Controls.Add(this.txtPage, 1, 6);
            this.tableLayoutPanel.Controls.Add(this.panel, 1, 7);
            this.tableLayoutPanel.Location = new Point(0, 0);
            this.tableLayoutPanel.Name = "";
            this.tableLayoutPanel.RowCount = 9;
            this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 35F));
            this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel.Size = new Size(467, 500);
            this.tableLayoutPanel.TabIndex = 0;
            //
            // FormAppSetting
            //
            this.AutoScaleDimensions = new SizeF(7F, 16F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(539, 304);
            this.ControlBox = false;
            this.Controls.Add(this.tableLayoutPanel);
            this.Font = new Font("", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = FormBorderStyle.Fixed3D;
            this.Margin = new Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.Name = "";
            this.ShowInTaskbar = false;
            this.Text = "";
            this.panel.ResumeLayout(false);
            this.tableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion Windows Form Designer generated code
    }
}
