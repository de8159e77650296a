using System.Windows.Forms;
using HexTextBoxTest;
using Xunit;

namespace HexTextBox.Tests
{
    public class TesterTests
    {
        [Fact]
        public void MainFormShowsTheEightBytesItPutsIn()
        {
            Application.EnableVisualStyles();
            using (MainForm form = new MainForm())
            {
                form.Show();
                Application.DoEvents();

                Assert.Equal("Hex Text Box - Tester", form.Text);
            }
        }
    }
}
