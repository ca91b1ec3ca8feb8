using System;
using System.Drawing;
using System.Windows.Forms;

namespace WeldaLio
{
   /// <summary>
   /// Окно сообщения.
   /// </summary>
   public class FormMessageBox : Form
   {
      /// <summary>
      /// Контейнер компонентов формы.
      /// </summary>
      private System.ComponentModel.IContainer components = null;

      /// <summary>
      /// Текст сообщения.
      /// </summary>
      private Label labelMessage;

      /// <summary>
      /// Кнопка "OK".
      /// </summary>
      private Button buttonOk;

      /// <summary>
      /// Создает новый экземпляр окна <see cref="FormMessageBox"/>.
      /// </summary>
      /// <param name="message">Сообщение.</param>
      /// <param name="caption">Заголовок окна.</param>
      /// <param name="isTopMost">Признак того, что окно будет поверх всех других окон.
      /// </param>
      public FormMessageBox(string message, string caption, bool isTopMost)
      {
         // InitializeComponent must run first. It creates labelMessage and sets Text to
         // "FormMessageBox", which would overwrite the caption if it were assigned earlier.
         InitializeComponent();

         TopMost = isTopMost;
         Text = caption;
         Icon = Resources.GetIcon();
         labelMessage.Text = message;
         // The form is centred on the screen when it is shown, so its final size is used.
         StartPosition = FormStartPosition.CenterScreen;
      }

      /// <summary>
      /// Gets or sets заголовок формы.
      /// </summary>
      public sealed override string Text
      {
         // The override is sealed, so no derived form can change what the constructor's assignment
         // of Text does.
         get
         {
            return base.Text;
         }

         set
         {
            base.Text = value;
         }
      }

      /// <summary>
      /// Обработчик Click-события кнопки "OK".
      /// </summary>
      /// <param name="sender">Параметр не используется.</param>
      /// <param name="e">Параметр не используется.</param>
      private void handle_ButtonOkClick(object sender, EventArgs e)
      {
         // The designer gives this button DialogResult.Cancel, but this handler sets OK when it is
         // clicked.
         this.DialogResult = DialogResult.OK;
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
         this.labelMessage = new Label();
         this.buttonOk = new Button();
         this.SuspendLayout();

         // labelMessage
         this.labelMessage.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
         this.labelMessage.Location = new Point(12, 9);
         this.labelMessage.Name = "labelMessage";
         this.labelMessage.Size = new Size(289, 76);
         this.labelMessage.TabIndex = 0;
         this.labelMessage.Text = "Message";
         this.labelMessage.TextAlign = ContentAlignment.MiddleCenter;

         // buttonOk
         this.buttonOk.Anchor = AnchorStyles.Bottom;
         this.buttonOk.DialogResult = DialogResult.Cancel;
         this.buttonOk.Location = new Point(117, 88);
         this.buttonOk.Name = "buttonOk";
         this.buttonOk.Size = new Size(78, 25);
         this.buttonOk.TabIndex = 1;
         this.buttonOk.Text = "OK";
         this.buttonOk.UseVisualStyleBackColor = true;
         this.buttonOk.Click += new EventHandler(this.handle_ButtonOkClick);

         // FormMessageBox
         this.AcceptButton = this.buttonOk;
         this.AutoScaleDimensions = new SizeF(6F, 13F);
         this.AutoScaleMode = AutoScaleMode.Font;
         this.CancelButton = this.buttonOk;
         this.ClientSize = new Size(313, 125);
         this.Controls.Add(this.buttonOk);
         this.Controls.Add(this.labelMessage);
         this.FormBorderStyle = FormBorderStyle.FixedSingle;
         this.MaximizeBox = false;
         this.MinimizeBox = false;
         this.Name = "FormMessageBox";
         this.Text = "FormMessageBox";
         this.ResumeLayout(false);
      }
   }
}
