namespace PSTConverter
{
    partial class PSTConverter
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PSTConverter));
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.userGuideToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.buyLinkToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutPageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.activationKeyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.btnSelectBox = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.BrowFolderBtn = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.btnExchangeUsers = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.btnSupportList = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.btnActivationKey = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.btnAbout = new System.Windows.Forms.ToolStripButton();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.pb = new System.Windows.Forms.ToolStripProgressBar();
            this.lblStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.imageListFolders = new System.Windows.Forms.ImageList(this.components);
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.lstMessages = new Paravit.FastObjectListView();
            this.olvColumn8 = new Paravit.OLVColumn();
            this.olvColumn9 = new Paravit.OLVColumn();
            this.olvColumn10 = new Paravit.OLVColumn();
            this.olvColumn13 = new Paravit.OLVColumn();
            this.olvColumn3 = new Paravit.OLVColumn();
            this.olvColumn4 = new Paravit.OLVColumn();
            this.imageListMessages = new System.Windows.Forms.ImageList(this.components);
            this.tabControl2 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.wb = new System.Windows.Forms.WebBrowser();
            this.tabPagemessage = new System.Windows.Forms.TabPage();
            this.lstAttachment = new System.Windows.Forms.ListView();
            this.panelSeparator = new System.Windows.Forms.Panel();
            this.txtDateTime = new System.Windows.Forms.TextBox();
            this.txtCC = new System.Windows.Forms.TextBox();
            this.txtTo = new System.Windows.Forms.TextBox();
            this.txtSubject = new System.Windows.Forms.TextBox();
            this.tbfrom = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.menuStrip1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lstMessages)).BeginInit();
            this.tabControl2.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPagemessage.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.BackColor = System.Drawing.SystemColors.ControlLight;
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(921, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openToolStripMenuItem,
            this.exportToolStripMenuItem,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Image = global::PSTConverter.Properties.Resources.file;           
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(53, 20);
            this.fileToolStripMenuItem.Text = "File";
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Image = global::PSTConverter.Properties.Resources.openfolder;
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.Size = new System.Drawing.Size(154, 22);
            this.openToolStripMenuItem.Text = "Open Database";
            this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
            // 
            // exportToolStripMenuItem
            // 
            this.exportToolStripMenuItem.Image = global::PSTConverter.Properties.Resources.export;
            this.exportToolStripMenuItem.Name = "exportToolStripMenuItem";
            this.exportToolStripMenuItem.Size = new System.Drawing.Size(154, 22);
            this.exportToolStripMenuItem.Text = "Export Database";
            this.exportToolStripMenuItem.Click += new System.EventHandler(this.ExportToolStripMenuItem_Click);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Image = global::PSTConverter.Properties.Resources.exit1;
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(154, 22);
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.userGuideToolStripMenuItem,
            this.buyLinkToolStripMenuItem,
            this.aboutPageToolStripMenuItem,
            this.activationKeyToolStripMenuItem});
            this.helpToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("helpToolStripMenuItem.Image")));
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(60, 20);
            this.helpToolStripMenuItem.Text = "Help";
            // 
            // userGuideToolStripMenuItem
            // 
            this.userGuideToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("userGuideToolStripMenuItem.Image")));
            this.userGuideToolStripMenuItem.Name = "userGuideToolStripMenuItem";
            this.userGuideToolStripMenuItem.Size = new System.Drawing.Size(166, 22);
            this.userGuideToolStripMenuItem.Text = "User Guide";
            this.userGuideToolStripMenuItem.Click += new System.EventHandler(this.userGuideToolStripMenuItem_Click);
            // 
            // buyLinkToolStripMenuItem
            // 
            this.buyLinkToolStripMenuItem.Image = global::PSTConverter.Properties.Resources.shop;
            this.buyLinkToolStripMenuItem.Name = "buyLinkToolStripMenuItem";
            this.buyLinkToolStripMenuItem.Size = new System.Drawing.Size(166, 22);
            this.buyLinkToolStripMenuItem.Text = "Buy Link";
            this.buyLinkToolStripMenuItem.Click += new System.EventHandler(this.buyLinkToolStripMenuItem_Click);
            // 
            // aboutPageToolStripMenuItem
            // 
            this.aboutPageToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("aboutPageToolStripMenuItem.Image")));
            this.aboutPageToolStripMenuItem.Name = "aboutPageToolStripMenuItem";
            this.aboutPageToolStripMenuItem.Size = new System.Drawing.Size(166, 22);
            this.aboutPageToolStripMenuItem.Text = "About Page";
            this.aboutPageToolStripMenuItem.Click += new System.EventHandler(this.aboutPageToolStripMenuItem_Click);
            // 
            // activationKeyToolStripMenuItem
            // 
            this.activationKeyToolStripMenuItem.Image = global::PSTConverter.Properties.Resources.button_22;
            this.activationKeyToolStripMenuItem.Name = "activationKeyToolStripMenuItem";
            this.activationKeyToolStripMenuItem.Size = new System.Drawing.Size(166, 22);
            this.activationKeyToolStripMenuItem.Text = "Activation key";
            this.activationKeyToolStripMenuItem.Click += new System.EventHandler(this.activationKeyToolStripMenuItem_Click);
            // 
            // toolStrip1
            // 
            this.toolStrip1.AutoSize = false;
            this.toolStrip1.BackColor = System.Drawing.Color.FloralWhite;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnSelectBox,
            this.toolStripSeparator1,
            this.BrowFolderBtn,
            this.toolStripSeparator2,
            this.btnExchangeUsers,
            this.toolStripSeparator3,
            this.btnSupportList,
            this.toolStripSeparator8,
            this.toolStripButton2,
            this.toolStripSeparator7,
            this.btnActivationKey,
            this.toolStripSeparator9,
            this.btnAbout});
            this.toolStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.toolStrip1.Location = new System.Drawing.Point(0, 24);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.toolStrip1.Size = new System.Drawing.Size(921, 62);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // btnSelectBox
            // 
            this.btnSelectBox.Image = global::PSTConverter.Properties.Resources.openfolder;
            this.btnSelectBox.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnSelectBox.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnSelectBox.Name = "btnSelectBox";
            this.btnSelectBox.Size = new System.Drawing.Size(61, 59);
            this.btnSelectBox.Text = "Open DB";
            this.btnSelectBox.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnSelectBox.Click += new System.EventHandler(this.btnSelectBox_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 62);
            // 
            // BrowFolderBtn
            // 
            this.BrowFolderBtn.Image = global::PSTConverter.Properties.Resources.export;
            this.BrowFolderBtn.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.BrowFolderBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BrowFolderBtn.Name = "BrowFolderBtn";
            this.BrowFolderBtn.Size = new System.Drawing.Size(77, 59);
            this.BrowFolderBtn.Text = "Export DB";
            this.BrowFolderBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.BrowFolderBtn.Click += new System.EventHandler(this.BrowFolderBtn_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 62);
            // 
            // btnExchangeUsers
            // 
            this.btnExchangeUsers.Image = ((System.Drawing.Image)(resources.GetObject("btnExchangeUsers.Image")));
            this.btnExchangeUsers.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnExchangeUsers.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnExchangeUsers.Name = "btnExchangeUsers";
            this.btnExchangeUsers.Size = new System.Drawing.Size(79, 59);
            this.btnExchangeUsers.Text = "EXCHANGE USERS";
            this.btnExchangeUsers.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnExchangeUsers.Click += new System.EventHandler(this.btnExchangeUsers_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 62);
            // 
            // btnSupportList
            // 
            this.btnSupportList.Image = ((System.Drawing.Image)(resources.GetObject("btnSupportList.Image")));
            this.btnSupportList.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnSupportList.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnSupportList.Name = "btnSupportList";
            this.btnSupportList.Size = new System.Drawing.Size(77, 59);
            this.btnSupportList.Text = "Support List";
            this.btnSupportList.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnSupportList.Click += new System.EventHandler(this.btnSupportList_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(6, 62);
            // 
            // btnActivationKey
            // 
            this.btnActivationKey.Image = ((System.Drawing.Image)(resources.GetObject("btnActivationKey.Image")));
            this.btnActivationKey.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnActivationKey.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnActivationKey.Name = "btnActivationKey";
            this.btnActivationKey.Size = new System.Drawing.Size(81, 59);
            this.btnActivationKey.Text = "Activation key";
            this.btnActivationKey.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnActivationKey.Click += new System.EventHandler(this.btnActivationKey_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(6, 62);
            // 
            // btnAbout
            // 
            this.btnAbout.Image = ((System.Drawing.Image)(resources.GetObject("btnAbout.Image")));
            this.btnAbout.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnAbout.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnAbout.Name = "btnAbout";
            this.btnAbout.Size = new System.Drawing.Size(54, 59);
            this.btnAbout.Text = "About";
            this.btnAbout.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnAbout.Click += new System.EventHandler(this.btnAbout_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.pb,
            this.lblStatus});
            this.statusStrip1.Location = new System.Drawing.Point(0, 677);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(921, 22);
            this.statusStrip1.TabIndex = 2;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // pb
            // 
            this.pb.Name = "pb";
            this.pb.Size = new System.Drawing.Size(400, 16);
            // 
            // lblStatus
            // 
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(0, 17);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.Location = new System.Drawing.Point(6, 89);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.treeView1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
            this.splitContainer1.Size = new System.Drawing.Size(909, 585);
            this.splitContainer1.SplitterDistance = 259;
            this.splitContainer1.TabIndex = 3;
            // 
            // treeView1
            // 
            this.treeView1.CheckBoxes = true;
            this.treeView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView1.ImageIndex = 0;
            this.treeView1.ImageList = this.imageListFolders;
            this.treeView1.Location = new System.Drawing.Point(0, 0);
            this.treeView1.Name = "treeView1";
            this.treeView1.SelectedImageIndex = 0;
            this.treeView1.Size = new System.Drawing.Size(259, 585);
            this.treeView1.TabIndex = 0;
            this.treeView1.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterCheck);
            this.treeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterSelect);
            // 
            // imageListFolders
            // 
            this.imageListFolders.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListFolders.ImageStream")));
            this.imageListFolders.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListFolders.Images.SetKeyName(0, "folder");
            this.imageListFolders.Images.SetKeyName(1, "folder_drafts");
            this.imageListFolders.Images.SetKeyName(2, "folder_inbox");
            this.imageListFolders.Images.SetKeyName(3, "folder_mail");
            this.imageListFolders.Images.SetKeyName(4, "folder_msn");
            this.imageListFolders.Images.SetKeyName(5, "folder_new");
            this.imageListFolders.Images.SetKeyName(6, "folder_open");
            this.imageListFolders.Images.SetKeyName(7, "folder_outbox");
            this.imageListFolders.Images.SetKeyName(8, "folder_page");
            this.imageListFolders.Images.SetKeyName(9, "folder_page_white");
            this.imageListFolders.Images.SetKeyName(10, "folder_sent_mail");
            this.imageListFolders.Images.SetKeyName(11, "folder_server");
            this.imageListFolders.Images.SetKeyName(12, "folder_wrench");
            this.imageListFolders.Images.SetKeyName(13, "folder_yahoo");
            this.imageListFolders.Images.SetKeyName(14, "MailOpen");
            // 
            // splitContainer2
            // 
            this.splitContainer2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.lstMessages);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.BackColor = System.Drawing.Color.WhiteSmoke;
            this.splitContainer2.Panel2.Controls.Add(this.tabControl2);
            this.splitContainer2.Panel2.Controls.Add(this.panelSeparator);
            this.splitContainer2.Panel2.Controls.Add(this.txtDateTime);
            this.splitContainer2.Panel2.Controls.Add(this.txtCC);
            this.splitContainer2.Panel2.Controls.Add(this.txtTo);
            this.splitContainer2.Panel2.Controls.Add(this.txtSubject);
            this.splitContainer2.Panel2.Controls.Add(this.tbfrom);
            this.splitContainer2.Panel2.Controls.Add(this.label5);
            this.splitContainer2.Panel2.Controls.Add(this.label4);
            this.splitContainer2.Panel2.Controls.Add(this.label3);
            this.splitContainer2.Panel2.Controls.Add(this.label2);
            this.splitContainer2.Panel2.Controls.Add(this.label1);
            this.splitContainer2.Size = new System.Drawing.Size(646, 585);
            this.splitContainer2.SplitterDistance = 253;
            this.splitContainer2.TabIndex = 0;
            // 
            // lstMessages
            // 
            this.lstMessages.AllColumns.Add(this.olvColumn8);
            this.lstMessages.AllColumns.Add(this.olvColumn9);
            this.lstMessages.AllColumns.Add(this.olvColumn10);
            this.lstMessages.AllColumns.Add(this.olvColumn13);
            this.lstMessages.AllColumns.Add(this.olvColumn3);
            this.lstMessages.AllColumns.Add(this.olvColumn4);
            this.lstMessages.AllowColumnReorder = true;
            this.lstMessages.AllowDrop = true;
            this.lstMessages.AlternateRowBackColor = System.Drawing.Color.MintCream;
            this.lstMessages.BackColor = System.Drawing.Color.White;
            this.lstMessages.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lstMessages.CellEditTabChangesRows = true;
            this.lstMessages.CellEditUseWholeCell = false;
            this.lstMessages.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.olvColumn8,
            this.olvColumn9,
            this.olvColumn10,
            this.olvColumn13,
            this.olvColumn3,
            this.olvColumn4});
            this.lstMessages.Cursor = System.Windows.Forms.Cursors.Default;
            this.lstMessages.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstMessages.FullRowSelect = true;
            this.lstMessages.GridLines = true;
            this.lstMessages.HeaderUsesThemes = true;
            this.lstMessages.HeaderWordWrap = true;
            this.lstMessages.HideSelection = false;
            this.lstMessages.HighlightBackgroundColor = System.Drawing.Color.Empty;
            this.lstMessages.HighlightForegroundColor = System.Drawing.Color.Empty;
            this.lstMessages.IncludeColumnHeadersInCopy = true;
            this.lstMessages.LargeImageList = this.imageListMessages;
            this.lstMessages.Location = new System.Drawing.Point(0, 0);
            this.lstMessages.Name = "lstMessages";
            this.lstMessages.RowHeight = 20;
            this.lstMessages.SelectColumnsOnRightClickBehaviour = Paravit.ObjectListView.ColumnSelectBehaviour.Submenu;
            this.lstMessages.ShowGroups = false;
            this.lstMessages.ShowImagesOnSubItems = true;
            this.lstMessages.Size = new System.Drawing.Size(644, 251);
            this.lstMessages.SmallImageList = this.imageListMessages;
            this.lstMessages.StateImageList = this.imageListMessages;
            this.lstMessages.TabIndex = 0;
            this.lstMessages.UnfocusedSelectedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.lstMessages.UnfocusedSelectedForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.lstMessages.UseCompatibleStateImageBehavior = false;
            this.lstMessages.UseSubItemCheckBoxes = true;
            this.lstMessages.View = System.Windows.Forms.View.Details;
            this.lstMessages.VirtualMode = true;
            this.lstMessages.SelectedIndexChanged += new System.EventHandler(this.lstMessages_SelectedIndexChanged);
            // 
            // olvColumn8
            // 
            this.olvColumn8.AspectName = "";
            this.olvColumn8.HeaderCheckBox = true;
            this.olvColumn8.HeaderCheckBoxUpdatesRowCheckBoxes = false;
            this.olvColumn8.MaximumWidth = 1;
            this.olvColumn8.Text = "#";
            this.olvColumn8.Width = 1;
            // 
            // olvColumn9
            // 
            this.olvColumn9.AspectName = "";
            this.olvColumn9.ButtonMaxWidth = 80;
            this.olvColumn9.HeaderImageKey = "ds";
            this.olvColumn9.ImageAspectName = "";
            this.olvColumn9.MaximumWidth = 80;
            this.olvColumn9.Text = "";
            this.olvColumn9.ToolTipText = "ds";
            this.olvColumn9.Width = 16;
            // 
            // olvColumn10
            // 
            this.olvColumn10.AspectName = "";
            this.olvColumn10.ButtonMaxWidth = 90;
            this.olvColumn10.HeaderImageKey = "de";
            this.olvColumn10.MaximumWidth = 90;
            this.olvColumn10.Text = "";
            this.olvColumn10.Width = 11;
            // 
            // olvColumn13
            // 
            this.olvColumn13.AspectName = "szFrom";
            this.olvColumn13.Text = "From";
            this.olvColumn13.Width = 209;
            // 
            // olvColumn3
            // 
            this.olvColumn3.AspectName = "szSubject";
            this.olvColumn3.FillsFreeSpace = true;
            this.olvColumn3.Text = "Subject";
            this.olvColumn3.Width = 277;
            // 
            // olvColumn4
            // 
            this.olvColumn4.AspectName = "szDate";
            this.olvColumn4.Text = "Received Date";
            this.olvColumn4.Width = 200;
            // 
            // imageListMessages
            // 
            this.imageListMessages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListMessages.ImageStream")));
            this.imageListMessages.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListMessages.Images.SetKeyName(0, "Mail.png");
            this.imageListMessages.Images.SetKeyName(1, "de");
            this.imageListMessages.Images.SetKeyName(2, "ds");
            this.imageListMessages.Images.SetKeyName(3, "eml");
            this.imageListMessages.Images.SetKeyName(4, "cal");
            this.imageListMessages.Images.SetKeyName(5, "doc");
            this.imageListMessages.Images.SetKeyName(6, "vcl");
            this.imageListMessages.Images.SetKeyName(7, "task");
            // 
            // tabControl2
            // 
            this.tabControl2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl2.Controls.Add(this.tabPage1);
            this.tabControl2.Controls.Add(this.tabPagemessage);
            this.tabControl2.Location = new System.Drawing.Point(-1, 77);
            this.tabControl2.Name = "tabControl2";
            this.tabControl2.Padding = new System.Drawing.Point(12, 9);
            this.tabControl2.SelectedIndex = 0;
            this.tabControl2.Size = new System.Drawing.Size(645, 250);
            this.tabControl2.TabIndex = 17;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.wb);
            this.tabPage1.Location = new System.Drawing.Point(4, 34);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(2);
            this.tabPage1.Size = new System.Drawing.Size(637, 212);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Message";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // wb
            // 
            this.wb.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wb.Location = new System.Drawing.Point(2, 2);
            this.wb.MinimumSize = new System.Drawing.Size(20, 20);
            this.wb.Name = "wb";
            this.wb.Size = new System.Drawing.Size(633, 208);
            this.wb.TabIndex = 2;
            // 
            // tabPagemessage
            // 
            this.tabPagemessage.Controls.Add(this.lstAttachment);
            this.tabPagemessage.Location = new System.Drawing.Point(4, 34);
            this.tabPagemessage.Name = "tabPagemessage";
            this.tabPagemessage.Padding = new System.Windows.Forms.Padding(3);
            this.tabPagemessage.Size = new System.Drawing.Size(637, 212);
            this.tabPagemessage.TabIndex = 1;
            this.tabPagemessage.Text = "Attachment";
            this.tabPagemessage.UseVisualStyleBackColor = true;
            // 
            // lstAttachment
            // 
            this.lstAttachment.BackColor = System.Drawing.Color.White;
            this.lstAttachment.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lstAttachment.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstAttachment.Location = new System.Drawing.Point(3, 3);
            this.lstAttachment.Name = "lstAttachment";
            this.lstAttachment.Size = new System.Drawing.Size(631, 206);
            this.lstAttachment.TabIndex = 9;
            this.lstAttachment.UseCompatibleStateImageBehavior = false;
            // 
            // panelSeparator
            // 
            this.panelSeparator.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelSeparator.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.panelSeparator.Location = new System.Drawing.Point(0, 75);
            this.panelSeparator.Name = "panelSeparator";
            this.panelSeparator.Size = new System.Drawing.Size(644, 1);
            this.panelSeparator.TabIndex = 16;
            // 
            // txtDateTime
            // 
            this.txtDateTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtDateTime.BackColor = System.Drawing.Color.WhiteSmoke;
            this.txtDateTime.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtDateTime.Enabled = false;
            this.txtDateTime.Location = new System.Drawing.Point(512, 4);
            this.txtDateTime.Name = "txtDateTime";
            this.txtDateTime.Size = new System.Drawing.Size(130, 13);
            this.txtDateTime.TabIndex = 14;
            // 
            // txtCC
            // 
            this.txtCC.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtCC.BackColor = System.Drawing.Color.WhiteSmoke;
            this.txtCC.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtCC.Enabled = false;
            this.txtCC.Location = new System.Drawing.Point(49, 57);
            this.txtCC.Name = "txtCC";
            this.txtCC.Size = new System.Drawing.Size(592, 13);
            this.txtCC.TabIndex = 13;
            // 
            // txtTo
            // 
            this.txtTo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtTo.BackColor = System.Drawing.Color.WhiteSmoke;
            this.txtTo.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtTo.Enabled = false;
            this.txtTo.Location = new System.Drawing.Point(49, 38);
            this.txtTo.Name = "txtTo";
            this.txtTo.Size = new System.Drawing.Size(592, 13);
            this.txtTo.TabIndex = 12;
            // 
            // txtSubject
            // 
            this.txtSubject.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSubject.BackColor = System.Drawing.Color.WhiteSmoke;
            this.txtSubject.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtSubject.Enabled = false;
            this.txtSubject.Location = new System.Drawing.Point(50, 21);
            this.txtSubject.Name = "txtSubject";
            this.txtSubject.Size = new System.Drawing.Size(591, 13);
            this.txtSubject.TabIndex = 11;
            // 
            // tbfrom
            // 
            this.tbfrom.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbfrom.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tbfrom.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbfrom.Enabled = false;
            this.tbfrom.Location = new System.Drawing.Point(50, 4);
            this.tbfrom.Name = "tbfrom";
            this.tbfrom.Size = new System.Drawing.Size(421, 13);
            this.tbfrom.TabIndex = 10;            
            // 
            // label5
            // 
            this.label5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(475, 3);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(39, 13);
            this.label5.TabIndex = 8;
            this.label5.Text = "Date :";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(4, 56);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(29, 13);
            this.label4.TabIndex = 7;
            this.label4.Text = "CC :";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(3, 38);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(29, 13);
            this.label3.TabIndex = 6;
            this.label3.Text = "To :";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(2, 19);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(52, 13);
            this.label2.TabIndex = 5;
            this.label2.Text = "Subject :";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 3);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(39, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "From :";
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(6, 62);
            // 
            // toolStripButton2
            // 
            this.toolStripButton2.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton2.Image")));
            this.toolStripButton2.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton2.Name = "toolStripButton2";
            this.toolStripButton2.Size = new System.Drawing.Size(53, 59);
            this.toolStripButton2.Text = "Exit";
            this.toolStripButton2.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButton2.Click += new System.EventHandler(this.toolStripButton2_Click);
            // 
            // PSTConverter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(921, 699);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "PSTConverter";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Email Converter";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.PSTConverter_Load);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.Panel2.PerformLayout();
            this.splitContainer2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lstMessages)).EndInit();
            this.tabControl2.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPagemessage.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
        private System.Windows.Forms.TreeView treeView1;
        private Paravit.FastObjectListView lstMessages;
        private Paravit.OLVColumn olvColumn9;
        private Paravit.OLVColumn olvColumn10;
        private Paravit.OLVColumn olvColumn13;
        private Paravit.OLVColumn olvColumn3;
        private Paravit.OLVColumn olvColumn4;
        private System.Windows.Forms.WebBrowser wb;
        private Paravit.OLVColumn olvColumn8;
        private System.Windows.Forms.ListView lstAttachment;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtCC;
        private System.Windows.Forms.TextBox txtTo;
        private System.Windows.Forms.TextBox txtSubject;
        private System.Windows.Forms.TextBox tbfrom;
        private System.Windows.Forms.TextBox txtDateTime;
        private System.Windows.Forms.Panel panelSeparator;
        private System.Windows.Forms.ToolStripButton btnSelectBox;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton BrowFolderBtn;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton btnSupportList;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripButton btnActivationKey;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        private System.Windows.Forms.ToolStripButton btnAbout;
        private System.Windows.Forms.ToolStripMenuItem exportToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem userGuideToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem buyLinkToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutPageToolStripMenuItem;
        private System.Windows.Forms.ToolStripStatusLabel lblStatus;
        private System.Windows.Forms.ImageList imageListFolders;
        private System.Windows.Forms.ImageList imageListMessages;
        private System.Windows.Forms.ToolStripProgressBar pb;
        private System.Windows.Forms.TabControl tabControl2;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPagemessage;
        private System.Windows.Forms.ToolStripMenuItem activationKeyToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton btnExchangeUsers;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripButton toolStripButton2;
    }
}
