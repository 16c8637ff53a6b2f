/*
 * Checks how schedule rows become scheduler tasks, how editing a row through the FormZaman dialog
 * rewrites the schedule, and how the update check reacts to the versions list of a local update
 * server. taskguncelle turns each row of ayardosyaotomatikliste into one task named Bulut
 * Yedekleme plus its position. The tests read the recorded calls from schtasks.txt, one task per
 * line: the name, a tab, then the arguments. The update test points the default web proxy at the
 * local server, so every address the window requests goes there.
 */
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using Backup;
using Xunit;

namespace Bridavan.Tests
{
    /// <summary>Schedules handed to the Task Scheduler, and the update check.</summary>
    public class ZamanlamaTests
    {
        [Fact]
        public void Zamanlamalar_gun_ve_tarihleriyle_gorev_olarak_kaydedilir()
        {
            using (Anasayfa f = Ortam.Form())
            {
                // A Haftalık row takes its days as a comma list with a trailing comma.
                f.ayardosyaotomatikliste.Items.Add(new ListViewItem(new[] { "Haftalık", "Pazartesi,Cuma,", "14:30", "Gunluk" }));
                f.ayardosyaotomatikliste.Items.Add(new ListViewItem(new[] { "Aylık", "15. Günde", "03:00", "Aylik" }));
                f.ayardosyaotomatikliste.Items.Add(new ListViewItem(new[] { "Özel", "31.12.2026", "23:15", "Ozel" }));

                // A second pass replaces the tasks of the first.
                Ortam.Cagir(f, "taskguncelle");
                // Three rows and three lines after two passes show that the second pass left no
                // task of the first behind.
                Ortam.Cagir(f, "taskguncelle");

                string[] gorevler = File.ReadAllLines(f.dayrektor + "schtasks.txt");
                Assert.Equal(3, gorevler.Length);
                // Pazartesi,Cuma, becomes /d mon,fri and 14:30 gains seconds. Each task runs as
                // SYSTEM with the highest run level.
                Assert.Contains(gorevler, g => g.StartsWith("Bulut Yedekleme 1\t/sc weekly /d mon,fri ") && g.Contains("Gunluk") && g.EndsWith("/st 14:30:00 /RU SYSTEM /RL HIGHEST"));
                // 15. Günde becomes day 15 of the month.
                Assert.Contains(gorevler, g => g.StartsWith("Bulut Yedekleme 2\t/sc MONTHLY /d 15 ") && g.Contains("/st 03:00:00"));
                // The day.month.year date of an Özel row is handed over as day/month/year after
                // /sd.
                Assert.Contains(gorevler, g => g.StartsWith("Bulut Yedekleme 3\t/sc ONCE /sd 31/12/2026 ") && g.Contains("/st 23:15:00"));
            }
        }

        [Fact]
        public void Duzenlenen_zamanlama_gorevi_yeni_saatle_kaydedilir()
        {
            // This test needs a daemon of its own, because editing a row saves zamanli.txt to the
            // server.
            using (RsyncSunucu rsync = new RsyncSunucu())
            using (Anasayfa f = YedeklemeTests.Hazirla(rsync, RsyncSunucu.Sifre))
            {
                Ortam.Al<ListBox>(f, "ayardizinler").Items.Add("Gunluk");
                f.ayardosyaotomatikliste.Items.Add(new ListViewItem(new[] { "Aylık", "15. Günde", "03:00", "Gunluk" }));
                Ortam.Cagir(f, "taskguncelle");
                Assert.NotEqual(System.IntPtr.Zero, f.ayardosyaotomatikliste.Handle);
                f.ayardosyaotomatikliste.Items[0].Selected = true;

                // The dialog is modal: a timer of its loop sets the new time and saves.
                Timer zamanlayici = new Timer { Interval = 100 };
                zamanlayici.Tick += (s, e) =>
                {
                    // The timer ticks inside the dialog's own message loop. Until the dialog is
                    // open, there is nothing to do.
                    FormZaman z = Application.OpenForms.OfType<FormZaman>().FirstOrDefault();
                    if (z == null) return;
                    zamanlayici.Stop();
                    // Keeps the date and sets the time to 04:00.
                    z.saat.Value = z.saat.Value.Date.AddHours(4);
                    Ortam.Tikla(z, "kaydet_Click");
                };
                zamanlayici.Start();
                // Returns only after the dialog closes, by which time the timer has saved.
                Ortam.Tikla(f, "ayardosyaotomatikliste_DoubleClick");

                // Only the time column changed, from 03:00 to 04:00.
                Assert.Equal("Aylık|15. Günde|04:00|Gunluk", File.ReadAllText(rsync.Modul + "zamanli.txt").Trim());
                Assert.Contains("/sc MONTHLY /d 15 ", File.ReadAllText(f.dayrektor + "schtasks.txt"));
                Assert.Contains("/st 04:00:00", File.ReadAllText(f.dayrektor + "schtasks.txt"));
            }
        }

        [Fact]
        public void Guncelleme_ayni_surumde_guncel_yenisinde_indirip_guncelleyiciyi_baslatir()
        {
            string d = Ortam.Klasor();
            // Each line gives the program, a version and the download address. This first one
            // matches the running version, so no download is expected.
            File.WriteAllText(d + "surumler.txt", "Bridavan 2.85 http://update-server.example/Bridavan-2.86.zip\n");
            File.WriteAllText(d + "Bridavan-2.86.zip", "yeni surum");
            int port = Ortam.BosPort();
            using (var sunucu = Ortam.Hizmet("update-server.py", "--port " + port + " --versions " + d + "surumler.txt"))
            using (Anasayfa f = Ortam.Form())
            {
                // Every request goes through the local server, whatever host its address names.
                WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + port);

                Assert.Equal("Guncel", Ortam.Cagir(f, "guncelle"));
                Assert.False(File.Exists(f.dayrektor + "updatefile"));

                File.WriteAllText(d + "surumler.txt", "Bridavan 2.86 http://update-server.example/Bridavan-2.86.zip\n");
                // A newer version is downloaded to updatefile, and Update.exe is started, as
                // acilanlar.txt records.
                Assert.Equal("Guncellendi", Ortam.Cagir(f, "guncelle"));
                Assert.Equal("yeni surum", File.ReadAllText(f.dayrektor + "updatefile"));
                // Starting the updater is waited for, not assumed to be done when guncelle
                // returns.
                Ortam.Bekle(() => File.Exists(f.dayrektor + "acilanlar.txt"));
                Assert.StartsWith("Update.exe", File.ReadAllText(f.dayrektor + "acilanlar.txt"));

                // An address off the update server is neither downloaded nor run, for the program or Konsol.exe.
                File.WriteAllText(d + "baska.zip", "baska");
                foreach (string surum in new[] { "Bridavan 2.87", "Konsol 1.4" })
                {
                    File.WriteAllText(d + "surumler.txt", surum + " http://baska-sunucu.example/baska.zip\n");
                    // guncelle is reached by reflection, so its WebException arrives wrapped in a
                    // TargetInvocationException.
                    Assert.IsType<WebException>(Assert.Throws<TargetInvocationException>(() => Ortam.Cagir(f, "guncelle")).InnerException);
                }
                // Nothing from the refused addresses was written or started: updatefile still
                // holds the earlier download and acilanlar.txt still has one line.
                Assert.Equal("yeni surum", File.ReadAllText(f.dayrektor + "updatefile"));
                Assert.False(File.Exists(f.dayrektor + "Konsol.exe"));
                Assert.Single(File.ReadAllLines(f.dayrektor + "acilanlar.txt"));
                sunucu.Kill();
            }
        }
    }
}
