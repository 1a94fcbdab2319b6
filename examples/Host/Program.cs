// The start: does the host ERP program's part and no more. It creates the named LanteNo pane in a
// window, calls the named public method with the two parameters once the window is shown, prints a
// returned string and keeps the window open until it is closed.
using System;
using System.Linq;
using System.Windows.Forms;

namespace Host
{
    static class Program
    {
        [STAThread]
        static int Main(string[] args)
        {
            if (args.Length != 4)
            {
                Console.Error.WriteLine("usage: Host.exe <pane> <method> <Parameter1> <Parameter2>");
                return 2;
            }

            Type paneType = typeof(LanteNo.ReportQueueMain).Assembly.GetTypes()
                .First(t => t.Name == args[0] && typeof(UserControl).IsAssignableFrom(t));
            Control pane = (Control)Activator.CreateInstance(paneType);
            pane.Dock = DockStyle.Fill;

            Form window = new Form();
            window.Text = args[0];
            window.Size = new System.Drawing.Size(1000, 600);
            window.Controls.Add(pane);
            window.Shown += delegate
            {
                object result = paneType.GetMethod(args[1]).Invoke(pane, new object[] { args[2], args[3] });
                if (result is string)
                {
                    Console.WriteLine(result);
                }
            };
            Application.Run(window);
            return 0;
        }
    }
}
