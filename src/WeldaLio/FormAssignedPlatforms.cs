using System;
using System.Drawing;
using System.Windows.Forms;

using WeldaLio.Bo.Core;

namespace WeldaLio
{
   /// <summary>
   /// Окно для отображения списка платформ, назначенных для продукта.
   /// </summary>
   public class FormAssignedPlatforms : Form
   {
      /// <summary>
      /// Список платформ, назначенных для некоторого продукта.
      /// </summary>
      private readonly PlatformBindings[] _assignedPlatforms;

      /// <summary>
      /// Контейнер компонентов формы.
      /// </summary>
      private System.ComponentModel.IContainer components;

      /// <summary>
      /// Список платформ.
      /// </summary>
      private ListView listViewItems;

      /// <summary>
      /// Кнопка "Cancel".
      /// </summary>
      private Button buttonCancel;

      /// <summary>
      /// Кнопка "Unbind".
      /// </summary>
      private Button buttonOk;

      /// <summary>
      /// Надпись над списком.
      /// </summary>
      private Label labelMessage;

      /// <summary>
      /// Первый столбец списка.
      /// </summary>
      private ColumnHeader columnHeader1;

      /// <summary>
      /// Второй столбец списка.
      /// </summary>
      private ColumnHeader columnHeader2;

      /// <summary>
      /// Кнопка удаления выделенной платформы.
      /// </summary>
      private Button buttonRemove;

      /// <summary>
      /// Всплывающие подсказки.
      /// </summary>
      private ToolTip toolTip;

      /// <summary>
      /// Создает новый экземпляр окна
      /// <see cref="FormAssignedPlatforms"/>.
      /// </summary>
      /// <param name="assignedPlatformsBindings">Список платформ, назначенных
      /// для некоторого продукта.</param>
      /// <param name="useTopMostFlag">Признак того, что окно будет поверх всех остальных окон.</param>
      public FormAssignedPlatforms(PlatformBindings[] assignedPlatformsBindings, bool useTopMostFlag)
      {
         // The array is kept by reference and is the baseline that GetPlatformsToUnbind compares
         // the edited list against. Icon and TopMost are set before InitializeComponent, which
         // does not touch either of them.
         _assignedPlatforms = assignedPlatformsBindings;
         Icon = Resources.GetIcon();
         TopMost = useTopMostFlag;

         InitializeComponent();
      }

      /// <summary>
      /// Возвращает список платформ для отмены, который
      /// указал пользователь в окне.
      /// </summary>
      /// <returns>Список платформ для отмены</returns>
      public PlatformBindings[] GetPlatformsToUnbind()
      {
         // The result is the set of platforms the user removed from the list: every assigned
         // binding whose object is no longer the Tag of a remaining row. If nothing was removed,
         // the result is an empty array. If every row was removed, all assigned bindings are
         // returned.
         var inList = new System.Collections.Generic.List<PlatformBindings>();

         foreach (ListViewItem item in this.listViewItems.Items)
         {
            inList.Add((PlatformBindings) item.Tag);
         }

         var outList = new System.Collections.Generic.List<PlatformBindings>();

         // The output keeps the order of _assignedPlatforms. Membership is tested with
         // List.IndexOf, so it relies on PlatformBindings.Equals. Each row's Tag holds the same
         // object that came from this array.
         foreach (PlatformBindings asp in _assignedPlatforms)
         {
            if (inList.IndexOf(asp) < 0)
            {
               outList.Add(asp);
            }
         }

         return outList.ToArray();
      }

      /// <summary>
      /// Обновляет список платформ в элементе управления.
      /// </summary>
      private void UpdatePlatformsList()
      {
         // Clearing first lets the method be called again without duplicating rows.
         this.listViewItems.Items.Clear();

         // Инициализируем названия столбцов:
         if (_assignedPlatforms.Length > 0)
         {
            // The column captions come only from the first binding's DisplayCodes keys, so every
            // binding is assumed to use the same code layout. With an empty array the designer
            // captions "Code 1" and "Code 2" stay.
            if (_assignedPlatforms[0].DisplayCodes.Length > 0)
            {
               columnHeader1.Text = _assignedPlatforms[0].DisplayCodes[0].Key;
            }

            if (_assignedPlatforms[0].DisplayCodes.Length > 1)
            {
               columnHeader2.Text = _assignedPlatforms[0].DisplayCodes[1].Key;
            }
         }

         // Only the first two display codes of a binding are shown. A binding with no codes still
         // gets a blank row, and that row still counts as kept when the result is computed.
         foreach (PlatformBindings pb in _assignedPlatforms)
         {
            var item = new ListViewItem();
            item.Tag = pb;
            if (pb.DisplayCodes.Length > 0)
            {
               item.Text = pb.DisplayCodes[0].Code;
            }

            if (pb.DisplayCodes.Length > 1)
            {
               item.SubItems.Add(pb.DisplayCodes[1].Code);
            }

            this.listViewItems.Items.Add(item);
         }
      }

      /// <summary>
      /// Безопасное удаление выделенной платформы из списка.
      /// </summary>
      /// <param name="sender">Параметр не используется.</param>
      /// <param name="e">Параметр не используется.</param>
      private void RemoveSelectedPlatform(object sender, EventArgs e)
      {
         // With nothing selected the handler returns, so the Delete key and the remove button do
         // nothing.
         if (this.listViewItems.SelectedItems.Count == 0)
         {
            return;
         }

         foreach (ListViewItem item in this.listViewItems.SelectedItems)
         {
            this.listViewItems.Items.Remove(item);
         }

         if (this.listViewItems.Items.Count == 0)
         {
            return;
         }

         // Moving the focus and selection to the first remaining row lets the user press Delete
         // again without clicking.
         this.listViewItems.Items[0].Focused = true;
         this.listViewItems.Items[0].Selected = true;
      }

      /// <summary>
      /// Обработчик Load-события формы.
      /// </summary>
      /// <param name="sender">Параметр не используется.</param>
      /// <param name="e">Параметр не используется.</param>
      private void handle_FormAssignedPlatformsLoad(object sender, EventArgs e)
      {
         // The list is filled on Load rather than in the constructor, so rows appear each time the
         // form is loaded.
         this.UpdatePlatformsList();
      }

      /// <summary>
      /// Обработчик Click-события кнопки "Cancel".
      /// </summary>
      /// <param name="sender">Параметр не используется.</param>
      /// <param name="e">Параметр не используется.</param>
      private void handle_ButtonCancelClick(object sender, EventArgs e)
      {
         this.DialogResult = DialogResult.Cancel;
      }

      /// <summary>
      /// Обработчик Click-события кнопки "Unbind".
      /// </summary>
      /// <param name="sender">Параметр не используется.</param>
      /// <param name="e">Параметр не используется.</param>
      private void handle_ButtonOkClick(object sender, EventArgs e)
      {
         // "Unbind" only closes the dialog with OK. The caller is expected to read
         // GetPlatformsToUnbind after ShowDialog returns OK.
         this.DialogResult = DialogResult.OK;
      }

      /// <summary>
      /// Обработчик KeyDown-события элемента управления со списком платформ.
      /// </summary>
      /// <param name="sender">Параметр не используется.</param>
      /// <param name="e">Информация о нажатой клавише.</param>
      private void handle_ListViewItemsKeyDown(object sender, KeyEventArgs e)
      {
         if (e.KeyCode == Keys.Delete)
         {
            // Null arguments are passed because RemoveSelectedPlatform does not use sender or e.
            RemoveSelectedPlatform(null, null);
         }
      }

      /// <summary>
      /// Освобождает используемые ресурсы.
      /// </summary>
      /// <param name="disposing">Значение true, если управляемые ресурсы
      /// должны быть освобождены.</param>
      protected override void Dispose(bool disposing)
      {
         if (disposing && this.components != null)
         {
            this.components.Dispose();
         }

         base.Dispose(disposing);
      }

      /// <summary>
      /// Создает элементы управления формы.
      /// </summary>
      private void InitializeComponent()
      {
         this.components = new System.ComponentModel.Container();
         this.listViewItems = new ListView();
         this.columnHeader1 = new ColumnHeader();
         this.columnHeader2 = new ColumnHeader();
         this.buttonCancel = new Button();
         this.buttonOk = new Button();
         this.labelMessage = new Label();
         this.buttonRemove = new Button();
         this.toolTip = new ToolTip(this.components);
         this.SuspendLayout();

         // listViewItems
         this.listViewItems.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
         this.listViewItems.Columns.AddRange(new ColumnHeader[] { this.columnHeader1, this.columnHeader2 });
         this.listViewItems.FullRowSelect = true;
         this.listViewItems.HeaderStyle = ColumnHeaderStyle.Nonclickable;
         this.listViewItems.Location = new Point(12, 38);
         this.listViewItems.Name = "listViewItems";
         this.listViewItems.Size = new Size(328, 167);
         this.listViewItems.TabIndex = 1;
         this.listViewItems.UseCompatibleStateImageBehavior = false;
         this.listViewItems.View = View.Details;
         this.listViewItems.KeyDown += new KeyEventHandler(this.handle_ListViewItemsKeyDown);

         // columnHeader1
         this.columnHeader1.Text = "Code 1";
         this.columnHeader1.Width = 150;

         // columnHeader2
         this.columnHeader2.Text = "Code 2";
         this.columnHeader2.Width = 150;

         // buttonCancel
         this.buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
         this.buttonCancel.DialogResult = DialogResult.Cancel;
         this.buttonCancel.Location = new Point(184, 211);
         this.buttonCancel.Name = "buttonCancel";
         this.buttonCancel.Size = new Size(75, 23);
         this.buttonCancel.TabIndex = 3;
         this.buttonCancel.Text = "Cancel";
         this.toolTip.SetToolTip(this.buttonCancel, "Cancel");
         this.buttonCancel.UseVisualStyleBackColor = true;
         this.buttonCancel.Click += new EventHandler(this.handle_ButtonCancelClick);

         // buttonOk
         this.buttonOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
         this.buttonOk.Location = new Point(265, 211);
         this.buttonOk.Name = "buttonOk";
         this.buttonOk.Size = new Size(75, 23);
         this.buttonOk.TabIndex = 4;
         this.buttonOk.Text = "Unbind";
         this.toolTip.SetToolTip(this.buttonOk, "Unbind the removed platforms");
         this.buttonOk.UseVisualStyleBackColor = true;
         this.buttonOk.Click += new EventHandler(this.handle_ButtonOkClick);

         // labelMessage
         this.labelMessage.Location = new Point(12, 9);
         this.labelMessage.Name = "labelMessage";
         this.labelMessage.Size = new Size(290, 23);
         this.labelMessage.TabIndex = 0;
         this.labelMessage.Text = "Platforms assigned to the product:";
         this.labelMessage.TextAlign = ContentAlignment.MiddleLeft;

         // buttonRemove
         this.buttonRemove.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
         this.buttonRemove.Image = Resources.GetRemoveImage();
         this.buttonRemove.Location = new Point(312, 9);
         this.buttonRemove.Name = "buttonRemove";
         this.buttonRemove.Size = new Size(28, 23);
         this.buttonRemove.TabIndex = 2;
         this.toolTip.SetToolTip(this.buttonRemove, "Remove the selected platform");
         this.buttonRemove.UseVisualStyleBackColor = true;
         this.buttonRemove.Click += new EventHandler(this.RemoveSelectedPlatform);

         // FormAssignedPlatforms
         this.AcceptButton = this.buttonOk;
         this.AutoScaleDimensions = new SizeF(6F, 13F);
         this.AutoScaleMode = AutoScaleMode.Font;
         this.CancelButton = this.buttonCancel;
         this.ClientSize = new Size(352, 246);
         this.Controls.Add(this.buttonRemove);
         this.Controls.Add(this.labelMessage);
         this.Controls.Add(this.buttonOk);
         this.Controls.Add(this.buttonCancel);
         this.Controls.Add(this.listViewItems);
         this.FormBorderStyle = FormBorderStyle.FixedDialog;
         this.MaximizeBox = false;
         this.MinimizeBox = false;
         this.Name = "FormAssignedPlatforms";
         this.StartPosition = FormStartPosition.CenterParent;
         this.Text = "Assigned Platforms";
         this.Load += new EventHandler(this.handle_FormAssignedPlatformsLoad);
         this.ResumeLayout(false);
      }
   }
}
