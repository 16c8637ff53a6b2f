using System.ComponentModel;
using System.Windows.Forms;

namespace Bridavan;

public partial class fsifre : Form
{
	private IContainer components = null;

	private Label label1;

	public TextBox ksifre;

	public TextBox ksifgiz;

	public Button tamam;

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
		label1 = new System.Windows.Forms.Label();
		ksifre = new System.Windows.Forms.TextBox();
		ksifgiz = new System.Windows.Forms.TextBox();
		tamam = new System.Windows.Forms.Button();
		SuspendLayout();
		label1.AutoSize = true;
		label1.Font = new System.Drawing.Font("Calibri", 11.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 162);
		label1.Location = new System.Drawing.Point(9, 12);
		label1.Name = "label1";
		label1.Size = new System.Drawing.Size(260, 18);
		label1.TabIndex = 0;
		label1.Text = "Arayüz kilidini açmak için şifrenizi giriniz.";
		ksifre.Font = new System.Drawing.Font("Calibri", 11.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 162);
		ksifre.Location = new System.Drawing.Point(12, 40);
		ksifre.Name = "ksifre";
		ksifre.PasswordChar = '*';
		ksifre.Size = new System.Drawing.Size(200, 26);
		ksifre.TabIndex = 1;
		ksifgiz.Location = new System.Drawing.Point(12, 40);
		ksifgiz.Name = "ksifgiz";
		ksifgiz.Size = new System.Drawing.Size(200, 20);
		ksifgiz.TabIndex = 3;
		ksifgiz.Visible = false;
		tamam.Font = new System.Drawing.Font("Calibri", 11.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 162);
		tamam.Location = new System.Drawing.Point(218, 38);
		tamam.Name = "tamam";
		tamam.Size = new System.Drawing.Size(75, 30);
		tamam.TabIndex = 2;
		tamam.Text = "Tamam";
		tamam.UseVisualStyleBackColor = true;
		tamam.Click += new System.EventHandler(tamam_Click);
		base.AcceptButton = tamam;
		base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
		base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		base.ClientSize = new System.Drawing.Size(305, 80);
		base.Controls.Add(label1);
		base.Controls.Add(ksifre);
		base.Controls.Add(ksifgiz);
		base.Controls.Add(tamam);
		base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
		base.MaximizeBox = false;
		base.MinimizeBox = false;
		base.Name = "fsifre";
		base.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
		Text = "  Arayüz Kilidi";
		ResumeLayout(false);
		PerformLayout();
	}
}
