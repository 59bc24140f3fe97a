using System;
using System.Windows.Forms;

namespace Seldalia
{
    internal static class Program
    {
        /// <summary>
        /// Punkt wejścia programu. Plik podany w wierszu poleceń jest otwierany po starcie.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            if (args.Length > 0)
                Application.Run(new MainForm(args[0]));
            else
                Application.Run(new MainForm());
        }
    }
}
