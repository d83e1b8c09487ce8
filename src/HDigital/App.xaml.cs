/*
 * Shows the main window modally and, once it closes, ends the process, even while hashing threads
 * are still running.
 */
using System;
using System.Windows;
using HDigital.logica;
using HDigital.ui;

namespace HDigital
{
    /// <summary>
    /// Lógica de interacción para App.xaml
    /// </summary>
    public partial class App : Application
    {
        private void Application_Startup(object sender, StartupEventArgs e)
        {

            Principal windowPrincipal = new Principal();
            windowPrincipal.ShowDialog();
            Environment.Exit(0);
        }
    }
}
