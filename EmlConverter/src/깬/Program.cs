/*
 * Initializes Gtk before any widget exists, sets one long-valued Gtk setting, shows the main
 * window and blocks in the event loop.
 */
using Gtk;

namespace 깬
{
    class Program
    {
        public static void Main(string[] args)
        {
            Application.Init();
            Settings.Default.SetLongProperty(a.b.깿깪(), 1, a.b.깬());
            new miveVan.MainWindow().Show();
            Application.Run();
        }
    }
}
