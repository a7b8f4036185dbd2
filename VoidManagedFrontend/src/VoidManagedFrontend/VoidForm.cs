using System.Runtime.InteropServices;
using System.Windows.Forms;
using GameCLR.Engine;

namespace VoidManagedFrontend
{
    // The game's window: runs the engine of the program's instance until it is closed,
    // shows the game's debug messages and runs the commands typed into its command box.
    class VoidForm : Form
    {
        internal readonly ENGINE Engine;
        internal readonly ListBox Messages = new ListBox { Dock = DockStyle.Fill };
        internal readonly TextBox CommandBox = new TextBox { Dock = DockStyle.Bottom };

        public VoidForm()
        {
            Text = "Void";
            Controls.Add(Messages);
            Controls.Add(CommandBox);
            CommandBox.KeyDown += CommandBox_KeyDown;
            ActiveControl = CommandBox;
            // Added before the engine is made, so the form shows the start-up event. Every new
            // form adds another callback to the shared list.
            ENGINE.AddDebugCallback(message => Messages.Items.Add(message));
            // The game gets the HINSTANCE of this form's module.
            Engine = new ENGINE(Marshal.GetHINSTANCE(typeof(VoidForm).Module));
        }

        //---------------------------------------------------------------------
        // Hand the milliseconds since the last frame to the game
        //---------------------------------------------------------------------
        public void Update(uint deltaTime)
        {
            Engine.Update(deltaTime);
        }

        //---------------------------------------------------------------------
        // Enter runs the command line and clears the box
        //---------------------------------------------------------------------
        internal void CommandBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // An empty line is sent to the engine too.
                Engine.RunCommand(CommandBox.Text);
                CommandBox.Clear();
                // Keeps the Enter key from going on to the box.
                e.SuppressKeyPress = true;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The native game is destroyed only on an explicit Dispose, never from the
                // finalizer.
                Engine.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
