/*
 * Backs up local files, folders and SQL Server databases to an rsync server module, and shows the
 * state of the last run on a dashboard. baslat locks the UI, writes the password into a temporary
 * file and starts kopyala on a foreground thread. kopyala stops the services and processes set for
 * the chosen directory, writes database backups into sqlbak, sends each entry with the bundled
 * rsync.exe and restarts the services. It then calls bitir, unless a connection error set
 * bitsinmi. Lists and settings are kept as pipe-separated text files in the program directory,
 * with the account settings AES-encrypted. Every external program, rsync or schtasks, runs through
 * runla.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using Microsoft.Win32;
using System.IO;
using System.Security.Cryptography;
using System.Threading;
using System.Security;
using System.Security.AccessControl;
using System.Security.Principal;
using System.ServiceProcess;
using System.Security.Permissions;
using System.Data.SqlClient;
using System.Text;

namespace Backup
{
    public partial class Anasayfa : Form
    {
        public Anasayfa()
        {
            InitializeComponent();
            // Set after InitializeComponent so that the finished form becomes the MDI parent.
            this.IsMdiContainer = true;
        }

        //GLOBAL DEGISKENLER...
        public string versiyon = "2.85";
        /// <summary>
        /// BaseDirectory normally ends with a separator, which is why paths below join it directly,
        /// as in dayrektor + "rsync.exe".
        /// </summary>
        public string dayrektor = AppDomain.CurrentDomain.BaseDirectory;

        bool kapatsinmi = false;
        /// <summary>
        /// Used as the line break inside log entries and their dashed error blocks.
        /// </summary>
        private string aralik = Environment.NewLine;
        /// <summary>
        /// Empty while a run goes well; kopyala stores rsync's output here when it stops on a
        /// connection error.
        /// </summary>
        private string bitsinmi = "";

        /// <summary>
        /// Rows are expected in the shape taskguncelle and kaydet("Zamanli") read: type as Text,
        /// then time, hour and files as SubItems 1 to 3.
        /// </summary>
        internal void zamanaekle(ListViewItem itms)
        {
            ayardosyaotomatikliste.Items.Add(itms);
        }

        /// <summary>
        /// Index 0 of each day and hour list is the "every" choice; the day list ends with the
        /// pick-a-date choice.
        /// </summary>
        string[] gunler = new string[] { "Her Gün", "Pazartesi", "Salı", "Çarşamba", "Perşembe", "Cuma", "Cumartesi", "Pazar", "Tarih Seç" };
        string[] saatler = new string[] { "Her Saat", "01", "02", "03", "04", "05", "06", "07", "08", "09", "10", "11", "12", "13", "14", "15", "16", "17", "18", "19", "20", "21", "22", "23" };
        string[] turler = new string[] { "Dosya ve Klasörler", "Veritabanları" };

        /// <summary>
        /// Turns a Windows path into the form rsync.exe expects. For example "C:\Data\a.txt" loses
        /// its colon, becomes "C/Data/a.txt" and is returned as "/cygdrive/C/Data/a.txt". The drive
        /// letter keeps its case.
        /// </summary>
        private string cydizin(string metin)
        {
            string donus = metin;
            donus = donus.Replace(":", "");
            donus = donus.Replace(@"\", "/");
            // The two Substring calls put the whole string back together unchanged. An empty input
            // throws here because Substring(0, 1) needs at least one character.
            donus = "/cygdrive/" + donus.Substring(0, 1) + donus.Substring(1, donus.Length - 1);
            return donus;
        }

        /// <summary>
        /// Runs a program with no window and returns everything it printed, standard output first,
        /// then standard error. Callers build the whole argument string themselves, quotes
        /// included.
        /// </summary>
        private string runla(string prog, string argu)
        {
            Process p = new Process();
            ProcessStartInfo info = new ProcessStartInfo();
            info.WindowStyle = ProcessWindowStyle.Normal;
            info.FileName = prog;
            info.Arguments = argu;
            info.Verb = "runas";
            p.StartInfo = info;
            // The redirects are set after info is assigned to StartInfo. That still works because
            // it is the same ProcessStartInfo object that Start reads.
            info.RedirectStandardOutput = true;
            info.RedirectStandardError = true;
            info.RedirectStandardInput = true;
            info.UseShellExecute = false;
            info.CreateNoWindow = true;
            p.Start();
            // ReadToEnd blocks until the child closes its output, so in practice the method
            // returns only after the program has finished.
            string output = p.StandardOutput.ReadToEnd();
            output = output + p.StandardError.ReadToEnd();
            p.Close();
            return output;
        }

        /// <summary>
        /// The account's own module on the server, for example "rsync://ali@sunucu/ali/".
        /// </summary>
        private string sunucuadresi()
        {
            return "rsync://" + kadi.Text + "@" + sunucu.Text + "/" + kadi.Text + "/";
        }

        /// <summary>
        /// During a run rsync reads the password from the file baslat writes; outside a run that
        /// file does not exist, so the password goes through RSYNC_PASSWORD instead.
        /// </summary>
        private string rsyncsifresi()
        {
            if (File.Exists(dayrektor + @"\\tmp"))
            {
                // The returned option ends with a space, so callers can append the next argument
                // directly; the empty return leaves their argument list as it was.
                return "--password-file=\"" + cydizin(dayrektor + @"\\tmp") + "\" ";
            }
            // This changes the environment of this process, and every later rsync started through
            // runla inherits it.
            Environment.SetEnvironmentVariable("RSYNC_PASSWORD", sifre.Text);
            return "";
        }

        /// <summary>
        /// The rsync failures for connection, unknown module, write and authentication errors.
        /// </summary>
        private bool baglantihatasimi(string cikti)
        {
            // Any one of the four substrings is enough. A true result makes kopyala abandon the
            // whole upload step, makes onizle grey out the dashboard, and makes kaydet("Zamanli")
            // warn the user.
            return cikti.IndexOf("failed to connect to") > -1 || cikti.IndexOf("ERROR: Unknown module") > -1 || cikti.IndexOf("rsync: writefd_unbuffered") > -1 || cikti.IndexOf("ERROR: auth failed on module") > -1;
        }

        /// <summary>
        /// Fetches kullanim.txt ("depo|kota|sure") from the root of the module into dayrektor and
        /// returns rsync's output.
        /// </summary>
        private string kullanimindir()
        {
            // -t keeps the modification time. If a failed download is not one of the connection
            // errors, an earlier kullanim.txt stays in place and onizle reads that copy.
            return runla(dayrektor + "rsync.exe", "-t " + rsyncsifresi() + "\"" + sunucuadresi() + "kullanim.txt\" \"" + cydizin(dayrektor) + "\"");
        }

        private string zamanlamayukle()
        {
            // Uploads zamanli.txt to the root of the module. kaydet("Zamanli") checks the returned
            // output for connection errors.
            return runla(dayrektor + "rsync.exe", "-t " + rsyncsifresi() + "\"" + cydizin(dayrektor + "zamanli.txt") + "\" \"" + sunucuadresi() + "\"");
        }

        private void logyukle()
        {
            // Puts the log into the chosen directory's folder on the server, and ignores the
            // output. bitir calls it only after logbitir, so the uploaded file is complete.
            runla(dayrektor + "rsync.exe", "-t " + rsyncsifresi() + "\"" + cydizin(dayrektor + "loglar.txt") + "\" \"" + sunucuadresi() + anadizin.Text + "/\"");
        }

        /// <summary>
        /// Rebuilds the Windows scheduled tasks from the automatic-backup list. Each task runs
        /// Konsol.exe from the program directory as SYSTEM with the highest run level, and passes
        /// the row's file field as one quoted argument. Rows whose type is not Haftalık, Özel or
        /// Aylık create no task.
        /// </summary>
        private void taskguncelle()
        {
            try
            {
                for (int i = 0; i < 10 + ayardosyaotomatikliste.Items.Count; i++)
                {
                    // The delete pass covers the names from "Bulut Yedekleme 0" to nine past the
                    // length of the list, so the tasks of entries just removed go too. The create
                    // pass below numbers the tasks from 1 in list order.
                    runla("schtasks.exe", "/delete /TN \"Bulut Yedekleme " + i + "\" /F");
                }

                int sira = 0;
                foreach (ListViewItem itm in ayardosyaotomatikliste.Items)
                {
                    try
                    {
                        sira++;
                        string tip = itm.Text;
                        string zaman = itm.SubItems[1].Text;
                        // Quotes are stripped from the hour and file fields so they cannot break
                        // the quoting of the schtasks arguments. The hour becomes a start time,
                        // for example "14" gives /st 14:00.
                        string saat = itm.SubItems[2].Text.Replace("\"", "");
                        string dosyalar = itm.SubItems[3].Text.Replace("\"", "");
                        string haftagunleri = "";
                        string[] tarih;
                        string actarih = "";
                        string aygunu = "";

                        if (tip == "Haftalık")
                        {
                            // Each day is matched together with its trailing comma, so "Pazar,"
                            // does not match inside "Pazartesi," and "Cuma," does not match inside
                            // "Cumartesi,". For example "Pazartesi,Cuma," builds "mon,fri,", which
                            // the next line trims to "mon,fri".
                            if (zaman.IndexOf("Pazartesi,") > -1) { haftagunleri = haftagunleri + "mon,"; }
                            if (zaman.IndexOf("Salı,") > -1) { haftagunleri = haftagunleri + "tue,"; }
                            if (zaman.IndexOf("Çarşamba,") > -1) { haftagunleri = haftagunleri + "wed,"; }
                            if (zaman.IndexOf("Perşembe,") > -1) { haftagunleri = haftagunleri + "thu,"; }
                            if (zaman.IndexOf("Cuma,") > -1) { haftagunleri = haftagunleri + "fri,"; }
                            if (zaman.IndexOf("Cumartesi,") > -1) { haftagunleri = haftagunleri + "sat,"; }
                            if (zaman.IndexOf("Pazar,") > -1) { haftagunleri = haftagunleri + "sun,"; }
                            // This drops the trailing comma. If no day matched, haftagunleri is
                            // empty, Substring throws, and the catch below skips this item alone.
                            haftagunleri = haftagunleri.Substring(0, haftagunleri.Length - 1);
                            // Inside /TR the inner quotes are escaped as \" so that schtasks
                            // stores the command as "…\Konsol.exe" "files".
                            runla("schtasks.exe", "/create /sc weekly /d " + haftagunleri + " /tn \"Bulut Yedekleme " + sira + "\" /TR \"\\\"" + dayrektor + "Konsol.exe\\\" \\\"" + dosyalar + "\\\"\" /st " + saat + ":00 /RU SYSTEM /RL HIGHEST");
                        }
                        if (tip == "Özel")
                        {
                            // The date text is split on dots and rejoined with slashes in the same
                            // order, so "gg.aa.yyyy" becomes "gg/aa/yyyy". With fewer than three
                            // parts, indexing throws and the catch skips this row.
                            tarih = zaman.Split('.');
                            actarih = tarih[0] + "/" + tarih[1] + "/" + tarih[2];
                            runla("schtasks.exe", "/create /sc ONCE /sd " + actarih + " /tn \"Bulut Yedekleme " + sira + "\" /TR \"\\\"" + dayrektor + "Konsol.exe\\\" \\\"" + dosyalar + "\\\"\" /st " + saat + ":00 /RU SYSTEM /RL HIGHEST");
                        }
                        if (tip == "Aylık")
                        {
                            // A value such as "15. Günde" becomes "15", the day of the month
                            // passed to /d.
                            aygunu = zaman.Replace(". Günde", "").Replace("\"", "");
                            runla("schtasks.exe", "/create /sc MONTHLY /d " + aygunu + " /tn \"Bulut Yedekleme " + sira + "\" /TR \"\\\"" + dayrektor + "Konsol.exe\\\" \\\"" + dosyalar + "\\\"\" /st " + saat + ":00 /RU SYSTEM /RL HIGHEST");
                        }
                    }
                    catch { }
                }
            }
            catch { }
        }

        /// <summary>
        /// Works out the day of the month by subtracting the days of the earlier months from the
        /// day of the year. On 5 March of a non-leap year: 64 − (31 + 28) = 5, the same as
        /// DateTime.Now.Day.
        /// </summary>
        internal int ayingunu()
        {
            int bugunay = DateTime.Now.Month;
            int oncekiaylar = 0;
            for (int i = 1; i < bugunay; i++)
            {
                oncekiaylar = oncekiaylar + DateTime.DaysInMonth(DateTime.Now.Year, i);
            }
            return DateTime.Now.DayOfYear - oncekiaylar;
        }

        /// <summary>
        /// Builds text such as "Üçüncü Çarşamba Günü": the week of the month from ayingunu, then
        /// the Turkish day name from tr-TR, whatever the machine's culture.
        /// </summary>
        internal string kacincigun()
        {
            int adet = ayingunu();
            string donus = "";
            System.Globalization.CultureInfo culture = new System.Globalization.CultureInfo("tr-TR");
            var gunadi = culture.DateTimeFormat.GetDayName(DateTime.Today.DayOfWeek);
            // The checks run in order and each later one overwrites the last. Days 1–7 give
            // Birinci, 8–14 İkinci, 15–21 Üçüncü, 22–28 Dördüncü and 29–31 Beşinci; day 16 passes
            // 7 and 14, so it ends as Üçüncü.
            if (adet < 8)
            {
                donus = "Birinci ";
            }
            if (adet > 7)
            {
                donus = "İkinci ";
            }
            if (adet > 14)
            {
                donus = "Üçüncü ";
            }
            if (adet > 21)
            {
                donus = "Dördüncü ";
            }
            if (adet > 28)
            {
                donus = "Beşinci ";
            }
            donus = donus + gunadi + " Günü";
            return donus;
        }

        /// <summary>
        /// Must run on the UI thread before kopyala starts. The password file has to exist before
        /// kopyala calls rsyncsifresi, so that the upload uses --password-file. The log has to be
        /// open before any WriteLog call.
        /// </summary>
        private void baslat()
        {
            bilgiresim.Image = Bridavan.Properties.Resources.donuyor;
            bilgidurum.Text = "Yedekleniyor";
            bilgidurum.ForeColor = Color.Gray;
            bilgialt.Text = "İşlem devam ediyor...";
            MainScreenList.Items.Clear();
            senkronizeet.Text = "Durdur";
            anadizin.Enabled = false;
            FilesTab.Enabled = false;
            tabsql.Enabled = false;
            tabayar.Enabled = false;
            tabgeriyukleme.Enabled = false;
            tabgorev.Enabled = false;
            tablar.SelectedTab = tabonizleme;
            // baslangic is the start time anaekranitamamla uses to report the duration of the run.
            timer1.Enabled = true;
            baslangic = DateTime.Now;
            //rsync'in şifreyi okumasını sağlayacak zira std input file argumenti desteklemiyor. --password-file
            string sifredosyasi = dayrektor + @"\\tmp";
            // Removes anything left over from an earlier run, so the file is created anew with the
            // access rules built below.
            if (File.Exists(sifredosyasi)) File.Delete(sifredosyasi);
            FileSecurity erisim = new FileSecurity();
            // This turns off inherited rules without copying them, so on Windows the only rule is
            // full control for the current user.
            erisim.SetAccessRuleProtection(true, false);
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                erisim.AddAccessRule(new FileSystemAccessRule(WindowsIdentity.GetCurrent().User, FileSystemRights.FullControl, AccessControlType.Allow));
            using (FileStream psfs = File.Create(sifredosyasi, 4096, FileOptions.None, erisim))
            using (StreamWriter pswr = new StreamWriter(psfs))
            {
                // The password is the file's only line.
                pswr.WriteLine(sifre.Text);
            }

            logbaslat();
            WriteLog("Yedekleme başlatıldı. - " + versiyon);
            durum.Minimum = 0;
            durum.Maximum = 0;

            int dosyasayisi = 0;
            foreach (ListViewItem itm in dosyalar.Items)
            {
                //Sadece seçili dizine ait yedeklemeleri yap.
                if (itm.SubItems[2].Text == anadizin.Text)
                {
                    dosyasayisi = dosyasayisi + 1;
                }
            }

            // One progress step for each file row of this directory, plus three for stopping, the
            // databases and restarting. Rows that step 2 adds are not counted, and ilerle stops at
            // Maximum, so the bar can simply fill early.
            durum.Maximum = dosyasayisi + 3;
            durum.Value = 0;
            processThread = new Thread(new ThreadStart(kopyala));
            // As a foreground thread it keeps the process alive until the backup ends, even if the
            // window closes.
            processThread.IsBackground = false;
            processThread.Start();
        }

        /// <summary>
        /// Runs on the worker thread in four steps, and touches only rows whose directory column
        /// equals anadizin.Text. A connection error ends step 3 early, but step 4 still restarts
        /// the services.
        /// </summary>
        private void kopyala()
        {
            string cizgi = aralik + "------------------------------------------------------------------------------------------" + aralik;
            void ilerle()
            {
                if (durum.Value < durum.Maximum) durum.Value = durum.Value + 1;
            }

            // 1. Bu dizine tanımlı servisleri ve uygulamaları durdur.
            foreach (ListViewItem gorev in gorevler.Items)
            {
                // In gorevler, Text is "Service" or a process entry, SubItems[1] is the name and
                // SubItems[2] is the directory.
                if (gorev.SubItems[2].Text != anadizin.Text) continue;
                string ad = gorev.SubItems[1].Text;
                bilgian.Text = "Durduruluyor: " + ad;
                string sonuc = "tamam";
                if (gorev.Text == "Service")
                {
                    sonuc = servisdurdur(ad);
                }
                else
                {
                    try
                    {
                        // The name is the process name without ".exe". If nothing by that name is
                        // running, the loop is empty and the result stays "tamam".
                        foreach (Process p in Process.GetProcessesByName(ad))
                        {
                            p.Kill();
                            // Each process is awaited after Kill, so the step goes on only once it
                            // has exited. Any exception marks the entry "hata" and leaves the rest
                            // of that name untouched.
                            p.WaitForExit();
                        }
                    }
                    catch
                    {
                        sonuc = "hata";
                    }
                }
                // The icon key also acts as the result: anaekranitamamla counts rows whose key is
                // "hata".
                gorev.ImageKey = sonuc;
                if (sonuc == "tamam")
                {
                    WriteLog("Durduruldu (" + ad + ")");
                    AddMainScreenItem(ad + " durduruldu", "", "tamam");
                }
                else
                {
                    WriteLog("Durdurulamadı (" + ad + ")" + cizgi + ad + " durdurulamadı." + cizgi);
                    AddMainScreenItem(ad + " durdurulamadı", ad + " durdurulamadı.", "hata");
                }
            }
            ilerle();

            // 2. Bu dizine tanımlı veritabanlarını sqlbak klasörüne yedekle.
            foreach (ListViewItem vt in sqller.Items)
            {
                if (vt.SubItems[3].Text != anadizin.Text) continue;
                string veritabani = vt.SubItems[2].Text;
                // The suffix is the weekday number, 0 for Sunday to 6 for Saturday, so a database
                // named db writes db_1.bak on Mondays and seven file names cycle.
                string yedekdosyasi = dayrektor + "sqlbak\\" + veritabani + "_" + ((int)DateTime.Now.DayOfWeek).ToString() + ".bak";
                bilgian.Text = "Yedekleniyor: " + veritabani;
                try
                {
                    // SubItems[1] holds the encrypted "user:password". The limit of 2 keeps colons
                    // in the password, so "sa:ab:c" gives "sa" and "ab:c". Text with no colon
                    // makes giris[1] throw, and the catch logs that database as failed.
                    string[] giris = sifrecoz(vt.SubItems[1].Text).Split(new char[] { ':' }, 2);
                    using (SqlConnection baglanti = sqlbaglantisi(vt.Text, giris[0], giris[1]))
                    {
                        baglanti.Open();
                        SqlCommand komut = new SqlCommand("BACKUP DATABASE @veritabani TO DISK = @yedekdosyasi", baglanti);
                        komut.Parameters.AddWithValue("@veritabani", veritabani);
                        komut.Parameters.AddWithValue("@yedekdosyasi", yedekdosyasi);
                        // A timeout of 0 lets the backup run without any time limit.
                        komut.CommandTimeout = 0;
                        komut.ExecuteNonQuery();
                    }
                    WriteLog("Veritabanı Yedeklendi (" + veritabani + ")");
                    AddMainScreenItem(veritabani + " veritabanı yedeklendi", "", "tamam");
                    // The .bak file is added to dosyalar as a row of this directory, so step 3
                    // sends it with the other entries. bitir removes these "SQL Yedekleri" rows
                    // again before saving the list.
                    ListViewItem satir = new ListViewItem(yedekdosyasi);
                    satir.SubItems.Add("SQL Yedekleri");
                    satir.SubItems.Add(anadizin.Text);
                    satir.SubItems.Add(" ");
                    satir.ImageKey = "yok";
                    dosyalar.Items.Add(satir);
                }
                catch (Exception hata)
                {
                    WriteLog("Veritabanı Yedeklenemedi (" + veritabani + ")" + cizgi + hata.Message + cizgi);
                    AddMainScreenItem(veritabani + " veritabanı yedeklenemedi", hata.Message, "hata");
                }
            }
            ilerle();

            // 3. Dosya, klasör ve veritabanı yedeklerini sunucudaki dizine gönder.
            string baglantihatasi = "";
            // Built once for the whole step: recursive, keep times, verbose, plus --delete when
            // ayarsilinen is checked. The password file exists now, so rsyncsifresi returns
            // --password-file.
            string secenekler = "-rtv " + (ayarsilinen.Checked ? "--delete " : "") + rsyncsifresi();
            foreach (ListViewItem dosya in dosyalar.Items)
            {
                if (dosya.SubItems[2].Text != anadizin.Text) continue;
                // Only decides the word used in the log. Directory.Exists is false for missing
                // paths, so those are logged as "Dosya".
                string tur = klasorkontrolu(dosya.Text) ? "Klasör" : "Dosya";
                bilgian.Text = "Gönderiliyor: " + dosya.Text;
                // The source has no trailing slash, so rsync creates a folder under the module's
                // anadizin folder instead of spreading its contents there.
                string cikti = runla(dayrektor + "rsync.exe", secenekler + "\"" + cydizin(dosya.Text) + "\" \"" + sunucuadresi() + anadizin.Text + "/\"");
                if (baglantihatasimi(cikti))
                {
                    // The entries left over keep their earlier status and icon, and no progress
                    // step is taken for them.
                    baglantihatasi = cikti;
                    break;
                }
                // Any other rsync error marks only this row as failed and the loop goes on. The
                // time-stamped status written to SubItems[3] is saved by kaydet in bitir.
                if (cikti.IndexOf("rsync error") > -1 || cikti.IndexOf("@ERROR") > -1)
                {
                    dosya.ImageKey = "hata";
                    dosya.SubItems[3].Text = DateTime.Now.ToString("yyyy-MM-dd HH:mm") + " Hatalı";
                    WriteLog(tur + " Yedeklenemedi (" + dosya.Text + ")" + cizgi + cikti + cizgi);
                    AddMainScreenItem(dosya.SubItems[1].Text + " yedeklenemedi", cikti, "hata");
                }
                else
                {
                    dosya.ImageKey = "tamam";
                    dosya.SubItems[3].Text = DateTime.Now.ToString("yyyy-MM-dd HH:mm") + " Başarılı";
                    WriteLog(tur + " Yedeklendi (" + dosya.Text + ")" + aralik + cikti);
                    AddMainScreenItem(dosya.SubItems[1].Text + " yedeklendi", cikti, "tamam");
                }
                ilerle();
            }

            // 4. Durdurulan servisleri yeniden başlat.
            foreach (ListViewItem gorev in gorevler.Items)
            {
                // Only services are started again; processes killed in step 1 are not.
                if (gorev.Text != "Service" || gorev.SubItems[2].Text != anadizin.Text) continue;
                string ad = gorev.SubItems[1].Text;
                bilgian.Text = "Başlatılıyor: " + ad;
                if (servisbaslat(ad) == "tamam")
                {
                    WriteLog("Servis Başlatıldı (" + ad + ")");
                    AddMainScreenItem(ad + " servisi başlatıldı", "", "tamam");
                }
                else
                {
                    WriteLog("Servis Başlatılamadı (" + ad + ")" + cizgi + ad + " Windows servisi başlatılamadı." + cizgi);
                    AddMainScreenItem(ad + " servisi başlatılamadı", "Bellekte yeterli yer olmayabilir ya da servisin başlatılması çok uzun sürmüş olabilir.", "hata");
                }
            }
            ilerle();

            // Bağlantı ya da kimlik hatasında timer1_Tick işlemi durdurur.
            if (baglantihatasi.Length > 0)
            {
                bitsinmi = baglantihatasi;
                return;
            }
            // On a normal end, bitir runs here on the worker thread.
            bitir();
        }

        private void baslangicaekle()
        {
            try
            {
                // The old logon task is deleted first so that /create does not meet an existing
                // task of the same name.
                runla("schtasks.exe", "/delete /TN \"BSS Agent\" /F");
                // The task starts Bridavan.exe minimised at every logon with the highest run
                // level.
                string arg = "/create /tn \"BSS Agent\" /tr \"\\\"" + dayrektor + "Bridavan.exe\\\" /min\" /sc onlogon /RL HIGHEST";
                runla("schtasks.exe", arg);
            }
            catch
            {

            }
        }

        private void durdur()
        {
            // Aborts the worker wherever it is, then logs the cancel with a dashed block. That
            // block makes onizle report the run as failed.
            processThread.Abort();
            WriteLog("Yedekleme iptal edildi." + aralik + "------------------------------------------------------------------------------------------" + aralik + " Yedekleme işlemi kullanıcı tarafından durduruldu. " + aralik + "------------------------------------------------------------------------------------------");
            AddMainScreenItem("Yedekleme İptal Edildi", "Yedekleme işlemi kullanıcı tarafından durduruldu.", "hata");
            bitir();
            // bitir has just set the bar to full; this resets it, so a cancelled run shows an
            // empty bar.
            durum.Value = 0;
        }

        /// <summary>
        /// The order matters. The SQL rows go before kaydet, so they are never saved. bitis is set
        /// before anaekranitamamla reads it. The log is closed before logyukle sends it. The first
        /// block is one try, so a failure skips the rest of it, but the password file removal and
        /// the UI restore below still run.
        /// </summary>
        private void bitir()
        {
            try
            {
                //SQL yedeklerini kaldır...
                //SQL yedekleri aktardı bilgi uçmasın diye fazla list ederim sadece yedekleme sürecinde başlangıçta, sonra bir işim kalmaz...
                foreach (ListViewItem itm in dosyalar.Items.Cast<ListViewItem>().ToList())
                {
                    if (itm.SubItems[1].Text== "SQL Yedekleri")
                    {
                        itm.Remove();
                    }
                }
                kaydet("Dosyalar");

                bitis = DateTime.Now;
                WriteLog("Senkronizasyon Tamamlandı.");
                logbitir();
                logyukle();
                anaekranitamamla();
                // Kills every process named rsync on the machine, not only the ones this run
                // started.
                Process[] allProcesses = Process.GetProcessesByName("rsync");
                foreach (Process p in allProcesses)
                {
                    p.Kill();
                    p.WaitForExit(); // wait for the process to exit
                }
                onizle();
            }
            catch
            {

            }
            try
            {
                // Once the file is gone, rsyncsifresi falls back to RSYNC_PASSWORD for later
                // dashboard calls.
                if (File.Exists(dayrektor + @"\\tmp")) File.Delete(dayrektor + @"\\tmp");
            }
            catch
            {

            }
            bilgiresim.Image = Bridavan.Properties.Resources.statik;
            senkronizeet.Text = "Yedeklemeyi Başlat";
            senkronizeet.Enabled = true;
            anadizin.Enabled = true;
            durum.Value = durum.Maximum;
            FilesTab.Enabled = true;
            tabsql.Enabled = true;
            tabayar.Enabled = true;
            tabgeriyukleme.Enabled = true;
            tabgorev.Enabled = true;
            tablar.SelectedTab = tabonizleme;
            // This call runs even when the block above stopped before its own onizle.
            onizle();
        }

        /// <summary>
        /// Judges the last run from loglar.txt. Every failure entry in kopyala and durdur writes a
        /// dashed block, and success entries never do, so a single "---" anywhere means failure.
        /// The time shown is the file's last write time. Then it downloads kullanim.txt and fills
        /// the quota, expiry and schedule panels.
        /// </summary>
        private void onizle()
        {
            if (File.Exists(dayrektor + "loglar.txt"))
            {
                DateTime logtarihi = File.GetLastWriteTime(dayrektor + "loglar.txt");
                try
                {
                    string logmetni = File.ReadAllText(dayrektor + "loglar.txt");
                    if (logmetni.IndexOf("---") > -1)
                    {
                        bilgidurum.Text = "Yedeklenemedi";
                        bilgidurum.ForeColor = ColorTranslator.FromHtml("#ff4f4f");
                        bilgiresim.Image = Bridavan.Properties.Resources.basarisiz;
                        bilgialt.Text = "Hata oluştu. (" + logtarihi.ToString() + ")";
                    }
                    else
                    {
                        bilgidurum.Text = "Yedeklilik Güncel";
                        bilgidurum.ForeColor = Color.Green;
                        bilgiresim.Image = Bridavan.Properties.Resources.basarili;
                        bilgialt.Text = "Son yedekleme (" + logtarihi.ToString() + ")";
                    }
                }
                catch
                {
                }
            }
            else
            {
                bilgidurum.Text = "Yedekleme Başlatılmadı";
                bilgidurum.ForeColor = Color.Orange;
                bilgiresim.Image = Bridavan.Properties.Resources.sorunlu;
                bilgialt.Text = "Daha önce hiç yedek alınmadı!";
            }

            try
            {
                string hatamsj = kullanimindir();
                // On a connection error the panels turn grey and the file and web buttons are
                // disabled. If the file is simply missing, nothing below changes.
                if (baglantihatasimi(hatamsj))
                {
                    dashsure.BackColor = Color.Gray;
                    dashsaklama.BackColor = Color.Gray;
                    dashotomatik.BackColor = Color.Gray;
                    WebDashPanel.BackColor = Color.Gray;
                    gordosya.Enabled = false;
                    ViewWebButton.Enabled = false;
                    dashsure1.Text = "-";
                    dashsure2.Text = "-";
                    dashotomatik1.Text = "-";
                    dashotomatik2.Text = "-";
                    dashotomatik1.Text = "-";
                    dashotomatik2.Text = "-";
                }
                else
                {
                    if (File.Exists(dayrektor + "kullanim.txt"))
                    {
                        dashsure.BackColor = Color.Gray;
                        dashsaklama.BackColor = Color.Gray;
                        dashotomatik.BackColor = Color.Gray;
                        WebDashPanel.BackColor = Color.Gray;
                        gordosya.Enabled = true;
                        ViewWebButton.Enabled = true;
                        WebDashPanel.BackColor = Color.Green;
                        string kullanim = File.ReadAllText(dayrektor + "kullanim.txt");
                        string[] parcalar = kullanim.Split('|');
                        string depo = parcalar[0];
                        string kota = parcalar[1];
                        string sure = parcalar[2].Replace(Environment.NewLine, "");
                        // The quota is parsed with the current culture and rounded up. 95.3 gives
                        // 96, which is over 95, so the panel turns orange.
                        double rkota = Convert.ToDouble(kota);
                        rkota = Math.Ceiling(rkota);
                        dashsaklama1.Text = "Toplam " + depo + " GB";
                        dashsaklama2.Text = "%" + rkota.ToString();
                        if (rkota > 95)
                        {
                            dashsaklama.BackColor = Color.Orange;
                        }
                        else
                        {
                            dashsaklama.BackColor = Color.Green;
                        }
                        // The expiry date is split on '-' and its three parts are reversed into
                        // part3/part2/part1 before parsing. A malformed value throws, and the
                        // outer catch leaves the panels half filled.
                        string[] tarih = sure.Split('-');
                        string tarihsonu = tarih[2] + "/" + tarih[1] + "/" + tarih[0];
                        int arasi = (Convert.ToDateTime(tarihsonu) - DateTime.Today).Days;
                        // Past dates show 0 days. Anything under 7 days turns the panel orange.
                        if (arasi < 0) { arasi = 0; }
                        dashsure1.Text = tarihsonu;
                        dashsure2.Text = arasi.ToString();
                        if (arasi < 7)
                        {
                            dashsure.BackColor = Color.Orange;
                        }
                        else
                        {
                            dashsure.BackColor = Color.Green;
                        }

                        // The schedule panel shows only how many automatic entries the list holds.
                        if (ayardosyaotomatikliste.Items.Count > 0)
                        {
                            dashotomatik.BackColor = Color.Green;
                            dashotomatik1.Text = "Aktif";
                            dashotomatik2.Text = ayardosyaotomatikliste.Items.Count.ToString();
                        }
                        else
                        {
                            dashotomatik.BackColor = Color.Orange;
                            dashotomatik1.Text = "Pasif";
                            dashotomatik2.Text = "0";
                        }
                    }

                }
            }
            catch { }
        }

        //LOG KAYIT İŞLEMLERİ
        private void logbaslat()
        {
            // Each run starts a new log, which onizle relies on because it judges the whole file.
            if (File.Exists(dayrektor + "loglar.txt")) File.Delete(dayrektor + "loglar.txt");
            LogStream = new System.IO.FileStream(dayrektor + "loglar.txt", FileMode.OpenOrCreate, FileAccess.Write);
            loglar = new StreamWriter(LogStream);
        }

        private void logbitir()
        {
            // Only the stream is closed. WriteLog flushes after every line, so no buffered text is
            // lost.
            LogStream.Close();
        }

        /// <summary>
        /// Writes lines such as "[yyyy-MM-dd HH:mm] = text". Errors are swallowed, so after
        /// logbitir a call simply writes nothing.
        /// </summary>
        private void WriteLog(string metin)
        {
            try
            {
                loglar.WriteLine("[" + DateTime.Now.ToString("yyyy-MM-dd HH:mm") + "] = " + metin);
                loglar.Flush();
            }
            catch { }
        }


        /// <summary>
        /// This formats a number of seconds. For example, 3725 gives "1 Saat 2 Dakika 5 Saniye"
        /// and 3660 gives "1 Saat 1 Dakika 0 Saniye".
        /// </summary>
        private string surehesapla(int deger)
        {
            int saat = 0;
            int dakika = 0;
            int saniye = 0;
            int kalan = deger;
            string donus = "";
            // Zero gives "0 Saniye" and 45 gives "45 Saniye"; hours and minutes appear only when
            // they are above zero.
            if (kalan >= 3600)
            {
                saat = (kalan / 3600);
                kalan = kalan - (saat * 3600);
            }
            if (kalan >= 60)
            {
                dakika = (kalan / 60);
                kalan = kalan - (dakika * 60);
            }

            // Values under 60 are shown whole in seconds.
            if (deger < 60)
            {
                kalan = deger;
            }
            saniye = kalan;

            if (saat > 0)
            {
                donus = donus + saat + " Saat ";
            }
            if (dakika > 0)
            {
                donus = donus + dakika + " Dakika ";
            }
            donus = donus + saniye + " Saniye";

            return donus;
        }

        /// <summary>
        /// Counts the failed rows of this directory in dosyalar and gorevler and lists them in a
        /// tray balloon. File rows show path and directory, task rows show type and name. The last
        /// assignment leaves bilgian empty, so only the balloon keeps the message.
        /// </summary>
        private void anaekranitamamla()
        {
            int hatasayisi = 0;
            string mesaj;
            string hatalar = "";
            foreach (ListViewItem itm in dosyalar.Items)
            {
                if (itm.ImageKey == "hata" && itm.SubItems[2].Text == anadizin.Text)
                {
                    hatasayisi = hatasayisi + 1;
                    hatalar = hatalar + itm.SubItems[0].Text + " (" + itm.SubItems[2].Text + ") \n";                    
                }
            }
            foreach(ListViewItem itm in gorevler.Items)
            {
                if (itm.ImageKey == "hata" && itm.SubItems[2].Text == anadizin.Text)
                {
                    hatasayisi = hatasayisi + 1;
                    hatalar = hatalar + itm.SubItems[0].Text + " (" + itm.SubItems[1].Text + ") \n";
                }
            }

            if (hatasayisi > 0)
            {
                mesaj = "Yedekleme sürecinde (" + hatasayisi + ") hatayla karşılaşıldı. \n" + hatalar;
                balon("Yedeklemede Sorun Var", mesaj);
            }
            else
            {
                mesaj = "";
            }

            bilgian.Text = mesaj;
            bilgian.Text = mesaj + " Toplam İşlem Süresi: " + surehesapla(Convert.ToInt32(Math.Ceiling((bitis - baslangic).TotalSeconds)));
            bilgian.Text = "";
        }


        /// <summary>
        /// Reverses the prefix and slashes of cydizin but does not put the colon back:
        /// "/cygdrive/C/Data/a.txt" becomes "C\Data\a.txt".
        /// </summary>
        private string dosyakonumuduzelt(string metin)
        {
            string donus = metin.Replace("/cygdrive/", "");
            donus = donus.Replace("/", @"\");
            return donus;
        }

        private void AddDatabases()
        {

        }

        /// <summary>
        /// The SHA-256 hash of a fixed text gives 32 bytes, an AES-256 key that is the same for
        /// every value and every install.
        /// </summary>
        private static readonly byte[] sifreanahtari = SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes("Bulut Yedekleme Ayarlari"));

        /// <summary>
        /// AES with a random IV: the IV and the encrypted bytes are written together as one line of
        /// Base64 text.
        /// </summary>
        private string sifrele(string metin)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = sifreanahtari;
                byte[] veri = Encoding.UTF8.GetBytes(metin);
                byte[] sifreli = aes.CreateEncryptor().TransformFinalBlock(veri, 0, veri.Length);
                // The layout is the 16-byte IV followed by the cipher text, with Aes.Create
                // defaulting to CBC and PKCS7. "false" is 5 bytes, pads to 16, and with the IV
                // that makes 32 bytes, or 44 Base64 characters.
                byte[] donus = new byte[aes.IV.Length + sifreli.Length];
                aes.IV.CopyTo(donus, 0);
                sifreli.CopyTo(donus, aes.IV.Length);
                return Convert.ToBase64String(donus);
            }
        }

        /// <summary>
        /// Takes the first BlockSize / 8 bytes, 16 for AES, as the IV and decrypts the rest. Bad
        /// Base64 or bad padding throws to the caller; kopyala catches that per database.
        /// </summary>
        private string sifrecoz(string metin)
        {
            using (Aes aes = Aes.Create())
            {
                byte[] veri = Convert.FromBase64String(metin);
                byte[] iv = new byte[aes.BlockSize / 8];
                Array.Copy(veri, iv, iv.Length);
                aes.Key = sifreanahtari;
                aes.IV = iv;
                byte[] acik = aes.CreateDecryptor().TransformFinalBlock(veri, iv.Length, veri.Length - iv.Length);
                return Encoding.UTF8.GetString(acik);
            }
        }

        /// <summary>
        /// Rewrites one whole file, chosen by islem, from the matching list. Rows are joined with
        /// '|' in column order, and for the file and task lists the icon key comes last. Text
        /// containing '|' is not escaped.
        /// </summary>
        private void kaydet(string islem)
        {
            // Dosya ve dizinleri kaydet...
            if (islem == "Dosyalar")
            {
                using (System.IO.StreamWriter file = new StreamWriter(dayrektor + "dosyalar.txt"))
                {
                    foreach (ListViewItem itm in dosyalar.Items)
                    {
                        file.WriteLine(itm.SubItems[0].Text + "|" + itm.SubItems[1].Text + "|" + itm.SubItems[2].Text + "|" + itm.SubItems[3].Text + "|" + itm.ImageKey);
                    }
                }
            }

            if (islem == "Gorevler")
            {
                using (System.IO.StreamWriter file = new StreamWriter(dayrektor + "gorevler.txt"))
                {
                    foreach (ListViewItem itm in gorevler.Items)
                    {
                        file.WriteLine(itm.SubItems[0].Text + "|" + itm.SubItems[1].Text + "|" + itm.SubItems[2].Text + "|" + itm.ImageKey);
                    }
                }
            }

            if (islem == "Ayarlar")
            {
                using (System.IO.StreamWriter file = new StreamWriter(dayrektor + "ayarlar.txt"))
                {
                    // Server, user name and password, then the two checkbox states as "true" or
                    // "false", each encrypted separately with sifrele.
                    string[] satirlar = new string[6];
                    satirlar[0] = sifrele(sunucu.Text);
                    satirlar[1] = sifrele(kadi.Text);
                    satirlar[2] = sifrele(sifre.Text);
                    if (ayarsilinen.Checked)
                    {
                        satirlar[3] = sifrele("true");
                    }
                    else
                    {
                        satirlar[3] = sifrele("false");
                    }
                    if (ayararayuz.Checked)
                    {
                        satirlar[4] = sifrele("true");
                    }
                    else
                    {
                        satirlar[4] = sifrele("false");
                    }
                    
                    foreach(string satir in satirlar)
                    {
                        file.WriteLine(satir);
                    }
                }
            }

            if (islem == "Zamanli")
            {
                using (System.IO.StreamWriter file = new StreamWriter(dayrektor + "zamanli.txt"))
                {
                    foreach (ListViewItem itm in ayardosyaotomatikliste.Items)
                    {
                        file.WriteLine(itm.SubItems[0].Text + "|" + itm.SubItems[1].Text + "|" + itm.SubItems[2].Text + "|" + itm.SubItems[3].Text);
                    }
                }
                // The new file is uploaded at once. On a connection error the user is warned and
                // the last row of the list is removed.
                string sonuc = zamanlamayukle();
                if (baglantihatasimi(sonuc))
                {
                    MessageBox.Show("Zamanlama ayarlarınız yüklenemedi. İnternete bağlı olduğunuzdan ve şifrenizin geçerli olduğundan emin olup tekrar deneyiniz. ", "Önemli Uyarı!");
                    try
                    {
                        ayardosyaotomatikliste.Items[ayardosyaotomatikliste.Items.Count - 1].Remove();
                    }
                    catch { }
                }
                
            }

            if (islem == "Dizinler")
            {
                using (System.IO.StreamWriter file = new StreamWriter(dayrektor + "dizinler.txt"))
                {
                    foreach (var itm in ayardizinler.Items)
                    {
                        // Each entry is written with its ToString text, one per line.
                        file.WriteLine(itm);
                    }
                }
            }

            if (islem == "Sqller")
            {
                using (System.IO.StreamWriter file = new StreamWriter(dayrektor + "sqller.txt"))
                {
                    foreach (ListViewItem itm in sqller.Items)
                    {
                        file.WriteLine(itm.SubItems[0].Text + "|" + itm.SubItems[1].Text + "|" + itm.SubItems[2].Text + "|" + itm.SubItems[3].Text);
                    }
                }
            }
        }

        /// <summary>
        /// Makes up to 11 passes, with deneme running from 1 to 11, sleeping 3 seconds after each,
        /// so it waits about 33 seconds at most. Stop is asked for only when the service is neither
        /// stopped nor already stopping. The strings "tamam" and "hata" double as image keys.
        /// </summary>
        private string servisdurdur(string ad)
        {
            int deneme = 0;
            try
            {
                while (deneme <= 10)
                {
                    deneme += 1;
                    using (ServiceController service = new ServiceController(ad))
                    {
                        // Refresh reloads the status; Status on a service that does not exist
                        // throws, and the outer catch returns "hata".
                        service.Refresh();
                        if (service.Status == ServiceControllerStatus.Stopped)
                        {
                            return "tamam";
                        }
                        if (service.Status != ServiceControllerStatus.StopPending && service.Status != ServiceControllerStatus.Stopped)
                        {
                            try
                            {
                                service.Stop();
                            }
                            catch { }
                        }
                    }
                    Thread.Sleep(3000);
                }
            }
            catch {
                return "hata";
            }
            return "hata";
        }

        /// <summary>
        /// Mirrors servisdurdur with Running and StartPending. kopyala compares only against
        /// "tamam".
        /// </summary>
        private string servisbaslat(string ad)
        {
            int deneme = 0;
            try
            {
                while (deneme <= 10)
                {
                    deneme += 1;
                    using (ServiceController service = new ServiceController(ad))
                    {
                        service.Refresh();
                        if (service.Status == ServiceControllerStatus.Running)
                        {
                            return "tamam";
                        }
                        if (service.Status != ServiceControllerStatus.StartPending && service.Status != ServiceControllerStatus.Running)
                        {
                            try
                            {
                                service.Start();
                            }
                            catch { }
                        }
                    }
                    Thread.Sleep(3000);
                }
            }
            catch {
                return "hata";
            }
            return "hata";
        }

        bool dosyakontrolu(string dosya)
        {
            return true;
        }

        bool klasorkontrolu(string dosya)
        {
            // Files and missing paths both return false.
            if (Directory.Exists(dosya))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Adds a line with the time, the text, the detail and an icon key ("tamam" or "hata"),
        /// then scrolls to it. Errors are swallowed so logging can never stop a run.
        /// </summary>
        private void AddMainScreenItem(string deger, string aciklama, string resim)
        {
            try
            {
                ListViewItem satir = new ListViewItem();
                satir.Text = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                satir.SubItems.Add(deger);
                satir.SubItems.Add(aciklama);
                satir.ImageKey = resim;
                MainScreenList.Items.Add(satir);
                MainScreenList.Items[MainScreenList.Items.Count - 1].EnsureVisible();
            }
            catch { }
        }

        private void balon(string baslik, string mesaj)
        {
            tryikon.BalloonTipTitle = baslik;
            tryikon.BalloonTipText = mesaj;
            // Asks for a 5000 ms balloon on the tray icon.
            tryikon.ShowBalloonTip(5000);
        }

        /// <summary>
        /// The backup sends everything with the rsync.exe that ships beside the program.
        /// </summary>
        private void zorunludosyalar()
        {
            // Only shows a warning and returns; nothing here blocks a later run.
            if (!File.Exists(dayrektor + "rsync.exe"))
            {
                MessageBox.Show("Yedekleme için gerekli olan rsync.exe dosyası program klasöründe bulunamadı. Programı yeniden yükleyiniz.", "Önemli Uyarı!");
            }
        }


    }
}
