/*
 * Draws a ColorButton into a bitmap twice and checks that one swatch pixel follows each change of
 * Color.
 */
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace cybero.Controls.Tests
{
    public class ColorButtonTests
    {
        [Fact]
        public void TheSwatchShowsTheColor()
        {
            using (ColorButton button = new ColorButton { Size = new Size(100, 23), Padding = new Padding(5), Text = "Caret", Border = true })
            using (Bitmap bitmap = new Bitmap(100, 23))
            {
                button.Color = Color.Red;
                button.DrawToBitmap(bitmap, new Rectangle(0, 0, 100, 23));
                // Padding 5 on a 23 pixel high button gives a 13 pixel swatch from (5,5) to
                // (17,17); (11,11) lies inside it, clear of the border frame on its edge.
                Assert.Equal(Color.Red.ToArgb(), bitmap.GetPixel(11, 11).ToArgb());

                button.Color = Color.Blue;
                button.DrawToBitmap(bitmap, new Rectangle(0, 0, 100, 23));
                Assert.Equal(Color.Blue.ToArgb(), bitmap.GetPixel(11, 11).ToArgb());
            }
        }
    }
}
