using System.Runtime.InteropServices;
using System.Windows.Forms;
using GameCLR.Engine;

namespace VoidManagedFrontend
{
    // The game's window: runs the engine of the program's instance until it is closed.
    class VoidForm : Form
    {
        internal readonly ENGINE Engine;

        public VoidForm()
        {
            Text = "Void";
            Engine = new ENGINE(Marshal.GetHINSTANCE(typeof(VoidForm).Module));
        }

        //---------------------------------------------------------------------
        // Hand the milliseconds since the last frame to the game
        //---------------------------------------------------------------------
        public void Update(uint deltaTime)
        {
            Engine.Update(deltaTime);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Engine.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
