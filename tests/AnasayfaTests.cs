/*
 * Checks the main window's lists against the pipe-separated text files in its working folder. A
 * window fed with saved files fills its lists and registers its scheduled tasks, and adding an
 * application or removing a file rewrites the matching file. Settings saved encrypted come back on
 * the next start, with the window locked. Ortam.Form builds the window and Ortam.Yukle runs its
 * load step; only the tests that check startup call Yukle, so the others act on a window that has
 * not loaded.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Backup;
using Xunit;

namespace Bridavan.Tests
{
    /// <summary>Start, files, tasks and settings: the lists and files of the main window.</summary>
    public class AnasayfaTests
    {
        [Fact]
        public void Acilista_kayitli_listeler_okunur_ve_gorevler_zamanlanir()
        {
            // The folder path is used as a prefix, so it carries its trailing separator. Every
            // file is written before the window exists so that loading finds them.
            string d = Ortam.Klasor();
            File.WriteAllLines(d + "dizinler.txt", new[] { "Gunluk", "Haftalik" });
            // Column 1 of the dosyalar list is the second field, rapor.xlsx.
            File.WriteAllText(d + "dosyalar.txt", "/veri/rapor.xlsx|rapor.xlsx|Gunluk| |yok\n");
            File.WriteAllText(d + "gorevler.txt", "Process|excel|Gunluk|yok\n");
            // Column 2 of the sqller list is the third field, the database name muhasebe.
            File.WriteAllText(d + "sqller.txt", "127.0.0.1,1433|giris|muhasebe|Haftalik\n");
            // The type is spelled Haftalık, as in the schedule rows of ZamanlamaTests, and the day
            // list keeps its trailing comma through loading.
            File.WriteAllText(d + "zamanli.txt", "Haftalık|Pazartesi,|14:30|Gunluk\n");
            using (Anasayfa f = Ortam.Form(d))
            {
                Ortam.Yukle(f);

                Assert.Equal("rapor.xlsx", Ortam.Al<ListView>(f, "dosyalar").Items[0].SubItems[1].Text);
                Assert.Equal("excel", Ortam.Al<ListView>(f, "gorevler").Items[0].SubItems[1].Text);
                Assert.Equal("muhasebe", Ortam.Al<ListView>(f, "sqller").Items[0].SubItems[2].Text);
                Assert.Equal("Pazartesi,", f.ayardosyaotomatikliste.Items[0].SubItems[1].Text);
                Assert.Equal(new object[] { "Gunluk", "Haftalik" }, f.anadizin.Items.Cast<object>());
                // dizinuy gets both names from dizinler.txt as well.
                Assert.Equal(2, f.dizinuy.Items.Count);
                // Task registration is waited for rather than read at once. The single schedule
                // row becomes task number 1 beside the agent task.
                Ortam.Bekle(() => File.Exists(d + "schtasks.txt") && File.ReadAllText(d + "schtasks.txt").Contains("BSS Agent\t"));
                Assert.Contains("Bulut Yedekleme 1\t", File.ReadAllText(d + "schtasks.txt"));
            }
        }

        [Fact]
        public void Uygulama_eklenince_gorevler_txt_yazilir()
        {
            using (Anasayfa f = Ortam.Form())
            {
                ComboBox uygulamaadi = Ortam.Al<ComboBox>(f, "uygulamaadi");
                uygulamaadi.Items.Add("excel");
                uygulamaadi.SelectedIndex = 0;
                f.dizinuy.Items.Add("Gunluk");
                f.dizinuy.SelectedIndex = 0;

                Ortam.Tikla(f, "button4_Click_1");

                // One line per task, in the same type, application, directory and flag layout that
                // the first test loads.
                Assert.Equal(new[] { "Process|excel|Gunluk|yok" }, File.ReadAllLines(f.dayrektor + "gorevler.txt"));
            }
        }

        [Fact]
        public void Secili_dosya_silinince_dosyalar_txt_yeniden_yazilir()
        {
            using (Anasayfa f = Ortam.Form())
            {
                ListView dosyalar = Ortam.Al<ListView>(f, "dosyalar");
                dosyalar.Items.Add(new ListViewItem(new[] { "/veri/a.txt", "a.txt", "Gunluk", " " }));
                dosyalar.Items.Add(new ListViewItem(new[] { "/veri/b.txt", "b.txt", "Gunluk", " " }));
                // Mono keeps a selection only in a list that has its window, as a shown one does.
                Assert.NotEqual(System.IntPtr.Zero, dosyalar.Handle);
                dosyalar.Items[0].Selected = true;

                // Removes the selected a.txt and writes the remaining row back. Its fifth field is
                // empty because the row only had four columns.
                Ortam.Tikla(f, "toolStripMenuItem2_Click");

                Assert.Equal(new[] { "/veri/b.txt|b.txt|Gunluk| |" }, File.ReadAllLines(f.dayrektor + "dosyalar.txt"));
            }
        }

        [Fact]
        public void Ayarlar_sifreli_kaydedilir_ve_acilista_kilitli_geri_okunur()
        {
            string d;
            using (Anasayfa f = Ortam.Form())
            {
                d = f.dayrektor;
                Ortam.Al<TextBox>(f, "sunucu").Text = "127.0.0.1:9";
                Ortam.Al<TextBox>(f, "kadi").Text = "ali";
                Ortam.Al<TextBox>(f, "sifre").Text = "Gizli şifre 1";
                Ortam.Al<CheckBox>(f, "ayarsilinen").Checked = true;
                Ortam.Al<CheckBox>(f, "ayararayuz").Checked = true;
                // kaydet with the tab name Ayarlar writes the settings to ayarlar.txt.
                Ortam.Cagir(f, "kaydet", "Ayarlar");
                // Round-trips an empty string to check that sifrele and sifrecoz undo each other
                // even with no input.
                Assert.Equal("", Ortam.Cagir(f, "sifrecoz", Ortam.Cagir(f, "sifrele", "")));
            }
            string kayit = File.ReadAllText(d + "ayarlar.txt");
            // After the window is disposed, neither the password nor the server address may appear
            // in clear in the file.
            Assert.DoesNotContain("Gizli", kayit);
            Assert.DoesNotContain("127.0.0.1", kayit);

            // A second window on the same folder must read the encrypted file back.
            using (Anasayfa f = Ortam.Form(d))
            {
                Ortam.Yukle(f);

                Assert.Equal("127.0.0.1:9", Ortam.Al<TextBox>(f, "sunucu").Text);
                Assert.Equal("ali", Ortam.Al<TextBox>(f, "kadi").Text);
                Assert.Equal("Gizli şifre 1", Ortam.Al<TextBox>(f, "sifre").Text);
                Assert.True(Ortam.Al<CheckBox>(f, "ayarsilinen").Checked);
                // Loading saved settings leaves the tabs disabled and the lock showing image 6, so
                // the window starts locked.
                Assert.False(f.tablar.Enabled);
                Assert.Equal(6, f.kilit.ImageIndex);
            }
        }
    }
}
