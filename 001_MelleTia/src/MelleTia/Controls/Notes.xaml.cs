/*
 * Shows one downloadable file as a WPF row, with a type icon or thumbnail, its name, its size, an
 * action button whose text follows State, and a progress bar. Setting File_Type puts a bundled
 * icon into thumbBrush. A non-empty Thumb_URL then starts a thread that hands the image load back
 * to the UI dispatcher, so the thumbnail replaces the icon when it is ready. The owner listens to
 * Click and can use ID, File_Url and Data to act on the file.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using MelleTia.Models;

namespace MelleTia.Controls
{
	/// <summary>
	/// Interaction logic for Notes.xaml
	/// </summary>
	public partial class Notes : UserControl
	{
		#region Variables

		private FileType File_type;
		private string name;
		private string fileID;
		private string size;
		private string fileUrl;
		private string thumburl;
		private int state;
		private object data;
		private double progress;

		#endregion

		#region Constructors

		public Notes()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// File_Type is set before Thumb_URL so the icon appears first and the thumbnail, once it
		/// loads, overwrites it. Size_in_KB is shown exactly as passed in.
		/// </summary>
		public Notes(FileType fileType, string Name, string id, string Size_in_KB,
			string URL, string Thumb_URL, int State, object Data = null)
		{
			this.InitializeComponent();
			this.File_Type = fileType;
			this.ID = id;
			this.Name = Name;
			this.Size = Size_in_KB;
			this.Thumb_URL = Thumb_URL;
			this.File_Url = URL;
			this.State = State;
			this.Data = Data;
		}
		#endregion

		#region Functions
		/// <summary>
		/// Each listed FileType maps to a relative resource path. The BeginInit/EndInit pair lets
		/// UriSource be set before the image loads.
		/// </summary>
		private BitmapImage FileType_Icon(FileType File_Type)
		{
			var icon = new BitmapImage();
			icon.BeginInit();
			switch (File_Type)
			{
				case FileType.Other:
					icon.UriSource = new Uri("Resources/Icons/Resource_other.png", UriKind.Relative);
					break;
				case FileType.PDF:
					icon.UriSource = new Uri("Resources/Icons/Resource_PDF.png", UriKind.Relative);
					break;
				case FileType.PPT:
					icon.UriSource = new Uri("Resources/Icons/Resource_presentation.png", UriKind.Relative);
					break;
				case FileType.TXT:
					icon.UriSource = new Uri("Resources/Icons/Resource_txt.png", UriKind.Relative);
					break;
			}
			icon.EndInit();
			return icon;
		}
		/// <summary>
		/// This runs on a worker thread. Dispatcher.Invoke blocks that thread until the UI thread
		/// runs the lambda, so the BitmapImage is created on, and owned by, the UI thread.
		/// </summary>
		private void SetImage(string url)
		{
			this.Dispatcher.Invoke(new Action(() =>
			{
				try
				{
					// new Uri needs an absolute URI. A relative or malformed one throws, and the
					// catch swallows it, leaving the type icon in place.
					this.thumbBrush.ImageSource = new BitmapImage(new Uri(url));
				}
				catch
				{ }
			}));
		}
		#endregion

		#region Properties
		public FileType File_Type
		{
			get { return this.File_type; }
			set
			{
				this.File_type = value;
				this.thumbBrush.ImageSource = FileType_Icon(value);
			}
		}

		public string Name
		{
			get { return this.name; }
			set
			{
				this.name = value;
				this.nameText.Text = value;
			}
		}

		public string ID
		{
			get { return this.fileID; }
			set { this.fileID = value; }
		}

		public string Size
		{
			get { return this.size; }
			set
			{
				this.size = value;
				this.sizeText.Text = value;
			}
		}

		public string File_Url
		{
			get { return this.fileUrl; }
			set { this.fileUrl = value; }
		}

		public string Thumb_URL
		{
			get { return this.thumburl; }
			set
			{
				this.thumburl = value;
				// A null or empty value is stored but keeps the current image. Each non-empty set
				// starts its own thread.
				if (!String.IsNullOrEmpty(value))
				{
					Thread img = new Thread(() =>
					{
						SetImage(value);
					});
					img.Start();
				}
			}
		}

		public int State
		{
			get { return this.state; }
			set
			{
				this.state = value;
				// The mapping is 0 WAITING, 1 DOWNLOADING, 2 OPEN; any other value shows ERROR.
				// WAITING and OPEN are clickable.
				switch (value)
				{
					case 0:
						this.actionButton.Text = "WAITING";
						this.actionButton.IsEnabled = true;
						break;
					case 1:
						this.actionButton.Text = "DOWNLOADING";
						this.actionButton.IsEnabled = false;
						break;
					case 2:
						this.actionButton.Text = "OPEN";
						this.actionButton.IsEnabled = true;
						break;
					default:
						this.actionButton.Text = "ERROR";
						this.actionButton.IsEnabled = false;
						break;
				}
			}
		}

		public object Data
		{
			get { return this.data; }
			set { this.data = value; }
		}

		public double Progress
		{
			get { return this.progress; }
			set
			{
				// Values outside 0 to 100 are ignored, and the previous progress stays shown.
				if (value <= 100 && value >= 0)
				{
					this.progress = value;
					this.progressText.Text = value.ToString() + "%";
					// The bar width is a share of the grid width. For example, 50 with a 200 px
					// grid gives 100 px. Before layout ActualWidth is 0, so the bar stays empty
					// until Progress is set again.
					this.progressBar.Width = (this.progressGrid.ActualWidth * value) / 100;
				}
			}
		}

		#endregion

		#region Events

		/// <summary>
		/// Handlers get this Notes row as the sender, so they can read its State, ID or Data.
		/// </summary>
		public event EventHandler Click;

		/// <summary>
		/// A click on the enabled action button raises Click with this row as the sender.
		/// </summary>
		private void actionButton_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			Click?.Invoke(this, EventArgs.Empty);
		}

		#endregion
	}
}
