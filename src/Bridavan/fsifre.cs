using System;
using System.Windows.Forms;

namespace Bridavan;

public partial class fsifre : Form
{
	public fsifre()
	{
		InitializeComponent();
	}

	private void tamam_Click(object sender, EventArgs e)
	{
		// The caller compares ksifre with the saved password after the dialog closes.
		if (ksifre.Text != ksifgiz.Text)
		{
			MessageBox.Show("Şifre hatalı.", "Kontrol Ediniz");
		}
		Close();
	}
}
