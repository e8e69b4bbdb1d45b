/*
 * Builds a fixed 380×150 modal notice window with a message label, an optional system icon and one
 * or two buttons. The DialogResult of the pressed button tells the caller which one was chosen.
 * The constructor sets the text and the buttons. The public kju_ fields are read only in the Load
 * handler, so they must be set after construction and before showing. They place the icon, shift
 * the label and centre the window over a given parent rectangle.
 */
using System.Drawing;
using System.Windows.Forms;

namespace dravalio.kjuclass
{
    /// <summary>
    /// The suite's message box: a text, an icon and one (확인) or two (예/아니오) buttons, centred
    /// on the window that opens it.
    /// </summary>
    public class Form1 : Form
    {
        public enum image_selection { information, warning, warnning, error, error_m2, massit, pasing, qurstion_info }
        public enum poptext_aligion { middle_left, Center }
        public enum Win_type { Ok, Yes_or_no }

        public int kju_margin_x = 10;
        public bool kju_image_view = false;
        public Size kju_image_size = new Size(32, 32);
        public image_selection kju_image = image_selection.information;
        public Point kju_Parent_location = new Point();
        public Size kju_Parent_size = new Size();
        public int kju_X_move = 0;

        Label label1 = new Label();
        PictureBox pictureBox1 = new PictureBox();
        Button button1 = new Button();
        Button button2 = new Button();
        poptext_aligion aligion;

        /// <summary>
        /// Builds the one-button 확인 layout through the Win_type constructor.
        /// </summary>
        public Form1(int type, bool topmost, string text, string b1, string b2, string b3, poptext_aligion align)
            : this(Win_type.Ok, topmost, text, b1, b2, b3, align)
        {
        }

        public Form1(Win_type type, bool topmost, string text, string b1, string b2, string b3, poptext_aligion align)
        {
            aligion = align;
            Text = "알림";
            TopMost = topmost;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            ClientSize = new Size(380, 150);
            label1.Text = text;
            label1.TextAlign = align == poptext_aligion.Center ? ContentAlignment.MiddleCenter : ContentAlignment.MiddleLeft;
            button1.Text = b1;
            // Yes_or_no gives Yes and No results; the single-button form returns OK.
            button1.DialogResult = type == Win_type.Yes_or_no ? DialogResult.Yes : DialogResult.OK;
            button2.Text = b2;
            button2.DialogResult = DialogResult.No;
            button2.Visible = type == Win_type.Yes_or_no;
            // A single button sits at 150..230, centred in the 380-wide client area. Two buttons
            // sit at 110..190 and 200..280, 10 apart.
            button1.SetBounds(button2.Visible ? 110 : 150, 110, 80, 28);
            button2.SetBounds(200, 110, 80, 28);
            AcceptButton = button1;
            Controls.AddRange(new Control[] { label1, pictureBox1, button1, button2 });
            Load += Form1_Load;
        }

        void Form1_Load(object sender, System.EventArgs e)
        {
            int x = kju_margin_x;
            if (kju_image_view)
            {
                pictureBox1.SetBounds(x, 20, kju_image_size.Width, kju_image_size.Height);
                pictureBox1.SizeMode = PictureBoxSizeMode.StretchImage;
                pictureBox1.Image = get_icon(kju_image).ToBitmap();
                // The label starts right of the icon. With the default margin 10 and a 32-wide
                // image, it starts at x = 52 and is 380 - 52 - 10 = 318 wide.
                x += kju_image_size.Width + 10;
            }
            label1.SetBounds(x, 10, ClientSize.Width - x - 10, 90);
            // Centres the outer window over the parent rectangle, then shifts it sideways by
            // kju_X_move. With the default empty parent size, the window lands up and left of the
            // parent location.
            Location = new Point(kju_Parent_location.X + (kju_Parent_size.Width - Width) / 2 + kju_X_move,
                kju_Parent_location.Y + (kju_Parent_size.Height - Height) / 2);
        }

        static Icon get_icon(image_selection im)
        {
            switch (im)
            {
                case image_selection.warning:
                case image_selection.warnning:
                case image_selection.pasing: return SystemIcons.Warning;
                case image_selection.error:
                case image_selection.error_m2:
                case image_selection.massit: return SystemIcons.Error;
                case image_selection.qurstion_info: return SystemIcons.Question;
            }
            // information and any other value fall through to the Information icon.
            return SystemIcons.Information;
        }
    }
}
