/*
 * Shows the cloned skin folders whose names match a specific culture and lets the user add,
 * rename, remove, clone or mark one as default through FolderSkinBll. The constructor builds a
 * sorted list of every specific culture. AddData keeps only those cultures whose folder name is
 * among the cloned folders and rebuilds the list view. Cell edits swap in a combo box whose
 * selection renames the folder at once and then ends the edit. The default folder lives only in
 * _currentCulture, which the caller reads back through GetDefaultFolder.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using WeldaLio.Bo;
using BrightIdeasSoftware;
using WB.Stuff;

public sealed partial class SkinLanguageForm : Form
{
	/// <summary>
	/// Values follow the order the columns are added to the list view, so they double as column and
	/// sub-item indexes.
	/// </summary>
	private enum ColumnIndex
	{
		Language,
		IsDefault,
		Folder
	}

	private readonly FolderSkinBll _folderSkinBll;
	/// <summary>
	/// Serves as the source for the edit combo boxes and for the Add candidates.
	/// </summary>
	private readonly FolderSkinLanguage[] _allLanguages;
	/// <summary>
	/// Replaced on every AddData call; rows are copies, so IsDefault and renames touch these
	/// objects rather than _allLanguages.
	/// </summary>
	private List<FolderSkinLanguage> _currentLanguages;
	private readonly string _existingFolder;
	private readonly Random _rnd ;
	/// <summary>
	/// Starts as the defaultFolder argument and changes only through the set-default handler;
	/// nothing here stores it anywhere else.
	/// </summary>
	private string _currentCulture;

	public SkinLanguageForm(string connection, string existingFolder, string defaultFolder)
	{
		InitializeComponent();
		Icon = LocalizedResources.GetResourceIcon();
		_existingFolder = existingFolder;
		SetCurrentCulture(defaultFolder);
		_folderSkinBll = new FolderSkinBll(connection);
		_rnd = new Random((int)DateTime.Now.Ticks);
		var allCultures = CultureInfo.GetCultures(CultureTypes.SpecificCultures);
		// Language comes from DisplayName and Folder from the culture Name, so a culture named
		// "en-US" maps to folder "en-US".
		_allLanguages = allCultures.Select(x => new FolderSkinLanguage() { Language = x.DisplayName, Folder = x.Name }).OrderBy(x => x.Language).ToArray();
		InitImageList();
		SetColumnRenderers();
	}

	public string GetDefaultFolder()
	{
		return _currentCulture;
	}

	private void SetCurrentCulture(string culture)
	{
		_currentCulture = culture;
	}

	/// <summary>
	/// Order matters: the list must be filled before SelectExisting can select a row, and
	/// SetButtons reads that selection.
	/// </summary>
	private void FClonedFolders_Load(object sender, EventArgs e)
	{
		AddData();
		SelectExisting();
		SetButtons();
	}

	private void SetColumnRenderers()
	{
		// Every row gets image 0, the single icon InitImageList loads.
		c_language.ImageGetter = delegate { return 0; };
		c_isDefault.Renderer = new MappedImageRenderer(true, LocalizedResources.GetResourceImage002());
	}

	private void AddData()
	{
		// The selection is kept by row index, not by object. For example, removing the last of
		// three rows (index 2) leaves two rows, the check fails and nothing stays selected.
		int selFolder = _lvLanguages.SelectedItems.Count > 0 ? _lvLanguages.SelectedItems[0].Index : -1;
		var existingFolders = _folderSkinBll.GetClonedFolders();
		// Folders that match no culture name are left out; IsDefault is recomputed from
		// _currentCulture on each load.
		_currentLanguages = _allLanguages.Where(x => existingFolders.Contains(x.Folder)).Select(x => new FolderSkinLanguage()
		{
			Language = x.Language,
			Folder = x.Folder,
			IsDefault = string.Compare(GetDefaultFolder(), x.Folder, StringComparison.InvariantCulture) == 0
		}).ToList();
		_lvLanguages.Items.Clear();
		_lvLanguages.SetObjects(_currentLanguages);
		if (selFolder >= 0 && selFolder < _lvLanguages.Items.Count)
		{
			_lvLanguages.Items[selFolder].Selected = true;
			_lvLanguages.Items[selFolder].Focused = true;
		}
	}

	private void SelectExisting()
	{
		foreach (OLVListItem item in _lvLanguages.Items)
		{
			var info = (FolderSkinLanguage)item.RowObject;
			// Only the first matching row is selected; with no match the selection is left as it
			// was.
			if (string.Compare(info.Folder, _existingFolder, StringComparison.InvariantCulture) == 0)
			{
				item.Selected = true;
				item.Focused = true;
				return;
			}
		}
	}

	private void InitImageList()
	{
		_imgList.Images.Clear();
		_imgList.Images.Add(LocalizedResources.GetResourceImage011());
	}

	private void _btnOk_Click(object sender, EventArgs e)
	{
		DialogResult = DialogResult.OK;
	}

	private void SetButtons()
	{
		// Every button handler reads SelectedItems[0], so all of them stay disabled while nothing
		// is selected.
		bool enable = _lvLanguages.SelectedItems.Count > 0;
		_btnAdd.Enabled = enable;
		_btnEdit.Enabled = enable;
		_btnRemove.Enabled = enable;
		_btnSetCurrent.Enabled = enable;
		_btnAddCulture.Enabled = enable;
	}

	private void _btnAdd_Click(object sender, EventArgs e)
	{
		var current = (FolderSkinLanguage)_lvLanguages.SelectedItems[0].RowObject;
		// Candidates are cultures not already listed, judged by the given comparer. Next's upper
		// bound is exclusive, so the pick is always a valid index.
		var candidates = _allLanguages.Except(_currentLanguages, FolderSkinLanguage.LanguageIsDefaultFolderComparer).ToArray();
		var newLanguage = candidates[_rnd.Next(0, candidates.Length)];

		var ok = _folderSkinBll.ChangeCultureCloned(current.Folder, newLanguage.Folder);
		// The list is reloaded only when the BLL reports success.
		if (ok) AddData();
	}

	private void _lvLanguages_SelectedIndexChanged(object sender, EventArgs e)
	{
		SetButtons();
	}

	private void _btnEdit_Click(object sender, EventArgs e)
	{
		_lvLanguages.StartCellEdit((OLVListItem)_lvLanguages.SelectedItems[0], (int)ColumnIndex.Language);
	}

	private void _btnRemove_Click(object sender, EventArgs e)
	{
		var current = (FolderSkinLanguage)_lvLanguages.SelectedItems[0].RowObject;
		_folderSkinBll.DeleteFolder(current.Folder);
		// Reloads whatever DeleteFolder did.
		AddData();
	}

	private void _btnSetCurrent_Click(object sender, EventArgs e)
	{
		var current = (FolderSkinLanguage)_lvLanguages.SelectedItems[0].RowObject;
		SetCurrentCulture(current.Folder);
		// Only in-memory flags change; Invalidate redraws the Default column without reloading
		// folders.
		foreach (var item in _currentLanguages)
			item.IsDefault = string.Compare(GetDefaultFolder(), item.Folder, StringComparison.InvariantCulture) == 0;
		_lvLanguages.Invalidate();
	}

	private void _lvLanguages_CellEditStarting(object sender, CellEditEventArgs e)
	{
		if (e.Column == c_language)
		{
			var cb = new ComboBox();
			cb.Bounds = e.CellBounds;
			cb.Font = ((ObjectListView)sender).Font;
			cb.DropDownStyle = ComboBoxStyle.DropDownList;
			// The combo lists every culture's display name, and picking one renames the folder
			// immediately.
			cb.Items.AddRange(_allLanguages.Select(x => x.Language).ToArray());
			cb.SelectedItem = e.ListViewItem.Text;
			cb.SelectedIndexChanged += cb_LanguageSelectedIndexChanged;
			cb.Tag = e.RowObject;
			e.Control = cb;
		}
		else if (e.Column == c_folder)
		{
			var cb = new ComboBox();
			cb.Bounds = e.CellBounds;
			cb.Font = ((ObjectListView)sender).Font;
			cb.DropDownStyle = ComboBoxStyle.DropDownList;
			cb.Items.AddRange(_allLanguages.Select(x => x.Folder).ToArray());
			cb.SelectedItem = e.ListViewItem.GetSubItem((int)ColumnIndex.Folder).Text;
			cb.SelectedIndexChanged += cb_FolderSelectedIndexChanged;
			cb.Tag = e.RowObject;
			e.Control = cb;
		}
		else if (e.Column == c_isDefault)
		{
			// Clicking into the Default cell acts like the set-default button; the edit is
			// cancelled so no editor appears.
			_btnSetCurrent_Click(null, null);
			e.Cancel = true;
		}
	}

	private void cb_LanguageSelectedIndexChanged(object sender, EventArgs e)
	{
		var cb = (ComboBox)sender;
		var item = (FolderSkinLanguage)cb.Tag;
		var newProposedLanguage = (string)cb.SelectedItem;

		if (!LanguageIsUnique(item.Language, newProposedLanguage))
			return;

		// The display name is mapped back to its culture by first exact match, and the folder is
		// renamed to that culture's name. The row object changes only after the rename succeeds;
		// otherwise the editor stays open.
		var chosen = _allLanguages.First(a => string.Compare(a.Language, newProposedLanguage, StringComparison.InvariantCulture) == 0);
		var renamed = _folderSkinBll.RenameFolder(item.Folder, chosen.Folder);
		if (!renamed) return;

		item.Language = chosen.Language;
		item.Folder = chosen.Folder;
		_lvLanguages.FinishCellEdit();
	}

	private void cb_FolderSelectedIndexChanged(object sender, EventArgs e)
	{
		var cb = (ComboBox)sender;
		var item = (FolderSkinLanguage)cb.Tag;
		var newProposedFolder = (string)cb.SelectedItem;

		if (!FolderIsUnique(item.Folder, newProposedFolder))
			return;

		var chosen = _allLanguages.First(a => string.Compare(a.Folder, newProposedFolder, StringComparison.InvariantCulture) == 0);
		var renamed = _folderSkinBll.RenameFolder(item.Folder, chosen.Folder);
		if (!renamed) return;

		item.Language = chosen.Language;
		item.Folder = chosen.Folder;
		_lvLanguages.FinishCellEdit();
	}

	/// <summary>
	/// The handler is unhooked before the editor goes away. Cancel stops the list view from writing
	/// combo text into the row, which the combo handler already updated. RefreshItem then redraws
	/// the row from it.
	/// </summary>
	private void _lvLanguages_CellEditFinishing(object sender, CellEditEventArgs e)
	{
		if (e.Column == c_language)
		{
			((ComboBox)e.Control).SelectedIndexChanged -= cb_LanguageSelectedIndexChanged;
		}
		if (e.Column == c_folder)
		{
			((ComboBox)e.Control).SelectedIndexChanged -= cb_FolderSelectedIndexChanged;
		}
		((ObjectListView)sender).RefreshItem(e.ListViewItem);
		e.Cancel = true;
	}

	/// <summary>
	/// False when any listed row already has the proposed value. The message appears only when it
	/// differs from the row's own value, so re-picking the current language fails quietly.
	/// </summary>
	private bool LanguageIsUnique(string oldLanguage, string newProposedLanguage)
	{
		if (_currentLanguages.Any(a => string.Compare(a.Language, newProposedLanguage, StringComparison.InvariantCulture) == 0))
		{
			if (string.CompareOrdinal(oldLanguage, newProposedLanguage) != 0)
			{
				MessageBox.Show(this, Txt.get("E.0351"), Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			return false;
		}
		return true;
	}

	private bool FolderIsUnique(string oldFolder, string newProposedFolder)
	{
		if (_currentLanguages.Any(a => string.Compare(a.Folder, newProposedFolder, StringComparison.InvariantCulture) == 0))
		{
			if (string.CompareOrdinal(oldFolder, newProposedFolder) != 0)
			{
				MessageBox.Show(this, Txt.get("E.0350"), Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			return false;
		}
		return true;
	}

	private void _lvLanguages_CellEditValidating(object sender, CellEditEventArgs e)
	{
		if (e.Column == c_language)
		{
			var newProposedLanguage = (string)((ComboBox)e.Control).SelectedItem;
			if (!LanguageIsUnique(e.ListViewItem.Text, newProposedLanguage))
				e.Cancel = true;
		}
		else if (e.Column == c_folder)
		{
			var newProposedFolder = (string)((ComboBox)e.Control).SelectedItem;
			if (!FolderIsUnique(e.ListViewItem.GetSubItem((int)ColumnIndex.Folder).Text, newProposedFolder))
				e.Cancel = true;
		}
	}

	/// <summary>
	/// The list is not reloaded here, so the new clone appears only after a later AddData.
	/// </summary>
	private void _btnAddCulture_Click(object sender, EventArgs e)
	{
		var current = (FolderSkinLanguage)_lvLanguages.SelectedItems[0].RowObject;
		_folderSkinBll.AddNewClonedFolder(current.Folder);
	}
}
