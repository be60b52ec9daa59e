/*
 * Creates the project before the main form and then runs the form's message loop. MAIN, PROJECTO
 * and Changed are static fields that other classes reach, such as Projecto.Serialize through
 * Program.PROJECTO.
 */
using System;
using System.Windows.Forms;
using SELTEZA.Paineis;

namespace SELTEZA.Paineis
{
    static class Program
    {
        public static MainForm MAIN;
        public static Projecto PROJECTO;
        public static bool Changed;

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            PROJECTO = new Projecto();
            MAIN = new MainForm();
            Application.Run(MAIN);
        }
    }
}
