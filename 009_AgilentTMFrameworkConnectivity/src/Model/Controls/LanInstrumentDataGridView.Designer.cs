namespace Agilent.TMFramework.Connectivity.Model.Controls
{
    partial class LanInstrumentDataGridView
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LanInstrumentDataGridView));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            this.dgv1 = new System.Windows.Forms.DataGridView();
            this.SelectCol = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.LxiInfo = new System.Windows.Forms.DataGridViewImageColumn();
            this.IsAceConfigured = new System.Windows.Forms.DataGridViewImageColumn();
            this.Address = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Description = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.InstrumentWebLink = new System.Windows.Forms.DataGridViewButtonColumn();
            this.hostInfoDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.instrDataDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.selectedDataGridViewCheckBoxColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.isLxiDataGridViewCheckBoxColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.lxiClassDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ipDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.macDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.hostNameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.addressBlockDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.descriptionDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.showLinkDataGridViewCheckBoxColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.excludedDataGridViewCheckBoxColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.itemDataBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.lxiClassImageList = new System.Windows.Forms.ImageList(this.components);
            this.AceConfiguredimageList = new System.Windows.Forms.ImageList(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.dgv1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.itemDataBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // dgv1
            // 
            this.dgv1.AllowUserToAddRows = false;
            this.dgv1.AllowUserToDeleteRows = false;
            this.dgv1.AllowUserToResizeColumns = false;
            this.dgv1.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(226)))), ((int)(((byte)(234)))));
            this.dgv1.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dgv1.AutoGenerateColumns = false;
            this.dgv1.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCellsExceptHeaders;
            this.dgv1.BackgroundColor = System.Drawing.SystemColors.ActiveBorder;
            this.dgv1.CausesValidation = false;
            this.dgv1.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.EnableWithoutHeaderText;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.LightBlue;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Lucida Sans Unicode", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgv1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dgv1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.SelectCol,
            this.LxiInfo,
            this.IsAceConfigured,
            this.Address,
            this.Description,
            this.InstrumentWebLink,
            this.hostInfoDataGridViewTextBoxColumn,
            this.instrDataDataGridViewTextBoxColumn,
            this.selectedDataGridViewCheckBoxColumn,
            this.isLxiDataGridViewCheckBoxColumn,
            this.lxiClassDataGridViewTextBoxColumn,
            this.ipDataGridViewTextBoxColumn,
            this.macDataGridViewTextBoxColumn,
            this.hostNameDataGridViewTextBoxColumn,
            this.addressBlockDataGridViewTextBoxColumn,
            this.descriptionDataGridViewTextBoxColumn,
            this.showLinkDataGridViewCheckBoxColumn,
            this.excludedDataGridViewCheckBoxColumn});
            this.dgv1.DataSource = this.itemDataBindingSource;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.Transparent;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgv1.DefaultCellStyle = dataGridViewCellStyle3;
            resources.ApplyResources(this.dgv1, "dgv1");
            this.dgv1.MultiSelect = false;
            this.dgv1.Name = "dgv1";
            this.dgv1.ReadOnly = true;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.Color.DarkSalmon;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Lucida Sans Unicode", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgv1.RowHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.dgv1.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dataGridViewCellStyle5.BackColor = System.Drawing.Color.WhiteSmoke;
            this.dgv1.RowsDefaultCellStyle = dataGridViewCellStyle5;
            this.dgv1.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dgv1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgv1.ShowCellErrors = false;
            this.dgv1.ShowEditingIcon = false;
            this.dgv1.ShowRowErrors = false;
            this.dgv1.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dgv1_DataError);
            this.dgv1.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dgv1_CellFormatting);
            this.dgv1.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv1_CellContentClick);
            // 
            // SelectCol
            // 
            this.SelectCol.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.SelectCol.DataPropertyName = "Selected";
            this.SelectCol.FalseValue = "0";
            this.SelectCol.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.SelectCol, "SelectCol");
            this.SelectCol.Name = "SelectCol";
            this.SelectCol.ReadOnly = true;
            this.SelectCol.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.SelectCol.TrueValue = "1";
            // 
            // LxiInfo
            // 
            this.LxiInfo.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            resources.ApplyResources(this.LxiInfo, "LxiInfo");
            this.LxiInfo.Name = "LxiInfo";
            this.LxiInfo.ReadOnly = true;
            this.LxiInfo.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // IsAceConfigured
            // 
            this.IsAceConfigured.DataPropertyName = "IsAceConfigured";
            this.IsAceConfigured.Description = "An icon indicates that this item is already configured in Connection Expert";
            this.IsAceConfigured.HeaderText = Res.Progress_DefaultDescription;
            resources.ApplyResources(this.IsAceConfigured, "IsAceConfigured");
            this.IsAceConfigured.Name = "IsAceConfigured";
            this.IsAceConfigured.ReadOnly = true;
            // 
            // Address
            // 
            this.Address.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.Address.DataPropertyName = "AddressBlock";
            dataGridViewCellStyle6.Padding = new System.Windows.Forms.Padding(2, 0, 2, 1);
            dataGridViewCellStyle6.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.Address.DefaultCellStyle = dataGridViewCellStyle6;
            resources.ApplyResources(this.Address, "Address");
            this.Address.Name = "Address";
            this.Address.ReadOnly = true;
            this.Address.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Description
            // 
            this.Description.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Description.DataPropertyName = "Description";
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopLeft;
            dataGridViewCellStyle7.Padding = new System.Windows.Forms.Padding(2, 0, 2, 1);
            dataGridViewCellStyle7.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.Description.DefaultCellStyle = dataGridViewCellStyle7;
            resources.ApplyResources(this.Description, "Description");
            this.Description.Name = "Description";
            this.Description.ReadOnly = true;
            this.Description.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // InstrumentWebLink
            // 
            this.InstrumentWebLink.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle8.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.InstrumentWebLink.DefaultCellStyle = dataGridViewCellStyle8;
            resources.ApplyResources(this.InstrumentWebLink, "InstrumentWebLink");
            this.InstrumentWebLink.Name = "InstrumentWebLink";
            this.InstrumentWebLink.ReadOnly = true;
            this.InstrumentWebLink.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.InstrumentWebLink.Text = "Web Page";
            this.InstrumentWebLink.UseColumnTextForButtonValue = true;
            // 
            // hostInfoDataGridViewTextBoxColumn
            // 
            this.hostInfoDataGridViewTextBoxColumn.DataPropertyName = "HostInfo";
            resources.ApplyResources(this.hostInfoDataGridViewTextBoxColumn, "hostInfoDataGridViewTextBoxColumn");
            this.hostInfoDataGridViewTextBoxColumn.Name = "hostInfoDataGridViewTextBoxColumn";
            this.hostInfoDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // instrDataDataGridViewTextBoxColumn
            // 
            this.instrDataDataGridViewTextBoxColumn.DataPropertyName = "InstrData";
            resources.ApplyResources(this.instrDataDataGridViewTextBoxColumn, "instrDataDataGridViewTextBoxColumn");
            this.instrDataDataGridViewTextBoxColumn.Name = "instrDataDataGridViewTextBoxColumn";
            this.instrDataDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // selectedDataGridViewCheckBoxColumn
            // 
            this.selectedDataGridViewCheckBoxColumn.DataPropertyName = "Selected";
            resources.ApplyResources(this.selectedDataGridViewCheckBoxColumn, "selectedDataGridViewCheckBoxColumn");
            this.selectedDataGridViewCheckBoxColumn.Name = "selectedDataGridViewCheckBoxColumn";
            this.selectedDataGridViewCheckBoxColumn.ReadOnly = true;
            // 
            // isLxiDataGridViewCheckBoxColumn
            // 
            this.isLxiDataGridViewCheckBoxColumn.DataPropertyName = "IsLxi";
            resources.ApplyResources(this.isLxiDataGridViewCheckBoxColumn, "isLxiDataGridViewCheckBoxColumn");
            this.isLxiDataGridViewCheckBoxColumn.Name = "isLxiDataGridViewCheckBoxColumn";
            this.isLxiDataGridViewCheckBoxColumn.ReadOnly = true;
            // 
            // lxiClassDataGridViewTextBoxColumn
            // 
            this.lxiClassDataGridViewTextBoxColumn.DataPropertyName = "LxiClass";
            resources.ApplyResources(this.lxiClassDataGridViewTextBoxColumn, "lxiClassDataGridViewTextBoxColumn");
            this.lxiClassDataGridViewTextBoxColumn.Name = "lxiClassDataGridViewTextBoxColumn";
            this.lxiClassDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // ipDataGridViewTextBoxColumn
            // 
            this.ipDataGridViewTextBoxColumn.DataPropertyName = "Ip";
            resources.ApplyResources(this.ipDataGridViewTextBoxColumn, "ipDataGridViewTextBoxColumn");
            this.ipDataGridViewTextBoxColumn.Name = "ipDataGridViewTextBoxColumn";
            this.ipDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // macDataGridViewTextBoxColumn
            // 
            this.macDataGridViewTextBoxColumn.DataPropertyName = "Mac";
            resources.ApplyResources(this.macDataGridViewTextBoxColumn, "macDataGridViewTextBoxColumn");
            this.macDataGridViewTextBoxColumn.Name = "macDataGridViewTextBoxColumn";
            this.macDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // hostNameDataGridViewTextBoxColumn
            // 
            this.hostNameDataGridViewTextBoxColumn.DataPropertyName = "HostName";
            resources.ApplyResources(this.hostNameDataGridViewTextBoxColumn, "hostNameDataGridViewTextBoxColumn");
            this.hostNameDataGridViewTextBoxColumn.Name = "hostNameDataGridViewTextBoxColumn";
            this.hostNameDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // addressBlockDataGridViewTextBoxColumn
            // 
            this.addressBlockDataGridViewTextBoxColumn.DataPropertyName = "AddressBlock";
            resources.ApplyResources(this.addressBlockDataGridViewTextBoxColumn, "addressBlockDataGridViewTextBoxColumn");
            this.addressBlockDataGridViewTextBoxColumn.Name = "addressBlockDataGridViewTextBoxColumn";
            this.addressBlockDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // descriptionDataGridViewTextBoxColumn
            // 
            this.descriptionDataGridViewTextBoxColumn.DataPropertyName = "Description";
            resources.ApplyResources(this.descriptionDataGridViewTextBoxColumn, "descriptionDataGridViewTextBoxColumn");
            this.descriptionDataGridViewTextBoxColumn.Name = "descriptionDataGridViewTextBoxColumn";
            this.descriptionDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // showLinkDataGridViewCheckBoxColumn
            // 
            this.showLinkDataGridViewCheckBoxColumn.DataPropertyName = "ShowLink";
            resources.ApplyResources(this.showLinkDataGridViewCheckBoxColumn, "showLinkDataGridViewCheckBoxColumn");
            this.showLinkDataGridViewCheckBoxColumn.Name = "showLinkDataGridViewCheckBoxColumn";
            this.showLinkDataGridViewCheckBoxColumn.ReadOnly = true;
            // 
            // excludedDataGridViewCheckBoxColumn
            // 
            this.excludedDataGridViewCheckBoxColumn.DataPropertyName = "Excluded";
            resources.ApplyResources(this.excludedDataGridViewCheckBoxColumn, "excludedDataGridViewCheckBoxColumn");
            this.excludedDataGridViewCheckBoxColumn.Name = "excludedDataGridViewCheckBoxColumn";
            this.excludedDataGridViewCheckBoxColumn.ReadOnly = true;
            // 
            // itemDataBindingSource
            // 
            this.itemDataBindingSource.DataSource = typeof(Agilent.TMFramework.Connectivity.Explorer.Dialogs.ItemData);
            // 
            // lxiClassImageList
            // 
            this.lxiClassImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("lxiClassImageList.ImageStream")));
            this.lxiClassImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.lxiClassImageList.Images.SetKeyName(0, "Non-LXI_Logo.png");
            this.lxiClassImageList.Images.SetKeyName(1, "LXI_Logo_A.png");
            this.lxiClassImageList.Images.SetKeyName(2, "LXI_Logo_B.png");
            this.lxiClassImageList.Images.SetKeyName(3, "LXI_Logo_C.png");
            this.lxiClassImageList.Images.SetKeyName(4, "LXI_Logo_no_class.png");
            // 
            // AceConfiguredimageList
            // 
            this.AceConfiguredimageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("AceConfiguredimageList.ImageStream")));
            this.AceConfiguredimageList.TransparentColor = System.Drawing.Color.Transparent;
            this.AceConfiguredimageList.Images.SetKeyName(0, "NullImage.png");
            this.AceConfiguredimageList.Images.SetKeyName(1, "ACE_16px.png");
            // 
            // LanInstrumentDataGridView
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.dgv1);
            this.Name = "LanInstrumentDataGridView";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.dgv1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.itemDataBindingSource)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.DataGridView dgv1;
        private System.Windows.Forms.BindingSource itemDataBindingSource;
        private System.Windows.Forms.ImageList lxiClassImageList;
        private System.Windows.Forms.ImageList AceConfiguredimageList;
        private System.Windows.Forms.DataGridViewImageColumn IsAceConfigured;
        private System.Windows.Forms.DataGridViewTextBoxColumn hostInfoDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn instrDataDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewCheckBoxColumn selectedDataGridViewCheckBoxColumn;
        private System.Windows.Forms.DataGridViewCheckBoxColumn isLxiDataGridViewCheckBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn lxiClassDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn ipDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn macDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn hostNameDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn addressBlockDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn descriptionDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewCheckBoxColumn showLinkDataGridViewCheckBoxColumn;
        private System.Windows.Forms.DataGridViewCheckBoxColumn excludedDataGridViewCheckBoxColumn;
        private System.Windows.Forms.DataGridViewImageColumn LxiInfo;
        private System.Windows.Forms.DataGridViewTextBoxColumn Address;
        private System.Windows.Forms.DataGridViewTextBoxColumn Description;
        private System.Windows.Forms.DataGridViewButtonColumn InstrumentWebLink;
        private System.Windows.Forms.DataGridViewCheckBoxColumn SelectCol;
    }
}
