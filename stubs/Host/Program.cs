// The stand-in host program: entry point. Arguments: the add-in manifest, then assembly files to open.
using System;
using System.Linq;

namespace Host
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            System.Windows.Forms.Application.EnableVisualStyles();
            System.Windows.Forms.Application.Run(new HostForm(args[0], args.Skip(1).ToArray()));
        }
    }
}
