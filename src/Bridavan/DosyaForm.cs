/*
 * Collects chosen file and folder paths into the tampon tree and asks for a backup directory. On
 * load, kayit is set to "hayir"; it becomes "evet" only when Kaydet closes the form with a
 * directory chosen.
 */
using System;
using System.Windows.Forms;

namespace Bridavan;

public partial class DosyaForm : Form
{
	public string kayit = "";

	public DosyaForm()
	{
		InitializeComponent();
	}

	private void DosyaForm_Load(object sender, EventArgs e)
	{
		kayit = "hayir";
	}

	private void dosyaekle_Click(object sender, EventArgs e)
	{
		if (dosyaac.ShowDialog() == DialogResult.OK)
		{
			foreach (string dosya in dosyaac.FileNames)
			{
				tampon.Nodes.Add(dosya);
			}
		}
	}

	private void klasorekle_Click(object sender, EventArgs e)
	{
		if (klasorac.ShowDialog() == DialogResult.OK)
		{
			tampon.Nodes.Add(klasorac.SelectedPath);
		}
	}

	private void kaydet_Click(object sender, EventArgs e)
	{
		// The combo is a drop-down list, so empty Text means nothing is selected, and the form
		// stays open.
		if (dosyadizini.Text.Length == 0)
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
