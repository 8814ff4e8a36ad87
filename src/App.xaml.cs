using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace HyperDodgeSpaceStuff
{
    public partial class App : Application
    {

        /// <summary>
        /// Constructor for the Application object.
        /// </summary>
        public App()
        {
            Startup += Application_Startup;
            Exit += Application_Exit;

            // Global handler for uncaught exceptions. 
            UnhandledException += Application_UnhandledException;

            // Standard Silverlight initialization
            InitializeComponent();
        }

        // Code to execute when the application is launching
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            // Load the main page
            RootVisual = new Page();
        }

        // Code to execute when the application is closing
        private void Application_Exit(object sender, EventArgs e)
        {

        }

        // Code to execute if an exception is not handled elsewhere
        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            // With a debugger attached the exception is left unhandled so it breaks there.
            if (!System.Diagnostics.Debugger.IsAttached)
			{
                // This prevents the Silverlight Runtime from handling the exception and crashing the game.
                // REMOVE THIS if you'd like the browser to display the default Silverlight crash page.
                e.Handled = true;
                // Reported on a later dispatcher pass, after this handler has returned.
                System.Windows.Deployment.Current.Dispatcher.BeginInvoke(delegate { ReportErrorToDOM(e); });
            }
        }

        private void ReportErrorToDOM(ApplicationUnhandledExceptionEventArgs e)
        {
            try
            {
                string errorMsg = e.ExceptionObject.Message + e.ExceptionObject.StackTrace;
                // Escapes backslashes first, then swaps double quotes for single and turns each
                // line break into the two characters \n, so the message fits inside the
                // double-quoted JavaScript string below.
                errorMsg = errorMsg.Replace("\\", "\\\\").Replace('"', '\'').Replace("\r\n", "\\n").Replace("\n", "\\n").Replace("\r", "\\n");

                // Throws inside the page so the browser's script error reporting shows the
                // Silverlight failure.
                System.Windows.Browser.HtmlPage.Window.Eval("throw new Error(\"Unhandled Error in Silverlight 2 Application " + errorMsg + "\");");
            }
            catch (Exception)
            {
            }
        }
    }
}
