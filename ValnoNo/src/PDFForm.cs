/*
 * Builds an empty white 800×600 form, centred on screen, with a 9-point 微软雅黑 font; it sets
 * appearance only and adds no controls or handlers.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ValnoNo
{
    /// <summary>
    /// PDF窗体
    /// </summary>
    public class PDFForm : Form
    {
        public PDFForm()
        {
            this.BackColor = Color.White;
            this.ClientSize = new Size(800, 600);
            this.Font = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.Name = "PDFForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "PDFForm";
        }
    }
}
