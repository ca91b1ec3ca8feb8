// Stand-in for the ObjectListView library (namespace BrightIdeasSoftware), which no registry here
// serves. It holds only the members that SkinLanguageForm and its designer file use: a ListView
// that shows one row per object, reads each column's aspect by reflection, draws its own cells and
// runs the cell-edit cycle.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace BrightIdeasSoftware
{
    public delegate void CellEditEventHandler(object sender, CellEditEventArgs e);

    public delegate object ImageGetterDelegate(object rowObject);

    /// <summary>
    /// A list view that shows one row per object.
    /// </summary>
    public class ObjectListView : ListView, ISupportInitialize
    {
        public enum CellEditActivateMode
        {
            None,
            DoubleClick
        }

        private CellEditEventArgs _edit;

        public ObjectListView()
        {
            AllColumns = new List<OLVColumn>();
        }

        public List<OLVColumn> AllColumns { get; private set; }

        public CellEditActivateMode CellEditActivation { get; set; }

        public bool UseCellFormatEvents { get; set; }

        /// <summary>
        /// The selected rows, with their objects.
        /// </summary>
        public new List<OLVListItem> SelectedItems
        {
            get { return base.SelectedItems.Cast<OLVListItem>().ToList(); }
        }

        public event CellEditEventHandler CellEditStarting;

        public event CellEditEventHandler CellEditValidating;

        public event CellEditEventHandler CellEditFinishing;

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }

        /// <summary>
        /// Shows one row for each object, in the given order. The selection changes with the rows.
        /// </summary>
        public void SetObjects(IEnumerable objects)
        {
            BeginUpdate();
            Items.Clear();
            foreach (object rowObject in objects)
            {
                var item = new OLVListItem(rowObject);
                for (int i = 1; i < Columns.Count; i++)
                {
                    item.SubItems.Add(string.Empty);
                }

                Items.Add(item);
                RefreshItem(item);
            }

            EndUpdate();
            OnSelectedIndexChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Reads the row's texts again from its object.
        /// </summary>
        public void RefreshItem(OLVListItem item)
        {
            for (int i = 0; i < Columns.Count; i++)
            {
                item.SubItems[i].Text = Convert.ToString(((OLVColumn)Columns[i]).GetValue(item.RowObject));
            }

            Invalidate();
        }

        /// <summary>
        /// Opens the editor over one cell, unless a CellEditStarting handler cancels.
        /// </summary>
        public void StartCellEdit(OLVListItem item, int subItemIndex)
        {
            FinishCellEdit();
            var column = (OLVColumn)Columns[subItemIndex];
            int left = item.Bounds.Left;
            for (int i = 0; i < subItemIndex; i++)
            {
                left += Columns[i].Width;
            }

            var args = new CellEditEventArgs(column, item, new Rectangle(left, item.Bounds.Top, column.Width, item.Bounds.Height));
            args.Control = new TextBox { Bounds = args.CellBounds, Text = item.SubItems[subItemIndex].Text };
            if (CellEditStarting != null)
            {
                CellEditStarting(this, args);
            }

            if (args.Cancel)
            {
                return;
            }

            _edit = args;
            args.Control.Leave += (s, e) => FinishCellEdit();
            args.Control.KeyDown += EditorKeyDown;
            Controls.Add(args.Control);
            args.Control.Focus();
        }

        /// <summary>
        /// Closes the editor. A changed value is validated first, and is written back to the row
        /// object only when neither CellEditValidating nor CellEditFinishing cancels.
        /// </summary>
        public void FinishCellEdit()
        {
            CellEditEventArgs args = _edit;
            if (args == null)
            {
                return;
            }

            _edit = null;
            object value = args.Control is ComboBox ? ((ComboBox)args.Control).SelectedItem : args.Control.Text;
            if (!Equals(Convert.ToString(value), Convert.ToString(args.Column.GetValue(args.RowObject))) && CellEditValidating != null)
            {
                CellEditValidating(this, args);
            }

            EndEdit(args, value);
        }

        private void EditorKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                FinishCellEdit();
            }
            else if (e.KeyCode == Keys.Escape && _edit != null)
            {
                CellEditEventArgs args = _edit;
                _edit = null;
                args.Cancel = true;
                EndEdit(args, null);
            }
        }

        private void EndEdit(CellEditEventArgs args, object value)
        {
            if (CellEditFinishing != null)
            {
                CellEditFinishing(this, args);
            }

            if (!args.Cancel)
            {
                args.Column.PutValue(args.RowObject, value);
                RefreshItem(args.ListViewItem);
            }

            Controls.Remove(args.Control);
            BeginInvoke(new MethodInvoker(args.Control.Dispose));
            Focus();
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            var item = GetItemAt(e.X, e.Y) as OLVListItem;
            if (item == null || CellEditActivation != CellEditActivateMode.DoubleClick)
            {
                return;
            }

            int right = item.Bounds.Left;
            for (int i = 0; i < Columns.Count; i++)
            {
                right += Columns[i].Width;
                if (e.X < right)
                {
                    StartCellEdit(item, i);
                    return;
                }
            }
        }

        protected override void OnDrawColumnHeader(DrawListViewColumnHeaderEventArgs e)
        {
            e.DrawDefault = true;
            base.OnDrawColumnHeader(e);
        }

        /// <summary>
        /// Draws a cell: the first column's image and text, a renderer's image, or the text.
        /// </summary>
        protected override void OnDrawSubItem(DrawListViewSubItemEventArgs e)
        {
            var column = (OLVColumn)Columns[e.ColumnIndex];
            var item = (OLVListItem)e.Item;
            bool selected = item.Selected;
            e.Graphics.FillRectangle(selected ? SystemBrushes.Highlight : new SolidBrush(BackColor), e.Bounds);
            Rectangle bounds = e.Bounds;
            if (column.ImageGetter != null && SmallImageList != null)
            {
                object index = column.ImageGetter(item.RowObject);
                if (index is int && (int)index >= 0 && (int)index < SmallImageList.Images.Count)
                {
                    SmallImageList.Draw(e.Graphics, bounds.Left + 2, bounds.Top + (bounds.Height - SmallImageList.ImageSize.Height) / 2, (int)index);
                }

                bounds.X += SmallImageList.ImageSize.Width + 4;
                bounds.Width -= SmallImageList.ImageSize.Width + 4;
            }

            if (column.Renderer != null)
            {
                column.Renderer.Render(e.Graphics, bounds, column.GetValue(item.RowObject));
                return;
            }

            TextFormatFlags align = column.TextAlign == HorizontalAlignment.Center ? TextFormatFlags.HorizontalCenter :
                column.TextAlign == HorizontalAlignment.Right ? TextFormatFlags.Right : TextFormatFlags.Left;
            TextRenderer.DrawText(e.Graphics, e.SubItem.Text, Font, bounds, selected ? SystemColors.HighlightText : ForeColor,
                align | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
        }
    }

    /// <summary>
    /// A column that shows one property (its aspect) of the row objects.
    /// </summary>
    public class OLVColumn : ColumnHeader
    {
        public string AspectName { get; set; }

        public Rectangle? CellPadding { get; set; }

        public ImageGetterDelegate ImageGetter { get; set; }

        public MappedImageRenderer Renderer { get; set; }

        public HorizontalAlignment? HeaderTextAlign { get; set; }

        internal object GetValue(object rowObject)
        {
            return string.IsNullOrEmpty(AspectName) ? null : rowObject.GetType().GetProperty(AspectName).GetValue(rowObject, null);
        }

        internal void PutValue(object rowObject, object value)
        {
            var property = rowObject.GetType().GetProperty(AspectName);
            property.SetValue(rowObject, Convert.ChangeType(value, property.PropertyType), null);
        }
    }

    /// <summary>
    /// A row of the list, which keeps the object it shows.
    /// </summary>
    public class OLVListItem : ListViewItem
    {
        public OLVListItem(object rowObject)
        {
            RowObject = rowObject;
        }

        public object RowObject { get; private set; }

        public ListViewSubItem GetSubItem(int index)
        {
            return SubItems[index];
        }
    }

    /// <summary>
    /// Draws an image in the cells whose value equals a key, and nothing in the others.
    /// </summary>
    public class MappedImageRenderer
    {
        private readonly object _key;
        private readonly Image _image;

        public MappedImageRenderer(object key, Image image)
        {
            _key = key;
            _image = image;
        }

        internal void Render(Graphics graphics, Rectangle bounds, object value)
        {
            if (Equals(_key, value))
            {
                graphics.DrawImage(_image, bounds.Left + (bounds.Width - _image.Width) / 2, bounds.Top + (bounds.Height - _image.Height) / 2);
            }
        }
    }

    /// <summary>
    /// The cell being edited, and the editor that its handlers may replace.
    /// </summary>
    public class CellEditEventArgs : EventArgs
    {
        public CellEditEventArgs(OLVColumn column, OLVListItem item, Rectangle cellBounds)
        {
            Column = column;
            ListViewItem = item;
            CellBounds = cellBounds;
        }

        public OLVColumn Column { get; private set; }

        public OLVListItem ListViewItem { get; private set; }

        public object RowObject
        {
            get { return ListViewItem.RowObject; }
        }

        public Rectangle CellBounds { get; private set; }

        public Control Control { get; set; }

        public bool Cancel { get; set; }
    }
}
