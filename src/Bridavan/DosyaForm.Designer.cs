using System.ComponentModel;
using System.Windows.Forms;

namespace Bridavan;

public partial class DosyaForm : Form
{
	private IContainer components = null;

	public TreeView tampon;

	public Button dosyaekle;

	public Button klasorekle;

	private Label label8;

	public ComboBox dosyadizini;

	public Button kaydet;

	public Button button1;

	private OpenFileDialog dosyaac;

	private FolderBrowserDialog klasorac;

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
		tampon = new System.Windows.Forms.TreeView();
		dosyaekle = new System.Windows.Forms.Button();
		klasorekle = new System.Windows.Forms.Button();
		label8 = new System.Windows.Forms.Label();
		dosyadizini = new System.Windows.Forms.ComboBox();
		kaydet = new System.Windows.Forms.Button();
		button1 = new System.Windows.Forms.Button();
		dosyaac = new System.Windows.Forms.OpenFileDialog();
		klasorac = new System.Windows.Forms.FolderBrowserDialog();
		SuspendLayout();
		tampon.Location = new System.Drawing.Point(10, 10);
		tampon.Name = "tampon";
		tampon.Size = new System.Drawing.Size(456, 200);
		tampon.TabIndex = 0;
		dosyaekle.Font = new System.Drawing.Font("Calibri", 11.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 162);
		dosyaekle.Location = new System.Drawing.Point(10, 216);
		dosyaekle.Name = "dosyaekle";
		dosyaekle.Size = new System.Drawing.Size(110, 30);
		dosyaekle.TabIndex = 1;
		dosyaekle.Text = "Dosya Ekle";
		dosyaekle.UseVisualStyleBackColor = true;
		dosyaekle.Click += new System.EventHandler(dosyaekle_Click);
		klasorekle.Font = new System.Drawing.Font("Calibri", 11.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 162);
		klasorekle.Location = new System.Drawing.Point(126, 216);
		klasorekle.Name = "klasorekle";
		klasorekle.Size = new System.Drawing.Size(110, 30);
		klasorekle.TabIndex = 2;
		klasorekle.Text = "Klasör Ekle";
		klasorekle.UseVisualStyleBackColor = true;
		klasorekle.Click += new System.EventHandler(klasorekle_Click);
		label8.AutoSize = true;
		label8.Font = new System.Drawing.Font("Calibri", 11.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 162);
		label8.Location = new System.Drawing.Point(7, 256);
		label8.Name = "label8";
		label8.Size = new System.Drawing.Size(116, 18);
		label8.TabIndex = 3;
		label8.Text = "Yedekleme Dizini";
		dosyadizini.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		dosyadizini.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 162);
		dosyadizini.FormattingEnabled = true;
		dosyadizini.Location = new System.Drawing.Point(10, 277);
		dosyadizini.Name = "dosyadizini";
		dosyadizini.Size = new System.Drawing.Size(226, 26);
		dosyadizini.Sorted = true;
		dosyadizini.TabIndex = 4;
		kaydet.Font = new System.Drawing.Font("Calibri", 11.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 162);
		kaydet.Location = new System.Drawing.Point(320, 251);
		kaydet.Name = "kaydet";
		kaydet.Size = new System.Drawing.Size(75, 54);
		kaydet.TabIndex = 5;
		kaydet.Text = "Kaydet";
		kaydet.UseVisualStyleBackColor = true;
		kaydet.Click += new System.EventHandler(kaydet_Click);
		button1.Font = new System.Drawing.Font("Calibri", 11.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 162);
		button1.Location = new System.Drawing.Point(401, 251);
		button1.Name = "button1";
		button1.Size = new System.Drawing.Size(65, 54);
		button1.TabIndex = 6;
		button1.Text = "Vazgeç";
		button1.UseVisualStyleBackColor = true;
		button1.Click += new System.EventHandler(button1_Click);
		dosyaac.Multiselect = true;
		dosyaac.Title = "Yedeklenecek dosyaları seçiniz";
		klasorac.Description = "Yedeklenecek klasörü seçiniz";
		base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
		base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		base.ClientSize = new System.Drawing.Size(476, 315);
		base.ControlBox = false;
		base.Controls.Add(tampon);
		base.Controls.Add(dosyaekle);
		base.Controls.Add(klasorekle);
		base.Controls.Add(label8);
		base.Controls.Add(dosyadizini);
		base.Controls.Add(kaydet);
		base.Controls.Add(button1);
		base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
		base.Name = "DosyaForm";
		base.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
		Text = "  Dosya / Klasör Ekle";
		base.Load += new System.EventHandler(DosyaForm_Load);
		ResumeLayout(false);
		PerformLayout();
	}
}
