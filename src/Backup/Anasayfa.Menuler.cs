/*
 * Handles the menu and dialog actions that edit the form's lists: backup schedules, backup
 * directories, file entries and SQL entries, plus the dashboard links and the interface lock. Each
 * edit changes a ListView or ListBox on the form and then calls kaydet with a name for the list
 * that changed. Schedule edits also call taskguncelle. Schedule rows always have four columns:
 * type, day text, "HH:mm" time and target directory. The add and edit handlers build and parse the
 * day text in one shared format, which zamanlama_Tick also matches against. ayardizinler is the
 * single source from which the anadizin, dizinuy and dizinser combo boxes and the dialogs'
 * directory pickers are refilled.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace Backup
{
    partial class Anasayfa
    {
        /// <summary>
        /// Adds one schedule row from the FormZaman dialog. The row is written only when the
        /// dialog's kayit field is "evet" and the selected tab produced a non-empty day text.
        /// </summary>
        private void yeniToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The four strings become the row's columns in this order: type, day text, time,
            // target directory.
            string zamanplanitipi = "";
            string zamanplanigun = "";
            string zamanplanisaat = "";
            string zamanplanibdizin = "";
            Bridavan.FormZaman f = new Bridavan.FormZaman();
            // The picker is refilled from ayardizinler on every open, so a directory added or
            // removed since the last open shows up in the dialog.
            f.zamanlamadizini.Items.Clear();
            foreach (var dr in ayardizinler.Items)
            {
                f.zamanlamadizini.Items.Add(dr);
            }
            // ShowDialog blocks until the dialog closes, and every read of f below takes whatever
            // the user left in its controls.
            f.ShowDialog();
            if (f.kayit == "evet")
            {
                // The tab's Name picks the schedule type, so the tab names "haftalik", "aylik" and
                // "ozel" are part of the contract with FormZaman.
                if (f.tablar.SelectedTab.Name == "haftalik")
                {
                    zamanplanitipi = "Haftalık";
                    // The weekly day text is the checked day names in week order, each followed by
                    // a comma; Monday and Friday give "Pazartesi,Cuma,". The trailing comma is
                    // part of the format, because zamanlama_Tick and the edit handler both search
                    // for a day name plus a comma.
                    if (f.pazartesi.Checked == true)
                    {
                        zamanplanigun = zamanplanigun + "Pazartesi,";
                    }

                    if (f.sali.Checked == true)
                    {
                        zamanplanigun = zamanplanigun + "Salı,";
                    }
                    if (f.carsamba.Checked == true)
                    {
                        zamanplanigun = zamanplanigun + "Çarşamba,";
                    }
                    if (f.persembe.Checked == true)
                    {
                        zamanplanigun = zamanplanigun + "Perşembe,";
                    }
                    if (f.cuma.Checked == true)
                    {
                        zamanplanigun = zamanplanigun + "Cuma,";
                    }
                    if (f.cumartesi.Checked == true)
                    {
                        zamanplanigun = zamanplanigun + "Cumartesi,";
                    }
                    if (f.pazar.Checked == true)
                    {
                        zamanplanigun = zamanplanigun + "Pazar,";
                    }
                    // With no day checked the text stays empty, so after this message the guard
                    // below skips the row and the dialog is not reopened.
                    if (zamanplanigun.Length < 1)
                    {
                        System.Windows.Forms.MessageBox.Show("Gün seçimi yapmadınız. Günü seçip tekrar deneyiniz.", "Zamanlama");
                    }
                }
                if (f.tablar.SelectedTab.Name == "aylik")
                {
                    zamanplanitipi = "Aylık";
                    // The day-of-month form is the number, a dot and " Günde", for example "15.
                    // Günde". zamanlama_Tick reads the part before the dot as an integer.
                    if (f.DayOfMonthRadio.Checked == true)
                    {
                        zamanplanigun = f.gunu.Text + ". Günde";
                    }
                    // The ordinal form is the two field texts joined by spaces plus " Günü". The
                    // edit handler splits it back on spaces and takes the first two words. If
                    // neither radio is checked, the day text stays empty and no row is added.
                    if (f.OrdinalRadio.Checked == true)
                    {
                        zamanplanigun = f.ayin.Text + " " + f.gunum.Text + " Günü";
                    }
                }
                if (f.tablar.SelectedTab.Name == "ozel")
                {
                    zamanplanitipi = "Özel";
                    // A custom date is stored as the current culture's short date string, the same
                    // form zamanlama_Tick builds for today.
                    zamanplanigun = f.ozeltarih.Value.ToShortDateString();
                }
                // The 24-hour "HH:mm" text is the exact string zamanlama_Tick compares with the
                // current time; 9:05 PM becomes "21:05".
                zamanplanisaat = f.saat.Value.ToString("HH:mm");
                zamanplanibdizin = f.zamanlamadizini.Text;
                // Only rows with a day text are kept, which drops both the weekly case with no day
                // checked and the monthly case with no radio checked.
                if (zamanplanigun.Length > 0)
                {
                    System.Windows.Forms.ListViewItem ekle;
                    ekle = new ListViewItem();
                    ekle.Text = zamanplanitipi;
                    ekle.SubItems.Add(zamanplanigun);
                    ekle.SubItems.Add(zamanplanisaat);
                    ekle.SubItems.Add(zamanplanibdizin);
                    ayardosyaotomatikliste.Items.Add(ekle);
                    kaydet("Zamanli");
                }
            }
            // Dispose runs on both the save and cancel paths, and taskguncelle runs after it even
            // when nothing was added.
            f.Dispose();
            taskguncelle();
        }

        /// <summary>
        /// Edits the selected schedule row. It pre-fills FormZaman from the row's four columns,
        /// then writes the dialog's result back into the same row.
        /// </summary>
        private void ayardosyaotomatikliste_DoubleClick(object sender, EventArgs e)
        {
            // Column 0 holds the schedule type; a row with an empty type is not opened.
            if (ayardosyaotomatikliste.SelectedItems[0].SubItems[0].Text.Length > 0)
            {
                string zamanplanitipi = "";
                string zamanplanigun = "";
                string zamanplanisaat = "";
                string zamanplanibdizin = "";
                Bridavan.FormZaman f = new Bridavan.FormZaman();
                f.zamanlamadizini.Items.Clear();
                foreach (var dr in ayardizinler.Items)
                {
                    f.zamanlamadizini.Items.Add(dr);
                }

                // Column 3 is the target directory, and its text is restored into the dialog's
                // directory picker.
                f.zamanlamadizini.Text = ayardosyaotomatikliste.SelectedItems[0].SubItems[3].Text;

                if (ayardosyaotomatikliste.SelectedItems[0].SubItems[0].Text == "Haftalık")
                {
                    f.tablar.SelectedTab = f.haftalik;
                    // Each day is matched together with its trailing comma, so "Pazar," does not
                    // match inside "Pazartesi," and "Cuma," does not match inside "Cumartesi,".
                    if (ayardosyaotomatikliste.SelectedItems[0].SubItems[1].Text.IndexOf("Pazartesi,") > -1)
                    {
                        f.pazartesi.Checked = true;
                    }
                    if (ayardosyaotomatikliste.SelectedItems[0].SubItems[1].Text.IndexOf("Salı,") > -1)
                    {
                        f.sali.Checked = true;
                    }
                    if (ayardosyaotomatikliste.SelectedItems[0].SubItems[1].Text.IndexOf("Çarşamba,") > -1)
                    {
                        f.carsamba.Checked = true;
                    }
                    if (ayardosyaotomatikliste.SelectedItems[0].SubItems[1].Text.IndexOf("Perşembe,") > -1)
                    {
                        f.persembe.Checked = true;
                    }
                    if (ayardosyaotomatikliste.SelectedItems[0].SubItems[1].Text.IndexOf("Cuma,") > -1)
                    {
                        f.cuma.Checked = true;
                    }
                    if (ayardosyaotomatikliste.SelectedItems[0].SubItems[1].Text.IndexOf("Cumartesi,") > -1)
                    {
                        f.cumartesi.Checked = true;
                    }
                    if (ayardosyaotomatikliste.SelectedItems[0].SubItems[1].Text.IndexOf("Pazar,") > -1)
                    {
                        f.pazar.Checked = true;
                    }
                }
                if (ayardosyaotomatikliste.SelectedItems[0].SubItems[0].Text == "Aylık")
                {
                    f.tablar.SelectedTab = f.aylik;
                    // "Günde" marks the day-of-month form; splitting "15. Günde" on '.' gives "15"
                    // as the day.
                    if (ayardosyaotomatikliste.SelectedItems[0].SubItems[1].Text.IndexOf("Günde") > -1)
                    {
                        string[] gun = ayardosyaotomatikliste.SelectedItems[0].SubItems[1].Text.Split('.');
                        f.DayOfMonthRadio.Checked = true; f.gunu.Text = gun[0];
                    }
                    // "Günü" marks the ordinal form; splitting on spaces gives back the two words
                    // that came from ayin and gunum.
                    if (ayardosyaotomatikliste.SelectedItems[0].SubItems[1].Text.IndexOf("Günü") > -1)
                    {
                        string[] gun = ayardosyaotomatikliste.SelectedItems[0].SubItems[1].Text.Split(' ');
                        f.OrdinalRadio.Checked = true; f.ayin.Text = gun[0]; f.gunum.Text = gun[1];

                    }
                }
                if (ayardosyaotomatikliste.SelectedItems[0].SubItems[0].Text == "Özel")
                {
                    f.tablar.SelectedTab = f.ozel;
                    // This parses the text that ToShortDateString wrote in the add handler, so
                    // both must run under the same culture date format.
                    f.ozeltarih.Value = Convert.ToDateTime(ayardosyaotomatikliste.SelectedItems[0].SubItems[1].Text);
                }
                // The time column holds "HH:mm" and is fed back into the time picker as text.
                f.saat.Text = ayardosyaotomatikliste.SelectedItems[0].SubItems[2].Text;
                f.ShowDialog();
                if (f.kayit == "evet")
                {
                    // The same rebuild as in yeniToolStripMenuItem_Click, so saved rows keep one
                    // format whichever handler wrote them.
                    if (f.tablar.SelectedTab.Name == "haftalik")
                    {
                        zamanplanitipi = "Haftalık";
                        if (f.pazartesi.Checked == true)
                        {
                            zamanplanigun = zamanplanigun + "Pazartesi,";
                        }

                        if (f.sali.Checked == true)
                        {
                            zamanplanigun = zamanplanigun + "Salı,";
                        }
                        if (f.carsamba.Checked == true)
                        {
                            zamanplanigun = zamanplanigun + "Çarşamba,";
                        }
                        if (f.persembe.Checked == true)
                        {
                            zamanplanigun = zamanplanigun + "Perşembe,";
                        }
                        if (f.cuma.Checked == true)
                        {
                            zamanplanigun = zamanplanigun + "Cuma,";
                        }
                        if (f.cumartesi.Checked == true)
                        {
                            zamanplanigun = zamanplanigun + "Cumartesi,";
                        }
                        if (f.pazar.Checked == true)
                        {
                            zamanplanigun = zamanplanigun + "Pazar,";
                        }
                        if (zamanplanigun.Length < 1)
                        {
                            System.Windows.Forms.MessageBox.Show("Gün seçimi yapmadınız. Günü seçip tekrar deneyiniz.", "Zamanlama");
                        }
                    }
                    if (f.tablar.SelectedTab.Name == "aylik")
                    {
                        zamanplanitipi = "Aylık";
                        if (f.DayOfMonthRadio.Checked == true)
                        {
                            zamanplanigun = f.gunu.Text + ". Günde";
                        }
                        if (f.OrdinalRadio.Checked == true)
                        {
                            zamanplanigun = f.ayin.Text + " " + f.gunum.Text + " Günü";
                        }
                    }
                    if (f.tablar.SelectedTab.Name == "ozel")
                    {
                        zamanplanitipi = "Özel";
                        zamanplanigun = f.ozeltarih.Value.ToShortDateString();
                    }
                    zamanplanisaat = f.saat.Value.ToString("HH:mm");
                    zamanplanibdizin = f.zamanlamadizini.Text;
                    // All four columns are overwritten in place, keeping the row's position in the
                    // list; an empty day text leaves the row unchanged.
                    if (zamanplanigun.Length > 0)
                    {
                        ayardosyaotomatikliste.SelectedItems[0].SubItems[0].Text = zamanplanitipi;
                        ayardosyaotomatikliste.SelectedItems[0].SubItems[1].Text = zamanplanigun;
                        ayardosyaotomatikliste.SelectedItems[0].SubItems[2].Text = zamanplanisaat;
                        ayardosyaotomatikliste.SelectedItems[0].SubItems[3].Text = zamanplanibdizin;
                        kaydet("Zamanli");

                    }
                }
                f.Dispose();
                taskguncelle();
            }
        }

        private void ayardosyaotomatikliste_SelectedIndexChanged(object sender, EventArgs e)
        {
            
        }

        private void tabControl1_TabIndexChanged(object sender, EventArgs e)
        {

        }

        private void sqlvtler_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Opening tabPage2 clears sqlfiltre, the typed database name that button8_Click uses when
        /// no database is checked.
        /// </summary>
        private void tabControl1_Selected(object sender, TabControlEventArgs e)
        {
            if (tabControl1.SelectedTab.Name == "tabPage2")
            {
                sqlfiltre.Text = "";
            }
        }

        private void ayardosyaotomatikliste_MouseClick(object sender, MouseEventArgs e)
        {
            
        }

        /// <summary>
        /// Each context menu's Opened handler shows its delete entry only while its list has a
        /// selection, so the matching delete handler has a row to remove.
        /// </summary>
        private void zamanlimenu_Opened(object sender, EventArgs e)
        {
            if (ayardosyaotomatikliste.SelectedItems.Count > 0)
            {
                toolStripMenuItem5.Visible = true;
            }
            else
            {
                toolStripMenuItem5.Visible = false;
            }
        }

        private void dosyamenu_Opened(object sender, EventArgs e)
        {
            if (dosyalar.SelectedItems.Count > 0)
            {
                toolStripMenuItem2.Visible = true;
            }
            else
            {
                toolStripMenuItem2.Visible = false;
            }
        }

        private void sqlmenu_Opened(object sender, EventArgs e)
        {
            if (sqller.SelectedItems.Count > 0)
            {
                toolStripMenuItem11.Visible = true;
            }
            else
            {
                toolStripMenuItem11.Visible = false;
            }
        }

        private void gorevmenu_Opened(object sender, EventArgs e)
        {
            if (gorevler.SelectedItems.Count > 0)
            {
                toolStripMenuItem7.Visible = true;
            }
            else
            {
                toolStripMenuItem7.Visible = false;
            }
        }

        private void sqlmenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }

        private void dizinmenu_Opened(object sender, EventArgs e)
        {
            if (ayardizinler.SelectedItems.Count > 0)
            {
                toolStripMenuItem12.Visible = true;
            }
            else
            {
                toolStripMenuItem12.Visible = false;
            }
        }

        /// <summary>
        /// Deletes the selected backup directory only when no file, SQL or schedule row still names
        /// it. The checks read column 2 of dosyalar and column 3 of sqller and
        /// ayardosyaotomatikliste, where those rows keep their target directory.
        /// </summary>
        private void toolStripMenuItem12_Click(object sender, EventArgs e)
        {
            if (ayardizinler.SelectedIndex > -1)
            {
                // Any non-empty value means the directory is in use. Each loop stops at its first
                // match, but the remaining lists are still scanned.
                string dizincheck = "";

                foreach (System.Windows.Forms.ListViewItem c in dosyalar.Items)
                {
                    if (c.SubItems[2].Text == (ayardizinler.SelectedItem.ToString()))
                    {
                        dizincheck = "var"; break;
                    }
                }

                foreach (System.Windows.Forms.ListViewItem c in sqller.Items)
                {
                    if (c.SubItems[3].Text == (ayardizinler.SelectedItem.ToString()))
                    {
                        dizincheck = "var"; break;
                    }
                }

                foreach (System.Windows.Forms.ListViewItem c in ayardosyaotomatikliste.Items)
                {
                    if (c.SubItems[3].Text == (ayardizinler.SelectedItem.ToString()))
                    {
                        dizincheck = "var"; break;
                    }
                }

                if (dizincheck.Length > 0)
                {
                    System.Windows.Forms.MessageBox.Show("Bu dizin için tanımlanmış yedekleriniz bulunuyor. Dizine tanımlı Dosya, Veritabanı ya da Zamanlama görevlerini değiştirerek dizinini kaldırabilirsiniz.", "Önemli Uyarı");
                }
                else
                {
                    // Removal needs a Yes in the confirmation box; No leaves the list and the
                    // saved data unchanged.
                    System.Windows.Forms.DialogResult dt = System.Windows.Forms.MessageBox.Show("Dizini silmeniz durumunda dosyalarınız silinmeyecektir ancak bu dizine tekrar yedek alamazsınız. Daha önce alınmış olan yedekleri silmek için depolama alanınıza giriş yaparak ilgili dizini silebilirsiniz.", "Emin misiniz?", System.Windows.Forms.MessageBoxButtons.YesNo);
                    if (dt == System.Windows.Forms.DialogResult.Yes)
                    {
                        ayardizinler.Items.RemoveAt(ayardizinler.SelectedIndex);
                        // The three combo boxes are cleared and refilled from ayardizinler, so
                        // they list exactly the remaining directories in the same order.
                        anadizin.Items.Clear();
                        dizinuy.Items.Clear();
                        dizinser.Items.Clear();
                        foreach (var dr in ayardizinler.Items)
                        {
                            anadizin.Items.Add(dr);
                            dizinuy.Items.Add(dr);
                            dizinser.Items.Add(dr);
                        }
                        kaydet("Dizinler");
                    }
                }
            }
        }

        /// <summary>
        /// Adds a directory name typed into InputBox. InputBox returns an empty string on cancel,
        /// which the length check ignores.
        /// </summary>
        private void toolStripMenuItem10_Click(object sender, EventArgs e)
        {
            string dizinadi = Microsoft.VisualBasic.Interaction.InputBox("Dizin adını belirtiniz: \n Verileriniz oluşturacağınız dizinlere yüklenecektir. Yedekleme stratejinize göre günlük, haftalık, aylık, v.b. dizinler oluşturabilirsiniz.", "", "", -1, -1);
            if (dizinadi.Length > 0)
            {
                // Contains compares by string equality, so the duplicate check is case-sensitive:
                // "Gunluk" and "gunluk" can both be added.
                if (ayardizinler.Items.Contains(dizinadi))
                {
                    System.Windows.Forms.MessageBox.Show("Belirttiğiniz dizin adı daha önce eklenmiş!", "Kontrol Ediniz");
                }
                else if (!dizinadi.All(char.IsLetterOrDigit))
                {
                    // Every character must be a letter or a digit, so "haftalik2" passes while
                    // "haftalik 2" and "a-b" are refused; letters with diacritics count as
                    // letters.
                    System.Windows.Forms.MessageBox.Show(" Dizin adı tanımlarken özel karakter ya da boşluk kullanmayınız. ", "Kontrol Ediniz");
                }
                else
                {
                    // After adding, the three combo boxes are rebuilt from ayardizinler, as in the
                    // delete handler.
                    ayardizinler.Items.Add(dizinadi);
                    anadizin.Items.Clear();
                    dizinuy.Items.Clear();
                    dizinser.Items.Clear();
                    foreach (var dr in ayardizinler.Items)
                    {
                        anadizin.Items.Add(dr);
                        dizinuy.Items.Add(dr);
                        dizinser.Items.Add(dr);
                    }
                    kaydet("Dizinler");
                }
            }
        }

        private void dosyadizinadi_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void button1_Click_1(object sender, EventArgs e)
        {
            
        }

        private void button9_Click(object sender, EventArgs e)
        {

        }

        private void button5_Click_2(object sender, EventArgs e)
        {
            
        }

        private void dosyadizini_Click(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// The database-backup directory picker is refilled from ayardizinler on each click, so it
        /// reflects the current list.
        /// </summary>
        private void veritabanidizini_Click(object sender, EventArgs e)
        {
            veritabanidizini.Items.Clear();
            foreach (var dr in ayardizinler.Items)
            {
                veritabanidizini.Items.Add(dr);
            }
        }

        private void klasoracmabutonu_Click(object sender, EventArgs e)
        {
            
        }

        private void anadizin_Click(object sender, EventArgs e)
        {
            
        }

        private void ayardizinler_SelectedValueChanged(object sender, EventArgs e)
        {
            
        }

        private void sqlfiltre_TextChanged(object sender, EventArgs e)
        {
            foreach (int indexChecked in sqlDatabaseList.CheckedIndices)
            {
                sqlDatabaseList.SetItemCheckState(indexChecked, CheckState.Unchecked);
            }

        }

        private void textBox1_TextChanged(object sender, EventArgs e)
        {
            
        }

        private void dashweb_Click(object sender, EventArgs e)
        {

        }

        private void label25_Click(object sender, EventArgs e)
        {
            // The address opens only while WebDashPanel is green, and any failure to start it is
            // caught and ignored without a message.
            if (WebDashPanel.BackColor == System.Drawing.Color.Green)
            {
                try
                {
                    System.Diagnostics.Process.Start("http://" + sunucu.Text);
                }
                catch
                {

                }
            }
        }

        private void ViewWebButton_Click(object sender, EventArgs e)
        {
            // The button is disabled for the duration of the Process.Start call and re-enabled
            // afterwards, including when the call fails and the catch swallows the error.
            ViewWebButton.Enabled = false;
            if (WebDashPanel.BackColor == System.Drawing.Color.Green)
            {
                try
                {
                    System.Diagnostics.Process.Start("https://" + sunucu.Text);
                }
                catch
                {

                }
            }
            ViewWebButton.Enabled = true;
        }

        /// <summary>
        /// kilit's image index doubles as the lock state: 7 means unlocked and 6 means locked, the
        /// same value Anasayfa_Load sets when the saved settings ask for a locked interface.
        /// </summary>
        private void kilit_Click(object sender, EventArgs e)
        {
            if (kilit.ImageIndex == 7)
            {
                // Locking switches to the preview tab before disabling tablar, so the locked view
                // is always the preview page.
                kilit.ImageIndex = 6;
                tablar.SelectTab(tabonizleme);
                tablar.Enabled = false;

            }
            else
            {
                // Unlocking shows fsifre with sifre.Text placed in its ksifgiz field. The
                // interface unlocks only when the entered ksifre text equals sifre.Text exactly;
                // any other input leaves it locked.
                Bridavan.fsifre f = new Bridavan.fsifre();
                f.ksifgiz.Text = sifre.Text;
                f.ShowDialog();
                if (f.ksifre.Text == sifre.Text)
                {
                    kilit.ImageIndex = 7;
                    tablar.Enabled = true;
                }
                f.Dispose();
            }
        }

        private void dashsure1_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Adds the entries collected in DosyaForm's tampon tree as dosyalar rows, one per
        /// top-level node, all tied to the directory picked in the dialog.
        /// </summary>
        private void toolStripMenuItem13_Click(object sender, EventArgs e)
        {
            Bridavan.DosyaForm f = new Bridavan.DosyaForm();
            foreach (var dr in ayardizinler.Items)
            {
                f.dosyadizini.Items.Add(dr);
            }
            f.ShowDialog();
            if (f.kayit == "evet" && f.dosyadizini.SelectedItem.ToString().Length > 0)
            {
                foreach (TreeNode d in f.tampon.Nodes)
                {
                    // Node text is a full path, and the last segment after splitting on '\'
                    // becomes the name column; "C:\Data\report.xlsx" gives "report.xlsx".
                    string[] dyol = d.Text.Split('\\');
                    System.Windows.Forms.ListViewItem ekle;
                    ekle = new ListViewItem();
                    ekle.Text = d.Text;
                    ekle.SubItems.Add(dyol[dyol.Length - 1]);
                    ekle.SubItems.Add(f.dosyadizini.Text);
                    // Row layout is path, name, directory, a blank fourth column and image key
                    // "yok". That is the same five-field shape Anasayfa_Load reads for each line
                    // of dosyalar.txt.
                    ekle.SubItems.Add(" ");
                    ekle.ImageKey = "yok";
                    dosyalar.Items.Add(ekle);
                }
                // kaydet runs once after all nodes are added, not once per node.
                kaydet("Dosyalar");
            }
            f.Dispose();
        }

        /// <summary>
        /// Clears every file row after a Yes; the No branch does nothing.
        /// </summary>
        private void toolStripMenuItem1_Click_1(object sender, EventArgs e)
        {
            System.Windows.Forms.DialogResult dt = System.Windows.Forms.MessageBox.Show("Tüm kayıtları silmek istediğinizden emin misiniz?", "Tümünü Sil", System.Windows.Forms.MessageBoxButtons.YesNo);
            if (dt == System.Windows.Forms.DialogResult.Yes)
            {
                dosyalar.Items.Clear();
                kaydet("Dosyalar");
            }
            else if (dt == System.Windows.Forms.DialogResult.No)
            { }
        }

        /// <summary>
        /// Lists local SQL Server instances from the value names under the registry's Instance
        /// Names\SQL key, each shown as the machine name, a backslash and the value name.
        /// </summary>
        private void button1_Click_2(object sender, EventArgs e)
        {
            try
            {
                sqlServer.Items.Clear();
                sqlServer.Enabled = false;
                System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
                string computerName = Environment.MachineName;
                // The registry view follows the OS bitness, so a 32-bit process on 64-bit Windows
                // still opens the 64-bit view of the hive.
                var regView = Environment.Is64BitOperatingSystem ? Microsoft.Win32.RegistryView.Registry64 : Microsoft.Win32.RegistryView.Registry32;
                using (var hklm = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, regView))
                {
                    using (var instanceKey = hklm.OpenSubKey(@"SOFTWARE\Microsoft\Microsoft SQL Server\Instance Names\SQL", false))
                    {
                        if (instanceKey != null)
                        {
                            foreach (var instanceName in instanceKey.GetValueNames())
                            {
                                sqlServer.Items.Add(computerName + "\\" + instanceName);
                            }
                        }
                    }
                }
                sqlServer.Enabled = true;
                Cursor.Current = Cursors.Default;
                // With no instances found the list is empty, so setting SelectedIndex to 0 throws
                // and lands in the catch. The catch restores the cursor, re-enables the box and
                // shows the not-found message.
                sqlServer.SelectedIndex = 0;
            }
            catch
            {
                sqlServer.Enabled = true;
                Cursor.Current = Cursors.Default;
                System.Windows.Forms.MessageBox.Show("Bu bilgisayarda SQL Server bulunamadı. Sunucu adını elle yazabilirsiniz.", this.Text);
            }
        }

        /// <summary>
        /// Clears every SQL row after a Yes.
        /// </summary>
        private void temizleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.DialogResult dt = System.Windows.Forms.MessageBox.Show("Tüm kayıtları silmek istediğinizden emin misiniz?", "Tümünü Sil", System.Windows.Forms.MessageBoxButtons.YesNo);
            if (dt == System.Windows.Forms.DialogResult.Yes)
            {
                sqller.Items.Clear();
                kaydet("Sqller");
            }
            else if (dt == System.Windows.Forms.DialogResult.No)
            { }
        }

        /// <summary>
        /// Adds a folder chosen in klasorac as a dosyalar row with "-" in the name column, a blank
        /// third column and image key "yok".
        /// </summary>
        private void özelKonumEkleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (klasorac.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                System.Windows.Forms.ListViewItem ekle;
                ekle = new ListViewItem();
                ekle.Text = klasorac.SelectedPath;
                ekle.SubItems.Add("-");
                ekle.SubItems.Add(" ");
                ekle.ImageKey = "yok";
                dosyalar.Items.Add(ekle);
                kaydet("Dosyalar");
            }
        }

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {

        }
    }
}
