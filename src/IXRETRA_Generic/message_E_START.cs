/*
 * Small fixed-size Windows Forms dialog that asks whether to install a separate free search tool
 * and records the choice in answer. Only a click on the yes button, or Enter through AcceptButton,
 * sets answer to true. The no button, Escape and closing the window leave it false.
 */
using System.Windows.Forms;

namespace IXRETRA
{
    /// <summary>
    /// E-STARTをインストールするかを尋ねるダイアログ（answer：はいならtrue）
    /// </summary>
    public class message_E_START : Form
    {
        public bool answer { get; private set; }

        public message_E_START()
        {
            Label message = new Label
            {
                Text = "E-START（無料の検索ツール）をインストールしますか？\r\nインストールしても本ソフトウェアの機能は変わりません。",
                Left = 10, Top = 10, Width = 380, Height = 50,
            };
            Button yes = new Button { Text = "はい", Left = 230, Top = 70, DialogResult = DialogResult.Yes };
            Button no = new Button { Text = "いいえ", Left = 315, Top = 70, DialogResult = DialogResult.No };
            yes.Click += (sender, e) => answer = true;
            Text = "E-START";
            ClientSize = new System.Drawing.Size(400, 105);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Controls.AddRange(new Control[] { message, yes, no });
            AcceptButton = yes;
            CancelButton = no;
        }
    }
}
