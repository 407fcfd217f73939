namespace Jalvanor.Utils.Configurator
{
    partial class MainControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainControl));
            this.txbMac = new System.Windows.Forms.TextBox();
            this.labelMac = new System.Windows.Forms.Label();
            this.rdbDHCPOn = new System.Windows.Forms.RadioButton();
            this.rdbDHCPOff = new System.Windows.Forms.RadioButton();
            this.grbIPAddress = new System.Windows.Forms.GroupBox();
            this.ibxPort = new Jalvanor.Demos_Utils.Framework.ToolBox.Widgets.IntegerBox();
            this.label3 = new System.Windows.Forms.Label();
            this.labelGateway = new System.Windows.Forms.Label();
            this.ipbGateway = new Jalvanor.Demos_Utils.Framework.ToolBox.Widgets.IPBox();
            this.ipbSubnetMask = new Jalvanor.Demos_Utils.Framework.ToolBox.Widgets.IPBox();
            this.ipbIPAddress = new Jalvanor.Demos_Utils.Framework.ToolBox.Widgets.IPBox();
            this.labelSubnet = new System.Windows.Forms.Label();
            this.labelIPAddress = new System.Windows.Forms.Label();
            this.btnIpSetToDevice = new System.Windows.Forms.Button();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.grbDeviceInfo = new System.Windows.Forms.GroupBox();
            this.txbHostname = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.btnIpGetFromDevice = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.tbcConfigurator = new System.Windows.Forms.TabControl();
            this.tbpIPConfig = new System.Windows.Forms.TabPage();
            this.pnlIPConfig = new System.Windows.Forms.Panel();
            this.btnSetDefault = new System.Windows.Forms.Button();
            this.lblIpConfigNotSupported = new System.Windows.Forms.Label();
            this.tbpDeviceTime = new System.Windows.Forms.TabPage();
            this.pnlDateTime = new System.Windows.Forms.Panel();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.grbDateTimePC = new System.Windows.Forms.GroupBox();
            this.txbDateTimePC = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.btnDateTimeSetToDevice = new System.Windows.Forms.Button();
            this.grbDateTimeDevice = new System.Windows.Forms.GroupBox();
            this.txbDateTimeDevice = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.btnDateTimeGetFromDevice = new System.Windows.Forms.Button();
            this.pnlFooter = new System.Windows.Forms.Panel();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.grbIPAddress.SuspendLayout();
            this.grbDeviceInfo.SuspendLayout();
            this.tbcConfigurator.SuspendLayout();
            this.tbpIPConfig.SuspendLayout();
            this.pnlIPConfig.SuspendLayout();
            this.tbpDeviceTime.SuspendLayout();
            this.pnlDateTime.SuspendLayout();
            this.grbDateTimePC.SuspendLayout();
            this.grbDateTimeDevice.SuspendLayout();
            this.pnlFooter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // txbMac
            // 
            this.txbMac.Location = new System.Drawing.Point(110, 83);
            this.txbMac.Margin = new System.Windows.Forms.Padding(12, 3, 3, 3);
            this.txbMac.MaxLength = 35;
            this.txbMac.Name = "txbMac";
            this.txbMac.ReadOnly = true;
            this.txbMac.Size = new System.Drawing.Size(110, 20);
            this.txbMac.TabIndex = 10;
            // 
            // labelMac
            // 
            this.labelMac.AutoSize = true;
            this.labelMac.Location = new System.Drawing.Point(3, 86);
            this.labelMac.Name = "labelMac";
            this.labelMac.Size = new System.Drawing.Size(72, 13);
            this.labelMac.TabIndex = 20;
            this.labelMac.Text = "Mac Address:";
            // 
            // rdbDHCPOn
            // 
            this.rdbDHCPOn.AutoSize = true;
            this.rdbDHCPOn.Enabled = false;
            this.rdbDHCPOn.Location = new System.Drawing.Point(31, 51);
            this.rdbDHCPOn.Name = "rdbDHCPOn";
            this.rdbDHCPOn.Size = new System.Drawing.Size(242, 17);
            this.rdbDHCPOn.TabIndex = 1;
            this.rdbDHCPOn.TabStop = true;
            this.rdbDHCPOn.Text = "Obtain an IP address automatically (DHCP on)";
            this.rdbDHCPOn.UseVisualStyleBackColor = true;
            this.rdbDHCPOn.CheckedChanged += new System.EventHandler(this.rdbDHCPOn_CheckedChanged);
            // 
            // rdbDHCPOff
            // 
            this.rdbDHCPOff.AutoSize = true;
            this.rdbDHCPOff.Enabled = false;
            this.rdbDHCPOff.Location = new System.Drawing.Point(31, 74);
            this.rdbDHCPOff.Name = "rdbDHCPOff";
            this.rdbDHCPOff.Size = new System.Drawing.Size(216, 17);
            this.rdbDHCPOff.TabIndex = 2;
            this.rdbDHCPOff.TabStop = true;
            this.rdbDHCPOff.Text = "Use the following IP address (DHCP off):";
            this.rdbDHCPOff.UseVisualStyleBackColor = true;
            // 
            // grbIPAddress
            // 
            this.grbIPAddress.Controls.Add(this.ibxPort);
            this.grbIPAddress.Controls.Add(this.label3);
            this.grbIPAddress.Controls.Add(this.labelGateway);
            this.grbIPAddress.Controls.Add(this.ipbGateway);
            this.grbIPAddress.Controls.Add(this.ipbSubnetMask);
            this.grbIPAddress.Controls.Add(this.ipbIPAddress);
            this.grbIPAddress.Controls.Add(this.labelSubnet);
            this.grbIPAddress.Controls.Add(this.labelIPAddress);
            this.grbIPAddress.Enabled = false;
            this.grbIPAddress.Location = new System.Drawing.Point(30, 91);
            this.grbIPAddress.Name = "grbIPAddress";
            this.grbIPAddress.Size = new System.Drawing.Size(300, 158);
            this.grbIPAddress.TabIndex = 3;
            this.grbIPAddress.TabStop = false;
            // 
            // ibxPort
            // 
            this.ibxPort.Location = new System.Drawing.Point(110, 120);
            this.ibxPort.Maximum = 99999;
            this.ibxPort.Name = "ibxPort";
            this.ibxPort.Size = new System.Drawing.Size(70, 20);
            this.ibxPort.TabIndex = 3;
            this.ibxPort.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(13, 125);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 13);
            this.label3.TabIndex = 24;
            this.label3.Text = "TCP Port:";
            // 
            // labelGateway
            // 
            this.labelGateway.AutoSize = true;
            this.labelGateway.Location = new System.Drawing.Point(13, 85);
            this.labelGateway.Name = "labelGateway";
            this.labelGateway.Size = new System.Drawing.Size(75, 13);
            this.labelGateway.TabIndex = 15;
            this.labelGateway.Text = "Def. Gateway:";
            // 
            // ipbGateway
            // 
            this.ipbGateway.AllowEmpty = true;
            this.ipbGateway.IsEmpty = true;
            this.ipbGateway.Location = new System.Drawing.Point(110, 80);
            this.ipbGateway.Margin = new System.Windows.Forms.Padding(4);
            this.ipbGateway.MaximumSize = new System.Drawing.Size(150, 20);
            this.ipbGateway.MinimumSize = new System.Drawing.Size(150, 20);
            this.ipbGateway.Name = "ipbGateway";
            this.ipbGateway.Size = new System.Drawing.Size(150, 20);
            this.ipbGateway.TabIndex = 2;
            this.ipbGateway.Value = System.Net.IPAddress.Parse("0.0.0.0");
            this.ipbGateway.AddressEntryCompleted += new System.EventHandler(this.ipbGateway_AddressEntryCompleted);
            // 
            // ipbSubnetMask
            // 
            this.ipbSubnetMask.Location = new System.Drawing.Point(110, 50);
            this.ipbSubnetMask.Margin = new System.Windows.Forms.Padding(4);
            this.ipbSubnetMask.MaximumSize = new System.Drawing.Size(150, 20);
            this.ipbSubnetMask.MinimumSize = new System.Drawing.Size(150, 20);
            this.ipbSubnetMask.Name = "ipbSubnetMask";
            this.ipbSubnetMask.Size = new System.Drawing.Size(150, 20);
            this.ipbSubnetMask.TabIndex = 1;
            this.ipbSubnetMask.Value = System.Net.IPAddress.Parse("0.0.0.0");
            // 
            // ipbIPAddress
            // 
            this.ipbIPAddress.Location = new System.Drawing.Point(110, 20);
            this.ipbIPAddress.Margin = new System.Windows.Forms.Padding(4);
            this.ipbIPAddress.MaximumSize = new System.Drawing.Size(150, 20);
            this.ipbIPAddress.MinimumSize = new System.Drawing.Size(150, 20);
            this.ipbIPAddress.Name = "ipbIPAddress";
            this.ipbIPAddress.Size = new System.Drawing.Size(150, 20);
            this.ipbIPAddress.TabIndex = 0;
            this.ipbIPAddress.Value = System.Net.IPAddress.Parse("0.0.0.0");
            // 
            // labelSubnet
            // 
            this.labelSubnet.AutoSize = true;
            this.labelSubnet.Location = new System.Drawing.Point(13, 55);
            this.labelSubnet.Name = "labelSubnet";
            this.labelSubnet.Size = new System.Drawing.Size(73, 13);
            this.labelSubnet.TabIndex = 11;
            this.labelSubnet.Text = "Subnet Mask:";
            // 
            // labelIPAddress
            // 
            this.labelIPAddress.AutoSize = true;
            this.labelIPAddress.Location = new System.Drawing.Point(13, 25);
            this.labelIPAddress.Name = "labelIPAddress";
            this.labelIPAddress.Size = new System.Drawing.Size(61, 13);
            this.labelIPAddress.TabIndex = 10;
            this.labelIPAddress.Text = "IP Address:";
            // 
            // btnIpSetToDevice
            // 
            this.btnIpSetToDevice.Enabled = false;
            this.btnIpSetToDevice.Location = new System.Drawing.Point(183, 390);
            this.btnIpSetToDevice.Name = "btnIpSetToDevice";
            this.btnIpSetToDevice.Size = new System.Drawing.Size(147, 23);
            this.btnIpSetToDevice.TabIndex = 6;
            this.btnIpSetToDevice.Text = "Set to device";
            this.btnIpSetToDevice.UseVisualStyleBackColor = true;
            this.btnIpSetToDevice.Click += new System.EventHandler(this.btnIpSetToDevice_Click);
            // 
            // grbDeviceInfo
            // 
            this.grbDeviceInfo.Controls.Add(this.txbHostname);
            this.grbDeviceInfo.Controls.Add(this.label2);
            this.grbDeviceInfo.Controls.Add(this.txbMac);
            this.grbDeviceInfo.Controls.Add(this.labelMac);
            this.grbDeviceInfo.Location = new System.Drawing.Point(30, 256);
            this.grbDeviceInfo.Name = "grbDeviceInfo";
            this.grbDeviceInfo.Size = new System.Drawing.Size(300, 127);
            this.grbDeviceInfo.TabIndex = 4;
            this.grbDeviceInfo.TabStop = false;
            this.grbDeviceInfo.Text = "Info";
            // 
            // txbHostname
            // 
            this.txbHostname.Location = new System.Drawing.Point(110, 28);
            this.txbHostname.Margin = new System.Windows.Forms.Padding(12, 3, 3, 3);
            this.txbHostname.MaxLength = 35;
            this.txbHostname.Multiline = true;
            this.txbHostname.Name = "txbHostname";
            this.txbHostname.ReadOnly = true;
            this.txbHostname.Size = new System.Drawing.Size(150, 42);
            this.txbHostname.TabIndex = 21;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(3, 31);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(63, 13);
            this.label2.TabIndex = 22;
            this.label2.Text = "Host Name:";
            // 
            // btnIpGetFromDevice
            // 
            this.btnIpGetFromDevice.Enabled = false;
            this.btnIpGetFromDevice.Location = new System.Drawing.Point(30, 390);
            this.btnIpGetFromDevice.Name = "btnIpGetFromDevice";
            this.btnIpGetFromDevice.Size = new System.Drawing.Size(147, 23);
            this.btnIpGetFromDevice.TabIndex = 5;
            this.btnIpGetFromDevice.Text = "Get from device";
            this.btnIpGetFromDevice.UseVisualStyleBackColor = true;
            this.btnIpGetFromDevice.Click += new System.EventHandler(this.btnIpGetFromDevice_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.Location = new System.Drawing.Point(954, 4);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 23;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // tbcConfigurator
            // 
            this.tbcConfigurator.Controls.Add(this.tbpIPConfig);
            this.tbcConfigurator.Controls.Add(this.tbpDeviceTime);
            this.tbcConfigurator.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbcConfigurator.Enabled = false;
            this.tbcConfigurator.Location = new System.Drawing.Point(5, 5);
            this.tbcConfigurator.Name = "tbcConfigurator";
            this.tbcConfigurator.SelectedIndex = 0;
            this.tbcConfigurator.Size = new System.Drawing.Size(1030, 553);
            this.tbcConfigurator.TabIndex = 0;
            this.tbcConfigurator.SelectedIndexChanged += new System.EventHandler(this.tbcConfigurator_SelectedIndexChanged);
            // 
            // tbpIPConfig
            // 
            this.tbpIPConfig.Controls.Add(this.pnlIPConfig);
            this.tbpIPConfig.Location = new System.Drawing.Point(4, 22);
            this.tbpIPConfig.Name = "tbpIPConfig";
            this.tbpIPConfig.Padding = new System.Windows.Forms.Padding(3);
            this.tbpIPConfig.Size = new System.Drawing.Size(1022, 527);
            this.tbpIPConfig.TabIndex = 0;
            this.tbpIPConfig.Text = "IP-Config";
            this.tbpIPConfig.UseVisualStyleBackColor = true;
            // 
            // pnlIPConfig
            // 
            this.pnlIPConfig.AutoScroll = true;
            this.pnlIPConfig.Controls.Add(this.btnSetDefault);
            this.pnlIPConfig.Controls.Add(this.lblIpConfigNotSupported);
            this.pnlIPConfig.Controls.Add(this.rdbDHCPOn);
            this.pnlIPConfig.Controls.Add(this.grbIPAddress);
            this.pnlIPConfig.Controls.Add(this.btnIpSetToDevice);
            this.pnlIPConfig.Controls.Add(this.grbDeviceInfo);
            this.pnlIPConfig.Controls.Add(this.btnIpGetFromDevice);
            this.pnlIPConfig.Controls.Add(this.rdbDHCPOff);
            this.pnlIPConfig.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlIPConfig.Enabled = false;
            this.pnlIPConfig.Location = new System.Drawing.Point(3, 3);
            this.pnlIPConfig.Margin = new System.Windows.Forms.Padding(2);
            this.pnlIPConfig.Name = "pnlIPConfig";
            this.pnlIPConfig.Size = new System.Drawing.Size(1016, 521);
            this.pnlIPConfig.TabIndex = 7;
            // 
            // btnSetDefault
            // 
            this.btnSetDefault.Location = new System.Drawing.Point(30, 22);
            this.btnSetDefault.Name = "btnSetDefault";
            this.btnSetDefault.Size = new System.Drawing.Size(147, 23);
            this.btnSetDefault.TabIndex = 8;
            this.btnSetDefault.Text = "Set to default";
            this.btnSetDefault.UseVisualStyleBackColor = true;
            this.btnSetDefault.Click += new System.EventHandler(this.btnSetDefault_Click);
            // 
            // lblIpConfigNotSupported
            // 
            this.lblIpConfigNotSupported.AllowDrop = true;
            this.lblIpConfigNotSupported.AutoSize = true;
            this.lblIpConfigNotSupported.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblIpConfigNotSupported.ForeColor = System.Drawing.Color.Blue;
            this.lblIpConfigNotSupported.Location = new System.Drawing.Point(7, 6);
            this.lblIpConfigNotSupported.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblIpConfigNotSupported.Name = "lblIpConfigNotSupported";
            this.lblIpConfigNotSupported.Size = new System.Drawing.Size(327, 13);
            this.lblIpConfigNotSupported.TabIndex = 7;
            this.lblIpConfigNotSupported.Text = "* The connected device does not support these options.";
            this.lblIpConfigNotSupported.Visible = false;
            // 
            // tbpDeviceTime
            // 
            this.tbpDeviceTime.Controls.Add(this.pnlDateTime);
            this.tbpDeviceTime.Location = new System.Drawing.Point(4, 22);
            this.tbpDeviceTime.Name = "tbpDeviceTime";
            this.tbpDeviceTime.Padding = new System.Windows.Forms.Padding(3);
            this.tbpDeviceTime.Size = new System.Drawing.Size(1022, 527);
            this.tbpDeviceTime.TabIndex = 1;
            this.tbpDeviceTime.Text = "Date/Time";
            this.tbpDeviceTime.UseVisualStyleBackColor = true;
            // 
            // pnlDateTime
            // 
            this.pnlDateTime.AllowDrop = true;
            this.pnlDateTime.AutoScroll = true;
            this.pnlDateTime.Controls.Add(this.label7);
            this.pnlDateTime.Controls.Add(this.label6);
            this.pnlDateTime.Controls.Add(this.grbDateTimePC);
            this.pnlDateTime.Controls.Add(this.btnDateTimeSetToDevice);
            this.pnlDateTime.Controls.Add(this.grbDateTimeDevice);
            this.pnlDateTime.Controls.Add(this.btnDateTimeGetFromDevice);
            this.pnlDateTime.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlDateTime.Location = new System.Drawing.Point(3, 3);
            this.pnlDateTime.Margin = new System.Windows.Forms.Padding(2);
            this.pnlDateTime.Name = "pnlDateTime";
            this.pnlDateTime.Size = new System.Drawing.Size(1016, 521);
            this.pnlDateTime.TabIndex = 28;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.ForeColor = System.Drawing.Color.MediumBlue;
            this.label7.Location = new System.Drawing.Point(30, 34);
            this.label7.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(324, 13);
            this.label7.TabIndex = 29;
            this.label7.Text = "Use the \"Get date and time\" button to update the displayed values.";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.ForeColor = System.Drawing.Color.MediumBlue;
            this.label6.Location = new System.Drawing.Point(28, 15);
            this.label6.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(74, 13);
            this.label6.TabIndex = 28;
            this.label6.Text = "Information:";
            // 
            // grbDateTimePC
            // 
            this.grbDateTimePC.Controls.Add(this.txbDateTimePC);
            this.grbDateTimePC.Controls.Add(this.label5);
            this.grbDateTimePC.Location = new System.Drawing.Point(30, 55);
            this.grbDateTimePC.Name = "grbDateTimePC";
            this.grbDateTimePC.Size = new System.Drawing.Size(319, 80);
            this.grbDateTimePC.TabIndex = 7;
            this.grbDateTimePC.TabStop = false;
            this.grbDateTimePC.Text = "PC";
            // 
            // txbDateTimePC
            // 
            this.txbDateTimePC.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txbDateTimePC.Location = new System.Drawing.Point(80, 27);
            this.txbDateTimePC.Margin = new System.Windows.Forms.Padding(12, 3, 3, 3);
            this.txbDateTimePC.MaxLength = 35;
            this.txbDateTimePC.Name = "txbDateTimePC";
            this.txbDateTimePC.ReadOnly = true;
            this.txbDateTimePC.Size = new System.Drawing.Size(219, 20);
            this.txbDateTimePC.TabIndex = 0;
            this.txbDateTimePC.TabStop = false;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(10, 30);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(61, 13);
            this.label5.TabIndex = 20;
            this.label5.Text = "Date/Time:";
            // 
            // btnDateTimeSetToDevice
            // 
            this.btnDateTimeSetToDevice.Enabled = false;
            this.btnDateTimeSetToDevice.Location = new System.Drawing.Point(160, 235);
            this.btnDateTimeSetToDevice.Name = "btnDateTimeSetToDevice";
            this.btnDateTimeSetToDevice.Size = new System.Drawing.Size(189, 23);
            this.btnDateTimeSetToDevice.TabIndex = 10;
            this.btnDateTimeSetToDevice.Text = "Synchronize device clock";
            this.btnDateTimeSetToDevice.UseVisualStyleBackColor = true;
            this.btnDateTimeSetToDevice.Click += new System.EventHandler(this.btnDateTimeSetToDevice_Click);
            // 
            // grbDateTimeDevice
            // 
            this.grbDateTimeDevice.Controls.Add(this.txbDateTimeDevice);
            this.grbDateTimeDevice.Controls.Add(this.label4);
            this.grbDateTimeDevice.Location = new System.Drawing.Point(30, 147);
            this.grbDateTimeDevice.Name = "grbDateTimeDevice";
            this.grbDateTimeDevice.Size = new System.Drawing.Size(319, 80);
            this.grbDateTimeDevice.TabIndex = 8;
            this.grbDateTimeDevice.TabStop = false;
            this.grbDateTimeDevice.Text = "Device";
            // 
            // txbDateTimeDevice
            // 
            this.txbDateTimeDevice.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txbDateTimeDevice.Location = new System.Drawing.Point(80, 27);
            this.txbDateTimeDevice.Margin = new System.Windows.Forms.Padding(12, 3, 3, 3);
            this.txbDateTimeDevice.MaxLength = 35;
            this.txbDateTimeDevice.Name = "txbDateTimeDevice";
            this.txbDateTimeDevice.ReadOnly = true;
            this.txbDateTimeDevice.Size = new System.Drawing.Size(219, 20);
            this.txbDateTimeDevice.TabIndex = 0;
            this.txbDateTimeDevice.TabStop = false;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(10, 30);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(61, 13);
            this.label4.TabIndex = 20;
            this.label4.Text = "Date/Time:";
            // 
            // btnDateTimeGetFromDevice
            // 
            this.btnDateTimeGetFromDevice.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.btnDateTimeGetFromDevice.Enabled = false;
            this.btnDateTimeGetFromDevice.Location = new System.Drawing.Point(30, 235);
            this.btnDateTimeGetFromDevice.Name = "btnDateTimeGetFromDevice";
            this.btnDateTimeGetFromDevice.Size = new System.Drawing.Size(119, 23);
            this.btnDateTimeGetFromDevice.TabIndex = 9;
            this.btnDateTimeGetFromDevice.Text = "Get date and time";
            this.btnDateTimeGetFromDevice.UseVisualStyleBackColor = true;
            this.btnDateTimeGetFromDevice.Click += new System.EventHandler(this.btnDateTimeGetFromDevice_Click);
            // 
            // pnlFooter
            // 
            this.pnlFooter.Controls.Add(this.btnClose);
            this.pnlFooter.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlFooter.Location = new System.Drawing.Point(5, 558);
            this.pnlFooter.Name = "pnlFooter";
            this.pnlFooter.Size = new System.Drawing.Size(1030, 28);
            this.pnlFooter.TabIndex = 24;
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // MainControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tbcConfigurator);
            this.Controls.Add(this.pnlFooter);
            this.Name = "MainControl";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.Size = new System.Drawing.Size(1040, 591);
            this.grbIPAddress.ResumeLayout(false);
            this.grbIPAddress.PerformLayout();
            this.grbDeviceInfo.ResumeLayout(false);
            this.grbDeviceInfo.PerformLayout();
            this.tbcConfigurator.ResumeLayout(false);
            this.tbpIPConfig.ResumeLayout(false);
            this.pnlIPConfig.ResumeLayout(false);
            this.pnlIPConfig.PerformLayout();
            this.tbpDeviceTime.ResumeLayout(false);
            this.pnlDateTime.ResumeLayout(false);
            this.pnlDateTime.PerformLayout();
            this.grbDateTimePC.ResumeLayout(false);
            this.grbDateTimePC.PerformLayout();
            this.grbDateTimeDevice.ResumeLayout(false);
            this.grbDateTimeDevice.PerformLayout();
            this.pnlFooter.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TextBox txbMac;
        private System.Windows.Forms.Label labelMac;
        private System.Windows.Forms.RadioButton rdbDHCPOn;
        private System.Windows.Forms.RadioButton rdbDHCPOff;
        private System.Windows.Forms.GroupBox grbIPAddress;
        private System.Windows.Forms.Label labelIPAddress;
        private System.Windows.Forms.Label labelSubnet;
        private System.Windows.Forms.Button btnIpSetToDevice;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.GroupBox grbDeviceInfo;
        private System.Windows.Forms.Label labelGateway;
        private Jalvanor.Demos_Utils.Framework.ToolBox.Widgets.IPBox ipbGateway;
        private Jalvanor.Demos_Utils.Framework.ToolBox.Widgets.IPBox ipbSubnetMask;
        private Jalvanor.Demos_Utils.Framework.ToolBox.Widgets.IPBox ipbIPAddress;
        private System.Windows.Forms.TextBox txbHostname;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private Jalvanor.Demos_Utils.Framework.ToolBox.Widgets.IntegerBox ibxPort;
        private System.Windows.Forms.Button btnIpGetFromDevice;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.TabControl tbcConfigurator;
        private System.Windows.Forms.TabPage tbpIPConfig;
        private System.Windows.Forms.TabPage tbpDeviceTime;
        private System.Windows.Forms.Button btnDateTimeGetFromDevice;
        private System.Windows.Forms.GroupBox grbDateTimePC;
        private System.Windows.Forms.TextBox txbDateTimePC;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button btnDateTimeSetToDevice;
        private System.Windows.Forms.GroupBox grbDateTimeDevice;
        private System.Windows.Forms.TextBox txbDateTimeDevice;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Panel pnlIPConfig;
        private System.Windows.Forms.Panel pnlDateTime;
        private System.Windows.Forms.Label lblIpConfigNotSupported;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Button btnSetDefault;
        private System.Windows.Forms.Panel pnlFooter;
        private System.Windows.Forms.ErrorProvider errorProvider1;
    }
}
