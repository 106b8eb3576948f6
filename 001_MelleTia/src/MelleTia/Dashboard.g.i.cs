#pragma warning disable 1591

namespace MelleTia {
    using MaterialDesignThemes.Wpf;
    using Microsoft.Web.WebView2.Wpf;
    using System;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Automation;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Controls.Ribbon;
    using System.Windows.Documents;
    using System.Windows.Ink;
    using System.Windows.Input;
    using System.Windows.Markup;
    using System.Windows.Media;
    using System.Windows.Media.Animation;
    using System.Windows.Media.Effects;
    using System.Windows.Media.Media3D;
    using System.Windows.Media.TextFormatting;
    
    
    /// <summary>
    /// Dashboard
    /// </summary>
    public partial class Dashboard : System.Windows.Window, System.Windows.Markup.IComponentConnector {
        
        internal System.Windows.Controls.Border mainBorder;
        
        internal System.Windows.Controls.Grid topBarGrid;
        
        internal System.Windows.Controls.Grid sideMenuGrid;
        
        internal System.Windows.Controls.Grid contentHostGrid;
        
        internal System.Windows.Controls.Grid notesGrid;
        
        internal System.Windows.Controls.Grid pdfGrid;
        
        internal System.Windows.Controls.Grid liveGrid;
        
        internal System.Windows.Controls.Grid subjectGrid;
        
        internal System.Windows.Controls.Grid topicGrid;
        
        internal System.Windows.Controls.Grid streamGrid;
        
        internal System.Windows.Controls.Grid videoGrid;
        
        internal System.Windows.Controls.Grid historyGrid;
        
        internal System.Windows.Controls.Grid feedbackGrid;
        
        internal System.Windows.Controls.Grid chatGrid;
        
        internal System.Windows.Controls.Grid loaderGrid;
        
        internal System.Windows.Controls.TextBlock titleText;
        
        internal System.Windows.Controls.Button backButton;
        
        internal System.Windows.Controls.Label welcomeLabel;
        
        internal MaterialDesignThemes.Wpf.PackIcon menuIcon;
        
        internal System.Windows.Controls.TextBlock greetingText;
        
        internal System.Windows.Controls.Grid profileGrid;
        
        internal System.Windows.Controls.Label userNameLabel;
        
        internal System.Windows.Controls.Grid backgroundGrid;
        
        internal System.Windows.Media.ImageBrush backgroundBrush;
        
        internal System.Windows.Controls.TextBlock statusText;
        
        internal System.Windows.Documents.Run dateRun;
        
        internal System.Windows.Documents.Run timeRun;
        
        internal System.Windows.Documents.Run countRun;
        
        internal System.Windows.Controls.TextBlock emailText;
        
        internal System.Windows.Controls.TextBlock mobileText;
        
        internal System.Windows.Controls.TextBlock validityText;
        
        internal System.Windows.Controls.Grid courseGrid;
        
        internal System.Windows.Controls.ListView courseListView;
        
        internal System.Windows.Controls.Grid emptyStateGrid;
        
        internal System.Windows.Controls.Label emptyStateLabel;
        
        internal System.Windows.Controls.WrapPanel cardWrapPanel;
        
        internal System.Windows.Controls.Grid cardGrid;
        
        internal System.Windows.Controls.TextBlock cardTitleText;
        
        internal System.Windows.Controls.TextBlock cardSubtitleText;
        
        internal System.Windows.Controls.TextBlock cardCountText;
        
        internal System.Windows.Controls.TextBlock cardDateText;
        
        internal System.Windows.Controls.TextBlock cardStatusText;
        
        internal System.Windows.Controls.StackPanel CardsPanel;
        
        internal System.Windows.Controls.Grid menuOverlayGrid;
        
        internal System.Windows.Controls.ScrollViewer CourseScroll;
        
        internal System.Windows.Controls.WrapPanel CoursesWrap;
        
        internal System.Windows.Controls.ProgressBar LoadingBar;
        
        internal System.Windows.Controls.TextBlock statusText2;
        
        internal System.Windows.Controls.Label PdfLoadingLabel;
        
        internal System.Windows.Controls.Grid footerGrid;
        
        internal System.Windows.Controls.Grid headerGrid;
        
        internal System.Windows.Controls.StackPanel breadcrumbPanel;
        
        internal System.Windows.Controls.Label breadcrumbLabel;
        
        internal System.Windows.Controls.Grid detailGrid;
        
        internal System.Windows.Controls.Image logoImage;
        
        internal System.Windows.Controls.TextBlock clockText;
        
        internal System.Windows.Controls.TextBlock dateText;
        
        internal System.Windows.Controls.Border shadowBorder;
        
        private bool isClosing;
        
        private void Internet_Checker_Timer_Tick(object sender, System.EventArgs e) {
            if (pendingIndex > Support.EmbeddedData.ReadInt32(3696)) {
                pendingIndex -= Support.EmbeddedData.ReadInt32(3700);
            } else if ((Helper.Check_Internet_Connection() ? 1 : 0) == Support.EmbeddedData.ReadInt32(3704)) {
                dateText.Text = Support.StringTable.GetString2(5473);
                shadowBorder.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb((byte)Support.EmbeddedData.ReadInt32(3708), (byte)Support.EmbeddedData.ReadInt32(3712), (byte)Support.EmbeddedData.ReadInt32(3716)));
                if ((isFeatureThreeEnabled ? 1 : 0) == Support.EmbeddedData.ReadInt32(3720)) {
                    isFeatureThreeEnabled = Support.EmbeddedData.ReadInt32(3724) != 0;
                    isFeatureThreeEnabled = Support.EmbeddedData.ReadInt32(3728) != 0;
                }
            } else {
                dateText.Text = Support.StringTable.GetString2(5498);
                shadowBorder.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb((byte)Support.EmbeddedData.ReadInt32(3732), (byte)Support.EmbeddedData.ReadInt32(3736), (byte)Support.EmbeddedData.ReadInt32(3740)));
                pendingIndex = Support.EmbeddedData.ReadInt32(3744);
            }
        }
        
        private void backimg_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e) {
            backbutton_click(null, Support.RoutedEventArgsHolder.RoutedArgs);
        }
        
        private void Window_KeyDown(object sender, System.Windows.Input.KeyEventArgs e) {
            this.Topmost = Support.EmbeddedData.ReadInt32(3748) != 0;
            e.Handled = Support.EmbeddedData.ReadInt32(3752) != 0;
        }
        
        /// <summary>
        /// InitializeComponent
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.8.1.0")]
        public void InitializeComponent() {
            if (isClosing) {
                return;
            }
            isClosing = true;
            System.Uri resourceLocater = new System.Uri("/MelleTia;component/dashboard.xaml", System.UriKind.Relative);
            
            System.Windows.Application.LoadComponent(this, resourceLocater);
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.8.1.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="Generated code.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily", Justification="Generated code.")]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
            this.Loaded += new System.Windows.RoutedEventHandler(this.Window_Loaded);
            this.GotFocus += new System.Windows.RoutedEventHandler(this.Window_GotFocus);
            this.KeyDown += new System.Windows.Input.KeyEventHandler(this.Window_KeyDown);
            this.Activated += new System.EventHandler(this.Window_Activated);
            return;
            case 2:
            this.mainBorder = ((System.Windows.Controls.Border)(target));
            return;
            case 3:
            this.topBarGrid = ((System.Windows.Controls.Grid)(target));
            return;
            case 4:
            this.sideMenuGrid = ((System.Windows.Controls.Grid)(target));
            this.sideMenuGrid.MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.Grid_Home_MouseDown);
            return;
            case 5:
            this.contentHostGrid = ((System.Windows.Controls.Grid)(target));
            return;
            case 6:
            this.notesGrid = ((System.Windows.Controls.Grid)(target));
            this.notesGrid.MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.Grid_Profile_MouseDown);
            return;
            case 7:
            this.pdfGrid = ((System.Windows.Controls.Grid)(target));
            return;
            case 8:
            this.liveGrid = ((System.Windows.Controls.Grid)(target));
            this.liveGrid.MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.Grid_Subjects_MouseDown);
            return;
            case 9:
            this.subjectGrid = ((System.Windows.Controls.Grid)(target));
            return;
            case 10:
            this.topicGrid = ((System.Windows.Controls.Grid)(target));
            this.topicGrid.MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.Grid_Notes_MouseDown);
            return;
            case 11:
            this.streamGrid = ((System.Windows.Controls.Grid)(target));
            return;
            case 12:
            this.videoGrid = ((System.Windows.Controls.Grid)(target));
            this.videoGrid.MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.Grid_History_MouseDown);
            return;
            case 13:
            this.historyGrid = ((System.Windows.Controls.Grid)(target));
            return;
            case 14:
            this.feedbackGrid = ((System.Windows.Controls.Grid)(target));
            this.feedbackGrid.MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.Grid_Support_MouseDown);
            return;
            case 15:
            this.chatGrid = ((System.Windows.Controls.Grid)(target));
            return;
            case 16:
            this.loaderGrid = ((System.Windows.Controls.Grid)(target));
            this.loaderGrid.MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.Grid_SignOut_MouseDown);
            return;
            case 17:
            ((System.Windows.Controls.Grid)(target)).MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.Grid_MouseDown);
            return;
            case 18:
            this.titleText = ((System.Windows.Controls.TextBlock)(target));
            this.titleText.MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.Close_MouseDown);
            return;
            case 19:
            this.backButton = ((System.Windows.Controls.Button)(target));
            this.backButton.Click += new System.Windows.RoutedEventHandler(this.backbutton_click);
            return;
            case 20:
            this.welcomeLabel = ((System.Windows.Controls.Label)(target));
            return;
            case 21:
            this.menuIcon = ((MaterialDesignThemes.Wpf.PackIcon)(target));
            this.menuIcon.MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.backimg_MouseDown);
            return;
            case 22:
            this.greetingText = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 23:
            this.profileGrid = ((System.Windows.Controls.Grid)(target));
            return;
            case 24:
            this.userNameLabel = ((System.Windows.Controls.Label)(target));
            return;
            case 25:
            this.backgroundGrid = ((System.Windows.Controls.Grid)(target));
            return;
            case 26:
            this.backgroundBrush = ((System.Windows.Media.ImageBrush)(target));
            return;
            case 27:
            this.statusText = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 28:
            this.dateRun = ((System.Windows.Documents.Run)(target));
            return;
            case 29:
            this.timeRun = ((System.Windows.Documents.Run)(target));
            return;
            case 30:
            this.countRun = ((System.Windows.Documents.Run)(target));
            return;
            case 31:
            this.emailText = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 32:
            this.mobileText = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 33:
            this.validityText = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 34:
            this.courseGrid = ((System.Windows.Controls.Grid)(target));
            return;
            case 35:
            this.courseListView = ((System.Windows.Controls.ListView)(target));
            return;
            case 36:
            this.emptyStateGrid = ((System.Windows.Controls.Grid)(target));
            return;
            case 37:
            this.emptyStateLabel = ((System.Windows.Controls.Label)(target));
            return;
            case 38:
            this.cardWrapPanel = ((System.Windows.Controls.WrapPanel)(target));
            return;
            case 39:
            this.cardGrid = ((System.Windows.Controls.Grid)(target));
            return;
            case 40:
            this.cardTitleText = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 41:
            this.cardSubtitleText = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 42:
            this.cardCountText = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 43:
            this.cardDateText = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 44:
            this.cardStatusText = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 45:
            this.CardsPanel = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 46:
            this.menuOverlayGrid = ((System.Windows.Controls.Grid)(target));
            return;
            case 47:
            this.CourseScroll = ((System.Windows.Controls.ScrollViewer)(target));
            return;
            case 48:
            this.CoursesWrap = ((System.Windows.Controls.WrapPanel)(target));
            return;
            case 49:
            this.LoadingBar = ((System.Windows.Controls.ProgressBar)(target));
            return;
            case 50:
            this.statusText2 = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 51:
            this.PdfLoadingLabel = ((System.Windows.Controls.Label)(target));
            return;
            case 52:
            this.footerGrid = ((System.Windows.Controls.Grid)(target));
            return;
            case 53:
            this.headerGrid = ((System.Windows.Controls.Grid)(target));
            return;
            case 54:
            this.breadcrumbPanel = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 55:
            this.breadcrumbLabel = ((System.Windows.Controls.Label)(target));
            return;
            case 56:
            this.detailGrid = ((System.Windows.Controls.Grid)(target));
            return;
            case 57:
            this.logoImage = ((System.Windows.Controls.Image)(target));
            return;
            case 58:
            this.clockText = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 59:
            this.dateText = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 60:
            this.shadowBorder = ((System.Windows.Controls.Border)(target));
            return;
            }
            this.isClosing = true;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.8.1.0")]
        internal System.Delegate CreateDelegateFor(System.Type delegateType, string handler) {
            return System.Delegate.CreateDelegate(delegateType, this, handler);
        }
        
        private void SignOutAndClose() {
            videoPlayer.markhide();
            videoPlayer.Close_Application(null, Support.MouseButtonArgsHolder.MouseButtonData);
            Grid_SignOut_MouseDown(null, Support.MouseButtonArgsHolder.MouseButtonData);
        }
        
        private void PauseAndHideMain() {
            videoPlayer._Pause_MouseDown(null, Support.MouseButtonArgsHolder.MouseButtonData);
            videoPlayer.markhide();
        }
        
        private void BookmarkMainTime() {
            videoPlayer.bookmarktime(chattingWindow.Clicked_Bookmark_Time);
        }
        
        private void ConfirmMainPlay() {
            MessageBox.Show(Support.StringTable.GetString2(6520), "", (System.Windows.MessageBoxButton)Support.EmbeddedData.ReadInt32(3788));
            videoPlayer._Play_MouseDown(null, Support.MouseButtonArgsHolder.MouseButtonData);
            videoPlayer.markshow();
        }
        
        private void PlayAndShowMain() {
            videoPlayer._Play_MouseDown(null, Support.MouseButtonArgsHolder.MouseButtonData);
            videoPlayer.markshow();
        }
        
        private void PlayAndShowAlt() {
            videoPlayer._Play_MouseDown(null, Support.MouseButtonArgsHolder.MouseButtonData);
            videoPlayer.markshow();
        }
        
        private void HideSecondaryPlayer() {
            jwPlayerView.markhide();
        }
        
        private void BookmarkSecondaryTime() {
            jwPlayerView.bookmarktime(chattingWindow.Clicked_Bookmark_Time);
        }
        
        private void ConfirmSecondaryPlay() {
            MessageBox.Show(Support.StringTable.GetString2(6520), "", (System.Windows.MessageBoxButton)Support.EmbeddedData.ReadInt32(3792));
            jwPlayerView.markshow1();
        }
        
        private void ShowSecondaryPlayer() {
            jwPlayerView.markshow1();
        }
        
        private void ShowSecondaryOverlay() {
            jwPlayerView.markshow1();
        }
        
        private void PauseAndHideAlt() {
            videoPlayer._Pause_MouseDown(null, Support.MouseButtonArgsHolder.MouseButtonData);
            videoPlayer.markhide();
        }
        
        private void StopAndPlayMain() {
            liveTimerOne.Stop();
            videoPlayer._Play_MouseDown(null, Support.MouseButtonArgsHolder.MouseButtonData);
            videoPlayer.markshow();
        }
        
        private void HideSecondary() {
            jwPlayerView.markhide();
        }
        
        private void StopAndShowSecondary() {
            liveTimerOne.Stop();
            jwPlayerView.markshow1();
        }
        
        private void PauseMainAndHide() {
            videoPlayer._Pause_MouseDown(null, Support.MouseButtonArgsHolder.MouseButtonData);
            videoPlayer.markhide();
        }
        
        private void PlayMainAndShow() {
            videoPlayer._Play_MouseDown(null, Support.MouseButtonArgsHolder.MouseButtonData);
            videoPlayer.markshow();
        }
        
        private void PlayStopAndShow() {
            videoPlayer._Play_MouseDown(null, Support.MouseButtonArgsHolder.MouseButtonData);
            liveTimerOne.Stop();
            videoPlayer.markshow();
        }
        
        private void ConfirmPlayStop() {
            MessageBox.Show(Support.StringTable.GetString2(4942), "", (System.Windows.MessageBoxButton)Support.EmbeddedData.ReadInt32(3796));
            videoPlayer._Play_MouseDown(null, Support.MouseButtonArgsHolder.MouseButtonData);
            videoPlayer.markshow();
            liveTimerOne.Stop();
        }
        
        private void HideSecondaryOverlayAlt() {
            jwPlayerView.markhide();
        }
        
        private void ShowSecondaryOverlayAlt() {
            jwPlayerView.markshow1();
        }
        
        private void StopAndShowSecondaryAlt() {
            liveTimerTwo.Stop();
            jwPlayerView.markshow1();
        }
        
        private void ConfirmStopSecondary() {
            MessageBox.Show(Support.StringTable.GetString2(4942), "", (System.Windows.MessageBoxButton)Support.EmbeddedData.ReadInt32(3800));
            liveTimerOne.Stop();
        }
        
        private void HideMainPlayer() {
            videoPlayer.markhide();
        }
        
        private void HideSecondaryLater() {
            jwPlayerView.markhide();
        }
        
        private void PauseMainAndHideAlt() {
            videoPlayer._Pause_MouseDown(null, Support.MouseButtonArgsHolder.MouseButtonData);
            videoPlayer.markhide();
        }
        
        private void PlayMainAndShowAlt() {
            videoPlayer._Play_MouseDown(null, Support.MouseButtonArgsHolder.MouseButtonData);
            videoPlayer.markshow();
        }
        
        private void PauseMainAndHideSecond() {
            videoPlayer._Pause_MouseDown(null, Support.MouseButtonArgsHolder.MouseButtonData);
            videoPlayer.markhide();
        }
        
        private void PlayMainAndShowSecond() {
            videoPlayer._Play_MouseDown(null, Support.MouseButtonArgsHolder.MouseButtonData);
            videoPlayer.markshow();
        }
        
        private void PauseMainAndHideThird() {
            videoPlayer._Pause_MouseDown(null, Support.MouseButtonArgsHolder.MouseButtonData);
            videoPlayer.markhide();
        }
        
        private void PlayMainAndShowThird() {
            videoPlayer._Play_MouseDown(null, Support.MouseButtonArgsHolder.MouseButtonData);
            videoPlayer.markshow();
        }
    }
}

#pragma warning restore 1591
