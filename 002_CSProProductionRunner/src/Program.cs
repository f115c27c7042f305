using System;
using System.Windows.Forms;

namespace CSProProductionRunner
{
    static class Program
    {
        /// <summary>
        /// Form1 reads the spec file and "/run" from the command line itself.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new Form1());
        }
    }
}
