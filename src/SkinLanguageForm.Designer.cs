partial class SkinLanguageForm
{
	private System.ComponentModel.IContainer components = null;
	private System.Windows.Forms.Button _btnRemove;
	private System.Windows.Forms.Button _btnEdit;
	private System.Windows.Forms.Button _btnAdd;
	private System.Windows.Forms.Button _btnOk;
	private System.Windows.Forms.ImageList _imgList;
	private System.Windows.Forms.ToolTip _toolTip;
	private BrightIdeasSoftware.ObjectListView _lvLanguages;
	private BrightIdeasSoftware.OLVColumn c_language;
	private BrightIdeasSoftware.OLVColumn c_folder;
	private System.Windows.Forms.Button _btnAddCulture;
	private BrightIdeasSoftware.OLVColumn c_isDefault;
	private System.Windows.Forms.Button _btnSetCurrent;

	protected override void Dispose(bool disposing)
	{
		if (disposing && (components != null))
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		this.components = new System.ComponentModel.Container();
		this._imgList = new System.Windows.Forms.ImageList(this.components);
		this._btnRemove = new System.Windows.Forms.Button();
		this._btnEdit = new System.Windows.Forms.Button();
		this._btnAdd = new System.Windows.Forms.Button();
		this._btnOk = new System.Windows.Forms.Button();
		this._toolTip = new System.Windows.Forms.ToolTip(this.components);
		this._btnAddCulture = new System.Windows.Forms.Button();
		this._lvLanguages = new BrightIdeasSoftware.ObjectListView();
		this.c_language = new BrightIdeasSoftware.OLVColumn();
		this.c_isDefault = new BrightIdeasSoftware.OLVColumn();
		this.c_folder = new BrightIdeasSoftware.OLVColumn();
		this._btnSetCurrent = new System.Windows.Forms.Button();
		((System.ComponentModel.ISupportInitialize)(this._lvLanguages)).BeginInit();
		this.SuspendLayout();
		// 
		// _imgList
		// 
		this._imgList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
		this._imgList.ImageSize = new System.Drawing.Size(16, 16);
		this._imgList.TransparentColor = System.Drawing.Color.Transparent;
		// 
		// _btnRemove
		// 
		this._btnRemove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		this._btnRemove.Location = new System.Drawing.Point(396, 138);
		this._btnRemove.Name = "_btnRemove";
		this._btnRemove.Size = new System.Drawing.Size(75, 23);
		this._btnRemove.TabIndex = 3;
		this._btnRemove.Text = "Remove";
		this._btnRemove.UseVisualStyleBackColor = true;
		this._btnRemove.Click += new System.EventHandler(this._btnRemove_Click);
		// 
		// _btnEdit
		// 
		this._btnEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		this._btnEdit.Location = new System.Drawing.Point(396, 109);
		this._btnEdit.Name = "_btnEdit";
		this._btnEdit.Size = new System.Drawing.Size(75, 23);
		this._btnEdit.TabIndex = 2;
		this._btnEdit.Text = "Edit";
		this._btnEdit.UseVisualStyleBackColor = true;
		this._btnEdit.Click += new System.EventHandler(this._btnEdit_Click);
		// 
		// _btnAdd
		// 
		this._btnAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		this._btnAdd.Location = new System.Drawing.Point(396, 80);
		this._btnAdd.Name = "_btnAdd";
		this._btnAdd.Size = new System.Drawing.Size(75, 23);
		this._btnAdd.TabIndex = 1;
		this._btnAdd.Text = "Add";
		this._btnAdd.UseVisualStyleBackColor = true;
		this._btnAdd.Click += new System.EventHandler(this._btnAdd_Click);
		// 
		// _btnOk
		// 
		this._btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
		this._btnOk.ImeMode = System.Windows.Forms.ImeMode.NoControl;
		this._btnOk.Location = new System.Drawing.Point(396, 249);
		this._btnOk.Name = "_btnOk";
		this._btnOk.Size = new System.Drawing.Size(75, 25);
		this._btnOk.TabIndex = 5;
		this._btnOk.Text = "OK";
		this._btnOk.UseVisualStyleBackColor = true;
		this._btnOk.Click += new System.EventHandler(this._btnOk_Click);
		// 
		// _btnAddCulture
		// 
		this._btnAddCulture.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		this._btnAddCulture.Image = LocalizedResources.GetResourceImage030();
		this._btnAddCulture.ImeMode = System.Windows.Forms.ImeMode.NoControl;
		this._btnAddCulture.Location = new System.Drawing.Point(396, 12);
		this._btnAddCulture.Name = "_btnAddCulture";
		this._btnAddCulture.Size = new System.Drawing.Size(24, 24);
		this._btnAddCulture.TabIndex = 6;
		this._toolTip.SetToolTip(this._btnAddCulture, "Add cloned folder");
		this._btnAddCulture.UseVisualStyleBackColor = true;
		this._btnAddCulture.Click += new System.EventHandler(this._btnAddCulture_Click);
		// 
		// _lvLanguages
		// 
		this._lvLanguages.AllColumns.Add(this.c_language);
		this._lvLanguages.AllColumns.Add(this.c_isDefault);
		this._lvLanguages.AllColumns.Add(this.c_folder);
		this._lvLanguages.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
		| System.Windows.Forms.AnchorStyles.Left) 
		| System.Windows.Forms.AnchorStyles.Right)));
		this._lvLanguages.CellEditActivation = BrightIdeasSoftware.ObjectListView.CellEditActivateMode.DoubleClick;
		this._lvLanguages.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
		this.c_language,
		this.c_isDefault,
		this.c_folder});
		this._lvLanguages.FullRowSelect = true;
		this._lvLanguages.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
		this._lvLanguages.HideSelection = false;
		this._lvLanguages.Location = new System.Drawing.Point(12, 12);
		this._lvLanguages.MultiSelect = false;
		this._lvLanguages.Name = "_lvLanguages";
		this._lvLanguages.OwnerDraw = true;
		this._lvLanguages.ShowGroups = false;
		this._lvLanguages.Size = new System.Drawing.Size(378, 262);
		this._lvLanguages.SmallImageList = this._imgList;
		this._lvLanguages.TabIndex = 0;
		this._lvLanguages.UseCellFormatEvents = true;
		this._lvLanguages.UseCompatibleStateImageBehavior = false;
		this._lvLanguages.View = System.Windows.Forms.View.Details;
		this._lvLanguages.CellEditFinishing += new BrightIdeasSoftware.CellEditEventHandler(this._lvLanguages_CellEditFinishing);
		this._lvLanguages.CellEditStarting += new BrightIdeasSoftware.CellEditEventHandler(this._lvLanguages_CellEditStarting);
		this._lvLanguages.CellEditValidating += new BrightIdeasSoftware.CellEditEventHandler(this._lvLanguages_CellEditValidating);
		this._lvLanguages.SelectedIndexChanged += new System.EventHandler(this._lvLanguages_SelectedIndexChanged);
		// 
		// c_language
		// 
		this.c_language.AspectName = "Language";
		this.c_language.CellPadding = null;
		this.c_language.Text = "Language";
		this.c_language.Width = 200;
		// 
		// c_isDefault
		// 
		this.c_isDefault.AspectName = "IsDefault";
		this.c_isDefault.CellPadding = null;
		this.c_isDefault.HeaderTextAlign = System.Windows.Forms.HorizontalAlignment.Center;
		this.c_isDefault.Text = "Default";
		this.c_isDefault.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
		this.c_isDefault.Width = 70;
		// 
		// c_folder
		// 
		this.c_folder.AspectName = "Folder";
		this.c_folder.CellPadding = null;
		this.c_folder.Text = "Folder";
		this.c_folder.Width = 80;
		// 
		// _btnSetCurrent
		// 
		this._btnSetCurrent.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		this._btnSetCurrent.Location = new System.Drawing.Point(396, 186);
		this._btnSetCurrent.Name = "_btnSetCurrent";
		this._btnSetCurrent.Size = new System.Drawing.Size(75, 23);
		this._btnSetCurrent.TabIndex = 4;
		this._btnSetCurrent.Text = "Set default";
		this._btnSetCurrent.UseVisualStyleBackColor = true;
		this._btnSetCurrent.Click += new System.EventHandler(this._btnSetCurrent_Click);
		// 
		// SkinLanguageForm
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.ClientSize = new System.Drawing.Size(483, 286);
		this.Controls.Add(this._btnAddCulture);
		this.Controls.Add(this._lvLanguages);
		this.Controls.Add(this._btnOk);
		this.Controls.Add(this._btnAdd);
		this.Controls.Add(this._btnEdit);
		this.Controls.Add(this._btnSetCurrent);
		this.Controls.Add(this._btnRemove);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
		this.MaximizeBox = false;
		this.Name = "SkinLanguageForm";
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
		this.Text = "Skin languages";
		this.Load += new System.EventHandler(this.FClonedFolders_Load);
		((System.ComponentModel.ISupportInitialize)(this._lvLanguages)).EndInit();
		this.ResumeLayout(false);
	}
}
