/*
 * Runs the game loop: shows the form, then while it is visible hands it the whole milliseconds
 * since the last update and processes window messages.
 */
using System;
using System.Windows.Forms;
using System.Threading;

namespace VoidManagedFrontend
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            Timer.pTimer LastTimer = new Timer.pTimer();
            LastTimer.Start();
            double HandedTime = 0.0;    // the milliseconds handed to the game so far

            using (VoidForm GameForm = new VoidForm())
            {
                GameForm.Show();
                while (GameForm.Visible)
                {
                    // The cast drops fractions, but they carry over because HandedTime grows only
                    // by what was handed: at 16.7 ms, 16 is handed; at 33.4 ms, 17.
                    uint DeltaUpdateTime = (uint)(LastTimer.Elapsed() * 1000.0 - HandedTime);
                    HandedTime += DeltaUpdateTime;

                    GameForm.Update(DeltaUpdateTime);

                    // Lets the form handle input and closing, which ends the loop.
                    Application.DoEvents();
                }
            }
        }
    }
}
