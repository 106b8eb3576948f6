/*
 * Starts the Zoom SDK when the application launches and shuts it down when the application exits.
 * Only if initialization returns SDKERR_SUCCESS does it copy the command-line arguments, by
 * position, into static fields of Modals.UserModal. The meeting window and the polling timer read
 * their join and query values from those fields.
 */
using System;
using System.Windows;
using ZOOM_SDK_DOTNET_WRAP;

namespace zoom_sdk_demo
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// Runs before any window opens. The UserModal fields it fills are read later by
        /// webinarWindow.ZoomMeetingOpen.
        /// </summary>
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            try
            {
                var param = new InitParam();
                param.web_domain = "https://zoom.us";
                // If Initialize returns anything other than SDKERR_SUCCESS, no argument is stored
                // and every UserModal field keeps whatever value it already had.
                var ret_init = CZoomSDKeDotNetWrap.Instance.Initialize(param);
                if (ret_init == SDKError.SDKERR_SUCCESS)
                {
                    // Arguments map strictly by position. For example, the arguments "123 pw Ana"
                    // set only Meeting_Id, Meeting_Password and User_Name. Arguments past index 11
                    // are ignored.
                    for (int i = 0; i < e.Args.Length; i++)
                    {
                        if (i == 0)      //meetingNo
                        {
                            Modals.UserModal.Meeting_Id = e.Args[i];
                        }
                        else if (i == 1) //pwd
                        {
                            Modals.UserModal.Meeting_Password = e.Args[i];
                        }
                        else if (i == 2) //disPlayName
                        {
                            Modals.UserModal.User_Name = e.Args[i];
                        }
                        else if (i == 3) //webinarToken
                        {
                            Modals.UserModal.Webinar_Token = e.Args[i];
                        }
                        else if (i == 4)
                        {
                            Modals.UserModal.mobileNumber = e.Args[i];
                        }
                        else if (i == 5)
                        {
                            Modals.UserModal.user_id = e.Args[i];
                        }
                        else if (i == 6)
                        {
                            Modals.UserModal.courseid = e.Args[i];
                        }
                        else if (i == 7)
                        {
                            Modals.UserModal.streamid1 = e.Args[i];
                        }
                        else if (i == 8)
                        {
                            Modals.UserModal.subjectid = e.Args[i];
                        }
                        else if (i == 9)
                        {
                            Modals.UserModal.topicid = e.Args[i];
                        }
                        else if (i == 10)
                        {
                            Modals.UserModal.Video_Id = e.Args[i];
                        }
                        else if (i == 11)
                        {
                            Modals.UserModal.jwt = e.Args[i];
                        }

                    }

                }
            }
            catch (Exception es)
            {
                // Any exception from initialization or argument copying stops here. Only its
                // message is read into a local, so startup goes on with whichever fields were
                // already set.
                var message =es.Message;
            }

        }

        private void Application_Exit(object sender, ExitEventArgs e)
        {
            // Pairs with Initialize in Application_Startup. It runs on every application exit,
            // including the Shutdown calls made from the windows.
            CZoomSDKeDotNetWrap.Instance.CleanUp();
        }

    }
}
