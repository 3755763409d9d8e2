/*
 * Holds the CD ripping window and the native importer for the whole program. The window is built
 * on first Show and reused afterwards.
 */
using System.Windows;

namespace CDRipping
{
    /// <summary>
    /// The CD ripping window's controller, one for the program.
    /// </summary>
    internal unsafe class Controller
    {
        static Controller instance;

        internal syleNex.CDImporter* importer;

        Window window;

        /// <summary>
        /// Created on first call and shared after that.
        /// </summary>
        public static Controller Instance()
        {
            if (instance == null)
                instance = new Controller();
            return instance;
        }

        public void Show()
        {
            if (window == null)
                window = new Window { Title = "CD Ripping" };
            window.Show();
        }
    }
}
