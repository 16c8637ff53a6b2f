using System.ComponentModel;
using System.Windows.Forms;

namespace Bridavan;

public partial class FormZaman : Form
{
	private IContainer components = null;

	public Button kaydet;

	public DateTimePicker saat;

	public Button button1;

	public TabControl tablar;

	public TabPage haftalik;

	public TabPage aylik;

	public TabPage ozel;

	public DateTimePicker ozeltarih;

	public CheckBox pazar;

	public CheckBox cumartesi;

	public CheckBox cuma;

	public CheckBox persembe;

	public CheckBox carsamba;

	public CheckBox sali;

	public CheckBox pazartesi;

	public Label label2;

	public Label label4;

	public Label label5;

	public ComboBox gunu;

	public RadioButton DayOfMonthRadio;

	public RadioButton OrdinalRadio;

	public ComboBox gunum;

	public ComboBox ayin;

	public Label label1;

	public Button tumunusec;

	private Label label8;

	public ComboBox zamanlamadizini;

	private Label label3;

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
		tablar = new System.Windows.Forms.TabControl();
		haftalik = new System.Windows.Forms.TabPage();
		tumunusec = new System.Windows.Forms.Button();
		label4 = new System.Windows.Forms.Label();
		pazar = new System.Windows.Forms.CheckBox();
		cumartesi = new System.Windows.Forms.CheckBox();
		cuma = new System.Windows.Forms.CheckBox();
		persembe = new System.Windows.Forms.CheckBox();
		carsamba = new System.Windows.Forms.CheckBox();
		sali = new System.Windows.Forms.CheckBox();
		pazartesi = new System.Windows.Forms.CheckBox();
		aylik = new System.Windows.Forms.TabPage();
		gunum = new System.Windows.Forms.ComboBox();
		ayin = new System.Windows.Forms.ComboBox();
		OrdinalRadio = new System.Windows.Forms.RadioButton();
		gunu = new System.Windows.Forms.ComboBox();
		DayOfMonthRadio = new System.Windows.Forms.RadioButton();
		label5 = new System.Windows.Forms.Label();
		ozel = new System.Windows.Forms.TabPage();
		label1 = new System.Windows.Forms.Label();
		ozeltarih = new System.Windows.Forms.DateTimePicker();
		label2 = new System.Windows.Forms.Label();
		saat = new System.Windows.Forms.DateTimePicker();
		kaydet = new System.Windows.Forms.Button();
		button1 = new System.Windows.Forms.Button();
		label8 = new System.Windows.Forms.Label();
		zamanlamadizini = new System.Windows.Forms.ComboBox();
		label3 = new System.Windows.Forms.Label();
		tablar.SuspendLayout();
		haftalik.SuspendLayout();
		aylik.SuspendLayout();
		ozel.SuspendLayout();
		SuspendLayout();
		tablar.Controls.Add(haftalik);
		tablar.Controls.Add(aylik);
		tablar.Controls.Add(ozel);
		tablar.Font = new System.Drawing.Font("Calibri", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 162);
		tablar.Location = new System.Drawing.Point(0, 3);
		tablar.Name = "tablar";
		tablar.Padding = new System.Drawing.Point(10, 4);
		tablar.SelectedIndex = 0;
		tablar.Size = new System.Drawing.Size(480, 154);
		tablar.TabIndex = 0;
		haftalik.Controls.Add(tumunusec);
		haftalik.Controls.Add(label4);
		haftalik.Controls.Add(pazar);
		haftalik.Controls.Add(cumartesi);
		haftalik.Controls.Add(cuma);
		haftalik.Controls.Add(persembe);
		haftalik.Controls.Add(carsamba);
		haftalik.Controls.Add(sali);
		haftalik.Controls.Add(pazartesi);
		haftalik.Location = new System.Drawing.Point(4, 30);
		haftalik.Name = "haftalik";
		haftalik.Padding = new System.Windows.Forms.Padding(3);
		haftalik.Size = new System.Drawing.Size(472, 120);
		haftalik.TabIndex = 1;
		haftalik.Text = "Haftalık";
		haftalik.UseVisualStyleBackColor = true;
		tumunusec.Font = new System.Drawing.Font("Calibri", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 162);
		tumunusec.Location = new System.Drawing.Point(383, 3);
		tumunusec.Name = "tumunusec";
		tumunusec.Size = new System.Drawing.Size(86, 23);
		tumunusec.TabIndex = 30;
		tumunusec.Text = "Tümünü Seç";
		tumunusec.UseVisualStyleBackColor = true;
		tumunusec.Click += new System.EventHandler(tumunusec_Click);
		label4.AutoSize = true;
		label4.Location = new System.Drawing.Point(16, 23);
		label4.Name = "label4";
		label4.Size = new System.Drawing.Size(247, 19);
		label4.TabIndex = 29;
		label4.Text = "Haftalık yedekleme günlerini seçiniz.";
		pazar.AutoSize = true;
		pazar.Location = new System.Drawing.Point(113, 81);
		pazar.Name = "pazar";
		pazar.Size = new System.Drawing.Size(63, 23);
		pazar.TabIndex = 28;
		pazar.Text = "Pazar";
		pazar.UseVisualStyleBackColor = true;
		cumartesi.AutoSize = true;
		cumartesi.Location = new System.Drawing.Point(20, 81);
		cumartesi.Name = "cumartesi";
		cumartesi.Size = new System.Drawing.Size(94, 23);
		cumartesi.TabIndex = 27;
		cumartesi.Text = "Cumartesi";
		cumartesi.UseVisualStyleBackColor = true;
		cuma.AutoSize = true;
		cuma.Location = new System.Drawing.Point(365, 52);
		cuma.Name = "cuma";
		cuma.Size = new System.Drawing.Size(65, 23);
		cuma.TabIndex = 26;
		cuma.Text = "Cuma";
		cuma.UseVisualStyleBackColor = true;
		persembe.AutoSize = true;
		persembe.Location = new System.Drawing.Point(268, 52);
		persembe.Name = "persembe";
		persembe.Size = new System.Drawing.Size(91, 23);
		persembe.TabIndex = 25;
		persembe.Text = "Perşembe";
		persembe.UseVisualStyleBackColor = true;
		carsamba.AutoSize = true;
		carsamba.Location = new System.Drawing.Point(170, 52);
		carsamba.Name = "carsamba";
		carsamba.Size = new System.Drawing.Size(92, 23);
		carsamba.TabIndex = 24;
		carsamba.Text = "Çarşamba";
		carsamba.UseVisualStyleBackColor = true;
		sali.AutoSize = true;
		sali.Location = new System.Drawing.Point(113, 52);
		sali.Name = "sali";
		sali.Size = new System.Drawing.Size(51, 23);
		sali.TabIndex = 23;
		sali.Text = "Salı";
		sali.UseVisualStyleBackColor = true;
		pazartesi.AutoSize = true;
		pazartesi.Location = new System.Drawing.Point(20, 52);
		pazartesi.Name = "pazartesi";
		pazartesi.Size = new System.Drawing.Size(87, 23);
		pazartesi.TabIndex = 22;
		pazartesi.Text = "Pazartesi";
		pazartesi.UseVisualStyleBackColor = true;
		aylik.Controls.Add(label3);
		aylik.Controls.Add(gunum);
		aylik.Controls.Add(ayin);
		aylik.Controls.Add(OrdinalRadio);
		aylik.Controls.Add(gunu);
		aylik.Controls.Add(DayOfMonthRadio);
		aylik.Controls.Add(label5);
		aylik.Location = new System.Drawing.Point(4, 30);
		aylik.Name = "aylik";
		aylik.Size = new System.Drawing.Size(472, 120);
		aylik.TabIndex = 2;
		aylik.Text = "Aylık";
		aylik.UseVisualStyleBackColor = true;
		gunum.Enabled = false;
		gunum.FormattingEnabled = true;
		gunum.Items.AddRange(new object[] { "Pazartesi", "Salı", "Çarşamba", "Perşembe", "Cuma", "Cumartesi", "Pazar" });
		gunum.Location = new System.Drawing.Point(310, 90);
		gunum.Name = "gunum";
		gunum.Size = new System.Drawing.Size(96, 27);
		gunum.TabIndex = 35;
		gunum.Text = "Pazartesi";
		gunum.Visible = false;
		ayin.Enabled = false;
		ayin.FormattingEnabled = true;
		ayin.Items.AddRange(new object[] { "Birinci", "İkinci", "Üçüncü", "Dördüncü" });
		ayin.Location = new System.Drawing.Point(208, 90);
		ayin.Name = "ayin";
		ayin.Size = new System.Drawing.Size(96, 27);
		ayin.TabIndex = 34;
		ayin.Text = "Birinci";
		ayin.Visible = false;
		OrdinalRadio.AutoSize = true;
		OrdinalRadio.Location = new System.Drawing.Point(147, 94);
		OrdinalRadio.Name = "OrdinalRadio";
		OrdinalRadio.Size = new System.Drawing.Size(55, 23);
		OrdinalRadio.TabIndex = 33;
		OrdinalRadio.Text = "Ayın";
		OrdinalRadio.UseVisualStyleBackColor = true;
		OrdinalRadio.Visible = false;
		OrdinalRadio.CheckedChanged += new System.EventHandler(ay_CheckedChanged);
		gunu.FormattingEnabled = true;
		gunu.Items.AddRange(new object[]
		{
			"1", "2", "3", "4", "5", "6", "7", "8", "9", "10",
			"11", "12", "13", "14", "15", "16", "17", "18", "19", "20",
			"21", "22", "23", "24", "25", "26", "27", "28", "29", "30",
			"31"
		});
		gunu.Location = new System.Drawing.Point(79, 63);
		gunu.Name = "gunu";
		gunu.Size = new System.Drawing.Size(52, 27);
		gunu.TabIndex = 32;
		gunu.Text = "1";
		DayOfMonthRadio.AutoSize = true;
		DayOfMonthRadio.Checked = true;
		DayOfMonthRadio.Location = new System.Drawing.Point(20, 67);
		DayOfMonthRadio.Name = "DayOfMonthRadio";
		DayOfMonthRadio.Size = new System.Drawing.Size(55, 23);
		DayOfMonthRadio.TabIndex = 31;
		DayOfMonthRadio.TabStop = true;
		DayOfMonthRadio.Text = "Ayın";
		DayOfMonthRadio.UseVisualStyleBackColor = true;
		DayOfMonthRadio.CheckedChanged += new System.EventHandler(gun_CheckedChanged);
		label5.AutoSize = true;
		label5.Location = new System.Drawing.Point(16, 23);
		label5.Name = "label5";
		label5.Size = new System.Drawing.Size(278, 19);
		label5.TabIndex = 30;
		label5.Text = "Her ay yedekleme yapılacak günü seçiniz.";
		ozel.Controls.Add(label1);
		ozel.Controls.Add(ozeltarih);
		ozel.Location = new System.Drawing.Point(4, 30);
		ozel.Name = "ozel";
		ozel.Size = new System.Drawing.Size(472, 120);
		ozel.TabIndex = 3;
		ozel.Text = "Özel";
		ozel.UseVisualStyleBackColor = true;
		label1.AutoSize = true;
		label1.Location = new System.Drawing.Point(16, 23);
		label1.Name = "label1";
		label1.Size = new System.Drawing.Size(196, 19);
		label1.TabIndex = 31;
		label1.Text = "İşlem yapılacak günü seçiniz.";
		ozeltarih.CustomFormat = "dd.MM.yyyy";
		ozeltarih.Location = new System.Drawing.Point(20, 62);
		ozeltarih.Name = "ozeltarih";
		ozeltarih.Size = new System.Drawing.Size(433, 27);
		ozeltarih.TabIndex = 17;
		label2.AutoSize = true;
		label2.Font = new System.Drawing.Font("Calibri", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 162);
		label2.Location = new System.Drawing.Point(6, 166);
		label2.Name = "label2";
		label2.Size = new System.Drawing.Size(73, 15);
		label2.TabIndex = 21;
		label2.Text = "Saat-Dakika";
		saat.CustomFormat = "HH:mm";
		saat.Font = new System.Drawing.Font("Calibri", 11f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 162);
		saat.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
		saat.Location = new System.Drawing.Point(10, 188);
		saat.Name = "saat";
		saat.ShowUpDown = true;
		saat.Size = new System.Drawing.Size(59, 25);
		saat.TabIndex = 20;
		saat.Value = new System.DateTime(2018, 8, 8, 0, 0, 0, 0);
		kaydet.Font = new System.Drawing.Font("Calibri", 11.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 162);
		kaydet.Location = new System.Drawing.Point(325, 161);
		kaydet.Name = "kaydet";
		kaydet.Size = new System.Drawing.Size(75, 54);
		kaydet.TabIndex = 22;
		kaydet.Text = "Kaydet";
		kaydet.UseVisualStyleBackColor = true;
		kaydet.Click += new System.EventHandler(kaydet_Click);
		button1.Font = new System.Drawing.Font("Calibri", 11.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 162);
		button1.Location = new System.Drawing.Point(406, 161);
		button1.Name = "button1";
		button1.Size = new System.Drawing.Size(65, 54);
		button1.TabIndex = 23;
		button1.Text = "Vazgeç";
		button1.UseVisualStyleBackColor = true;
		button1.Click += new System.EventHandler(button1_Click);
		label8.AutoSize = true;
		label8.Font = new System.Drawing.Font("Calibri", 11.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 162);
		label8.Location = new System.Drawing.Point(85, 166);
		label8.Name = "label8";
		label8.Size = new System.Drawing.Size(116, 18);
		label8.TabIndex = 26;
		label8.Text = "Yedekleme Dizini";
		zamanlamadizini.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		zamanlamadizini.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 162);
		zamanlamadizini.FormattingEnabled = true;
		zamanlamadizini.Location = new System.Drawing.Point(88, 187);
		zamanlamadizini.Name = "zamanlamadizini";
		zamanlamadizini.Size = new System.Drawing.Size(210, 26);
		zamanlamadizini.Sorted = true;
		zamanlamadizini.TabIndex = 25;
		label3.AutoSize = true;
		label3.Font = new System.Drawing.Font("Calibri", 11.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 162);
		label3.Location = new System.Drawing.Point(137, 69);
		label3.Name = "label3";
		label3.Size = new System.Drawing.Size(46, 18);
		label3.TabIndex = 36;
		label3.Text = ". günü";
		base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
		base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		base.ClientSize = new System.Drawing.Size(476, 225);
		base.ControlBox = false;
		base.Controls.Add(label8);
		base.Controls.Add(zamanlamadizini);
		base.Controls.Add(button1);
		base.Controls.Add(kaydet);
		base.Controls.Add(tablar);
		base.Controls.Add(saat);
		base.Controls.Add(label2);
		base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
		base.Name = "FormZaman";
		base.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
		Text = "  Zamanlama";
		base.Load += new System.EventHandler(FormZaman_Load);
		tablar.ResumeLayout(false);
		haftalik.ResumeLayout(false);
		haftalik.PerformLayout();
		aylik.ResumeLayout(false);
		aylik.PerformLayout();
		ozel.ResumeLayout(false);
		ozel.PerformLayout();
		ResumeLayout(false);
		PerformLayout();
	}
}
