/*
 * Entry point: runs the message loop on an STA thread until MainForm closes.
 */
using System;
using System.Windows.Forms;

namespace Telvora.Softphone.WinApp
{
    internal static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new MainForm());
        }
    }
}
