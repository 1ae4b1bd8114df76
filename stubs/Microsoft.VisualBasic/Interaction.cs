// Stand-in for Microsoft.VisualBasic.Interaction.InputBox, which Mono lacks: a Windows Forms dialog
// with the prompt, a text box holding the default text, OK (gives the text) and Cancel (gives "").
using System.Windows.Forms;

namespace Microsoft.VisualBasic
{
    public static class Interaction
    {
        public static string InputBox(string Prompt, string Title, string DefaultResponse)
        {
            using (Form form = new Form())
            {
                Label prompt = new Label { Text = Prompt, Left = 10, Top = 10, Width = 360, Height = 40 };
                TextBox input = new TextBox { Text = DefaultResponse, Left = 10, Top = 55, Width = 360 };
                Button ok = new Button { Text = "OK", Left = 214, Top = 85, DialogResult = DialogResult.OK };
                Button cancel = new Button { Text = "Cancel", Left = 295, Top = 85, DialogResult = DialogResult.Cancel };
                form.Text = Title;
                form.ClientSize = new System.Drawing.Size(380, 120);
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.StartPosition = FormStartPosition.CenterScreen;
                form.Controls.AddRange(new Control[] { prompt, input, ok, cancel });
                form.AcceptButton = ok;
                form.CancelButton = cancel;
                return form.ShowDialog() == DialogResult.OK ? input.Text : "";
            }
        }
    }
}
