using System;
using System.Windows.Forms;

namespace HexTextBoxTest
{

  /// <summary>
  /// The tester's entry point.
  /// </summary>
  static class Program
  {

    [STAThread]
    static void Main()
    {
      Application.EnableVisualStyles();
      Application.SetCompatibleTextRenderingDefault(false);
      Application.Run(new MainForm());
    }

  } // Program

} // HexTextBoxTest
