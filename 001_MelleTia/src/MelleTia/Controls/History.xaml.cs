/*
 * Shows one viewing-history entry as a WPF row. Each property setter stores its value and at once
 * writes a formatted form into a named TextBlock, so the full constructor fills the whole row.
 * Durations are seconds formatted by Helper.GetTimeFromSeconds, and Viewed_At is Unix seconds.
 * Data is carried along unread by this control.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace MelleTia.Controls
{
	/// <summary>
	/// Interaction logic for History.xaml
	/// </summary>
	public partial class History : UserControl
	{
		#region Variables

		private string name;
		private int s_no;
		private long duration;
		private long play_time;
		private long total_time;
		private long remaining_time;
		private long viewed_at;
		private bool alter;
		private object data;

		#endregion

		#region Constructors

		/// <summary>
		/// No setter runs here, so the fields keep their defaults and the TextBlocks keep whatever
		/// the XAML gives them.
		/// </summary>
		public History()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// Each value goes through its property, which fills the matching TextBlock.
		/// </summary>
		public History(int S_No, string Name, long Duration, long Play_Time, long Total_Time, long Remaining_Time, long Viewed_At, object Data, bool Alter)
		{
			// This must come first: the setters below write to named XAML elements, which do not
			// exist until InitializeComponent has run.
			this.InitializeComponent();
			this.S_No = S_No;
			this.Name = Name;
			this.Duration = Duration;
			this.Play_Time = Play_Time;
			this.Total_Time = Total_Time;
			this.Remaining_Time = Remaining_Time;
			this.Viewed_At = Viewed_At;
			this.Alter = Alter;
			this.Data = Data;
		}
		#endregion

		#region Properties

		public string Name
		{
			get { return this.name; }
			set
			{
				this.name = value;
				nameText.Text = value;
			}
		}

		public int S_No
		{
			get { return this.s_no; }
			set
			{
				this.s_no = value;
				sNoText.Text = value.ToString();
			}
		}

		public long Duration
		{
			get { return this.duration; }
			set
			{
				this.duration = value;
				durationText.Text = Helper.GetTimeFromSeconds(value);
			}
		}

		public long Play_Time
		{
			get { return this.play_time; }
			set
			{
				this.play_time = value;
				playTimeText.Text = Helper.GetTimeFromSeconds(value);
			}
		}

		public long Total_Time
		{
			get { return this.total_time; }
			set
			{
				this.total_time = value;
				totalTimeText.Text = Helper.GetTimeFromSeconds(value);
			}
		}

		public long Remaining_Time
		{
			get { return this.remaining_time; }
			set
			{
				this.remaining_time = value;
				remainingTimeText.Text = Helper.GetTimeFromSeconds(value);
			}
		}

		public long Viewed_At
		{
			get { return this.viewed_at; }
			set
			{
				this.viewed_at = value;
				// FromUnixTimeSeconds yields a UTC offset, so the text is UTC. "hh" is a 12-hour
				// clock with no AM/PM, so 13:05 and 01:05 both show as 01:05.
				viewedAtText.Text = DateTimeOffset.FromUnixTimeSeconds(value).ToString("dd/MM/yyyy hh:mm");
			}
		}

		public bool Alter
		{
			get { return this.alter; }
			set
			{
				this.alter = value;
				// An alpha of 25 out of 255 gives about a 10% white tint over the parent when
				// Alter is true.
				rootGrid.Background = (!value) ? new SolidColorBrush(Colors.Transparent) : new SolidColorBrush(Color.FromArgb(25, 255, 255, 255));
			}
		}

		public object Data
		{
			get { return this.data; }
			set { this.data = value; }
		}

		public long ID
		{
			// The ID is the viewed-at timestamp, so two entries viewed in the same second share an
			// ID.
			get { return this.viewed_at; }
		}

		#endregion
	}
}
