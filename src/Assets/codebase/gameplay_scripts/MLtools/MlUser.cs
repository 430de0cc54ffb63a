/*
 * Signs a player in to a Nakama server through a chain of fallbacks. A Google login is tried
 * first; if it fails, a device-ID login is tried, and if that fails too, the device is registered
 * and logged in again. Each successful login opens a socket connection with the returned session,
 * then links the other identity to that account. The public _client field must be set by the
 * caller before Login, because the constructor leaves it unassigned.
 */
using Nakama;
using UnityEngine;

public class MlUser
{
    public INClient _client;


    private string oAuthTokenGP = "001";
    /// <summary>
    /// Read once per instance from Unity; the same value is used for device login, registration and
    /// linking.
    /// </summary>
    private string deviceId = SystemInfo.deviceUniqueIdentifier;
    private bool isBot;
    private bool isLoggedIn;

    private static System.Action<bool> callbackGoogle;
    private static System.Action<INError> errorCallback;

    private static System.Action<bool> callbackDeviceID;
    private static System.Action<INError> errorDeviceIDCallback;

    private static System.Action<bool> matchmakingStatusUpdate;

    public MlUser() { }
    public void LoginRegister()
    {
    }

    public void Login()
    {
        LoginGoogle();
    }

    public void MakeMatch()
    {
        FindAndMakeMatch();
    }
    
    void LoginGoogle()
    {
            // A failure here is not final: the error callback falls through to the device-ID path.
            _client.Login(NAuthenticateMessage.Google(oAuthTokenGP), (session) =>
            {
                Debug.Log("Player  Logged in successfully GOOOGLE");
                Connect(session);
                // Linking is requested right after Connect, without waiting for the socket
                // callback.
                LinkDeviceID();

            },
                            (err) =>
                            {
                                LoginDeviceID();
                                Debug.LogErrorFormat("Error: code '{0}' with '{1}'.", err.Code, err.Message);
                            });
    }

    void LoginDeviceID()
    {
        _client.Login(NAuthenticateMessage.Device(deviceId), (session) =>
        {
            Debug.Log("Player  Logged in successfully DEVICE_ID");
            Connect(session);
            LinkGoogleID();

        },
                        (err) =>
                        {
                            RegisterDevice();
                            Debug.LogErrorFormat("Error: code '{0}' with '{1}'.", err.Code, err.Message);
                        });
    }

    void RegisterDevice()
    {
        _client.Register(NAuthenticateMessage.Device(deviceId), (session) =>
        {
            Debug.Log("Player's Registration successful, DEVICE_ID");
            LoginDeviceID();
        },
        (error) =>
        {
            // An "already in use" error means the device account exists, so the device login is
            // tried again; any other error ends the chain without a log.
            if (error.Code == ErrorCode.UserRegisterInuse)
                LoginDeviceID();
        }
        );
    }
    void LinkDeviceID()
    {

        _client.Send<bool>(NSelfLinkMessage.Device(deviceId), (done) =>
                           {
                               Debug.Log("Successfully linked DEVICE_ID to current user.");
                           },
                (err) =>
                {
                    Debug.LogErrorFormat("Error: code '{0}' with '{1}'.", err.Code, err.Message);
                });
    }

    void LinkGoogleID()
    {

        _client.Send<bool>(NSelfLinkMessage.Google(oAuthTokenGP), (done) =>
                           {
                               Debug.Log("Successfully linked GOOGLE to current user.");
                           },
                (err) =>
                {
                    Debug.LogErrorFormat("Error: code '{0}' with '{1}'.", err.Code, err.Message);
                });
    }


    /// <summary>
    /// Only a success callback is passed, so a failed connection is not reported here.
    /// </summary>
    void Connect(INSession session)
    {
        _client.Connect(session, (connected) =>
        {
            Debug.Log("Socket connected");
        });
    }

    public void FindAndMakeMatch() {

    }

}
