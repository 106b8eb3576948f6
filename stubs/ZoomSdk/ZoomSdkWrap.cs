// Stand-in for ZOOM_SDK_DOTNET_WRAP, the .NET wrapper of the native meeting SDK: a host program that the
// package registry does not serve. It holds only the members the live-class program (002_zoomsdkdemo)
// calls, under the names that program gives them, and runs no real meeting: there is no video, no window
// and no other participant. SDKAuth answers its own authentication callback; Join lets the local user in
// alone (status callbacks, onUserJoin, the audio status); Leave ends the meeting; mute, video and hand
// calls change the local user's state and raise the matching callbacks. Callbacks are posted to the
// caller's synchronization context (the WPF dispatcher), as the native SDK delivers them later through
// the message loop, never inside the call that causes them.
using System;
using System.Threading;

namespace ZOOM_SDK_DOTNET_WRAP
{
    public enum SDKError { SDKERR_SUCCESS, SDKERR_NOT_INITIALIZED, SDKERR_NOT_AUTHENTICATED, SDKERR_NOT_IN_MEETING, SDKERR_INVALID_PARAMETER }
    public enum AuthResult { AUTHRET_SUCCESS, AUTHRET_REFUSED }
    public enum MeetingStatus { MEETING_STATUS_CONNECTING, MEETING_STATUS_INMEETING, MEETING_STATUS_DISCONNECTING, MEETING_STATUS_ENDED }
    public enum MeetingType { MEETING_TYPE_NONE, MEETING_TYPE_NORMAL }
    public enum VideoStatus { Video_ON, Video_OFF }
    public enum LeaveMeetingCmd { LEAVE_MEETING }
    public enum SDKUserType { SDK_UT_WITHOUT_LOGIN }
    // Named by the program's login callback only; the stand-in has no login.
    public enum LOGINSTATUS { }
    public enum LOGINFAILREASON { }
    public interface IAccountInfo { }

    // Handed to the program by the host and raised only by other participants, whom the stand-in never has.
    public interface IChatMsgInfoDotNetWrap { uint GetSenderUserId(); }
    public interface IRequestStartAudioHandlerWrap { SDKError Accept(); SDKError Cancel(); }
    public interface IRequestStartVideoHandlerWrap { }

    public delegate void onAuthenticationReturn(AuthResult ret);
    public delegate void onLogout();
    public delegate void onMeetingStatusChanged(MeetingStatus status, int iResult);
    public delegate void onHostChangeNotification(uint userId);
    public delegate void onLowOrRaiseHandStatusChanged(bool bLow, uint userid);
    public delegate void onUserJoin(Array lstUserID);
    public delegate void onUserLeft(Array lstUserID);
    public delegate void onUserNameChanged(uint userId, string userName);
    public delegate void onUserAudioStatusChange(Array lstAudioStatusChange);
    public delegate void onHostRequestStartAudio(IRequestStartAudioHandlerWrap handler);
    public delegate void onUserVideoStatusChange(uint userId, VideoStatus status);
    public delegate void onHostRequestStartVideo(IRequestStartVideoHandlerWrap handler);
    public delegate void onChatMsgNotifcation(IChatMsgInfoDotNetWrap chatMsg);

    public class InitParam { public string web_domain; }
    public class AuthParam { public string appKey; public string appSecret; }
    public class JoinParam4WithoutLogin { public ulong meetingNumber; public string userName; public string psw; public string webinarToken; }
    public class JoinParam { public SDKUserType userType; public JoinParam4WithoutLogin withoutloginJoin; }
    public struct HWNDDotNet { public UInt64 value; }
    public struct ShowChatDlgParam { public HWNDDotNet hChatWnd; }

    public class CZoomSDKeDotNetWrap
    {
        public static CZoomSDKeDotNetWrap Instance { get; } = new CZoomSDKeDotNetWrap();
        internal bool Initialized;
        private readonly IAuthServiceDotNetWrap auth = new IAuthServiceDotNetWrap();
        private readonly IMeetingServiceDotNetWrap meeting = new IMeetingServiceDotNetWrap();
        private readonly ICustomizedUIMgrDotNetWrap customizedUI = new ICustomizedUIMgrDotNetWrap();

        public SDKError Initialize(InitParam param)
        {
            if (string.IsNullOrEmpty(param?.web_domain)) return SDKError.SDKERR_INVALID_PARAMETER;
            Initialized = true;
            return SDKError.SDKERR_SUCCESS;
        }

        // Leaves any meeting without callbacks (the program is ending) and forgets the authentication.
        public SDKError CleanUp()
        {
            meeting.Self = null;
            auth.Authenticated = false;
            Initialized = false;
            return SDKError.SDKERR_SUCCESS;
        }

        public IAuthServiceDotNetWrap GetAuthServiceWrap() => auth;
        public IMeetingServiceDotNetWrap GetMeetingServiceWrap() => meeting;
        public ICustomizedUIMgrDotNetWrap GetCustomizedUIMgrWrap() => customizedUI;

        internal static void Post(Action callback)
        {
            SynchronizationContext context = SynchronizationContext.Current;
            if (context != null) context.Post(_ => callback(), null);
            else callback();
        }
    }

    public class IAuthServiceDotNetWrap
    {
        internal bool Authenticated;
        private onAuthenticationReturn authenticationReturn;

        public void Add_CB_onAuthenticationReturn(onAuthenticationReturn callback) { authenticationReturn += callback; }
        // The stand-in never logs out, so this handler is never raised.
        public void Add_CB_onLogout(onLogout callback) { }

        // Any key and secret are taken (sign-in is not rebuilt); empty ones are refused.
        public SDKError SDKAuth(AuthParam param)
        {
            if (!CZoomSDKeDotNetWrap.Instance.Initialized) return SDKError.SDKERR_NOT_INITIALIZED;
            Authenticated = !string.IsNullOrEmpty(param?.appKey) && !string.IsNullOrEmpty(param.appSecret);
            AuthResult result = Authenticated ? AuthResult.AUTHRET_SUCCESS : AuthResult.AUTHRET_REFUSED;
            CZoomSDKeDotNetWrap.Post(() => authenticationReturn?.Invoke(result));
            return SDKError.SDKERR_SUCCESS;
        }
    }

    public class IMeetingServiceDotNetWrap
    {
        // The local user while in a meeting, else null.
        internal IUserInfoDotNetWrap Self;
        private uint lastUserId;
        private onMeetingStatusChanged statusChanged;
        private readonly IMeetingParticipantsControllerDotNetWrap participants = new IMeetingParticipantsControllerDotNetWrap();
        private readonly IMeetingAudioControllerDotNetWrap audio = new IMeetingAudioControllerDotNetWrap();
        private readonly IMeetingVideoControllerDotNetWrap video = new IMeetingVideoControllerDotNetWrap();
        private readonly IMeetingUIControllerDotNetWrap ui = new IMeetingUIControllerDotNetWrap();
        private readonly IMeetingChatControllerDotNetWrap chat = new IMeetingChatControllerDotNetWrap();
        private readonly IMeetingConfigurationDotNetWrap configuration = new IMeetingConfigurationDotNetWrap();
        private readonly IMeetingInfoDotNetWrap info = new IMeetingInfoDotNetWrap();

        internal SDKError InMeeting => Self != null ? SDKError.SDKERR_SUCCESS : SDKError.SDKERR_NOT_IN_MEETING;

        public void Add_CB_onMeetingStatusChanged(onMeetingStatusChanged callback) { statusChanged += callback; }

        public SDKError Join(JoinParam param)
        {
            if (!CZoomSDKeDotNetWrap.Instance.GetAuthServiceWrap().Authenticated) return SDKError.SDKERR_NOT_AUTHENTICATED;
            if (Self != null || param?.withoutloginJoin == null || param.withoutloginJoin.meetingNumber == 0) return SDKError.SDKERR_INVALID_PARAMETER;
            Self = new IUserInfoDotNetWrap(++lastUserId, param.withoutloginJoin.userName);
            uint[] joined = { Self.GetUserID() };
            CZoomSDKeDotNetWrap.Post(() =>
            {
                statusChanged?.Invoke(MeetingStatus.MEETING_STATUS_CONNECTING, 0);
                statusChanged?.Invoke(MeetingStatus.MEETING_STATUS_INMEETING, 0);
                participants.UserJoin?.Invoke(joined);
                audio.AudioStatusChange?.Invoke(joined);
            });
            return SDKError.SDKERR_SUCCESS;
        }

        public SDKError Leave(LeaveMeetingCmd cmd)
        {
            if (Self == null) return SDKError.SDKERR_NOT_IN_MEETING;
            Self = null;
            CZoomSDKeDotNetWrap.Post(() =>
            {
                statusChanged?.Invoke(MeetingStatus.MEETING_STATUS_DISCONNECTING, 0);
                statusChanged?.Invoke(MeetingStatus.MEETING_STATUS_ENDED, 0);
            });
            return SDKError.SDKERR_SUCCESS;
        }

        public IMeetingInfoDotNetWrap GetMeetingInfo() => info;
        public IMeetingConfigurationDotNetWrap GetMeetingConfiguration() => configuration;
        public IMeetingUIControllerDotNetWrap GetUIController() => ui;
        public IMeetingVideoControllerDotNetWrap GetMeetingVideoController() => video;
        public IMeetingAudioControllerDotNetWrap GetMeetingAudioController() => audio;
        public IMeetingChatControllerDotNetWrap GetMeetingChatController() => chat;
        public IMeetingParticipantsControllerDotNetWrap GetMeetingParticipantsController() => participants;
    }

    public class IUserInfoDotNetWrap
    {
        private readonly uint userId;
        private readonly string userName;
        internal bool AudioMuted, HandRaised, VideoOn = true;

        internal IUserInfoDotNetWrap(uint userId, string userName)
        {
            this.userId = userId;
            this.userName = userName;
        }

        // The local user joins without login and never hosts.
        public bool IsHost() => false;
        public uint GetUserID() => userId;
        public string GetUserNameW() => userName;
        public bool IsAudioMuted() => AudioMuted;
    }

    public class IMeetingParticipantsControllerDotNetWrap
    {
        internal onUserJoin UserJoin;
        private onLowOrRaiseHandStatusChanged handStatusChanged;
        private static IMeetingServiceDotNetWrap Meeting => CZoomSDKeDotNetWrap.Instance.GetMeetingServiceWrap();

        // User 0 means the local user; no one else is ever in the stand-in's meeting.
        public IUserInfoDotNetWrap GetUserByUserID(uint userid)
        {
            IUserInfoDotNetWrap self = Meeting.Self;
            return self != null && (userid == 0 || userid == self.GetUserID()) ? self : null;
        }

        public SDKError RaiseHand() => SetHand(Meeting.Self, true);
        public SDKError LowerHand(uint userid) => SetHand(GetUserByUserID(userid), false);

        private SDKError SetHand(IUserInfoDotNetWrap user, bool raised)
        {
            if (user == null) return Meeting.InMeeting == SDKError.SDKERR_SUCCESS ? SDKError.SDKERR_INVALID_PARAMETER : SDKError.SDKERR_NOT_IN_MEETING;
            if (user.HandRaised != raised)
            {
                user.HandRaised = raised;
                uint userId = user.GetUserID();
                CZoomSDKeDotNetWrap.Post(() => handStatusChanged?.Invoke(!raised, userId));
            }
            return SDKError.SDKERR_SUCCESS;
        }

        public void Add_CB_onUserJoin(onUserJoin callback) { UserJoin += callback; }
        public void Add_CB_onLowOrRaiseHandStatusChanged(onLowOrRaiseHandStatusChanged callback) { handStatusChanged += callback; }
        // No other user joins, leaves, hosts or is renamed, so these handlers are never raised.
        public void Add_CB_onUserLeft(onUserLeft callback) { }
        public void Add_CB_onHostChangeNotification(onHostChangeNotification callback) { }
        public void Add_CB_onUserNameChanged(onUserNameChanged callback) { }
    }

    public class IMeetingAudioControllerDotNetWrap
    {
        internal onUserAudioStatusChange AudioStatusChange;

        // Only the local user is in the meeting, so only they can be muted.
        public SDKError MuteAudio(uint userid, bool allowUnmuteBySelf)
        {
            IUserInfoDotNetWrap user = CZoomSDKeDotNetWrap.Instance.GetMeetingServiceWrap().GetMeetingParticipantsController().GetUserByUserID(userid);
            if (user == null) return SDKError.SDKERR_INVALID_PARAMETER;
            if (!user.AudioMuted)
            {
                user.AudioMuted = true;
                uint[] changed = { user.GetUserID() };
                CZoomSDKeDotNetWrap.Post(() => AudioStatusChange?.Invoke(changed));
            }
            return SDKError.SDKERR_SUCCESS;
        }

        public void Add_CB_onUserAudioStatusChange(onUserAudioStatusChange callback) { AudioStatusChange += callback; }
        // Only a host asks to unmute, and the stand-in has none.
        public void Add_CB_onHostRequestStartAudio(onHostRequestStartAudio callback) { }
    }

    public class IMeetingVideoControllerDotNetWrap
    {
        private onUserVideoStatusChange videoStatusChange;
        private static IMeetingServiceDotNetWrap Meeting => CZoomSDKeDotNetWrap.Instance.GetMeetingServiceWrap();

        // The local user joins with video on; muting turns it off once.
        public SDKError MuteVideo()
        {
            IUserInfoDotNetWrap self = Meeting.Self;
            if (self == null) return SDKError.SDKERR_NOT_IN_MEETING;
            if (self.VideoOn)
            {
                self.VideoOn = false;
                uint userId = self.GetUserID();
                CZoomSDKeDotNetWrap.Post(() => videoStatusChange?.Invoke(userId, VideoStatus.Video_OFF));
            }
            return SDKError.SDKERR_SUCCESS;
        }

        public SDKError HideOrShowNoVideoUserOnVideoWall(bool bHide) => Meeting.InMeeting;
        public SDKError PinVideoToFirstView(uint userid) => Meeting.GetMeetingParticipantsController().GetUserByUserID(userid) != null ? SDKError.SDKERR_SUCCESS : SDKError.SDKERR_INVALID_PARAMETER;

        public void Add_CB_onUserVideoStatusChange(onUserVideoStatusChange callback) { videoStatusChange += callback; }
        // Only a host asks to start video, and the stand-in has none.
        public void Add_CB_onHostRequestStartVideo(onHostRequestStartVideo callback) { }
    }

    // The stand-in shows no meeting window: window handles stay 0.
    public class IMeetingUIControllerDotNetWrap
    {
        private static SDKError InMeeting => CZoomSDKeDotNetWrap.Instance.GetMeetingServiceWrap().InMeeting;

        public SDKError EnterFullScreen(bool firstView, bool secondView) => InMeeting;
        public SDKError ShowChatDlg(ref ValueType param) => InMeeting;
        public SDKError HideChatDlg() => InMeeting;
        public SDKError GetMeetingUIWnd(ref ValueType hFirstView, ref ValueType hSecondView) => InMeeting;
    }

    public class IMeetingChatControllerDotNetWrap
    {
        // Only other participants send chat messages, and the stand-in has none.
        public void Add_CB_onChatMsgNotifcation(onChatMsgNotifcation callback) { }
        public bool IsMeetingChatLegalNoticeAvailable() => false;
        public string getChatLegalNoticesPrompt() => "";
        public string getChatLegalNoticesExplained() => "";
    }

    // Settings of the native meeting window, which the stand-in does not have: they change nothing.
    public class IMeetingConfigurationDotNetWrap
    {
        public SDKError SetFloatVideoWndVisibility(bool bShow) => SDKError.SDKERR_SUCCESS;
        public void SetBottomFloatToolbarWndVisibility(bool bShow) { }
        public void SetSharingToolbarVisibility(bool bShow) { }
        public void RedirectClickParticipantListBTNEvent(bool bRedirect) { }
        public void RedirectClickEndMeetingBTNEvent(bool bRedirect) { }
        public void EnableAutoHideJoinAudioDialog(bool bEnable) { }
        public void EnableApproveRemoteControlDlg(bool bEnable) { }
        public void EnableInviteButtonOnMeetingUI(bool bEnable) { }
        public void EnableToolTipsShow(bool bEnable) { }
        public void EnableEnterAndExitFullScreenButtonOnMeetingUI(bool bEnable) { }
        public void EnableInputMeetingScreenNameDlg(bool bEnable) { }
        public void DisableShowJoinMeetingWnd(bool bDisable) { }
    }

    public class IMeetingInfoDotNetWrap
    {
        public MeetingType GetMeetingType() => CZoomSDKeDotNetWrap.Instance.GetMeetingServiceWrap().Self != null ? MeetingType.MEETING_TYPE_NORMAL : MeetingType.MEETING_TYPE_NONE;
    }

    public class ICustomizedUIMgrDotNetWrap
    {
        // The stand-in creates no video containers or share renderers, so there are none to destroy.
        public SDKError DestroyAllVideoContainer() => SDKError.SDKERR_SUCCESS;
        public SDKError DestroyAllShareRender() => SDKError.SDKERR_SUCCESS;
    }
}
