/*
 * Shows a busy window that runs a caller-supplied job on a BackgroundWorker and closes itself when
 * the job ends. The caller attaches DoWork and RunWorkerComplete before the window loads. Loading
 * starts the worker, which forwards DoWork to the caller on a pool thread. Completion closes the
 * window, then passes the result on the UI thread. The mouse-down handlers mark clicks handled.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace MelleTia
{
    /// <summary>
    /// Interaction logic for LoadingBackgroundWorker.xaml
    /// </summary>
    public partial class LoadingBackgroundWorker : Window
    {
        BackgroundWorker worker = new BackgroundWorker();
        public LoadingBackgroundWorker()
        {
            InitializeComponent();
            worker.DoWork += Worker_DoWork;
            worker.RunWorkerCompleted += Worker_RunWorkerCompleted;
        }

        /// <summary>
        /// Raised on the worker thread, so handlers must not touch UI elements. With no subscriber
        /// the worker completes at once with a null Result.
        /// </summary>
        public event DoWorkEventHandler DoWork;

        public event RunWorkerCompletedEventHandler RunWorkerComplete;

        /// <summary>
        /// Runs the caller's work on the worker thread; its e.Result reaches RunWorkerComplete.
        /// </summary>
        private void Worker_DoWork(object sender, DoWorkEventArgs e)
        {
            DoWork?.Invoke(this, e);
        }

        /// <summary>
        /// The busy window closes before the caller's completion handler runs on the UI thread.
        /// </summary>
        private void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Close();
            RunWorkerComplete?.Invoke(this, e);
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Starting here rather than in the constructor lets callers attach DoWork after
            // constructing the window but before showing it.
            worker.RunWorkerAsync();
        }

        private void Grid_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Marking the click handled stops it routing further up the element tree.
                e.Handled = true;
            }
            catch (Exception)
            {
                throw;
            }
        }

        private void Border_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                e.Handled = true;
            }
            catch (Exception)
            {
                throw;
            }
        }

        private void Grid_MouseDown_1(object sender, MouseButtonEventArgs e)
        {
            try
            {
                e.Handled = true;
            }
            catch (Exception)
            {
                throw;
            }
        }

        private void Image_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                e.Handled = true;
            }
            catch (Exception)
            {
                throw;
            }
        }

        private void Image_MouseDown_1(object sender, MouseButtonEventArgs e)
        {
            try
            {
                e.Handled = true;
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
