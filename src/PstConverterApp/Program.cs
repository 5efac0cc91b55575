/*
 * Starts the Windows Forms app by setting rendering defaults and running a startup initializer,
 * then showing the converter form until it closes.
 */
using Microsoft.Win32;
using System;
using System.Management;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Windows.Forms;

namespace PstConverterApp
{
    internal static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
			// This must run before any window is created; otherwise Windows Forms throws an
			// InvalidOperationException.
			Application.SetCompatibleTextRenderingDefault(false);
            App.Startup.StartupHelper.Initialize();
            Application.Run(new PSTConverter.PSTConverter());
        }
    }
}
