/*
 * Signs a user in, by email and password or by a one-time code (OTP), and then opens the dashboard
 * with that user's data. The constructor reads saved credentials from an encrypted file, creates a
 * realtime database client that gets its token from Login_or_Refresh_Auth, and sets up two
 * one-shot timers. On the first activation an automatic login runs with the saved credentials. If
 * it succeeds, it sets Is_FromSpashScreen so that the shared Loader_DoWork returns the prepared
 * data and makes no server calls. The OTP path stores the user, videos and PDFs in LocalDatabase
 * and then reaches Loader_RunWorkerComplete through Open_Dashboard_Timer. Save_User_Login(AID)
 * must run before any realtime write, because the token factory reads AID.
 */
using biTsSCommonClasses;
using Firebase.Auth;
using Firebase.Database;
using Firebase.Database.Query;
using Microsoft.Win32;
using Newtonsoft.Json;
using Support;
using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

namespace MelleTia
{
    /// <summary>
    /// Logiskt interaktionsobjekt för Login.xaml
    /// </summary>
    public partial class Login : Window
    {
        /// <summary>
        /// Text for Message_Displayer_Timer_Tick. It is set just before that timer starts, so the
        /// box appears after the current handler has returned.
        /// </summary>
        string Error_Message = string.Empty;
        /// <summary>
        /// Starts on a failure, fires once 500 ms later and then stops itself.
        /// </summary>
        DispatcherTimer Message_Displayer_Timer = new DispatcherTimer();
        /// <summary>
        /// Starts once an OTP login has read its notes, and fires once 250 ms later to hide this
        /// window and open the dashboard.
        /// </summary>
        DispatcherTimer Open_Dashboard_Timer = new DispatcherTimer();
        /// <summary>
        /// Copied from the text boxes on the UI thread before a loader starts; the OTP workers read
        /// these fields, not the boxes.
        /// </summary>
        string Login_UserName = string.Empty;
        string Login_Password = string.Empty;
        string Forgot_Password_Mobile = string.Empty;
        /// <summary>
        /// The code typed into otpTextBox. OTP_Submit_Click sets it and OTP_Loader_DoWork reads it.
        /// </summary>
        string OTP = string.Empty;
        /// <summary>
        /// True only after the automatic login has fetched both the user and the course list.
        /// Loader_DoWork then skips the server and returns autoCompleteUserData, and
        /// Loader_RunWorkerComplete resets it after one use.
        /// </summary>
        bool Is_FromSpashScreen = false;
        /// <summary>
        /// Filled by OTP_Loader_RunWorkerComplete. On the password path it stays null and is passed
        /// to Dashboard as it is.
        /// </summary>
        Models.Notes_and_Notification_Data Notes_and_notifications_Data_In_Local_Storage = null;
        /// <summary>
        /// Compared with the version the server reports, so a larger server value triggers the
        /// update path. It is also shown with two decimals, so 1.0 becomes "1.00".
        /// </summary>
        public double ApplicationVersion = 1.0;
        private ButtonState _ButtonState;
        /// <summary>
        /// Full path of the encrypted credentials file, set in the constructor and used by both
        /// Load_User_Login and Save_User_Login().
        /// </summary>
        private string _UserDataFolder;
        public string UserDataFolder { get => _UserDataFolder; set => _UserDataFolder = value; }
        /// <summary>
        /// The dashboard built on a successful login; it receives this window so that it can return
        /// to it.
        /// </summary>
        public Dashboard nextForm;
        /// <summary>
        /// Built by Auto_Login_With_Location, which stores the login response and course list here;
        /// Loader_DoWork returns it while Is_FromSpashScreen is true.
        /// </summary>
        public Modals.AllInOneUserData autoCompleteUserData;
        string ServerURL = Application_Strings.Table_RealTime_URL;
        string API_Key = Application_Strings.Table_RealTime_API;
        FirebaseClient FirebaseDatabase = null;

        private FirebaseAuthProvider firebaseAuthProvider;
        /// <summary>
        /// The last sign-in result; its FirebaseToken is what the token factory hands to the
        /// database client.
        /// </summary>
        private FirebaseAuthLink firebaseAuthLink;
        private FirebaseOptions FirebaseConfig = null;
        string JsonData = string.Empty;
        /// <summary>
        /// Read from the same Application_Strings setting as the password used in the first two
        /// steps of Login_or_Refresh_Auth.
        /// </summary>
        string Realtime_Password = Application_Strings.Server_Realtime_AuthPassword;
        public string Status_Collection = Application_Strings.Table_RealTime_Status_Collection;
        /// <summary>
        /// The user whose email and name the token factory signs in with; Save_User_Login(AID) sets
        /// it before writing anything.
        /// </summary>
        private Modals.AllInOneUserData AID = null;
        UpdateApplication versionCheck = new UpdateApplication();
        /// <summary>
        /// Public so that the dashboard can set it; while it is true, Is_Auto_Login_Blocked keeps
        /// the automatic login from running.
        /// </summary>
        public bool Back_From_Dashboard;
        /// <summary>
        /// Keeps Window_Activated from starting the automatic login more than once.
        /// </summary>
        private bool Auto_Login_Started = false;
        /// <summary>
        /// True only during Send_OTP_Click's call to Login_Click, where it selects the OTP workers
        /// instead of the password workers.
        /// </summary>
        private bool Send_OTP = false;
        /// <summary>
        /// Set by OTP_Loader_DoWork and read by Open_Dashboard_Timer_Tick, which passes it on as
        /// the worker's result.
        /// </summary>
        private Modals.AllInOneUserData OTP_User_Data = null;

        public Login()
        {    
            Back_From_Dashboard = false;
            InitializeComponent();
            _ButtonState = ButtonState.Instance;
            // Resets the shared button state for the login window before any handler can run.
            _ButtonState.Login_Windows_Reload_State();
            try
            {
                // UserDataFolder is the path, where userdata must be stored to save...
                UserDataFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments) + "\\MelleTia_Files\\login_user_data.next";
                // A Downloader.exe in the working folder replaces the copy in the update folder,
                // which is the one the update path starts later. The old copy is deleted first
                // because File.Move throws when the target exists. Any I/O error, such as a
                // missing update folder, is ignored.
                if (File.Exists(Environment.CurrentDirectory + "\\Downloader.exe"))
                {
                    if (File.Exists(Environment.CurrentDirectory + "\\update\\Downloader.exe"))
                        File.Delete(Environment.CurrentDirectory + "\\update\\Downloader.exe");

                    File.Move(Environment.CurrentDirectory + "\\Downloader.exe", Environment.CurrentDirectory + "\\update\\Downloader.exe");
                }
            }
            catch { }
            // if userdata can loggedin from this file.
            if (Load_User_Login())
            {
            }
            else
            {
              // Shown when no saved credentials could be read. On success, Load_User_Login has
              // already filled both text boxes.
              this.Show();

            }

            // The provider that signs users in and creates accounts for the realtime database,
            // keyed by the API key.
            firebaseAuthProvider = new FirebaseAuthProvider(new FirebaseConfig(API_Key));

            // The database client asks this factory for its auth token. Because
            // Login_or_Refresh_Auth reads AID, no database call may happen before
            // Save_User_Login(AID) has set it.
            FirebaseConfig = new FirebaseOptions
            {
                AuthTokenAsyncFactory = () => Login_or_Refresh_Auth()
                
            };

            FirebaseDatabase = new FirebaseClient(ServerURL, FirebaseConfig);

            // Each tick handler stops its own timer, so each Start leads to exactly one tick.
            Message_Displayer_Timer.Tick += Message_Displayer_Timer_Tick;
            Message_Displayer_Timer.Interval = TimeSpan.FromMilliseconds(500);
            Open_Dashboard_Timer.Tick += Open_Dashboard_Timer_Tick;
            Open_Dashboard_Timer.Interval = TimeSpan.FromMilliseconds(250);

            versionLabel.Text = "(Ver. " + ApplicationVersion.ToString("0.00");

            // if userdata can loggedin from this file.
            if (!Load_User_Login() || Is_FromSpashScreen == false)
            {
                // Load_User_Login runs again here and refills the boxes. Is_FromSpashScreen is
                // still false while the constructor runs, so this condition always holds and the
                // window is shown.
                this.Show();
            }
        }

        /// <summary>
        /// Publishes the signed-in user's status under Status_Collection/&lt;user id&gt;: the
        /// online key, the active flag, the login name, the user type, the profile picture and the
        /// course value. Each write runs in its own Task.Run without being awaited, so the writes
        /// can finish in any order and their failures never reach the caller.
        /// </summary>
        private void Save_User_Login(Modals.AllInOneUserData AID)
        {
            // Must come before the writes, since each write's token request signs in with this
            // user's email.
            this.AID = AID;

             Task.Run(async () =>
             {
                    await FirebaseDatabase
                      .Child(Status_Collection)
                      .Child(AID.User_Data.user_data.id)
                      .Child(Application_Strings.REALTIME_KEY_ONLINE)
                      .PutAsync<string>("");
             });

             Task.Run(async () =>
             {
                    await FirebaseDatabase
                      .Child(Status_Collection)
                      .Child(AID.User_Data.user_data.id)
                      .Child("REALTIME_STATUS_ACTIVE")
                      .PutAsync<string>("REALTIME_STATUS_ACTIVE");
             });

             Task.Run(async () =>
             {
                    await FirebaseDatabase
                       .Child(Status_Collection)
                       .Child(AID.User_Data.user_data.id)
                       .Child("login_name")
                       .PutAsync<string>(AID.User_Data.user_data.name);
             });

             Task.Run(async () =>
             {
                    await FirebaseDatabase
                       .Child(Status_Collection)
                       .Child(AID.User_Data.user_data.id)
                       .Child(Application_Strings.REALTIME_KEY_USER_TYPE)
                       .PutAsync<string>(Application_Strings.REALTIME_USER_TYPE_TEACHERS);
             });

            Task.Run(async () =>
            {
                await FirebaseDatabase
                  .Child(Status_Collection)
                  .Child(AID.User_Data.user_data.id)
                  .Child(Application_Strings.REALTIME_KEY_PROFILE_PICTURE)
                  .PutAsync<string>(AID.User_Data.user_data.profile_picture);
            });

            Task.Run(async () =>
            {
                    await FirebaseDatabase
                       .Child(Status_Collection)
                       .Child(AID.User_Data.user_data.id)
                       .Child(Application_Strings.REALTIME_KEY_COURSE)
                       .PutAsync<string>(Application_Strings.REALTIME_COURSE_VALUE);
            });
        }

        /// <summary>
        /// Produces the database token in up to three steps. First it signs in with the configured
        /// password. If that throws, it creates the account with that password and the user's name.
        /// If creating also throws, it signs in with Realtime_Password, deletes that account with
        /// its token and creates it again. Because .Result blocks, task failures surface as
        /// exceptions that the catch blocks see. A throw in the last step leaves the method and
        /// fails the database request.
        /// </summary>
        public async Task<string> Login_or_Refresh_Auth()
        {
            try
            {
                // Login and collect auth data
                Task<FirebaseAuthLink> authEmail = firebaseAuthProvider
                    .SignInWithEmailAndPasswordAsync(AID.User_Data.user_data.email, Application_Strings.Server_Realtime_AuthPassword);
                firebaseAuthLink = authEmail.Result;
            }
            catch (Exception ex)
            {
                try
                {
                    // Create a user account
                    Task<FirebaseAuthLink> authEmail = firebaseAuthProvider
                         .CreateUserWithEmailAndPasswordAsync(AID.User_Data.user_data.email, Application_Strings.Server_Realtime_AuthPassword, AID.User_Data.user_data.name, false);
                    firebaseAuthLink = authEmail.Result;
                }
                catch (Exception exa)
                {
                    // Login and collect auth data
                    Task<FirebaseAuthLink> authEmail = firebaseAuthProvider
                       .SignInWithEmailAndPasswordAsync(AID.User_Data.user_data.email, Realtime_Password);
                    firebaseAuthLink = authEmail.Result;

                    // Delete A user account

                    await firebaseAuthProvider.DeleteUserAsync(firebaseAuthLink.FirebaseToken);

                    // Create a user account
                    Task<FirebaseAuthLink> authEmailNew = firebaseAuthProvider
                         .CreateUserWithEmailAndPasswordAsync(AID.User_Data.user_data.email, Application_Strings.Server_Realtime_AuthPassword, AID.User_Data.user_data.name, false);
                    firebaseAuthLink = authEmailNew.Result;
                }
            }

            // Firebase authtoken
            return firebaseAuthLink.FirebaseToken;
        }

        /// <summary>
        /// Stops first so that it runs once, then feeds OTP_User_Data to Loader_RunWorkerComplete
        /// as a completed result with no error and no cancellation. This gives the OTP login the
        /// same dashboard setup as the password login.
        /// </summary>
        private void Open_Dashboard_Timer_Tick(object sender, EventArgs e)
        {
            Open_Dashboard_Timer.Stop();
            this.Dispatcher.Invoke(() =>
            {
                this.Hide();
                // The OTP login ends as the password login does: the dashboard opens with the user.
                Loader_RunWorkerComplete(this, new RunWorkerCompletedEventArgs(OTP_User_Data, null, false));
            });
        }

        /// <summary>
        /// Shows Error_Message once; the button the user picks is not read.
        /// </summary>
        private void Message_Displayer_Timer_Tick(object sender, EventArgs e)
        {
            Message_Displayer_Timer.Stop();
            MessageBoxButton btn = MessageBoxButton.OKCancel;
            MessageBox.Show(Error_Message, "MELLETIA", btn);
        }

        /// <summary>
        /// Returns true only when both boxes were filled from the file. A missing file makes
        /// ReadAllText throw, which gives false. So do an undecryptable or unparsable file, and a
        /// JSON body of null. Contents no longer than Login_Encryption_Min_Length are treated as
        /// empty.
        /// </summary>
        private bool Load_User_Login()
        {
            Boolean Is_Success = false;
            try
            {
                if (!String.IsNullOrWhiteSpace(File.ReadAllText(this.UserDataFolder)))
                {
                    var lines = File.ReadAllText(this.UserDataFolder);

                    if (lines.Length > Application_Strings.Login_Encryption_Min_Length)
                    {
                        // The file holds the encrypted JSON of a LoginCredentials, the reverse of
                        // what Save_User_Login() writes.
                        lines = Crypto.Decrypt_API_Data(lines);
                        var Data = JsonConvert.DeserializeObject<LoginCredentials>(lines);
                        emailTextBox.Text = Data.Email;
                        passwordTextBox.Text = Data.Password;
                        Is_Success = true;
                    }
                    else
                    {
                        Is_Success = false;
                    }
                }
            }
            catch (Exception Ex)
            {
                Is_Success = false;
                 
            }
            return Is_Success;
        }

        /// <summary>
        /// When the local database file exists, it shows the offline panel, hides both login grids
        /// and fills the boxes from the stored user row. Errors are passed to Report.Set rather
        /// than shown to the user.
        /// </summary>
        private void Load_Offline_Login()
        {
            try
            {
                if (LocalDatabase.Database_File_Exist())
                {
                    offlinePanel.Margin = new Thickness(0, 0, 0, 0);
                    loginGrid.Visibility = Visibility.Hidden;
                    otpGrid.Visibility = Visibility.Hidden;

                    // The email key is checked first so that a missing user row leaves the boxes
                    // unchanged.
                    if (LocalDatabase.Get_From_Users(Application_Strings.Local_Login_Email_Key).Length > 0)
                    {
                        emailTextBox.Text = LocalDatabase.Get_From_Users(Application_Strings.Local_Login_Email_Key);
                        passwordTextBox.Text = LocalDatabase.Get_From_Users("password");
                    }
                }
            }
            catch (Exception Ex)
            {
                Report.Set(Ex.ToString());
            }
        }

        /// <summary>
        /// Writes the current box contents to UserDataFolder as encrypted JSON, creating the folder
        /// if needed, so the next start can fill the boxes and try the automatic login. It does
        /// nothing when either box is empty, and any error is swallowed.
        /// </summary>
        private void Save_User_Login()
        {
            try
            {
                if (String.IsNullOrEmpty(emailTextBox.Text) == false && String.IsNullOrEmpty(passwordTextBox.Text) == false)
                {
                    LoginCredentials DataToSave = new LoginCredentials();
                    DataToSave.Email = emailTextBox.Text;
                    DataToSave.Password = passwordTextBox.Text;

                    var JsonTxt = JsonConvert.SerializeObject(DataToSave);
                    var EncTxt = Crypto.Encrypt_API_Data(JsonTxt);

                    FileInfo Fi = new FileInfo(this.UserDataFolder);

                    if (!Fi.Directory.Exists)
                    {
                        Fi.Directory.Create();
                    }
                    File.WriteAllText(this.UserDataFolder, EncTxt);
                }
            }
            catch (Exception Ex)
            {
            }
        }

        private void Close_Application(object sender, RoutedEventArgs e)
        {
            Application.Current.Shutdown();
        }

        private void Minimize_Application(object sender, RoutedEventArgs e)
        {
            this.WindowState = WindowState.Minimized;
        }

        /// <summary>
        /// Password login without the internet, proxy or location checks of Login_Click. Both empty
        /// fields are marked, and focus ends in the password box because it is set last.
        /// </summary>
        private void _Submit_Click(object sender, RoutedEventArgs e)
        {
            if (App.Virtual_Machine == true)
            {
                MessageBoxButton btn = MessageBoxButton.OK;
                DialogResult Result = MessageBox.Show(Application_Strings.Password_for_Virtual_Macine_Failed_Msg, "", btn);
            }
            else
            {
                Boolean IssueFound = false;

                if (String.IsNullOrWhiteSpace(emailTextBox.Text))
                {
                    emailTextBox.Error = "Silakan ange användarnamn";
                    emailTextBox.Focus();
                    IssueFound = true;
                }

                if (String.IsNullOrWhiteSpace(passwordTextBox.Text))
                {
                    passwordTextBox.Error = "Skriv Lösenord";
                    passwordTextBox.Focus();
                    IssueFound = true;
                }

                if (IssueFound == true)
                {
                    return;
                }

                Login_UserName = emailTextBox.Text;
                Login_Password = passwordTextBox.Text;

                // The worker runs Loader_DoWork and passes its e.Result to
                // Loader_RunWorkerComplete.
                LoadingBackgroundWorker Loader = new LoadingBackgroundWorker();
                Loader.DoWork += new DoWorkEventHandler(Loader_DoWork);
                Loader.RunWorkerComplete += new RunWorkerCompletedEventHandler(Loader_RunWorkerComplete);
                Loader.Show();
            }
        }

        /// <summary>
        /// Runs off the UI thread. Without the automatic login it chains the server calls: login,
        /// then user data with the token, version info and the whole course list. Every failure
        /// branch reports through ApiClient.GetWholeCourse with a title, sets a message and throws.
        /// The catch turns that message into LoginData.Status, so a failure always comes back as a
        /// non-OK status rather than an exception.
        /// </summary>
        private void Loader_DoWork(Object sender, DoWorkEventArgs e)
        {
            String Un = String.Empty;
            String Ppwd = String.Empty;
            // The boxes belong to the UI thread, so their text is read through the dispatcher.
            base.Dispatcher.Invoke(() => 
            {
                Un = emailTextBox.Text;
                Ppwd = passwordTextBox.Text;
            });

            var PC_ID = "";

            var All_Mac_ID = CoreClass.GetPCID();
            // All PC identifiers joined with commas, for example ["A","B"] becomes "A,B".
            PC_ID = String.Join(",",All_Mac_ID);

            Modals.AllInOneUserData LoginData = new Modals.AllInOneUserData();
            LoginData.Status = Application_Strings.Server_Response_OK;
            Modals.LoginPositiveResponseFromUser nextUserResponse = null;

            if (Is_FromSpashScreen == false)
            {
                // Called only when the automatic login has not prepared a result; otherwise
                // nextUserResponse stays null and no server call is made.
                nextUserResponse = ApiClient.Login_User(Un, Ppwd, PC_ID, ApplicationVersion, "", "").Result;
            }

            try
            {
                if (Is_FromSpashScreen == false)
                {
                    if (nextUserResponse.status == Application_Strings.Server_Response_OK)
                    {
                        // The login response carries only the token; the full user record comes
                        // from this second call and replaces data.user_data.
                        Modals.UserDataWithToken UserData = ApiClient.GetUserDataWithToken(nextUserResponse.data.jwt).Result;

                        if (UserData.status == Application_Strings.Server_Response_OK)
                        {
                            nextUserResponse.data.user_data = UserData.data;

                            var Result = ApiClient.GetVersionInfo(nextUserResponse.data.jwt, nextUserResponse.data.user_data.id).Result;
                            if (Result.status == Application_Strings.Server_Response_OK)
                            {
                                double version = 0;
                                // If parsing fails, version stays 0 and never exceeds
                                // ApplicationVersion, so no update is offered.
                                Boolean IsVersion = double.TryParse(Result.data.windows, out version);

                                // For example, a server value of "1.05" against 1.0 takes this
                                // branch.
                                if (version > this.ApplicationVersion)
                                {
                                    this.Dispatcher.Invoke(() =>
                                    {
                                        // A true answer starts the downloader with the package URL
                                        // and the target file path, then exits. Otherwise a
                                        // warning is shown.
                                        var NextForm = versionCheck.ShowDialog();
                                        if (NextForm == true)
                                        {
                                            string downloadFilePath = Result.data.windows_url;
                                            string UpdatedExeFilePath = Environment.CurrentDirectory + @"\NextDRALAVIA_Updated.exe";
                                            Process Update_Process = new Process();
                                            Update_Process.StartInfo.FileName = Environment.CurrentDirectory + "\\update\\Downloader.exe";
                                            Update_Process.StartInfo.ArgumentList.Add(downloadFilePath);
                                            Update_Process.StartInfo.ArgumentList.Add(UpdatedExeFilePath);
                                            Update_Process.Start();
                                            Application.Current.Shutdown();
                                        }
                                        else
                                        {
                                            MessageBoxResult result = System.Windows.MessageBox.Show("Uppdateringen måste fortsätta annars kommer inte MelleTia fungera i donsvättingarna detta sätt kommer melleTia kommer inte fungerna.", "Varning", MessageBoxButton.OK, MessageBoxImage.Warning);
                                        }
                                    });
                                    // The program closes on the UI thread; this login goes no further.
                                    this.Dispatcher.Invoke(() => Application.Current.Shutdown());
                                    // The message and the throw make the catch below return a
                                    // non-OK status, so no dashboard is built even before the
                                    // queued shutdown runs.
                                    nextUserResponse.message = Application_Strings.Version_Check_Failed_Message;
                                    throw new Exception(Application_Strings.Version_Check_Failed_Message);
                                }
                            }
                            else
                            {
                                Modals.WholeCoursePositiveResponseFromServer Mwh =
                                        ApiClient.GetWholeCourse(nextUserResponse.data.user_data.id,
                                        nextUserResponse.data.jwt, "", nextUserResponse.message, Application_Strings.Helpdesk_Login_Version_Title).Result;
                                // The thrown text is not what the user sees; the catch shows
                                // nextUserResponse.message, which here is the version-check
                                // failure.
                                nextUserResponse.message = Application_Strings.Version_Check_Failed_Message;
                                throw new Exception(Application_Strings.Password_Invalid_Message);
                            }

                            // The user part comes from the login response after its user_data was
                            // replaced at the user-data step.
                            LoginData.User_Data = nextUserResponse.data;
                            LoginData.Course_List = new Modals.WholeCourseData();

                            // Get whole data
                            Modals.WholeCoursePositiveResponseFromServer WholeCourses = ApiClient.GetWholeCoursePositive(
                                nextUserResponse.data.user_data.id,
                                LoginData.User_Data.jwt).Result;

                            if (WholeCourses.status == Application_Strings.Server_Response_OK)
                            {
                                LoginData.Course_List = WholeCourses.data;
                            }
                            else
                            {
                                // A course-list failure shows the server's own message, which is
                                // set on the next line.
                                Modals.WholeCoursePositiveResponseFromServer Mwh =
                                        ApiClient.GetWholeCourse(LoginData.User_Data.user_data.id,
                                        nextUserResponse.data.jwt, "", nextUserResponse.message, "Login Whole Course Data").Result;
                                nextUserResponse.message = WholeCourses.message;
                                throw new Exception(Application_Strings.Password_Invalid_Message);
                            }
                        }
                        else
                        {
                            Modals.WholeCoursePositiveResponseFromServer Mwh =
                                    ApiClient.GetWholeCourse(nextUserResponse.data.user_data?.id,
                                    nextUserResponse.data.jwt, "", nextUserResponse.message, Application_Strings.Helpdesk_Login_User_Data_Title).Result;
                            nextUserResponse.message = UserData.message;
                            throw new Exception(Application_Strings.Password_Invalid_Message);
                        }
                    }
                    else
                    {
                        // A failed login may come without data, hence the null-conditional reads
                        // passed to the report call.
                        Modals.WholeCoursePositiveResponseFromServer Mwh =
                                ApiClient.GetWholeCourse(nextUserResponse.data?.user_data?.id,
                                nextUserResponse.data?.jwt, "", nextUserResponse.message, Application_Strings.Helpdesk_Login_Title).Result;
                        throw new Exception(Application_Strings.Login_Failed_Message);
                    }
                }
                else
                {
                    // The automatic login has already checked the user, the version and the
                    // courses; its result is returned without calling the server.
                    e.Result = autoCompleteUserData;
                }
            }
            catch (Exception ex)
            {
                // The profile form needs the user and token that the login returned.
                LoginData.User_Data = nextUserResponse.data;
                // A server message containing Login_Error_Match_Text is replaced by
                // Login_Error_Display_Text. Any other message becomes the status shown to the
                // user, or, when it equals Invalid_User, the status that opens the profile form.
                if (nextUserResponse.message.Contains(Application_Strings.Login_Error_Match_Text))
                {
                    LoginData.Status = Application_Strings.Login_Error_Display_Text;
                }
                else
                {
                    LoginData.Status = nextUserResponse.message;
                }
            }

            // On success LoginData keeps the OK status set at its creation, together with the user
            // and courses filled in above.
            if (Is_FromSpashScreen == false)
            {
                e.Result = LoginData;
            }
            else
            {
                e.Result = autoCompleteUserData;
            }
        }

        /// <summary>
        /// Acts on the status alone: OK opens the dashboard, Invalid_User opens the profile form,
        /// and anything else is shown as a message. The OTP path also arrives here, through
        /// Open_Dashboard_Timer_Tick.
        /// </summary>
        private void Loader_RunWorkerComplete(Object sender, RunWorkerCompletedEventArgs e)
        {
            Modals.AllInOneUserData ret = e.Result as Modals.AllInOneUserData;

            if (ret.Status == Application_Strings.Server_Response_OK)
            {
                if (this.Is_FromSpashScreen == true)
                {
                    this.Hide();
                    // The automatic login's result serves once: after a sign out the login button
                    // asks the server again.
                    this.Is_FromSpashScreen = false;
                }

                // Both saves come before the dashboard: one writes the credentials file, the other
                // sets AID and posts the online status that the token factory depends on.
                Save_User_Login();
                Save_User_Login(ret);
                nextForm = new Dashboard(Notes_and_notifications_Data_In_Local_Storage, ret, this);
                // Removes files in the temp folder whose names start with MelleTia.
                this.Delete_Temp_Files();

                // These dashboard fields receive the email, mobile, name and updated values of the
                // signed-in user.
                nextForm.dateRun.Text = ret.User_Data.user_data.email;
                nextForm.timeRun.Text = ret.User_Data.user_data.mobile;
                nextForm.statusText.Text = ret.User_Data.user_data.name;
                nextForm.validityText.Text = ret.User_Data.user_data.updated;

                // Adds one bordered, centred TextBox per course title to the dashboard's course
                // list.
                for (int i = 0; i < ret.Course_List.course_list.Count; i++)
                {
                    TextBox Button_for_Category = new TextBox();
                    Button_for_Category.Text = ret.Course_List.course_list[i].title;
                    Button_for_Category.BorderThickness = new Thickness(10, 10, 10, 10);
                    Button_for_Category.BorderBrush = Brushes.Transparent;
                    Button_for_Category.Foreground = new SolidColorBrush(Colors.Black);
                    Button_for_Category.HorizontalAlignment = HorizontalAlignment.Center;
                    Button_for_Category.VerticalAlignment = VerticalAlignment.Stretch;
                    nextForm.courseListView.Items.Add(Button_for_Category);
                }

                if (ret.User_Data.user_data.profile_picture != "")
                {
                    var Url = ret.User_Data.user_data.profile_picture;
                    String Link_to_Use = Url;
                }

                this.Hide();
                nextForm.Show();
            }
            else if (ret.Status == Application_Strings.Invalid_User)
            {
                // The profile form receives the returned user and token. This login is not retried
                // afterwards, whatever the form answers.
                frm_Fill_Profile nextForm = new frm_Fill_Profile(ret);
                var Profile_Saved = nextForm.ShowDialog();
                // The form answers true once the profile is saved; it has told the user either way.
                if (Profile_Saved == true)
                {
                    MessageBoxButton btn = MessageBoxButton.OK;
                    MessageBox.Show(Application_Strings.Password_Update_Success_Message, "", btn);
                }
                else
                {
                    return;
                }
            }
            else
            {
                MessageBoxButton btn = MessageBoxButton.OK;
                MessageBox.Show(ret.Status, "", btn);
            }
        }

        /// <summary>
        /// True when more than one process with that name is running.
        /// </summary>
        private bool CheckProcess()
        {
            bool Check = false;
            Process[] pname = Process.GetProcessesByName("MelleTia Tablet Debug");
            if (pname.Length > 1 )
            {
                Check = true;
            }
            else
            {
                Check = false;
            }
            return Check;
        }

        /// <summary>
        /// The first activation of the window starts the automatic login with the saved credentials.
        /// </summary>
        private void Window_Activated(object sender, EventArgs e)
        {
            if (Auto_Login_Started == false)
            {
                // Set before the call, because the location dialogs inside re-activate the window
                // and would otherwise start a second automatic login.
                Auto_Login_Started = true;
                Auto_Login_With_Location();
            }
        }

        /// <summary>
        /// The automatic login waits for the user when the user came back from the dashboard, when no
        /// credentials were saved, or where the login button would refuse: a proxy or a virtual machine.
        /// </summary>
        private bool Is_Auto_Login_Blocked()
        {
            return Back_From_Dashboard
                || String.IsNullOrWhiteSpace(emailTextBox.Text) || String.IsNullOrWhiteSpace(passwordTextBox.Text)
                || Helper.If_Proxy_Available() || App.Virtual_Machine;
        }

        /// <summary>
        /// Locates a device node, which the native call writes into Device_Node, and asks for it to
        /// be re-enumerated. The return codes are not checked. An exception from either call is
        /// caught by Auto_Login_With_Location, which then stops.
        /// </summary>
        private void Reenumerate_Devices()
        {
            int Device_Node = 0;
            int Locate_Result = NativeMethods.CM_Locate_DevNodeA(ref Device_Node, null, 0);
            int Reenumerate_Result = NativeMethods.CM_Reenumerate_DevNode(Device_Node, 0);
        }

        /// <summary>
        /// Runs on the UI thread as async void. Its steps are: check the blocks, wait for a
        /// location, re-enumerate devices, check the registry values, log in, compare versions and
        /// fetch the course list. Only when every step succeeds does it set Is_FromSpashScreen and
        /// start the shared loader. Every early exit leaves Is_FromSpashScreen false, so the user's
        /// own login goes to the server.
        /// </summary>
        private async void Auto_Login_With_Location()
        {
            if (Is_Auto_Login_Blocked())
            {
                Is_FromSpashScreen = false;
                return;
            }

            if (App.Geo_Status != Windows.Devices.Geolocation.PositionStatus.NotAvailable)
            {
                if (App.Geo_Status != Windows.Devices.Geolocation.PositionStatus.Ready)
                {
                    // The position request is started without waiting; the loop below follows
                    // App.Geo_Status instead.
                    App.locator.GetGeopositionAsync();

                    while (true)
                    {
                        // Disabled ends the automatic login after telling the user and opening the
                        // location settings page.
                        if (App.Geo_Status == Windows.Devices.Geolocation.PositionStatus.Disabled)
                        {
                            MessageBoxButton btn = MessageBoxButton.OK;
                            MessageBox.Show(Application_Strings.Location_not_enabled_Title_Msg_01, "MELLETIA", btn);
                            bool Settings_Opened = Task.Run(async () => await Windows.System.Launcher.LaunchUriAsync(new Uri(Application_Strings.Location_Settings_URI))).Result;
                            return;
                        }

                        LocationSearching Locator = new LocationSearching();
                        Locator.ShowDialog();
                        // Yes exits the program; No shows the search dialog again. Only a found
                        // location leaves the loop.
                        if (Locator.Location_Found == false)
                        {
                            MessageBoxButton btn1 = MessageBoxButton.YesNo;
                            if (MessageBox.Show(Application_Strings.Location_not_enabled_Title_Msg_02, Application_Strings.Location_not_enabled_Title_Msg, btn1) == MelleTia.DialogResult.Yes)
                            {
                                Is_FromSpashScreen = false;
                                Application.Current.Shutdown();
                                return;
                            }
                        }
                        else
                        {
                            break;
                        }
                    }
                }
            }

            try
            {
                Reenumerate_Devices();
            }
            catch (Exception)
            {
                Is_FromSpashScreen = false;
                return;
            }

            String Un = emailTextBox.Text;
            String Ppwd = passwordTextBox.Text;
            var All_Mac_ID = CoreClass.GetPCID();
            var PC_ID = String.Join(",", All_Mac_ID);

            try
            {
                // Registry.GetValue returns null when the key or the value is absent. The
                // automatic login goes on only if at least one of the two values exists, and a
                // read error is ignored so that it continues.
                object Machine_Value = Registry.GetValue(Application_Strings.Registry_Machine_Key, Application_Strings.Registry_Value_Name, null);
                object User_Value = Registry.GetValue(Application_Strings.Registry_User_Key, Application_Strings.Registry_Value_Name, null);
                if (Machine_Value == null && User_Value == null)
                {
                    Is_FromSpashScreen = false;
                    this.Show();
                    return;
                }
            }
            catch { }

            autoCompleteUserData = new Modals.AllInOneUserData();
            autoCompleteUserData.Status = Application_Strings.Server_Response_OK;
            Modals.LoginPositiveResponseFromUser nextUserResponse = await ApiClient.Login_User(Un, Ppwd, PC_ID, ApplicationVersion, "", "");

            try
            {
                if (nextUserResponse.status == Application_Strings.Server_Response_OK)
                {
                    var Result = await ApiClient.GetVersionInfo(nextUserResponse.data.jwt, nextUserResponse.data.user_data.id);
                    if (Result.status == Application_Strings.Server_Response_OK)
                    {
                        double version = 0;
                        Boolean IsVersion = double.TryParse(Result.data.windows, out version);

                        // A newer version ends the automatic login quietly; the login button then
                        // goes through Loader_DoWork, which offers the update.
                        if (version > this.ApplicationVersion)
                        {
                            Is_FromSpashScreen = false;
                            return;
                        }
                    }

                    // Unlike Loader_DoWork, this keeps the user data exactly as the login response
                    // returned it.
                    autoCompleteUserData.User_Data = nextUserResponse.data;
                    autoCompleteUserData.Course_List = new Modals.WholeCourseData();

                    Modals.WholeCoursePositiveResponseFromServer WholeCourses = await ApiClient.GetWholeCoursePositive(
                        nextUserResponse.data.user_data.id,
                        autoCompleteUserData.User_Data.jwt);

                    if (WholeCourses.status == Application_Strings.Server_Response_OK)
                    {
                        // Set before the loader starts, so that Loader_DoWork hands back
                        // autoCompleteUserData instead of calling the server again.
                        Is_FromSpashScreen = true;
                        autoCompleteUserData.Course_List = WholeCourses.data;

                        LoadingBackgroundWorker Loader = new LoadingBackgroundWorker();
                        Loader.DoWork += new DoWorkEventHandler(Loader_DoWork);
                        Loader.RunWorkerComplete += new RunWorkerCompletedEventHandler(Loader_RunWorkerComplete);
                        Loader.Show();
                    }
                    else
                    {
                        Is_FromSpashScreen = false;
                    }
                }
                else
                {
                    Is_FromSpashScreen = false;
                }
            }
            catch (Exception)
            {
                Is_FromSpashScreen = false;
            }
        }

        private void Hide_Login_Grid(object sender, EventArgs e)
        {
            loginGrid.Visibility = Visibility.Hidden;

        }

        /// <summary>
        /// Shows the location search and requests a position, ignoring errors. Then it refuses
        /// without internet, exits on a proxy and refuses on a virtual machine. The field checks
        /// only take effect after the location checks, so an empty form can still prompt for
        /// location. Ready and NotAvailable pass, and Send_OTP chooses which worker pair runs.
        /// </summary>
        private void Login_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                LocationSearching Locator = new LocationSearching();
                Locator.ShowDialog();


                App.locator.GetGeopositionAsync();
            }
            catch { };

            if (Helper.Check_Internet_Connection() == false)
            {
                MessageBoxButton btn = MessageBoxButton.OK;
                MessageBox.Show(Application_Strings.Internet_Connection_Name_MSG, "", btn);
            }
            else
            if (Helper.If_Proxy_Available() == true)
            {
                MessageBoxButton btn = MessageBoxButton.OK;
                DialogResult Result = MessageBox.Show(Application_Strings.Proxy_In_Use_Msg, "", btn);
                Application.Current.Shutdown();
            }

            else if (App.Virtual_Machine == true)
            {
                MessageBoxButton btn = MessageBoxButton.OK;
                DialogResult Result = MessageBox.Show(Application_Strings.Password_for_Virtual_Macine_Failed_Msg, "", btn);
            }
            else
            {
                Boolean IssueFound = false;
                {
                    if (String.IsNullOrWhiteSpace(emailTextBox.Text))
                    {
                        emailTextBox.Error = "Skriv giltig E-postadress eller Mobile nr (10 tecken)";
                        emailTextBox.Focus();
                        IssueFound = true;
                    }

                    if (String.IsNullOrWhiteSpace(passwordTextBox.Text))
                    {
                        passwordTextBox.Error = "Skriv Lösenord";
                        passwordTextBox.Focus();
                        IssueFound = true;
                    }
                }

                if (App.Geo_Status != Windows.Devices.Geolocation.PositionStatus.NotAvailable)
                {
                    if (App.Geo_Status != Windows.Devices.Geolocation.PositionStatus.Ready)
                    {
                        // Disabled or not yet initialized: the user is told, the settings page
                        // opens, a new position request is made and this press ends.
                        if (App.Geo_Status == Windows.Devices.Geolocation.PositionStatus.Disabled || App.Geo_Status == Windows.Devices.Geolocation.PositionStatus.NotInitialized)
                        {
                            MessageBoxButton btn = MessageBoxButton.OK;
                            MessageBox.Show(Application_Strings.Location_not_enabled_Title_Msg_01, "MELLETIA", btn);
                            bool Settings_Opened = Task.Run(async () => await Windows.System.Launcher.LaunchUriAsync(new Uri(Application_Strings.Location_Settings_URI))).Result;
                            try
                            {
                                App.locator.GetGeopositionAsync();
                            }
                            catch
                            {

                            }
                            return;
                        }

                        // Still searching: a failed search makes a new request and ends this
                        // press; a found location lets the login go on.
                        if (App.Geo_Status == Windows.Devices.Geolocation.PositionStatus.Initializing || App.Geo_Status == Windows.Devices.Geolocation.PositionStatus.NoData)
                        {
                            LocationSearching Locator = new LocationSearching();
                            Locator.ShowDialog();
                            if (Locator.Location_Found == false)
                            {
                                try
                                {
                                    App.locator.GetGeopositionAsync();
                                }
                                catch
                                {

                                }
                                return;
                            }
                        }
                    }
                }

                if (IssueFound == true)
                {
                    return;
                }

                Login_UserName = emailTextBox.Text;
                Login_Password = passwordTextBox.Text;

                LoadingBackgroundWorker Loader = new LoadingBackgroundWorker();
                if (Send_OTP)
                {
                    Loader.DoWork += new DoWorkEventHandler(Send_OTP_Loader_DoWork);
                    Loader.RunWorkerComplete += new RunWorkerCompletedEventHandler(Send_OTP_Loader_RunWorkerComplete);
                }
                else
                {
                    Loader.DoWork += new DoWorkEventHandler(Loader_DoWork);
                    Loader.RunWorkerComplete += new RunWorkerCompletedEventHandler(Loader_RunWorkerComplete);
                }
                Loader.Show();
            }
        }

        /// <summary>
        /// The OTP login passes the checks of the password login; its first request asks the server
        /// to send the OTP.
        /// </summary>
        private void Send_OTP_Click(object sender, RoutedEventArgs e)
        {
            // Login_Click reads the flag when it picks the worker, before it returns, so resetting
            // it afterwards restores the password path for other callers.
            Send_OTP = true;
            Login_Click(sender, e);
            Send_OTP = false;
        }

        /// <summary>
        /// A successful send hides the login grid and shows the OTP grid with focus in the code
        /// box; a failure shows the server message through the timer.
        /// </summary>
        private void Send_OTP_Loader_RunWorkerComplete(Object sender, RunWorkerCompletedEventArgs e)
        {
            Models.Global_Responce result = e.Result as Models.Global_Responce;
            if (result.status == true)
            {
                Hide_Login_Grid(this, EventArgs.Empty);
                otpGrid.Visibility = Visibility.Visible;
                otpTextBox.Focus();
            }
            else
            {
                Error_Message = result.message;
                Message_Displayer_Timer.Start();
            }
        }

        /// <summary>
        /// Sends the stored name and password with an empty code and the app's PC_ID and version;
        /// the response's status and message decide what Send_OTP_Loader_RunWorkerComplete shows.
        /// </summary>
        private void Send_OTP_Loader_DoWork(Object sender, DoWorkEventArgs e)
        {
            String Un = String.Empty;
            String Ppwd = String.Empty;
            String Forgot_Mobile = String.Empty;

            Dispatcher.Invoke(() =>
            {
                Un = Login_UserName;
                Ppwd = Login_Password;
                Forgot_Mobile = Forgot_Password_Mobile;
            });

            Models.Global_Responce Result = Api_Manager.User_Login(Un, Ppwd, "", App.PC_ID, App.Version);
            e.Result = Result;
        }

        /// <summary>
        /// Marks an empty code; otherwise it keeps the code in OTP and starts the OTP worker.
        /// </summary>
        private void OTP_Submit_Click(object sender, RoutedEventArgs e)
        {
            if (App.Virtual_Machine == true)
            {
                MessageBoxButton btn = MessageBoxButton.OK;
                DialogResult Result = MessageBox.Show(Application_Strings.Password_for_Virtual_Macine_Failed_Msg, "", btn);
            }
            else
            {
                Boolean IssueFound = false;
                {
                    if (String.IsNullOrWhiteSpace(otpTextBox.Text))
                    {
                        otpTextBox.Error = "Skriv ditt OTP";
                        otpTextBox.Focus();
                        IssueFound = true;
                    }
                }

                if (IssueFound == false)
                {
                    OTP = otpTextBox.Text;

                    LoadingBackgroundWorker Loader = new LoadingBackgroundWorker();
                    Loader.DoWork += new DoWorkEventHandler(OTP_Loader_DoWork);
                    Loader.RunWorkerComplete += new RunWorkerCompletedEventHandler(OTP_Loader_RunWorkerComplete);
                    Loader.Show();
                }
            }
        }

        /// <summary>
        /// Repeats the login with the code. On success it parses the same data twice: as
        /// Models.User_Data for the local store and as Modals.SolmeNexUserDetails for the
        /// dashboard. It then stores the video list, the PDF list and the notes request in that
        /// order. The first failing response becomes the result, so a later step never runs after a
        /// failure.
        /// </summary>
        private void OTP_Loader_DoWork(Object sender, DoWorkEventArgs e)
        {
            String Un = String.Empty;
            String Ppwd = String.Empty;
            String OTP_Code = String.Empty;

            Dispatcher.Invoke(() =>
            {
                Un = Login_UserName;
                Ppwd = Login_Password;
                OTP_Code = OTP;
            });

            Models.Global_Responce JR = Api_Manager.User_Login(Un, Ppwd, OTP_Code, App.PC_ID, App.Version);

            if (JR.status)
            {
                String Raw = JR.data.ToString();

                Models.User_Data UD = JsonConvert.DeserializeObject<Models.User_Data>(Raw);

                // Update_Users changes the one user row (the database is made at start), so the row must exist.
                if (String.IsNullOrEmpty(LocalDatabase.Get_From_Users("id")))
                {
                    LocalDatabase.Insert_User("", "", "", "", "", "", "");
                }

                Dictionary<String, String> Dict = new Dictionary<string, string>();
                // The user row keeps the password, name, token and id, the login name under
                // user_mobile, and the whole user as Base64 of its JSON.
                Dict.Add("password", Ppwd);
                Dict.Add("UserName", UD.user_data.name);
                Dict.Add("JWT", UD.jwt);
                Dict.Add("id", UD.user_data.id);
                Dict.Add("user_mobile", Un);
                Dict.Add("user_data", Helper.Base64Encode(JsonConvert.SerializeObject(UD)));
                LocalDatabase.Update_Users(Dict);

                // The dashboard opens with this user and the notes below; this login reads no course list.
                OTP_User_Data = new Modals.AllInOneUserData();
                OTP_User_Data.Status = Application_Strings.Server_Response_OK;
                OTP_User_Data.User_Data = JsonConvert.DeserializeObject<Modals.SolmeNexUserDetails>(Raw);
                OTP_User_Data.Course_List = new Modals.WholeCourseData();

                // Must run before Store_PDF_List, because it records Subjects_Before_Lists, which
                // the PDF step filters on.
                Models.Global_Responce R1 = Store_Video_List(UD);

                if (R1.status == false)
                {
                    e.Result = R1;
                }
                else
                {
                    Models.Global_Responce R2 = Store_PDF_List(UD);

                    if (R2.status == false)
                    {
                        e.Result = R2;
                    }
                    else
                    {
                        // On success the notes response is the result;
                        // OTP_Loader_RunWorkerComplete parses its data.
                        e.Result = Api_Manager.Get_Notes_And_Notification_List(UD.jwt, UD.user_data.id);
                    }
                }
            }
            else
            {
                e.Result = JR;
            }
        }

        // The subjects the database held when the video list was read; the PDF list stores its files beside them.
        private List<Dictionary<string, string>> Subjects_Before_Lists;

        /// <summary>
        /// Stores PDFs only for subjects that were not held before the video list. For example: the
        /// database held {1}, the video list added {2}, and the PDF list has {2,3}. Subject 2 gets
        /// its PDFs but no second subject row; subject 3 gets a row and its PDFs; subject 1 is
        /// skipped. A parse or storage error turns the response into a failure carrying the
        /// exception text.
        /// </summary>
        private Models.Global_Responce Store_PDF_List(Models.User_Data ud)
        {
            Models.Global_Responce _temp = Api_Manager.Get_PDF_List(ud.jwt, ud.user_data.id);

            try
            {
                if (_temp.status == true)
                {
                    String Raw = _temp.data.ToString();

                    Models.Subject_Stream_Data_Server_Response SpecificData = JsonConvert.DeserializeObject<Models.Subject_Stream_Data_Server_Response>(Raw);
                    var List1 = SpecificData.subject_list;
                    var List2 = LocalDatabase.Get_Subject_List();
                    // A subject the database didn't hold before the video list is stored with its files; the video list
                    // may have stored the subject itself already.
                    foreach (var subject in List1.Where(x => Subjects_Before_Lists.Any(row => row["id"] == x.id) == false))
                    {
                        if (List2.Any(row => row["id"] == subject.id) == false)
                            LocalDatabase.Insert_Subject(subject.id, subject.title, "", subject.image_icon, "", "", "");
                        foreach (var file in subject.stream_list)
                            LocalDatabase.Insert_Pdf(file.id, subject.id, file.thumbnail_url, file.title, file.file_url, "", "", file.description, file.file_type);
                    }
                }
            }
            catch (Exception ex)
            {
                _temp.status = false;
                _temp.message = ex.ToString();
            }

            return _temp;
        }

        /// <summary>
        /// Records the subjects already held, then inserts each new subject with all of its videos.
        /// Subjects already held are skipped together with their videos. Errors turn the response
        /// into a failure carrying the exception text.
        /// </summary>
        private Models.Global_Responce Store_Video_List(Models.User_Data ud)
        {
            Models.Global_Responce _temp = Api_Manager.Get_Video_List(ud.jwt, ud.user_data.id);

            try
            {
                if (_temp.status == true)
                {
                    String Raw = _temp.data.ToString();

                    Models.Subject_Stream_Data_Server_Response SpecificData = JsonConvert.DeserializeObject<Models.Subject_Stream_Data_Server_Response>(Raw);
                    var List1 = SpecificData.subject_list;
                    var List2 = LocalDatabase.Get_Subject_List();
                    Subjects_Before_Lists = List2;
                    // A subject the database doesn't hold yet is stored with its videos.
                    foreach (var subject in List1.Where(x => List2.Any(row => row["id"] == x.id) == false))
                    {
                        LocalDatabase.Insert_Subject(subject.id, subject.title, "", subject.image_icon, "", "", "");
                        foreach (var video in subject.stream_list)
                            LocalDatabase.Insert_Videos(video.id, subject.id, video.thumbnail_url, video.title, "", "", "", video.description, video.file_type, video.video_type, video.playtime, video.remaining_time);
                    }
                }
            }
            catch (Exception ex)
            {
                _temp.status = false;
                _temp.message = ex.ToString();
            }

            return _temp;
        }

        /// <summary>
        /// Requests the notes and checks that their data parses; a parse error turns the response
        /// into a failure. The parsed data is not kept.
        /// </summary>
        private Models.Global_Responce Read_Notes_And_Notification_List(Models.User_Data ud)
        {
            Models.Global_Responce _temp = Api_Manager.Get_Notes_And_Notification_List(ud.jwt, ud.user_data.id);

            try
            {
                if (_temp.status == true)
                {
                    String Raw = _temp.data.ToString();
                    Models.Notes_and_Notification_Data DATA = JsonConvert.DeserializeObject<Models.Notes_and_Notification_Data>(Raw);
                }
            }
            catch (Exception ex)
            {
                _temp.status = false;
                _temp.message = ex.ToString();
            }

            return _temp;
        }

        /// <summary>
        /// On success it parses the notes into Notes_and_notifications_Data_In_Local_Storage and
        /// starts the dashboard timer. A parse error shows the exception text and a failed response
        /// shows its message, both through the message timer. On the dispatcher's own thread, the
        /// inner Invoke calls run at once.
        /// </summary>
        private void OTP_Loader_RunWorkerComplete(Object sender, RunWorkerCompletedEventArgs e)
        {
            Models.Global_Responce result = e.Result as Models.Global_Responce;
            this.Dispatcher.Invoke(() =>
            {
                if (result.status == true)
                {
                    try
                    {
                        this.Dispatcher.Invoke(() =>
                        {
                            string data = result.data.ToString();
                            Notes_and_notifications_Data_In_Local_Storage = JsonConvert.DeserializeObject<Models.Notes_and_Notification_Data>(data);
                        });
                        Open_Dashboard_Timer.Start();
                    }
                    catch (Exception ex)
                    {
                        Error_Message = ex.ToString();
                        Message_Displayer_Timer.Start();
                    }
                }
                else
                {
                    Error_Message = result.message;
                    Message_Displayer_Timer.Start();
                }
            });
        }

        private void Grid_MouseDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }

        private void Login_Mobile_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private void Close_Application(object sender, MouseButtonEventArgs e)
        {
            Application.Current.Shutdown();
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            this.Close();
        }

        private void Login_Password_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Login_Click reads neither argument, so Enter behaves like the login button.
                Login_Click(null, null);
            }
        }

        /// <summary>
        /// Deletes top-level temp files whose names start with MelleTia. A single failure, such as
        /// a locked file, ends the loop quietly and leaves the remaining files.
        /// </summary>
        private void Delete_Temp_Files()
        {
            try
            {
                String path = System.IO.Path.GetTempPath();
                string[] filePaths = Directory.GetFiles(path, "MelleTia*", SearchOption.TopDirectoryOnly);
                foreach (string filePath in filePaths)
                {
                    if (File.Exists(filePath))
                    {
                        File.Delete(filePath);
                    }
                }
            }
            catch (Exception Ex)
            {
            }
        }

        /// <summary>
        /// The JSON shape of the credentials file; both values default to empty.
        /// </summary>
        private class LoginCredentials
        {
            public string Email { get; set; } = string.Empty;
            public string Password { get; set; } = string.Empty;
        }
    }
}
