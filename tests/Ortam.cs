using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Backup;
using Xunit;

// Every test drives WinForms controls on one X display: one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Bridavan.Tests
{
    /// <summary>
    /// A program folder (dayrektor) of each test's own, the stand-ins of stubs/ on PATH, the
    /// Turkish culture the program's users run, and reflection on the form's private members.
    /// </summary>
    static class Ortam
    {
        public static readonly string Stubs = stubsbul();
        const BindingFlags Uyeler = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        static Ortam()
        {
            CultureInfo tr = new CultureInfo("tr-TR");
            CultureInfo.DefaultThreadCurrentCulture = tr;
            Thread.CurrentThread.CurrentCulture = tr;
            Environment.SetEnvironmentVariable("PATH", Stubs + ":" + Environment.GetEnvironmentVariable("PATH"));
        }

        static string stubsbul()
        {
            string d = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(d, "stubs")))
            {
                d = Path.GetDirectoryName(d.TrimEnd('/'));
            }
            return Path.Combine(d, "stubs");
        }

        public static string Klasor()
        {
            string d = Path.Combine(Path.GetTempPath(), "bridavan-" + Guid.NewGuid().ToString("N")) + "/";
            Directory.CreateDirectory(d);
            return d;
        }

        /// <summary>A main window whose program folder holds rsync.exe and Update.exe, as the build leaves them.</summary>
        public static Anasayfa Form(string dayrektor = null)
        {
            dayrektor = dayrektor ?? Klasor();
            foreach (string ad in new[] { "rsync.exe", "Update.exe" })
            {
                File.Copy(Path.Combine(Stubs, ad), dayrektor + ad, true);
            }
            Environment.SetEnvironmentVariable("SCHTASKS_DOSYASI", dayrektor + "schtasks.txt");
            Environment.SetEnvironmentVariable("ACILANLAR", dayrektor + "acilanlar.txt");
            Anasayfa f = new Anasayfa();
            f.dayrektor = dayrektor;
            return f;
        }

        public static object Cagir(object nesne, string ad, params object[] argumanlar)
        {
            return nesne.GetType().GetMethod(ad, Uyeler).Invoke(nesne, argumanlar);
        }

        public static void Tikla(object nesne, string ad)
        {
            Cagir(nesne, ad, null, EventArgs.Empty);
        }

        public static T Al<T>(object nesne, string ad)
        {
            return (T)nesne.GetType().GetField(ad, Uyeler).GetValue(nesne);
        }

        /// <summary>Raises Load, as Show does, without showing the window.</summary>
        public static void Yukle(Form f)
        {
            Cagir(f, "OnLoad", EventArgs.Empty);
        }

        /// <summary>Pumps the message loop (the form's timers) until the condition holds.</summary>
        public static void Bekle(Func<bool> kosul, int saniye = 90)
        {
            DateTime son = DateTime.Now.AddSeconds(saniye);
            while (!kosul())
            {
                Assert.True(DateTime.Now < son, "Zaman aşımı");
                Application.DoEvents();
                Thread.Sleep(50);
            }
        }

        public static int BosPort()
        {
            TcpListener dinleyici = new TcpListener(IPAddress.Loopback, 0);
            dinleyici.Start();
            int port = ((IPEndPoint)dinleyici.LocalEndpoint).Port;
            dinleyici.Stop();
            return port;
        }

        public static Process Calistir(string dosya, string argumanlar)
        {
            ProcessStartInfo bilgi = new ProcessStartInfo(dosya, argumanlar);
            bilgi.UseShellExecute = false;
            bilgi.RedirectStandardOutput = true;
            return Process.Start(bilgi);
        }

        /// <summary>Starts a stand-in of stubs/ and waits for its ready line.</summary>
        public static Process Hizmet(string betik, string argumanlar)
        {
            Process p = Calistir("python3", Path.Combine(Stubs, betik) + " " + argumanlar);
            p.StandardOutput.ReadLine();
            return p;
        }
    }

    /// <summary>
    /// A real rsync daemon on 127.0.0.1 with the module and login of user "ali", started from a
    /// copy named rsyncd so that bitir, which ends every process named rsync, leaves it running.
    /// </summary>
    public class RsyncSunucu : IDisposable
    {
        public const string Sifre = "Gizli.123";
        public readonly string Modul;
        public readonly string Adres;
        readonly Process daemon;

        public RsyncSunucu()
        {
            string d = Ortam.Klasor();
            Modul = d + "ali/";
            Directory.CreateDirectory(Modul);
            File.WriteAllText(d + "secrets", "ali:" + Sifre + "\n");
            int port = Ortam.BosPort();
            File.WriteAllText(d + "rsyncd.conf", "port = " + port + "\naddress = 127.0.0.1\nuse chroot = no\n"
                + "[ali]\npath = " + Modul + "\nread only = no\nauth users = ali\nsecrets file = " + d + "secrets\n");
            Ortam.Calistir("chmod", "600 " + d + "secrets").WaitForExit();
            Ortam.Calistir("chmod", "777 " + Modul).WaitForExit();
            File.Copy("/usr/bin/rsync", d + "rsyncd");
            Ortam.Calistir("chmod", "+x " + d + "rsyncd").WaitForExit();
            daemon = Ortam.Calistir(d + "rsyncd", "--daemon --no-detach --config=" + d + "rsyncd.conf");
            Adres = "127.0.0.1:" + port;
            Ortam.Bekle(() =>
            {
                try { new TcpClient("127.0.0.1", port).Close(); return true; }
                catch (SocketException) { return false; }
            });
        }

        public void Dispose()
        {
            daemon.Kill();
        }
    }
}
