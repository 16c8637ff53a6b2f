using System;
using System.Windows.Forms;
using System.IO;
using System.Data.SqlClient;
using System.ServiceProcess;
using System.IO.Compression;

namespace Backup
{
    public partial class Anasayfa : Form
    {
        #region Değişkenler
        // UI ve dosya işlemleri
        private OpenFileDialog dosyaac;
        private ContextMenuStrip dosyamenu;
        private ToolStripMenuItem toolStripMenuItem2;
        private ContextMenuStrip klasormenu;
        private ToolStripMenuItem toolStripMenuItem3;
        private ToolStripMenuItem toolStripMenuItem4;
        /// <summary>
        /// The name starts with a dotless ı, so it is a different identifier from one spelled with
        /// a dotted i.
        /// </summary>
        private ImageList ımageList1;
        private System.ComponentModel.IContainer components;
        private ContextMenuStrip trymenu;
        private FileStream LogStream;
        private StreamWriter loglar;
        private System.Windows.Forms.NotifyIcon tryikon;
        private FolderBrowserDialog klasorac;
        private ToolStripMenuItem önizlemeToolStripMenuItem;
        private ToolStripMenuItem işlemHareketleriToolStripMenuItem;
        private ToolStripMenuItem çıkışToolStripMenuItem;

        // Tablar ve ekranlar
        private Panel panel1;
        private Panel uygulama;
        private TabPage tabonizleme;
        private Label bilgidurum;
        private PictureBox bilgiresim;
        private TabPage FilesTab;
        private ListView dosyalar;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;
        private TextBox sifre;
        private Label label2;
        private Label label1;
        private TextBox kadi;
        public ProgressBar durum;
        private PictureBox arkaplan;
        private PictureBox logo;
        private Panel ustsag;
        private TextBox sunucu;
        private Label label6;
        /// <summary>
        /// This is a System.Windows.Forms.Timer, so Tick runs on the UI thread and a long handler
        /// freezes the form. It is public so it can be reached from outside this class.
        /// </summary>
        public Timer timer1;

        // Dosyalar Tabı
        private TabPage tabPage1;
        private ColumnHeader columnHeader11;
        private ColumnHeader columnHeader12;
        private ColumnHeader columnHeader13;
        private ContextMenuStrip zamanlimenu;
        private ToolStripMenuItem toolStripMenuItem5;
        private Button button2;

        // Otomatik Görevler Tabı
        private TabPage tabgorev;
        private ListView gorevler;
        private ColumnHeader columnHeader7;
        private ColumnHeader columnHeader8;
        private Panel servisekleme;
        private Label label9;
        private ComboBox veritabanidizini;
        private Label label10;
        private Button ekle;
        private GroupBox groupBox4;
        private Button vazgec;
        private ContextMenuStrip gorevmenu;
        private ToolStripMenuItem toolStripMenuItem6;
        private ToolStripMenuItem toolStripMenuItem7;
        private ColumnHeader columnHeader15;
        /// <summary>
        /// This uses the same Forms timer type as timer1, so its Tick shares the UI thread with
        /// timer1 and with user input.
        /// </summary>
        public Timer zamanlama;

        // Geri Yükleme Tabı
        private TabPage tabgeriyukleme;
        private ColumnHeader columnHeader14;
        private Label geriyuklemeaciklama;
        private Button gordosya;
        private ComboBox servisadi;
        private ToolStripMenuItem toolStripMenuItem8;

        // Dashboard kartları
        private Panel dashsag;
        private Panel dashsure;
        private Label dashsure1;
        private Label dashsure2;
        private Panel dashotomatik;
        private Label dashotomatik1;
        private Label dashotomatik2;
        private Panel dashsaklama;
        private Label dashsaklama1;
        private Label dashsaklama2;
        private Label label26, label25, label22, label20, label18, label16, label13, label11;

        private ListView MainScreenList;
        private ColumnHeader columnHeader4;
        private ColumnHeader columnHeader5;
        private ColumnHeader columnHeader6;
        private ToolStripMenuItem güncelleToolStripMenuItem;
        private ToolStripMenuItem yeniToolStripMenuItem;

        // Veritabanı sihirbazı bileşenleri
        private TabPage tabsql;
        private ListView sqller;
        private ColumnHeader columnHeader9;
        private ColumnHeader columnHeader10;
        private Panel sqlvtsec;
        private Button button7;
        private Button button8;
        private Label label3;
        private ComboBox sqlvtlerx;
        private Button button6;
        private ContextMenuStrip sqlmenu;
        private ToolStripMenuItem toolStripMenuItem9;

        // Ayarlar Tabı bileşenleri
        public TabControl tablar;
        public TabPage tabayar;
        public Panel panel2;
        public Panel altkisim;
        public Button senkronizeet;
        public TabControl tabayarlar;
        public ListView ayardosyaotomatikliste;
        private ColumnHeader columnHeader16;
        private ColumnHeader columnHeader17;
        private ColumnHeader columnHeader18;
        private TabControl tabControl1;
        private TabPage tabPage2;
        private CheckedListBox sqlDatabaseList;
        private TabPage tabPage3;
        private TextBox sqlfiltre;
        private Label label17;
        private Label label19;
        private TabPage tabPage4;
        private ListBox ayardizinler;
        private ContextMenuStrip dizinmenu;
        private ToolStripMenuItem toolStripMenuItem10;
        private ToolStripMenuItem toolStripMenuItem11;
        private Label label8;
        public ComboBox anadizin;
        private CheckBox ayararayuz;
        private CheckBox ayarsilinen;
        private Label label7;
        private Label label5;
        private TextBox sqlUser;
        private Label label14;
        private Label label15;
        private TextBox sqlPassword;
        private PictureBox pictureBox1;
        public Label bilgian;
        private Label bilgialt;
        private PictureBox pictureBox2;
        private ImageList tabikon;
        private PictureBox pictureBox3;
        private PictureBox pictureBox4;
        public Button kilit;
        private System.IO.Ports.SerialPort serialPort1;
        private ToolStripMenuItem toolStripMenuItem12;
        public ComboBox dizinser;
        private GroupBox groupBox3;
        public ComboBox dizinuy;
        private GroupBox groupBox2;
        private Button button3;
        private ComboBox uygulamaadi;
        private GroupBox groupBox1;
        private Button button4;
        private Label label4;
        private Label label27;
        private Label label29;
        private Button ViewWebButton;
        private Button button10;
        private Label label12;
        private Panel WebDashPanel;
        private Label label30;
        private Label label28;
        // SQL Duzenle sekmesi
        private Button button1;
        private ComboBox sqlServer;
        private ToolStripMenuItem toolStripMenuItem13;
        private ToolStripMenuItem toolStripMenuItem1;
        private ToolStripMenuItem temizleToolStripMenuItem;

        // İşlemler için zaman değişkenleri
        private System.Threading.Thread processThread;
        private System.Threading.Thread processThreadDurdur;
        /// <summary>
        /// Both hold DateTime.MinValue until assigned, so a difference taken before both are set
        /// does not reflect a real span.
        /// </summary>
        DateTime baslangic;
        DateTime bitis;
        #endregion

        #region IDisposable
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only when disposing is true. On the finalizer path
            // (false), other managed objects may already be finalized, so they must not be
            // touched. components may be null, and the check avoids a NullReferenceException.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // This is always called last, on both paths, so the base Form releases its window
            // handle and the controls in its Controls collection after this form's own components.
            base.Dispose(disposing);
        }
        #endregion
    }
}
