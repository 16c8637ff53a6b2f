/*
 * Drives whole backup runs through the start button against the rsync fixture. It checks what
 * reaches the module folder, the row icons, the tray balloon and the log. Hazirla gives a loaded
 * window aimed at the daemon with Gunluk chosen in anadizin. Dosya adds rows in the four-column
 * layout of dosyalar, and Yedekle starts a run and blocks until it is over; the other test classes
 * reuse all three. Only rows whose directory matches the chosen one are sent.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Backup;
using Xunit;

namespace Bridavan.Tests
{
    /// <summary>The backup run, its stop on a login error, and the dashboard, against a real rsync daemon.</summary>
    public class YedeklemeTests : IClassFixture<RsyncSunucu>
    {
        readonly RsyncSunucu sunucu;

        public YedeklemeTests(RsyncSunucu sunucu)
        {
            this.sunucu = sunucu;
        }

        /// <summary>A started main window whose settings point at the daemon, directory Gunluk chosen.</summary>
        internal static Anasayfa Hazirla(RsyncSunucu sunucu, string sifre)
        {
            Anasayfa f = Ortam.Form();
            // Loading runs before the settings are typed, so values read at load can't replace
            // them.
            Ortam.Yukle(f);
            Ortam.Al<TextBox>(f, "sunucu").Text = sunucu.Adres;
            Ortam.Al<TextBox>(f, "kadi").Text = "ali";
            Ortam.Al<TextBox>(f, "sifre").Text = sifre;
            // Only files and tasks whose directory column is Gunluk belong to this run.
            f.anadizin.Items.Add("Gunluk");
            f.anadizin.SelectedIndex = 0;
            return f;
        }

        internal static void Dosya(Anasayfa f, string yol, string dizin)
        {
            // The blank fills the fourth column, as rows loaded from dosyalar.txt have one.
            Ortam.Al<ListView>(f, "dosyalar").Items.Add(new ListViewItem(new[] { yol, Path.GetFileName(yol), dizin, " " }));
        }

        /// <summary>Yedeklemeyi Başlat, then wait until the run and any stop have ended.</summary>
        internal static void Yedekle(Anasayfa f)
        {
            Ortam.Tikla(f, "senkronizeet_Click");
            // The run is over only when the button no longer reads Durdur, the worker thread has
            // ended and the stop thread is not alive. The ?. together with != true counts a stop
            // thread that was never created as finished.
            Ortam.Bekle(() => f.senkronizeet.Text != "Durdur"
                && !Ortam.Al<Thread>(f, "processThread").IsAlive
                && Ortam.Al<Thread>(f, "processThreadDurdur")?.IsAlive != true);
        }

        [Fact]
        public void Yedekleme_gorevleri_durdurur_dosyalari_gonderir_ve_logu_yukler()
        {
            string veri = Ortam.Klasor();
            Directory.CreateDirectory(veri + "Belgeler/alt");
            File.WriteAllText(veri + "Belgeler/alt/not.txt", "not");
            Directory.CreateDirectory(veri + "Resimler");
            File.WriteAllText(veri + "Resimler/a.png", "png");
            File.WriteAllText(veri + "rapor.txt", "rapor");
            // A copy of sleep under a name of the test's own gives the Process task something it
            // can find and stop without touching other sleep processes.
            File.Copy("/bin/sleep", veri + "bridavanuyku");
            Ortam.Calistir("chmod", "+x " + veri + "bridavanuyku").WaitForExit();
            // 300 seconds outlasts the run, so only the backup can end this process.
            Process uygulama = Ortam.Calistir(veri + "bridavanuyku", "300");
            using (Anasayfa f = Hazirla(sunucu, RsyncSunucu.Sifre))
            {
                Dosya(f, veri + "Belgeler", "Gunluk");
                Dosya(f, veri + "Resimler", "Gunluk");
                Dosya(f, veri + "rapor.txt", "Gunluk");
                // Haftalik is not the chosen directory, so this row must be skipped; its file
                // doesn't even exist.
                Dosya(f, veri + "baska.txt", "Haftalik");
                ListView gorevler = Ortam.Al<ListView>(f, "gorevler");
                // A Process row names a process to stop before sending, and a Service row names a
                // service.
                gorevler.Items.Add(new ListViewItem(new[] { "Process", "bridavanuyku", "Gunluk" }));
                gorevler.Items.Add(new ListViewItem(new[] { "Service", "YokServisi", "Gunluk" }));

                Yedekle(f);

                string hedef = sunucu.Modul + "Gunluk/";
                Assert.Equal("not", File.ReadAllText(hedef + "Belgeler/alt/not.txt"));
                Assert.Equal("png", File.ReadAllText(hedef + "Resimler/a.png"));
                Assert.Equal("rapor", File.ReadAllText(hedef + "rapor.txt"));
                Assert.False(File.Exists(hedef + "baska.txt"));
                // Image keys follow the rows: the three Gunluk rows end as tamam, while the
                // Haftalik row keeps its empty key.
                Assert.Equal(new[] { "tamam", "tamam", "tamam", "" },
                    Ortam.Al<ListView>(f, "dosyalar").Items.Cast<ListViewItem>().Select(i => i.ImageKey));
                Assert.True(uygulama.HasExited);
                Assert.Equal("tamam", gorevler.Items[0].ImageKey);
                // No service can be stopped here, so the summary names the failed task.
                Assert.Equal("hata", gorevler.Items[1].ImageKey);
                NotifyIcon tryikon = Ortam.Al<NotifyIcon>(f, "tryikon");
                Assert.Equal("Yedeklemede Sorun Var", tryikon.BalloonTipTitle);
                Assert.Contains("Service (YokServisi)", tryikon.BalloonTipText);
                string log = File.ReadAllText(f.dayrektor + "loglar.txt");
                Assert.Contains("Senkronizasyon Tamamlandı.", log);
                // The log is uploaded after the run, so the module copy must equal the local one.
                Assert.Equal(log, File.ReadAllText(hedef + "loglar.txt"));
                // A sent row gets the day of its run, as yyyy-MM-dd, after its directory in
                // dosyalar.txt.
                Assert.Contains("rapor.txt|Gunluk|" + DateTime.Now.ToString("yyyy-MM-dd"), File.ReadAllText(f.dayrektor + "dosyalar.txt"));
                // The progress bar ends full.
                Assert.Equal(f.durum.Maximum, f.durum.Value);
            }
        }

        [Fact]
        public void Yanlis_sifre_yedeklemeyi_durdurur_ve_loga_yazar()
        {
            string veri = Ortam.Klasor();
            File.WriteAllText(veri + "rapor.txt", "rapor");
            using (Anasayfa f = Hazirla(sunucu, "yanlis"))
            {
                Dosya(f, veri + "rapor.txt", "Gunluk");

                Yedekle(f);

                string log = File.ReadAllText(f.dayrektor + "loglar.txt");
                // The daemon's refusal text is copied to the log, and the run is cancelled before
                // any file is sent.
                Assert.Contains("@ERROR: auth failed on module ali", log);
                Assert.Contains("Yedekleme iptal edildi.", log);
                Assert.Equal("Yedeklenemedi", Ortam.Al<Label>(f, "bilgidurum").Text);
                Assert.Equal("Bağlantı Hatası", Ortam.Al<NotifyIcon>(f, "tryikon").BalloonTipTitle);
                Assert.False(File.Exists(sunucu.Modul + "Gunluk/rapor.txt"));
            }
        }

        [Fact]
        public void Onizleme_kartlari_sunucudaki_kullanim_dosyasindan_dolar()
        {
            // kullanim.txt on the server gives 120, 96 and a date three days ahead. The cards show
            // Toplam 120 GB, %96 and 3, and the first two turn orange.
            File.WriteAllText(sunucu.Modul + "kullanim.txt", "120|96|" + DateTime.Today.AddDays(3).ToString("yyyy-MM-dd"));
            using (Anasayfa f = Hazirla(sunucu, RsyncSunucu.Sifre))
            {
                // One schedule row is enough for the automatic card to read Aktif.
                f.ayardosyaotomatikliste.Items.Add(new ListViewItem(new[] { "Aylık", "15. Günde", "03:00", "Gunluk" }));

                Ortam.Cagir(f, "onizle");

                Assert.Equal("Toplam 120 GB", Ortam.Al<Label>(f, "dashsaklama1").Text);
                Assert.Equal("%96", Ortam.Al<Label>(f, "dashsaklama2").Text);
                Assert.Equal(Color.Orange, Ortam.Al<Panel>(f, "dashsaklama").BackColor);
                Assert.Equal("3", Ortam.Al<Label>(f, "dashsure2").Text);
                Assert.Equal(Color.Orange, Ortam.Al<Panel>(f, "dashsure").BackColor);
                Assert.Equal("Aktif", Ortam.Al<Label>(f, "dashotomatik1").Text);
                Assert.Equal(Color.Green, Ortam.Al<Panel>(f, "WebDashPanel").BackColor);
            }
        }
    }
}
