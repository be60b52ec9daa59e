using System;
namespace SELTEZA.Paineis
{
    partial class MainForm
    {
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.panel1 = new System.Windows.Forms.Panel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.maintooltip = new System.Windows.Forms.ToolStrip();
            this.mnuLanguage = new System.Windows.Forms.ToolStripDropDownButton();
            this.newToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.openToolStripButton = new System.Windows.Forms.ToolStripSplitButton();
            this.saveToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.saveAsStripButton = new System.Windows.Forms.ToolStripButton();
            this.printStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.configStripButton = new System.Windows.Forms.ToolStripButton();
            this.imageConfigStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.progressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.lblVersion = new System.Windows.Forms.ToolStripLabel();
            this.listaDestinos = new SELTEZA.Paineis.ListaDestinos();
            this.TodosIndicadores = new SELTEZA.Paineis.SmartPanel();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.maintooltip.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Controls.Add(this.pictureBox1);
            this.panel1.Location = new System.Drawing.Point(596, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(208, 125);
            this.panel1.TabIndex = 11;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(3, 29);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(193, 95);
            this.pictureBox1.TabIndex = 6;
            this.pictureBox1.TabStop = false;
            // 
            // maintooltip
            // 
            this.maintooltip.AutoSize = false;
            this.maintooltip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuLanguage,
            this.newToolStripButton,
            this.openToolStripButton,
            this.saveToolStripButton,
            this.saveAsStripButton,
            this.printStripButton,
            this.toolStripSeparator4,
            this.configStripButton,
            this.imageConfigStripButton,
            this.toolStripLabel1,
            this.progressBar,
            this.lblVersion});
            this.maintooltip.Location = new System.Drawing.Point(0, 0);
            this.maintooltip.Name = "maintooltip";
            this.maintooltip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.maintooltip.ShowItemToolTips = false;
            this.maintooltip.Size = new System.Drawing.Size(804, 27);
            this.maintooltip.TabIndex = 13;
            this.maintooltip.Text = "toolStrip2";
            // 
            // mnuLanguage
            // 
            this.mnuLanguage.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.mnuLanguage.AutoSize = false;
            this.mnuLanguage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.mnuLanguage.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuLanguage.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mnuLanguage.Name = "mnuLanguage";
            this.mnuLanguage.Size = new System.Drawing.Size(60, 24);
            this.mnuLanguage.Text = "toolStripButton2";
            // 
            // newToolStripButton
            // 
            this.newToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.newToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("newToolStripButton.Image")));
            this.newToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.newToolStripButton.Name = "newToolStripButton";
            this.newToolStripButton.Size = new System.Drawing.Size(23, 24);
            this.newToolStripButton.Click += new System.EventHandler(this.newToolStripButton_Click);
            // 
            // openToolStripButton
            // 
            this.openToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.openToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("openToolStripButton.Image")));
            this.openToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.openToolStripButton.Margin = new System.Windows.Forms.Padding(5, 1, 0, 2);
            this.openToolStripButton.Name = "openToolStripButton";
            this.openToolStripButton.Size = new System.Drawing.Size(32, 24);
            this.openToolStripButton.ButtonClick += new System.EventHandler(this.openToolStripButton_ButtonClick);
            this.openToolStripButton.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.openToolStripButton_DropDownItemClicked);
            // 
            // saveToolStripButton
            // 
            this.saveToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.saveToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("saveToolStripButton.Image")));
            this.saveToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.saveToolStripButton.Margin = new System.Windows.Forms.Padding(5, 1, 0, 2);
            this.saveToolStripButton.Name = "saveToolStripButton";
            this.saveToolStripButton.Size = new System.Drawing.Size(23, 24);
            this.saveToolStripButton.Click += new System.EventHandler(this.saveToolStripMenuItem_Click);
            // 
            // saveAsStripButton
            // 
            this.saveAsStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.saveAsStripButton.Image = ((System.Drawing.Image)(resources.GetObject("saveAsStripButton.Image")));
            this.saveAsStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.saveAsStripButton.Margin = new System.Windows.Forms.Padding(5, 1, 0, 2);
            this.saveAsStripButton.Name = "saveAsStripButton";
            this.saveAsStripButton.Size = new System.Drawing.Size(23, 24);
            this.saveAsStripButton.Click += new System.EventHandler(this.saveAsToolStripMenuItem_Click);
            // 
            // printStripButton
            // 
            this.printStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.printStripButton.Image = ((System.Drawing.Image)(resources.GetObject("printStripButton.Image")));
            this.printStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.printStripButton.Margin = new System.Windows.Forms.Padding(5, 1, 0, 2);
            this.printStripButton.Name = "printStripButton";
            this.printStripButton.Size = new System.Drawing.Size(23, 24);
            this.printStripButton.Click += new System.EventHandler(this.printToolStripButton_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 27);
            // 
            // configStripButton
            // 
            this.configStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.configStripButton.Image = ((System.Drawing.Image)(resources.GetObject("configStripButton.Image")));
            this.configStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.configStripButton.Margin = new System.Windows.Forms.Padding(5, 1, 0, 2);
            this.configStripButton.Name = "configStripButton";
            this.configStripButton.Size = new System.Drawing.Size(23, 24);
            this.configStripButton.Click += new System.EventHandler(this.configStripButton_Click);
            // 
            // imageConfigStripButton
            // 
            this.imageConfigStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.imageConfigStripButton.Image = ((System.Drawing.Image)(resources.GetObject("imageConfigStripButton.Image")));
            this.imageConfigStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.imageConfigStripButton.Margin = new System.Windows.Forms.Padding(5, 1, 0, 2);
            this.imageConfigStripButton.Name = "imageConfigStripButton";
            this.imageConfigStripButton.Size = new System.Drawing.Size(23, 24);
            this.imageConfigStripButton.Click += new System.EventHandler(this.imageConfigStripButton_Click);
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.AutoSize = false;
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(60, 22);
            // 
            // progressBar
            // 
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(180, 24);
            this.progressBar.Step = 8;
            this.progressBar.Visible = false;
            // 
            // lblVersion
            // 
            this.lblVersion.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.lblVersion.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.lblVersion.Font = new System.Drawing.Font("Tahoma", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblVersion.Image = ((System.Drawing.Image)(resources.GetObject("lblVersion.Image")));
            this.lblVersion.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(36, 24);
            this.lblVersion.Text = "Version";
            // 
            // listaDestinos
            // 
            this.listaDestinos.BackColor = System.Drawing.SystemColors.Control;
            this.listaDestinos.Location = new System.Drawing.Point(12, 27);
            this.listaDestinos.Name = "listaDestinos";
            this.listaDestinos.Size = new System.Drawing.Size(541, 92);
            this.listaDestinos.TabIndex = 12;
            this.listaDestinos.Changed += new SELTEZA.Events.ChangedEventHandler(this.listaDestinos_Changed);
            // 
            // TodosIndicadores
            // 
            this.TodosIndicadores.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TodosIndicadores.AutoScroll = true;
            this.TodosIndicadores.BackColor = System.Drawing.SystemColors.Control;
            this.TodosIndicadores.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.TodosIndicadores.Location = new System.Drawing.Point(12, 125);
            this.TodosIndicadores.Name = "TodosIndicadores";
            this.TodosIndicadores.Size = new System.Drawing.Size(780, 441);
            this.TodosIndicadores.TabIndex = 2;
            // 
            // MainForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(804, 578);
            this.Controls.Add(this.maintooltip);
            this.Controls.Add(this.listaDestinos);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.TodosIndicadores);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(798, 500);
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Form1";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyUp);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.maintooltip.ResumeLayout(false);
            this.maintooltip.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        #region Code added to receive WM_DEVICECHANGE message
        /// <remarks>
        /// After Windows is initialized, it finds out what hardware is
        /// available based on the .inf files it reads from the hardware,
        /// assigns the necessary system resources, and loads the appropriate
        /// device drivers. If the hardware configuration changes after
        /// Windows is initialized, Windows can update the configuration
        /// using the Plug and Play features provided by the Windows operating
        /// system. Events such as inserting or removing a device from the
        /// system, changing available resources, or removing network shares
        /// can trigger a plug-and-play event.
        /// When a change is detected, Windows broadcasts a WM_DEVICECHANGE
        /// message to device drivers and applications. Applications and
        /// device Drivers can then determine what to do about the change.
        /// </remarks>

        /// <summary>
        /// Message send by Windows System to any top window when a Device was
        /// Inserted or removed in the Machine
        /// </summary>
        const int WM_DEVICECHANGE = 0x219;

        /// <summary>
        /// Event Message used when a Device was Inserted/Removed in the Machine
        /// </summary>
        const int DBT_DEVICEARRIVAL = 0x8000;

        /// <summary>
        /// Event Message used when a Device was Inserted/Removed in the Machine
        /// </summary>
        const int DBT_DEVICEQUERYREMOVE = 0x8001;

        /// <summary>
        /// Event Message used when a Device was Inserted/Removed in the Machine
        /// </summary>
        const int DBT_DEVICEREMOVECOMPLETE = 0x8004;

        ///<summary>
        ///The dbcc_classguid member is the interface class GUID for the device interface. 
        ///This is the GUID that was used in the RegisterDeviceNotification call to register handle notifications.
        ///</summary>
        public struct DEV_BROADCAST_HANDLE
        {
            public int dbch_size;
            public int dbch_devicetype;
            public int dbch_reserved;
            public IntPtr dbch_handle;
            public IntPtr dbch_hdevnotify;
            public Guid dbch_eventguid;
            public long dbch_nameoffset;
            public byte dbch_data;
            public byte dbch_data1;
        }

        /// <summary>
        /// The RegisterDeviceNotification and UnregisterDeviceNotification 
        /// functions can be used to Register an application to
        /// receive notifications every time if device is attached/removed from the machine.
        /// </summary>
        private class Native
        {
            [System.Runtime.InteropServices.DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
            public static extern IntPtr RegisterDeviceNotification(
                IntPtr hRecipient,
                IntPtr NotificationFilter,
                uint Flags);

            [System.Runtime.InteropServices.DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
            public static extern uint UnregisterDeviceNotification(
                IntPtr hHandle);
        }

        const int DBT_DEVTYP_VOLUME = 0x00000002; // logical volume
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential)]
        public struct DEV_BROADCAST_VOLUME
        {
            public int dbcv_size;
            public int dbcv_devicetype;
            public int dbcv_reserved;
            public int dbcv_unitmask;
        }
        const int BROADCAST_QUERY_DENY = 0x424D5144; // Return this value to deny a query.
        #endregion

        private System.ComponentModel.IContainer components;
        private SmartPanel TodosIndicadores;        
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Panel panel1;
        private SELTEZA.Paineis.ListaDestinos listaDestinos;
        private System.Windows.Forms.ToolStrip maintooltip;
        private System.Windows.Forms.ToolStripDropDownButton mnuLanguage;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripButton newToolStripButton;
        private System.Windows.Forms.ToolStripButton saveToolStripButton;
        private System.Windows.Forms.ToolStripButton saveAsStripButton;
        private System.Windows.Forms.ToolStripButton printStripButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripButton configStripButton;
        private System.Windows.Forms.ToolStripProgressBar progressBar;
        private System.Windows.Forms.ToolStripSplitButton openToolStripButton;
        private System.Windows.Forms.ToolStripLabel lblVersion;
        private System.Windows.Forms.ToolStripButton imageConfigStripButton;
    }
}
