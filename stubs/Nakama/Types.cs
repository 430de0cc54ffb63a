// Stands in for the Nakama 0.10 client: sessions, errors and the result types that the client hands back.
using System;
using System.Collections.Generic;
using System.Text;
using Newtonsoft.Json.Linq;

namespace Nakama
{
    public enum ErrorCode { Unknown = -1, BadInput = 3, AuthError, UserNotFound, UserRegisterInuse, UserLinkInuse, UserHandleInuse = 10, StorageRejected = 13, RuntimeFunctionNotFound = 15, RuntimeFunctionException }
    public enum StoragePermissionRead { NoRead, OwnerRead, PublicRead }
    public enum StoragePermissionWrite { NoWrite, OwnerWrite }

    public interface INError { ErrorCode Code { get; } string Message { get; } }
    public class NError : Exception, INError
    {
        public ErrorCode Code { get; }
        public NError(string message) : this(ErrorCode.Unknown, message) { }
        public NError(ErrorCode code, string message) : base(message) { Code = code; }
    }

    public interface INSession { string Token { get; } string Id { get; } string Handle { get; } long ExpiresAt { get; } bool HasExpired(DateTime dateTime); }
    public class NSession : INSession
    {
        public string Token { get; private set; }
        public string Id { get; private set; }
        public string Handle { get; private set; }
        public long ExpiresAt { get; private set; }
        public bool HasExpired(DateTime dateTime) => new DateTimeOffset(dateTime.ToUniversalTime()).ToUnixTimeMilliseconds() >= ExpiresAt;

        // The token is a JWT whose claims are uid, han and exp (seconds), as the server issues it.
        public static INSession Restore(string token)
        {
            var claims = JObject.Parse(Encoding.UTF8.GetString(Jwt.Decode(token.Split('.')[1])));
            return new NSession { Token = token, Id = (string)claims["uid"], Handle = (string)claims["han"], ExpiresAt = (long)claims["exp"] * 1000 };
        }
    }

    static class Jwt
    {
        static string Enc(string s) => Convert.ToBase64String(Encoding.UTF8.GetBytes(s)).TrimEnd('=').Replace('+', '-').Replace('/', '_');
        public static string Make(JObject claims) => Enc("{\"alg\":\"HS256\",\"typ\":\"JWT\"}") + "." + Enc(claims.ToString(Newtonsoft.Json.Formatting.None)) + "." + Enc(Guid.NewGuid().ToString("N"));
        public static byte[] Decode(string s)
        {
            s = s.Replace('-', '+').Replace('_', '/');
            return Convert.FromBase64String(s.PadRight(s.Length + (4 - s.Length % 4) % 4, '='));
        }
    }

    public interface INResultSet<T> { IList<T> Results { get; } }
    class NResultSet<T> : INResultSet<T> { public IList<T> Results { get; } = new List<T>(); }

    public interface INStorageKey { string Bucket { get; } string Collection { get; } string Record { get; } string Version { get; } }
    public interface INStorageData : INStorageKey { string UserId { get; } string Value { get; } StoragePermissionRead PermissionRead { get; } StoragePermissionWrite PermissionWrite { get; } }
    class NStorageData : INStorageData
    {
        public string Bucket { get; set; }
        public string Collection { get; set; }
        public string Record { get; set; }
        public string UserId { get; set; }
        public string Value { get; set; }
        public string Version { get; set; }
        public StoragePermissionRead PermissionRead { get; set; }
        public StoragePermissionWrite PermissionWrite { get; set; }
    }

    public interface INSelf { string Id { get; } string Handle { get; } string Metadata { get; } long CreatedAt { get; } }
    class NSelf : INSelf
    {
        public string Id { get; set; }
        public string Handle { get; set; }
        public string Metadata { get; set; } = "{}";
        public long CreatedAt { get; set; }
        public NSelf Copy() => (NSelf)MemberwiseClone();
        public override string ToString() => $"NSelf(Id={Id}, Handle={Handle}, Metadata={Metadata})";
    }

    public interface INLeaderboardRecord { string LeaderboardId { get; } string OwnerId { get; } string Handle { get; } string Lang { get; } string Location { get; } long Rank { get; } long Score { get; } string Metadata { get; } long ExpiresAt { get; } }
    class NLeaderboardRecord : INLeaderboardRecord
    {
        public string LeaderboardId { get; set; }
        public string OwnerId { get; set; }
        public string Handle { get; set; }
        public string Lang { get; set; } = "en";
        public string Location { get; set; } = "";
        public long Rank { get; set; }
        public long Score { get; set; }
        public string Metadata { get; set; } = "{}";
        public long ExpiresAt { get; set; }
    }

    public interface INRuntimeRpc { string Id { get; } string Payload { get; } }
    class NRuntimeRpc : INRuntimeRpc { public string Id { get; set; } public string Payload { get; set; } }

    public interface INUserPresence { string UserId { get; } }
    class NUserPresence : INUserPresence { public string UserId { get; set; } }
    public interface INMatchmakeTicket { string Ticket { get; } }
    class NMatchmakeTicket : INMatchmakeTicket { public string Ticket { get; set; } }
    public interface INMatchToken { string Token { get; } }
    class NMatchToken : INMatchToken { public string Token { get; set; } }
    public interface INMatchmakeMatched { INMatchToken Token { get; } IList<INUserPresence> Presence { get; } }
    class NMatchmakeMatched : INMatchmakeMatched { public INMatchToken Token { get; set; } public IList<INUserPresence> Presence { get; set; } }

    public interface INDisconnectEvent { int Code { get; } string Reason { get; } }
    class NDisconnectEvent : INDisconnectEvent { public int Code { get; set; } public string Reason { get; set; } }
    public interface INNotification { string Id { get; } string Subject { get; } string Content { get; } long Code { get; } }
    class NNotification : INNotification { public string Id { get; set; } public string Subject { get; set; } public string Content { get; set; } public long Code { get; set; } }
}
