using System;
using Microsoft.VisualBasic.ApplicationServices;

namespace lba24menu.My
{
    /// <summary>
    /// The Visual Basic application framework that MySettings expects: Form1 is the main form, and
    /// the program ends when it closes.
    /// </summary>
    internal class MyApplication : WindowsFormsApplicationBase
    {
        public MyApplication() : base(AuthenticationMode.Windows)
        {
            IsSingleInstance = false;
            EnableVisualStyles = true;
            SaveMySettingsOnExit = true;
            ShutdownStyle = ShutdownMode.AfterMainFormCloses;
        }

        protected override void OnCreateMainForm()
        {
            MainForm = new Form1();
        }

        [STAThread]
        internal static void Main(string[] args)
        {
            MyProject.Application.Run(args);
        }
    }

    internal static class MyProject
    {
        internal static readonly MyApplication Application = new MyApplication();
    }
}
