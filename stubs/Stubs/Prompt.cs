// Shared by the dialog stand-ins (HTML dialog, data links): a modal box with a value to edit, OK and Cancel.
using System.Drawing;
using System.Windows.Forms;

namespace Stubs
{
    internal static class Prompt
    {
        /// <summary>The edited value, or null when the user cancels.</summary>
        public static string Show(string title, string text, string value)
        {
            using (var form = new Form { Text = title, Size = new Size(520, 360), StartPosition = FormStartPosition.CenterScreen })
            {
                var info = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Text = text, Dock = DockStyle.Fill };
                var edit = new TextBox { Text = value ?? "", Dock = DockStyle.Bottom };
                var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
                var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
                var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
                buttons.Controls.AddRange(new Control[] { cancel, ok });
                form.Controls.AddRange(new Control[] { info, edit, buttons });
                form.AcceptButton = ok;
                form.CancelButton = cancel;
                return form.ShowDialog() == DialogResult.OK ? edit.Text : null;
            }
        }
    }
}
