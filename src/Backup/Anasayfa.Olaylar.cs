/*
 * Runs the main form's lifecycle and its remaining event handlers: start-up loading, tray
 * behaviour, task and SQL entry editing, the schedule tick, update checks and the start/stop
 * button. Anasayfa_Load applies the theme files, refuses a second running instance, starts
 * background threads, then rebuilds every list from pipe-separated text files under dayrektor. It
 * also reads the settings file through sifrecoz. The form does not close unless kapatsinmi is set;
 * a close request only hides it behind the tray icon. zamanlama_Tick compares each schedule row
 * with today's date, day name and the current "HH:mm" and calls baslat on a match. timer1_Tick
 * turns an error string left in bitsinmi into a stop, and guncelle checks the update server for
 * new program and console builds.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.IO;
using System.ServiceProcess;
using System.Threading;
using System.Net;
using System.CodeDom;
using Microsoft.VisualBasic;
using System.Data.SqlClient;
using System.Security.AccessControl;

namespace Backup
{
    public partial class Anasayfa : Form
    {
        private void Anasayfa_Load(object sender, EventArgs e)
        {
            // The title starts with a built-in name; the theme block below replaces it when
            // tema/soft.tm can be read.
            this.Text = "Bulut Yedekleme " + versiyon;
            zorunludosyalar();
            string programismi;
            Icon programico;
            try
            {
                // The first line of tema/soft.tm goes through sifrecoz to give the name shown in
                // the title and tray tooltip. A missing or unreadable theme file jumps to the
                // empty catch, which keeps the steps already applied and skips the rest.
                programismi = sifrecoz(File.ReadLines(dayrektor + "tema/soft.tm").First());
                this.Text = programismi + " " + versiyon;
                programico = Icon.ExtractAssociatedIcon(dayrektor + "tema/soft.ico");
                this.Icon = programico;
                tryikon.Icon = programico;
                tryikon.Text = programismi;
                logo.Image = Image.FromFile(dayrektor + "tema\\pic1.tm");
                arkaplan.Image = Image.FromFile(dayrektor + "tema\\pic2.tm");
                ustsag.BackgroundImage = Image.FromFile(dayrektor + "tema\\pic3.tm");
            }
            catch { }

            // The sqlbak folder under dayrektor is made to exist on every start.
            if (Directory.Exists(dayrektor + "\\sqlbak") == false)
            {
                Directory.CreateDirectory(dayrektor + "\\sqlbak");
            }


            MainScreenList.HeaderStyle = ColumnHeaderStyle.None;

            
            // Counts running processes with the checked name. This instance is one of them, so a
            // count above 1 means another copy is running and this one exits.
            int sayi = 0;
            Process[] processler = Process.GetProcesses();
            foreach (Process p in processler)
            {
                if (p.ProcessName == "Bridavan")
                {
                    sayi++;

                    if (sayi > 1)
                    {
                        MessageBox.Show("Uygulama zaten açık. Ekrana dönmek için Görev Çubuğunda ki program ikonuna tıklayınız", this.Text);
                        Application.Exit();
                        System.Environment.Exit(1);
                    }
                }

            }


            // baslangicaekle runs on a foreground thread (IsBackground false), so a normal
            // shutdown waits for it to return.
            processThread = new System.Threading.Thread(this.baslangicaekle);
            processThread.IsBackground = false;
            processThread.Start();

            tryikon.Visible = true;



            Control.CheckForIllegalCrossThreadCalls = false;

            string[] satirlar;

            ListViewItem listitem;

            try
            {
                // Each line of dosyalar.txt is split on '|' into path, name, directory, a fourth
                // column and the image key. A missing file, or a line with fewer than five fields,
                // throws and the catch ends loading of that file while keeping the rows read
                // before it.
                satirlar = System.IO.File.ReadAllLines(dayrektor + "dosyalar.txt");

                foreach (string satir in satirlar)
                {
                    string[] alanlar = satir.Split('|');

                    listitem = new ListViewItem();
                    listitem.Text = alanlar[0];
                    listitem.SubItems.Add(alanlar[1]);
                    listitem.SubItems.Add(alanlar[2]);
                    listitem.SubItems.Add(alanlar[3]);
                    listitem.ImageKey = alanlar[4];
                    dosyalar.Items.Add(listitem);
                }
            }
            catch
            {
                //Dosya yok
            }

            try
            {
                // Lines of gorevler.txt carry type, name, directory and image key, the same shape
                // ekle_Click and button4_Click_1 build.
                satirlar = System.IO.File.ReadAllLines(dayrektor + "gorevler.txt");

                foreach (string satir in satirlar)
                {
                    string[] alanlar = satir.Split('|');

                    listitem = new ListViewItem();
                    listitem.Text = alanlar[0];
                    listitem.SubItems.Add(alanlar[1]);
                    listitem.SubItems.Add(alanlar[2]);
                    listitem.ImageKey = alanlar[3];
                    gorevler.Items.Add(listitem);
                }
            }
            catch
            {
                //Dosya yok
            }

            try
            {
                // Lines of sqller.txt carry server, encoded credentials, database and target
                // directory, matching the rows button8_Click builds.
                satirlar = System.IO.File.ReadAllLines(dayrektor + "sqller.txt");
                foreach (string satir in satirlar)
                {
                    string[] alanlar = satir.Split('|');

                    listitem = new ListViewItem();
                    listitem.Text = alanlar[0];
                    listitem.SubItems.Add(alanlar[1]);
                    listitem.SubItems.Add(alanlar[2]);
                    listitem.SubItems.Add(alanlar[3]);
                    sqller.Items.Add(listitem);
                }
            }
            catch
            {
                //Dosya yok
            }

            try
            {
                // Lines of zamanli.txt carry the four schedule columns: type, day text, "HH:mm"
                // and directory.
                satirlar = System.IO.File.ReadAllLines(dayrektor + "zamanli.txt");
                foreach (string satir in satirlar)
                {
                    string[] alanlar = satir.Split('|');

                    listitem = new ListViewItem();
                    listitem.Text = alanlar[0];
                    listitem.SubItems.Add(alanlar[1]);
                    listitem.SubItems.Add(alanlar[2]);
                    listitem.SubItems.Add(alanlar[3]);
                    ayardosyaotomatikliste.Items.Add(listitem);
                }
            }
            catch
            {
                //Dosya yok
            }

            try
            {
                // One directory name per line. After reading, the three directory combo boxes are
                // rebuilt from ayardizinler so all three match it.
                satirlar = System.IO.File.ReadAllLines(dayrektor + "dizinler.txt");
                foreach (string satir in satirlar)
                {
                    ayardizinler.Items.Add(satir);
                }
                anadizin.Items.Clear();
                dizinuy.Items.Clear();
                dizinser.Items.Clear();
                foreach (var item in ayardizinler.Items)
                {
                    anadizin.Items.Add(item);
                    dizinser.Items.Add(item);
                    dizinuy.Items.Add(item);
                }
            }
            catch
            {
                //Dosya yok
            }



            try
            {
                // ayarlar.txt holds five encoded lines in a fixed order: server, user name,
                // password, the ayarsilinen flag and the interface-lock flag. A flag is on only
                // when it decodes to exactly "true".
                satirlar = System.IO.File.ReadAllLines(dayrektor + "ayarlar.txt");
                sunucu.Text = sifrecoz(satirlar[0]);
                kadi.Text = sifrecoz(satirlar[1]);
                sifre.Text = sifrecoz(satirlar[2]);
                if (sifrecoz(satirlar[3]) == "true") { ayarsilinen.Checked = true; }

                // A saved lock disables tablar and sets kilit to image 6, the locked state that
                // kilit_Click checks for.
                if (sifrecoz(satirlar[4]) == "true") { ayararayuz.Checked = true; tablar.Enabled = false; kilit.ImageIndex = 6; }
            }
            catch
            {
                //Dosya yok
            }


            // The update check runs on its own foreground thread, so a slow server does not hold
            // up the form, and guncellestir discards its errors.
            processThread = new System.Threading.Thread(this.guncellestir);
            processThread.IsBackground = false;
            processThread.Start();

            // onizle and taskguncelle run last, after all lists and settings are in place.
            onizle();
            taskguncelle();

        }




        /// <summary>
        /// Removes the first selected file row and saves; with no selection nothing happens.
        /// </summary>
        private void toolStripMenuItem2_Click(object sender, EventArgs e)
        {
            if (dosyalar.SelectedItems.Count > 0)
            {
                dosyalar.Items.RemoveAt(dosyalar.SelectedItems[0].Index);
                kaydet("Dosyalar");
            }
        }

        private void klasormenu_Opening(object sender, CancelEventArgs e)
        {
        }

        /// <summary>
        /// Adds a folder row in the same shape as özelKonumEkleToolStripMenuItem_Click: path, "-"
        /// and a blank column.
        /// </summary>
        private void toolStripMenuItem3_Click(object sender, EventArgs e)
        {
            if (klasorac.ShowDialog() == DialogResult.OK)
            {
                ListViewItem listitem = new ListViewItem();
                listitem.Text = klasorac.SelectedPath;
                listitem.SubItems.Add("-");
                listitem.SubItems.Add(" ");
                listitem.ImageKey = "yok";
                dosyalar.Items.Add(listitem);
                kaydet("Dosyalar");
            }
        }

        private void toolStripMenuItem4_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Hiding keeps the process and the tray icon running.
        /// </summary>
        private void kapat_Click(object sender, EventArgs e)
        {
            this.Hide();
        }

        /// <summary>
        /// Layout is recalculated from the form or panel size with fixed margins. For a
        /// 1000-pixel-wide form, dosyalar's first column becomes 540 and the 700-pixel servisekleme
        /// panel is centred at left 150.
        /// </summary>
        private void Anasayfa_Resize(object sender, EventArgs e)
        {
            durum.Width = altkisim.Width - 215;
            anadizin.Width = altkisim.Width - 215;
            ustsag.Left = this.Width - 220;
            tabayarlar.Width = tabayar.Width - 310;
            dosyalar.Height = this.Height - 270;
            gorevler.Height = this.Height - 270;
            servisekleme.Left = (this.Width - 700) / 2;
            uygulama.Left = (this.Width - 700) / 2;
            sqlvtsec.Left = (this.Width - 560) / 2;
            dosyalar.Columns[0].Width = this.Width - 460;
            gorevler.Columns[1].Width = this.Width - 200;
            geriyuklemeaciklama.MaximumSize = new Size(this.Width - 50, 300);
            MainScreenList.Width = this.Width - 320;
            MainScreenList.Height = this.Height - 380;
            MainScreenList.Columns[1].Width = this.Width - 490;
            sqller.Columns[2].Width = this.Width - 400;
            dashsag.Left = this.Width - 280;
            senkronizeet.Left = this.Width - 212;
            kilit.Left = this.Width - 60;
        }

        /// <summary>
        /// Opens loglar.txt from dayrektor in Notepad.
        /// </summary>
        private void işlemHareketleriToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Process.Start("notepad.exe", dayrektor + "loglar.txt");
        }

        private void çıkışToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // kapatsinmi is set before Application.Exit so that Anasayfa_FormClosing lets the
            // close through instead of hiding the form.
            DialogResult cevap = MessageBox.Show("Programı kapatsanız da zamanlanmış yedekleme görevleri otomatik olarak başlatılır. \n \nProgramı kapatmak istediğinizden emin misiniz?", "Emin misiniz?", MessageBoxButtons.YesNo);
            if (cevap == DialogResult.Yes)
            {
                kapatsinmi = true;
                Application.Exit();
                System.Environment.Exit(1);
            }
        }

        /// <summary>
        /// Start/stop button, where the button text "Durdur" marks a running backup. With no
        /// directory chosen it either explains the missing setup or drops the directory list open;
        /// otherwise it calls baslat, or stops the run when one is active.
        /// </summary>
        private void senkronizeet_Click(object sender, EventArgs e)
        {
            if (anadizin.Text == "" && anadizin.Items.Count == 0)
            {
                MessageBox.Show("Yedeklenecek dizini seçmelisiniz. \n\n Yedekleme dizin tanımları için (Bkz. Ayarlar > Yedekleme Dizinleri)", this.Text);
            }
            else if (anadizin.Text == "" && anadizin.Items.Count > 0)
            {
                anadizin.DroppedDown = true;
            }
            else if (senkronizeet.Text != "Durdur")
            {
                baslat();
            }
            else
            {
                // durdur runs on its own thread while the button shows "Durduruluyor..".
                processThreadDurdur = new System.Threading.Thread(this.durdur);
                processThreadDurdur.IsBackground = false;
                processThreadDurdur.Start();
                senkronizeet.Text = "Durduruluyor..";
                // Every task row of type "Service" has its service started by name through
                // servisbaslat. Only the return value "tamam" counts as success, and each outcome
                // is logged and added to the main screen list.
                foreach (ListViewItem gorev in gorevler.Items)
                {
                    if (gorev.Text == "Service")
                    {
                        bilgian.Text = "Başlatılıyor: " + gorev.SubItems[1].Text;
                        if (servisbaslat(gorev.SubItems[1].Text) == "tamam")
                        {
                            WriteLog("Servis Başlatıldı (" + gorev.SubItems[1].Text + ")");
                            AddMainScreenItem(gorev.SubItems[1].Text + "Servisi başlatıldı", "", "tamam");
                        }
                        else
                        {
                            WriteLog("Servis Başlatılamadı (" + gorev.SubItems[1].Text + ")" + aralik
                                + "------------------------------------------------------------------------------------------" + aralik
                                + gorev.SubItems[1].Text + " Windows servisi başlatılamadı. Bellekte yeterli yer olmayabilir ya da servisin başlatılması çok uzun sürmüş olabilir. " + aralik
                                + "------------------------------------------------------------------------------------------");
                            AddMainScreenItem(gorev.SubItems[1].Text + "Servisi başlatılamadı", "Bellekte yeterli yer olmayabilir ya da servisin başlatılması çok uzun sürmüş olabili", "hata");
                        }
                    }
                }
                // Both controls are disabled here, and this handler does not re-enable them.
                senkronizeet.Enabled = false;
                anadizin.Enabled = false;
            }
        }

        private void durum_Click(object sender, EventArgs e)
        {
        }

        private void önizlemeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            WindowState = FormWindowState.Normal;
            base.Show();
            tablar.SelectTab(tabonizleme);
        }

        private void gizle_Click(object sender, EventArgs e)
        {
            this.Hide();
        }

        private void tryikon_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Restores the window from the tray.
            WindowState = FormWindowState.Normal;
            base.Show();
        }

        private void Anasayfa_FormClosed(object sender, FormClosedEventArgs e)
        {
            tryikon.Icon = null;
        }

        private void Anasayfa_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Without kapatsinmi, any close request, including the title bar button, is cancelled
            // and the form hidden, so the program keeps running in the tray.
            if (!kapatsinmi)
            {
                this.Hide();
                e.Cancel = true;
            }
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // bitsinmi carries an error message. A non-empty value stops the timer, logs the
            // message, starts durdur on its own thread and shows the message in bilgian and a
            // balloon. It is then cleared, so each error is handled once.
            if (bitsinmi.Length > 0)
            {
                timer1.Enabled = false;
                WriteLog("Bağlantı Hatası: " + aralik
                    + "------------------------------------------------------------------------------------------" + aralik
                    + bitsinmi + aralik
                    + "------------------------------------------------------------------------------------------");
                processThreadDurdur = new System.Threading.Thread(this.durdur);
                processThreadDurdur.IsBackground = false;
                processThreadDurdur.Start();
                senkronizeet.Text = "Durduruluyor..";
                senkronizeet.Enabled = false;
                bilgian.Text = bitsinmi;
                balon("Bağlantı Hatası", bitsinmi);
                bitsinmi = "";
            }
        }

        private void dosyagunler_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void toolStripContainer1_TopToolStripPanel_Click(object sender, EventArgs e)
        {
        }

        private void ayardosyaotomatik_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void button1_Click(object sender, EventArgs e)
        {
        }

        private void zamanlimenu_Opening(object sender, CancelEventArgs e)
        {
        }

        private void toolStripMenuItem5_Click(object sender, EventArgs e)
        {
            // Removes the selected schedule row and saves it. taskguncelle runs even when nothing
            // was selected.
            if (ayardosyaotomatikliste.SelectedItems.Count > 0)
            {
                ayardosyaotomatikliste.Items.RemoveAt(ayardosyaotomatikliste.SelectedItems[0].Index);
                kaydet("Zamanli");
            }
            taskguncelle();
        }

        private void tabayar_CausesValidationChanged(object sender, EventArgs e)
        {
        }

        private void tabayar_ChangeUICues(object sender, UICuesEventArgs e)
        {
        }

        private void button2_Click(object sender, EventArgs e)
        {
            // Settings are saved first, then checked through kullanimindir, and baglantihatasimi
            // decides whether the returned text is an error.
            kaydet("Ayarlar");
            string sonuc = kullanimindir();
            if (baglantihatasimi(sonuc))
            {
                // Only two kinds of error text get a message: a failed authentication or unknown
                // module, and a failed connection. Any other error output shows nothing, and
                // onizle runs in every case.
                if (sonuc.IndexOf("ERROR: auth failed on module") > -1 || sonuc.IndexOf("ERROR: Unknown module") > -1)
                {
                    MessageBox.Show("Kimliğiniz doğrulanamadı. Kullanıcı adı / şifre bilgilerini kontrol edip tekrar deneyiniz.", this.Text);
                }
                if (sonuc.IndexOf("failed to connect to") > -1)
                {
                    MessageBox.Show("Sunucuya bağlanılamıyor. İnternet bağlantınızı ve sunucu bilgisini kontrol edip tekrar deneyiniz.", "Önemli Uyarı!");
                }
            }
            else
            {
                MessageBox.Show("Ayarlar kaydedildi.", this.Text);
            }
            onizle();
        }

        private void button3_Click(object sender, EventArgs e)
        {
        }

        private void altkisim_Paint(object sender, PaintEventArgs e)
        {
        }

        private void vazgec_Click(object sender, EventArgs e)
        {
            servisekleme.Visible = false;
        }

        private void ekle_Click(object sender, EventArgs e)
        {
            // A service task row holds type "Service", image "yok", the service name and the
            // directory chosen in dizinser.
            ListViewItem listitem = new ListViewItem();
            listitem.Text = "Service";
            listitem.ImageKey = "yok";
            listitem.SubItems.Add(servisadi.Text);
            listitem.SubItems.Add(dizinser.Text);
            gorevler.Items.Add(listitem);
            servisekleme.Visible = false;
            kaydet("Gorevler");
        }

        private void toolStripMenuItem6_Click(object sender, EventArgs e)
        {
            // servisadi is filled with every installed service's ServiceName before the panel
            // shows, so the list is fresh each time.
            ServiceController[] servisler = ServiceController.GetServices();
            servisadi.Items.Clear();
            foreach (ServiceController servis in servisler)
            {
                servisadi.Items.Add(servis.ServiceName);
            }
            servisekleme.Visible = true;
        }

        private void toolStripMenuItem7_Click(object sender, EventArgs e)
        {
            if (gorevler.SelectedItems.Count > 0)
            {
                gorevler.Items.RemoveAt(gorevler.SelectedItems[0].Index);
                kaydet("Gorevler");
            }
        }

        private void ayarlarToolStripMenuItem_Click(object sender, EventArgs e)
        {
            WindowState = FormWindowState.Normal;
            base.Show();
            tablar.SelectTab(tabayar);
        }

        private void button3_Click_1(object sender, EventArgs e)
        {
        }

        private void zamanlama_Tick(object sender, EventArgs e)
        {
            // Checks every schedule row and starts a backup when the row's day rule matches today
            // and its time column equals the current "HH:mm".
            foreach (ListViewItem zamanli in ayardosyaotomatikliste.Items)
            {
                // tr-TR day names are the same strings the weekly dialog stores ("Pazartesi" and
                // so on), so gunadi plus a comma matches a weekly day text such as
                // "Pazartesi,Cuma,".
                System.Globalization.CultureInfo kultur = new System.Globalization.CultureInfo("tr-TR");
                string gunadi = kultur.DateTimeFormat.GetDayName(DateTime.Today.DayOfWeek);
                string saat = DateTime.Now.ToString("HH:mm");
                string bugun = DateTime.Now.ToShortDateString();
                int bugunkugun = ayingunu();
                int secilengun = 0;
                // A day-of-month text like "15. Günde" gives secilengun 15, which is compared with
                // ayingunu(). Other monthly texts are compared whole with kacincigun().
                if (zamanli.SubItems[0].Text == "Aylık" && zamanli.SubItems[1].Text.IndexOf(".") > -1)
                {
                    string[] gunparca = zamanli.SubItems[1].Text.Split('.');
                    secilengun = Convert.ToInt32(gunparca[0]);
                }

                if ((zamanli.SubItems[0].Text == "Özel" && zamanli.SubItems[1].Text == bugun)
                    || (zamanli.SubItems[0].Text == "Haftalık" && zamanli.SubItems[1].Text.IndexOf(gunadi + ",") > -1)
                    || (zamanli.SubItems[0].Text == "Aylık" && zamanli.SubItems[1].Text == kacincigun())
                    || (zamanli.SubItems[0].Text == "Aylık" && secilengun == bugunkugun)
                    || (zamanli.SubItems[0].Text == "Özel" && zamanli.SubItems[1].Text == DateTime.Now.ToShortDateString()))
                {
                    // The time must match to the minute, so a row fires only on ticks that fall
                    // inside its minute.
                    if (zamanli.SubItems[2].Text == saat)
                    {
                        // A backup already running blocks the scheduled one, and the user gets a
                        // balloon instead.
                        if (senkronizeet.Text != "Durdur")
                        {
                            // The row's directory is put into anadizin before baslat.
                            anadizin.Text = zamanli.SubItems[3].Text;
                            baslat();
                        }
                        else
                        {
                            balon("Zamanlama Hatası", "Halen devam eden bir yedekleme işlemi var. ");
                        }
                    }
                }
            }
        }

        private void senkronizeet_MouseEnter(object sender, EventArgs e)
        {
        }

        private void senkronizeet_Enter(object sender, EventArgs e)
        {
        }

        private void gordosya_Click(object sender, EventArgs e)
        {
            gordosya.Enabled = false;
            // Opens Explorer on an ftp address built from kadi and sunucu. Double quotes are
            // stripped from them so the argument stays one quoted string.
            Process.Start("explorer.exe", "\"ftp://" + (kadi.Text + "@" + sunucu.Text).Replace("\"", "") + "\"");
            MessageBox.Show("Dosyalarınız ayrı bir pencerede açılacaktır. Lütfen bekleyiniz.", this.Text);
            gordosya.Enabled = true;
        }

        private void gorklasor_Click(object sender, EventArgs e)
        {
        }

        private void gordb_Click(object sender, EventArgs e)
        {
        }

        private void button3_Click_2(object sender, EventArgs e)
        {
        }

        private void dosyalar_SelectedIndexChanged_1(object sender, EventArgs e)
        {
        }

        private void dosyalar_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
        }

        private void dosyalar_ItemActivate(object sender, EventArgs e)
        {
        }

        private void dosyalar_ItemMouseHover(object sender, ListViewItemMouseHoverEventArgs e)
        {
        }

        private void klasörEkleToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void button4_Click_1(object sender, EventArgs e)
        {
            // A process task row holds type "Process", the chosen process name, the directory from
            // dizinuy and image "yok".
            ListViewItem listitem = new ListViewItem();
            listitem.Text = "Process";
            listitem.SubItems.Add(uygulamaadi.Text);
            listitem.SubItems.Add(dizinuy.Text);
            listitem.ImageKey = "yok";
            gorevler.Items.Add(listitem);
            kaydet("Gorevler");
            uygulama.Visible = false;
        }

        private void toolStripMenuItem8_Click(object sender, EventArgs e)
        {
            // uygulamaadi is filled with the names of all running processes; a name repeats when
            // several instances of that program run.
            Process[] processler = Process.GetProcesses();
            uygulamaadi.Items.Clear();
            foreach (Process p in processler)
            {
                uygulamaadi.Items.Add(p.ProcessName);
            }
            uygulama.Visible = true;
        }

        private void button3_Click_3(object sender, EventArgs e)
        {
            uygulama.Visible = false;
        }

        private void Anasayfa_Shown(object sender, EventArgs e)
        {
            string[] argumanlar = System.Environment.GetCommandLineArgs();
            // The first command-line argument selects a hidden start. "/min" and "/minupdate" both
            // hide the form and differ only in the balloon text.
            if (argumanlar.Length > 1)
            {
                if (argumanlar[1] == "/min")
                {
                    this.Hide();
                    balon("Bulut Yedekleme", "Arkaplanda çalışıyor..");
                }
                if (argumanlar[1] == "/minupdate")
                {
                    this.Hide();
                    balon("Güncelleme", "Güncel versiyon yüklendi");
                }
            }
        }

        private void anaekran_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void anaekran_DoubleClick(object sender, EventArgs e)
        {
            // Column 2 of a main-screen row carries detail text, shown in a message box when
            // present.
            if (MainScreenList.SelectedItems[0].SubItems[2].Text.Length > 0)
            {
                MessageBox.Show(MainScreenList.SelectedItems[0].SubItems[2].Text, this.Text);
            }
        }

        /// <summary>
        /// Asks the update server for a download address by sending versiyon, and an empty reply
        /// means the program is current. A non-empty reply is downloaded to "updatefile" in
        /// dayrektor, then Update.exe starts with the "runas" verb, which asks Windows for
        /// elevation.
        /// </summary>
        private string guncelle()
        {
            string sonuc = "";
            WebClient istemci = new WebClient();
            Stream akis = istemci.OpenRead("http://update-server.example/download/v.php?v=" + versiyon);
            StreamReader okuyucu = new StreamReader(akis);
            string indirmeadresi = okuyucu.ReadToEnd();
            okuyucu.Close();
            istemci.Dispose();
            if (indirmeadresi.Length > 0)
            {
                // Only the update server's own address is downloaded and run.
                if (!indirmeadresi.StartsWith("http://update-server.example/")) throw new WebException("Güncelleme adresi güncelleme sunucusunda değil: " + indirmeadresi);
                using (WebClient indirici = new WebClient())
                {
                    indirici.DownloadFile(indirmeadresi, dayrektor + "updatefile");
                    ProcessStartInfo guncelleyici = new ProcessStartInfo();
                    guncelleyici.UseShellExecute = true;
                    guncelleyici.WorkingDirectory = dayrektor;
                    guncelleyici.FileName = dayrektor + "Update.exe";
                    guncelleyici.Verb = "runas";
                    Process.Start(guncelleyici);
                    sonuc = "Guncellendi";
                }
            }
            else
            {
                sonuc = "Guncel";
            }

            // The console version is what Konsol.exe prints for "-v", stdout followed by stderr.
            // Without Konsol.exe, the fixed string "1.-1" is sent instead.
            string konsolversiyon = "";
            if (File.Exists(dayrektor + "Konsol.exe"))
            {
                Process konsol = new Process();
                ProcessStartInfo konsolbilgisi = new ProcessStartInfo();
                konsolbilgisi.WindowStyle = ProcessWindowStyle.Normal;
                konsolbilgisi.FileName = dayrektor + "Konsol.exe";
                konsolbilgisi.Arguments = "-v";
                konsol.StartInfo = konsolbilgisi;
                // These settings are made after konsolbilgisi is assigned to StartInfo. They still
                // apply at Start, because StartInfo holds the same object.
                konsolbilgisi.RedirectStandardOutput = true;
                konsolbilgisi.RedirectStandardError = true;
                konsolbilgisi.RedirectStandardInput = true;
                konsolbilgisi.UseShellExecute = false;
                konsolbilgisi.CreateNoWindow = true;
                konsol.Start();
                string cikti = konsol.StandardOutput.ReadToEnd();
                cikti += konsol.StandardError.ReadToEnd();
                konsolversiyon = cikti;
                konsol.Close();
            }
            else
            {
                konsolversiyon = "1.-1";
            }

            WebClient konsolistemci = new WebClient();
            Stream konsolakis = konsolistemci.OpenRead("http://update-server.example/download/v.php?k=" + konsolversiyon);
            StreamReader konsolokuyucu = new StreamReader(konsolakis);
            string konsoladresi = konsolokuyucu.ReadToEnd();
            konsolokuyucu.Close();
            konsolistemci.Dispose();
            // A non-empty reply replaces Konsol.exe in place and sets the result to "Guncellendi",
            // even when the program itself was current. Exceptions from either request reach the
            // caller.
            if (konsoladresi.Length > 0)
            {
                if (!konsoladresi.StartsWith("http://update-server.example/")) throw new WebException("Güncelleme adresi güncelleme sunucusunda değil: " + konsoladresi);
                using (WebClient indirici = new WebClient())
                {
                    indirici.DownloadFile(konsoladresi, dayrektor + "Konsol.exe");
                }
                sonuc = "Guncellendi";
                balon("Güncelleme", "Arkaplan uygulaması güncellendi.");
            }
            return sonuc;
        }

        private void guncellestir()
        {
            // Thread body for the start-up check. All exceptions are discarded, so a network
            // failure never surfaces here.
            try
            {
                guncelle();
            }
            catch { }
        }

        private void güncelleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Only "Guncel" gets a confirmation message, and any exception shows the cannot-check
            // message.
            try
            {
                string sonuc = guncelle();
                if (sonuc == "Guncel")
                {
                    MessageBox.Show("Güncel versiyonu kullanıyorsunuz.", "Güncelleme Bilgisi");
                }
            }
            catch
            {
                MessageBox.Show("Güncellemeler kontrol edilemiyor. Lütfen daha sonra tekrar deneyiniz.", "Güncelleme Bilgisi");
            }
        }

        private void button5_Click(object sender, EventArgs e)
        {
            string veritabani = "aaa";
            string yedekdosyasi = Path.GetDirectoryName(Application.ExecutablePath) + "\\" + veritabani + "_" + ((int)DateTime.Now.DayOfWeek).ToString() + ".bak";
            SqlConnection baglanti = new SqlConnection("Data Source=;Initial Catalog=;Persist Security Info=True;Integrated Security=SSPI;");
            baglanti.Open();
            SqlCommand komut = new SqlCommand("BACKUP DATABASE [aaa] TO  DISK = @yedekdosyasi", baglanti);
            komut.Parameters.AddWithValue("@yedekdosyasi", yedekdosyasi);
            komut.CommandTimeout = 0;
            komut.ExecuteNonQuery();
        }

        private void button7_Click(object sender, EventArgs e)
        {
            // Lists database names from sys.databases on the chosen server. tabControl1 is enabled
            // only after the list loads, and any failure shows the connection message.
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                sqlDatabaseList.Items.Clear();
                // The using blocks close the reader, command and connection even when reading
                // fails.
                using (SqlConnection baglanti = sqlbaglantisi(sqlServer.Text, sqlUser.Text, sqlPassword.Text))
                {
                    baglanti.Open();
                    using (SqlCommand komut = new SqlCommand("SELECT name from sys.databases", baglanti))
                    {
                        using (IDataReader okuyucu = komut.ExecuteReader())
                        {
                            while (okuyucu.Read())
                            {
                                sqlDatabaseList.Items.Add(okuyucu[0].ToString());
                            }
                            sqlDatabaseList.SelectedIndex = 0;
                            tabControl1.Enabled = true;
                        }
                    }
                }
                Cursor.Current = Cursors.Default;
            }
            catch
            {
                Cursor.Current = Cursors.Default;
                MessageBox.Show("Veritabanına bağlanılamadı. Adres bilgisini kontrol edip tekrar deneyiniz.", "Önemli Uyarı!");
            }
        }

        /// <summary>
        /// A SQL login when both user and password are given, otherwise Windows authentication.
        /// </summary>
        private SqlConnection sqlbaglantisi(string sunucuadi, string kullanici, string parola)
        {
            // PersistSecurityInfo true keeps the password in ConnectionString after the connection
            // opens. A user name with an empty password falls back to Windows authentication.
            SqlConnectionStringBuilder baglantibilgisi = new SqlConnectionStringBuilder();
            baglantibilgisi.DataSource = sunucuadi;
            baglantibilgisi.PersistSecurityInfo = true;
            if (kullanici.Length > 0 && parola.Length > 0)
            {
                baglantibilgisi.UserID = kullanici;
                baglantibilgisi.Password = parola;
            }
            else
            {
                baglantibilgisi.IntegratedSecurity = true;
            }
            return new SqlConnection(baglantibilgisi.ConnectionString);
        }

        private void sqlServer_TextChanged(object sender, EventArgs e)
        {
            // Changing the server, user or password clears sqlfiltre, empties the database list
            // and disables tabControl1. The list therefore only ever holds names loaded with the
            // current connection details, and button7_Click enables the tab control again.
            sqlfiltre.Text = "";
            tabControl1.Enabled = false;
            sqlDatabaseList.Items.Clear();
        }

        private void toolStripMenuItem9_Click(object sender, EventArgs e)
        {
            sqlvtsec.Visible = true;
        }

        private void toolStripMenuItem11_Click(object sender, EventArgs e)
        {
            if (sqller.SelectedItems.Count > 0)
            {
                sqller.Items.RemoveAt(sqller.SelectedItems[0].Index);
                kaydet("Sqller");
            }
        }

        private void button6_Click(object sender, EventArgs e)
        {
            sqlvtsec.Visible = false;
        }

        private void button8_Click(object sender, EventArgs e)
        {
            // Adds one sqller row per checked database, or a single row for the typed sqlfiltre
            // name when none is checked. A target directory is required first.
            if (veritabanidizini.Text.Length == 0)
            {
                MessageBox.Show("Yedekleme dizini seçilmedi! \nYedeklerinizi yükleyeceğiniz bir dizin seçmelisiniz.\n\n (Yedekleme Dizinleri İçin Bkz. Ayarlar > Yedekleme Dizinleri)", this.Text);
            }
            else
            {
                ListViewItem listitem;
                // Checked databases take priority over the typed name, and they are used only when
                // the server text is longer than three characters.
                if (sqlDatabaseList.CheckedItems.Count > 0 && sqlServer.Text.Length > 3)
                {
                    foreach (string veritabani in sqlDatabaseList.CheckedItems)
                    {
                        listitem = new ListViewItem();
                        listitem.Text = sqlServer.Text;
                        // User and password are joined with ':' and passed through sifrele before
                        // they go into the row's second column.
                        listitem.SubItems.Add(sifrele(sqlUser.Text + ":" + sqlPassword.Text));
                        listitem.SubItems.Add(veritabani);
                        listitem.SubItems.Add(veritabanidizini.Text);
                        sqller.Items.Add(listitem);
                        // kaydet runs once per added row. Hiding the panels inside the loop gives
                        // the same end state as hiding them after it.
                        kaydet("Sqller");
                        uygulama.Visible = false;
                        sqlvtsec.Visible = false;
                    }
                }
                else if (sqlfiltre.Text.Length > 0)
                {
                    listitem = new ListViewItem();
                    listitem.Text = sqlServer.Text;
                    listitem.SubItems.Add(sifrele(sqlUser.Text + ":" + sqlPassword.Text));
                    listitem.SubItems.Add(sqlfiltre.Text);
                    listitem.SubItems.Add(veritabanidizini.Text);
                    sqller.Items.Add(listitem);
                    kaydet("Sqller");
                    uygulama.Visible = false;
                    sqlvtsec.Visible = false;
                }
                else
                {
                    MessageBox.Show("Veritabanı seçilmedi", "Kontrol Ediniz");
                }
            }
        }

        private void denemeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Calls baslat directly, without the directory checks that senkronizeet_Click makes.
            baslat();
        }

        private void bilgialt_Click(object sender, EventArgs e)
        {
            // Opens the same loglar.txt in Notepad as the log menu item.
            Process.Start("notepad.exe", dayrektor + "loglar.txt");
        }

        private void button5_Click_1(object sender, EventArgs e)
        {
        }

        private void dosyagunler_SelectedIndexChanged_1(object sender, EventArgs e)
        {
        }

        private void ozeltarihbuton_Click(object sender, EventArgs e)
        {
        }

        private void sqlPassword_TextChanged(object sender, EventArgs e)
        {
            // Same reset as sqlServer_TextChanged, so a credential change also invalidates the
            // loaded database list.
            sqlfiltre.Text = "";
            tabControl1.Enabled = false;
            sqlDatabaseList.Items.Clear();
        }

        private void sqlUser_TextChanged(object sender, EventArgs e)
        {
            sqlfiltre.Text = "";
            tabControl1.Enabled = false;
            sqlDatabaseList.Items.Clear();
        }
    }
}
