using System.Drawing;
using System.Windows.Forms;

namespace galraRix.Bootstrapper.Client
{
    /// <summary>
    /// Shown while the client restarts; the new client hides it (CancelRestart) once it runs.
    /// </summary>
    internal class WaitForm : Form
    {
        public WaitForm()
        {
            Text = BrandingConstants.FullApplicationName;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            ControlBox = false;
            ShowInTaskbar = false;
            TopMost = true;
            ClientSize = new Size(320, 60);
            Controls.Add(new ProgressBar
                             {
                                 Style = ProgressBarStyle.Marquee,
                                 Location = new Point(20, 20),
                                 Size = new Size(280, 20)
                             });
        }
    }
}
