/*
 * Nested helper classes carry a Dashboard reference, plus event args where needed, through the
 * steps of fetching and showing a PDF. A state machine starts a WebClient download of pdfUrl into
 * pdfTempPath, and its handlers feed DownloadProgressHandler, which moves the loading bar.
 * LoaderWorkState later opens pdfTempPath in an external viewer process, waits for it to close,
 * then deletes the file. LoadErrorState restores controls and sends the error text through
 * ApiClient.GetWholeCourse.
 */
using MelleTia.Modals;
using Support;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;

namespace MelleTia
{
    public partial class Dashboard
	{
		/// <summary>
		/// Pairs the dashboard with one progress event; for example ProgressPercentage 40 sets
		/// LoadingBar.Value to 40, but only while the owner's pdfdownload flag is set.
		/// </summary>
		private sealed class DownloadProgressHandler
		{
			public Dashboard Owner;

			public DownloadProgressChangedEventArgs Args;

			internal void ReportProgress()
			{
				if (Owner.pdfdownload)
				{
					Owner.LoadingBar.Value = Args.ProgressPercentage;
					Owner.statusText2.Visibility = (Visibility)EmbeddedData.ReadInt32(13656);
					Owner.PdfLoadingLabel.Visibility = (Visibility)EmbeddedData.ReadInt32(13660);
				}
			}
		}

		private sealed class LoaderWorkState
		{
			public Dashboard Owner;

			public DoWorkEventArgs Args;

			/// <summary>
			/// The viewer is started and waited on here, so the calling thread blocks until the
			/// viewer exits; Args.Result is then set to an empty string.
			/// </summary>
			internal void RunViewer()
			{
				Owner.internetCheckTimer.Stop();
				string viewerPath = Environment.CurrentDirectory + StringTable.GetString2(27533);
				// The temp path is wrapped between two copies of the same string to form the
				// viewer's argument.
				string viewerArguments = StringTable.GetString2(6647) + Owner.pdfTempPath + StringTable.GetString2(6647);
				Owner.externalProcess = new Process();
				Owner.externalProcess.StartInfo = new ProcessStartInfo(viewerPath, viewerArguments);
				Owner.Topmost = EmbeddedData.ReadInt32(13664) != 0;
				Owner.externalProcess.Start();
				Owner.LoadingBar.Visibility = (Visibility)EmbeddedData.ReadInt32(13668);
				Owner.statusText2.Visibility = (Visibility)EmbeddedData.ReadInt32(13672);
				Owner.CourseScroll.Visibility = (Visibility)EmbeddedData.ReadInt32(13676);
				Owner.externalProcess.WaitForExit();
				Owner.Topmost = EmbeddedData.ReadInt32(13680) != 0;
				// Deleting only after WaitForExit keeps the file in place while the viewer still
				// has it open.
				File.Delete(Owner.pdfTempPath);
				Owner.CoursesWrap.IsHitTestVisible = EmbeddedData.ReadInt32(13684) != 0;
				Args.Result = "";
			}
		}

		/// <summary>
		/// Holds the exception raised while loading and the loader state whose owner's controls
		/// need resetting.
		/// </summary>
		private sealed class LoadErrorState
		{
			public Exception Error;

			public LoaderWorkState Launcher;

			internal void RestoreControls()
			{
				Launcher.Owner.Topmost = EmbeddedData.ReadInt32(13688) != 0;
				Launcher.Owner.CoursesWrap.IsHitTestVisible = EmbeddedData.ReadInt32(13692) != 0;
				Launcher.Owner.CourseScroll.Visibility = (Visibility)EmbeddedData.ReadInt32(13696);
				Launcher.Owner.CoursesWrap.Visibility = (Visibility)EmbeddedData.ReadInt32(13700);
				Launcher.Owner.LoadingBar.Visibility = (Visibility)EmbeddedData.ReadInt32(13704);
				Launcher.Owner.statusText2.Visibility = (Visibility)EmbeddedData.ReadInt32(13708);
				// The error's ToString text is sent with the user's id, jwt and lectureid.
				Task<WholeCoursePositiveResponseFromServer> task = ApiClient.GetWholeCourse(Launcher.Owner.userData.User_Data.user_data.id, Launcher.Owner.userData.User_Data.jwt, Launcher.Owner.lectureid, Error.ToString(), StringTable.GetString2(27582));
			}
		}

		private sealed class PdfDownloadStateMachine : IAsyncStateMachine
		{
			public int State;

			public AsyncTaskMethodBuilder Builder;

			public Dashboard Owner;

			/// <summary>
			/// A single pass completes the task: any exception goes to Builder.SetException,
			/// otherwise Builder.SetResult runs.
			/// </summary>
			void IAsyncStateMachine.MoveNext()
			{
				try
				{
					if ((this.Owner.loaderWorker.IsBusy ? 1 : 0) == EmbeddedData.ReadInt32(13992))
					{
						this.Owner.pdfDelayLoadTimer.Stop();
						this.Owner.secondaryDownloader = new WebClient();
						if ((this.Owner.secondaryDownloader.IsBusy ? 1 : 0) == EmbeddedData.ReadInt32(13996))
						{
							// Handlers are attached before DownloadFileAsync so no progress or
							// completion event is missed; that call returns at once and reports
							// through them.
							this.Owner.secondaryDownloader.DownloadProgressChanged += this.Owner.Client_DownloadProgressChanged;
							this.Owner.secondaryDownloader.DownloadFileCompleted += this.Owner.Client_DownloadFileCompleted;
							this.Owner.secondaryDownloader.DownloadFileAsync(new Uri(this.Owner.pdfUrl), this.Owner.pdfTempPath);
						}
					}
				}
				catch (Exception exception)
				{
					this.State = EmbeddedData.ReadInt32(14000);
					this.Builder.SetException(exception);
					return;
				}
				this.State = EmbeddedData.ReadInt32(14004);
				this.Builder.SetResult();
			}

			[DebuggerHidden]
			void IAsyncStateMachine.SetStateMachine(IAsyncStateMachine stateMachine)
			{
			}
		}
	}
}
