/*
 * Lets the user pick a file and a hash algorithm, named by the Tag of the selected combo box item,
 * and shows the file's digest for copying. Each change of file or algorithm clears the box and
 * starts a new thread. That thread hashes the file and hands the result to the UI thread through
 * the Dispatcher. The _calculo field records the latest thread, and only its result for the
 * still-selected algorithm is shown, so results from older runs are dropped.
 */
using Microsoft.Win32;
using System;
using System.Security.Cryptography;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using HDigital.logica;
using System.Diagnostics;

namespace HDigital.ui
{
    /// <summary>
    /// Lógica de interacción para Principal.xaml
    /// </summary>
    public partial class Principal : Window
    {

        /// <summary>
        /// Empty means no file has been chosen yet. The background thread reads this field directly
        /// and then shows nothing.
        /// </summary>
        private string _archivoSeleccionado = "";
        //último cálculo lanzado: solo él muestra su huella
        private Thread _calculo;
        public Principal()
        {
            InitializeComponent();
        }

        private void btnCopiar_Click(object sender, RoutedEventArgs e)
        {
            Clipboard.SetText(txtHuellaDigital.Text);
        }

        private void btnAbrirDocumento_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Multiselect = false;
            dialog.Title = "Seleccione un archivo";
            dialog.Filter = " Todos los archivos (*.*)|*.*";
            if (dialog.ShowDialog() == true)
            {
                _archivoSeleccionado = dialog.FileName;
                calcularHuellaDigital();
            }
        }

        private void cmbAlgorimo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            calcularHuellaDigital();
        }

        private void setHuellaDigital(string algoritmo, string huella)
        {
            // Captured before Invoke, because inside the lambda the current thread is the UI
            // thread. When this is called from the UI thread itself, as in calcularHuellaDigital,
            // that thread never equals _calculo, so the box is cleared. Invoke blocks the worker
            // until the text is set.
            Thread hilo = Thread.CurrentThread;
            Dispatcher.Invoke(() =>
            {
                if (hilo == _calculo && ((cmbAlgorimo.SelectedItem as ComboBoxItem).Tag as string).Equals(algoritmo, StringComparison.CurrentCultureIgnoreCase))
                    txtHuellaDigital.Text = huella;
                else
                    txtHuellaDigital.Text = "";
            });
        }

        private void calcularHuellaDigital()
        {
            setHuellaDigital("", "");
            string algoritmo = (cmbAlgorimo.SelectedItem as ComboBoxItem).Tag as string;
            // Assigned before Start so that the new thread already counts as the latest when it
            // reports. Earlier threads keep running, but their results are discarded.
            _calculo = new Thread(this.calcularHuellaDigital_background);
            _calculo.Start(algoritmo);
        }

        void calcularHuellaDigital_background(object param)
        {
            string algoritmo = param as string;
            // A missing algorithm, no chosen file, or a path that no longer exists clears the box.
            if (algoritmo == null || string.IsNullOrEmpty(_archivoSeleccionado) || !System.IO.File.Exists(_archivoSeleccionado))
            {
                setHuellaDigital(algoritmo, "");
                return;
            }
            try
            {
                // Matching here is exact, though the check in setHuellaDigital ignores case. An
                // unknown tag clears the box.
                switch (algoritmo)
                {
                    case "MD5":
                        setHuellaDigital(algoritmo, UtilCifrado.getFileHash<MD5CryptoServiceProvider>(_archivoSeleccionado));
                        break;
                    case "SHA1":
                        setHuellaDigital(algoritmo, UtilCifrado.getFileHash< SHA1CryptoServiceProvider>(_archivoSeleccionado));
                        break;
                    case "SHA256":
                        setHuellaDigital(algoritmo, UtilCifrado.getFileHash<SHA256CryptoServiceProvider>(_archivoSeleccionado));
                        break;
                    case "SHA384":
                        setHuellaDigital(algoritmo, UtilCifrado.getFileHash<SHA384CryptoServiceProvider>(_archivoSeleccionado));
                        break;
                    case "SHA512":
                        setHuellaDigital(algoritmo, UtilCifrado.getFileHash<SHA512CryptoServiceProvider>(_archivoSeleccionado));
                        break;
                    default:
                        setHuellaDigital(algoritmo, "");
                        break;
                }
            }
            catch (Exception ex) when (ex is System.IO.IOException || ex is UnauthorizedAccessException)
            {
                //el archivo no se pudo leer: sin huella, como si no existiera
                setHuellaDigital(algoritmo, "");
            }
        }

        private void txtHuellaDigital_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // The first click on an unfocused box selects all of it. Marking the event handled
            // keeps that click from placing the caret and undoing the selection.
            if (!txtHuellaDigital.IsFocused)
            {
                txtHuellaDigital.SelectAll();
                e.Handled = true;
                txtHuellaDigital.Focus();
            }
        }

        private void image_MouseUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Opens a fixed web address with the default handler, and any failure is ignored.
                Process.Start("https://vendor.example/", "");
            }
            catch { }
        }
    }
}
