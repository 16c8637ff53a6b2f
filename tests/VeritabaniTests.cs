/*
 * Runs the database tab against a local SQL server process started by the SqlSunucu fixture. The
 * tests find named instances through the registry, list the databases behind a login and store the
 * checked ones. They then back two databases up as .bak files and send them to the rsync fixture.
 * Both fixtures are shared by every test of the class. Logins are kept in sqller.txt only as
 * sifrele output, so the tests compare them through sifrecoz.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Backup;
using Xunit;

namespace Bridavan.Tests
{
    /// <summary>The SQL Server stand-in of stubs/, with two databases of the test's own and a SQL login.</summary>
    public class SqlSunucu : IDisposable
    {
        public const string Sifre = "Sql.Sifre1";
        public readonly string Adres;
        readonly Process sunucu;

        public SqlSunucu()
        {
            // The data folder holds muhasebe as a plain file with known content and stok as a
            // directory. The tests expect both names in the database list.
            string veri = Ortam.Klasor();
            File.WriteAllText(veri + "muhasebe", "muhasebe verisi");
            Directory.CreateDirectory(veri + "stok");
            File.WriteAllText(veri + "stok/urunler.dat", "urunler");
            // A free port per fixture lets this server run beside the other fixtures.
            int port = Ortam.BosPort();
            // The server is given the login sa with Sifre, which the tests type back into the
            // window.
            sunucu = Ortam.Hizmet("sqlserver.py", "--port " + port + " --data " + veri + " --login sa:" + Sifre);
            // The address uses the comma form host,port, and the window stores it that way in
            // sqller.txt.
            Adres = "127.0.0.1," + port;
        }

        public void Dispose()
        {
            sunucu.Kill();
        }
    }

    public class VeritabaniTests : IClassFixture<SqlSunucu>, IClassFixture<RsyncSunucu>
    {
        readonly SqlSunucu sql;
        readonly RsyncSunucu rsync;

        public VeritabaniTests(SqlSunucu sql, RsyncSunucu rsync)
        {
            this.sql = sql;
            this.rsync = rsync;
        }

        [Fact]
        public void Sunucu_bulunur_veritabanlari_listelenir_ve_secilenler_eklenir()
        {
            // The search button offers the names under this registry key, joined to the machine
            // name. The value is removed in finally, so it never outlives the test.
            RegistryKey ornekler = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\Microsoft SQL Server\Instance Names\SQL");
            ornekler.SetValue("BRIDAVANTEST", "MSSQL15.BRIDAVANTEST");
            try
            {
                using (Anasayfa f = Ortam.Form())
                {
                    ComboBox sqlServer = Ortam.Al<ComboBox>(f, "sqlServer");
                    Ortam.Tikla(f, "button1_Click_2");
                    Assert.Contains(Environment.MachineName + "\\BRIDAVANTEST", sqlServer.Items.Cast<string>());

                    sqlServer.Text = sql.Adres;
                    Ortam.Al<TextBox>(f, "sqlUser").Text = "sa";
                    Ortam.Al<TextBox>(f, "sqlPassword").Text = SqlSunucu.Sifre;
                    // button7 logs in with the typed user and password and fills sqlDatabaseList.
                    // The list order is not fixed, hence the sort.
                    Ortam.Tikla(f, "button7_Click");

                    CheckedListBox liste = Ortam.Al<CheckedListBox>(f, "sqlDatabaseList");
                    Assert.Equal(new[] { "muhasebe", "stok" }, liste.Items.Cast<string>().OrderBy(s => s));

                    liste.SetItemChecked(0, true);
                    liste.SetItemChecked(1, true);
                    ComboBox dizin = Ortam.Al<ComboBox>(f, "veritabanidizini");
                    dizin.Items.Add("Gunluk");
                    dizin.SelectedIndex = 0;
                    // button8 writes one sqller.txt line per checked database, so two checks give
                    // two lines.
                    Ortam.Tikla(f, "button8_Click");

                    string[] satirlar = File.ReadAllLines(f.dayrektor + "sqller.txt");
                    Assert.Equal(2, satirlar.Length);
                    string[] alanlar = satirlar[0].Split('|');
                    Assert.Equal(sql.Adres, alanlar[0]);
                    // The second field holds the user:password pair in encrypted form.
                    Assert.Equal("sa:" + SqlSunucu.Sifre, Ortam.Cagir(f, "sifrecoz", alanlar[1]));
                    Assert.Equal("Gunluk", alanlar[3]);
                }
            }
            finally
            {
                ornekler.DeleteValue("BRIDAVANTEST");
            }
        }

        [Fact]
        public void Yedekleme_veritabanini_sqlbak_ve_sunucuya_gonderir()
        {
            using (Anasayfa f = YedeklemeTests.Hazirla(rsync, RsyncSunucu.Sifre))
            {
                // Rows are added already encrypted, as they would be when loaded from sqller.txt.
                string giris = (string)Ortam.Cagir(f, "sifrele", "sa:" + SqlSunucu.Sifre);
                ListView sqller = Ortam.Al<ListView>(f, "sqller");
                sqller.Items.Add(new ListViewItem(new[] { sql.Adres, giris, "muhasebe", "Gunluk" }));
                sqller.Items.Add(new ListViewItem(new[] { sql.Adres, giris, "stok", "Gunluk" }));

                YedeklemeTests.Yedekle(f);

                // The backup name is the database name plus the weekday number from 0 to 6; on a
                // Monday it is muhasebe_1.bak.
                string yedek = "muhasebe_" + (int)DateTime.Now.DayOfWeek + ".bak";
                Assert.Equal("muhasebe verisi", File.ReadAllText(f.dayrektor + "sqlbak/" + yedek));
                Assert.Equal("muhasebe verisi", File.ReadAllText(rsync.Modul + "Gunluk/" + yedek));
                Assert.True(File.Exists(rsync.Modul + "Gunluk/stok_" + (int)DateTime.Now.DayOfWeek + ".bak"));
                // With only databases to back up, the file list stays empty and dosyalar.txt is
                // written empty.
                Assert.Empty(Ortam.Al<ListView>(f, "dosyalar").Items);
                Assert.Equal("", File.ReadAllText(f.dayrektor + "dosyalar.txt"));
            }
        }
    }
}
