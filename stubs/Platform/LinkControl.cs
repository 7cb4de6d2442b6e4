// Stand-in for the platform's link control: a box where the user types the link to another
// module's output ("module.output"), and the type of data it links. Like a picker, it tells of
// a change (TextChanged) once the user has typed a link and leaves the box, not while typing
// and not when code sets Text.
using System.Windows.Forms;
using Tool.Param;

namespace VisionControls
{
    public class LinkControl : UserControl
    {
        readonly TextBox textBox = new TextBox { Dock = DockStyle.Fill };
        public DataType DataType;

        public LinkControl()
        {
            Height = textBox.Height;
            Controls.Add(textBox);
            textBox.Validated += (s, e) =>
            {
                if (textBox.Modified)
                {
                    textBox.Modified = false;
                    OnTextChanged(e);
                }
            };
        }

        public override string Text
        {
            get { return textBox.Text; }
            set { textBox.Text = value; }
        }
    }
}
