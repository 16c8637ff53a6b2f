/*
 * Dialog for choosing a weekly, monthly or one-off backup schedule, a time and a backup directory,
 * all exposed as public controls. The monthly radios switch between day-of-month and
 * ordinal-weekday inputs. kayit becomes "evet" only when Kaydet closes the form with a directory
 * chosen, otherwise "hayir".
 */
using System;
using System.Windows.Forms;

namespace Bridavan;

public partial class FormZaman : Form
{
	public string kayit = "";

	public FormZaman()
	{
		InitializeComponent();
	}

	private void FormZaman_Load(object sender, EventArgs e)
	{
		kayit = "hayir";
	}

	private void ay_CheckedChanged(object sender, EventArgs e)
	{
		// Fires for both radios in a pair, so it acts only on becoming checked.
		if (OrdinalRadio.Checked)
		{
			gunu.Enabled = false;
			ayin.Enabled = true;
			gunum.Enabled = true;
		}
	}

	private void gun_CheckedChanged(object sender, EventArgs e)
	{
		if (DayOfMonthRadio.Checked)
		{
			gunu.Enabled = true;
			ayin.Enabled = false;
			gunum.Enabled = false;
		}
	}

	private void tumunusec_Click(object sender, EventArgs e)
	{
		pazartesi.Checked = true;
		sali.Checked = true;
		carsamba.Checked = true;
		persembe.Checked = true;
		cuma.Checked = true;
		cumartesi.Checked = true;
		pazar.Checked = true;
	}

	private void kaydet_Click(object sender, EventArgs e)
	{
		// DropDownList style means empty text is no selection.
		if (zamanlamadizini.Text.Length == 0)
		{
			MessageBox.Show("Yedekleme Dizini seçmelisiniz", "Kontrol Ediniz");
			return;
		}
		kayit = "evet";
		Close();
	}

	private void button1_Click(object sender, EventArgs e)
	{
		kayit = "hayir";
		Close();
	}
}
