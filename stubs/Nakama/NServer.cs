// Stands in for the Nakama server behind the 0.10 client: users, storage, leaderboards, matchmaking and RPCs in process memory;
// the users, their device ids, storage and leaderboards are kept between starts in a JSON file under GAME_DATA_DIR (Application.persistentDataPath).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Nakama
{
    public static class NServer
    {
        public static long TokenExpiryMs = 60 * 60 * 1000;
        public static bool Down; // while set, the server cannot be reached: every call answers a ConnectFailure error
        public static long ClockOffsetMs; // how far the server's clock runs ahead of this machine's
        internal static long Now => DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() + ClockOffsetMs;
        internal static Dictionary<string, NSelf> Users => Kept.Users;
        internal static Dictionary<string, string> Ids => Kept.Ids; // "device:<id>" -> user id
        internal static Dictionary<string, NStorageData> Storage => Kept.Storage;
        internal static Dictionary<string, List<NLeaderboardRecord>> Leaderboards => Kept.Leaderboards;
        internal static readonly List<NClient> Connected = new();
        internal static readonly List<(string key, NClient client, string ticket)> Pool = new();
        internal static Action Pending;
        static readonly Dictionary<string, Func<string, string, string>> rpcs = new();

        // A test plays the server's part of an RPC: handler(payload, userId) answers the result payload; an exception it throws answers an error.
        public static void RegisterRpc(string id, Func<string, string, string> handler) => rpcs[id] = handler;

        class State
        {
            public Dictionary<string, NSelf> Users = new();
            public Dictionary<string, string> Ids = new();
            public Dictionary<string, NStorageData> Storage = new();
            public Dictionary<string, List<NLeaderboardRecord>> Leaderboards = new();
        }
        static State state;
        static string stateFile;
        static string File => Path.Combine(UnityEngine.Application.persistentDataPath, "nakama-server.json");
        // the state of the file under the current GAME_DATA_DIR: read when first used there
        static State Kept { get { if (state == null || stateFile != File) Reload(); return state; } }

        // As the server is found at a start of the game: its kept state read back, no client connected.
        public static void Reload()
        {
            stateFile = File;
            state = System.IO.File.Exists(stateFile) ? JsonConvert.DeserializeObject<State>(System.IO.File.ReadAllText(stateFile)) : new State();
            Connected.Clear(); Pool.Clear(); Pending = null;
        }

        internal static void Save()
        {
            var json = JsonConvert.SerializeObject(Kept);
            System.IO.File.WriteAllText(stateFile, json);
        }

        public static void Reset()
        {
            Users.Clear(); Ids.Clear(); Storage.Clear(); Leaderboards.Clear(); Connected.Clear(); Pool.Clear(); rpcs.Clear();
            Pending = null; Down = false; ClockOffsetMs = 0;
            Save();
        }

        // Server-side writes (as the server's own code does them); userId null is an object that the system owns.
        public static string WriteStorage(string bucket, string collection, string record, string userId, string value,
            StoragePermissionRead read = StoragePermissionRead.PublicRead, StoragePermissionWrite write = StoragePermissionWrite.OwnerWrite)
        {
            var version = Put(bucket, collection, record, userId, value, read, write).Version;
            Save();
            return version;
        }

        public static string ReadStorage(string bucket, string collection, string record, string userId)
            => Storage.TryGetValue(Key(bucket, collection, record, userId), out var o) ? o.Value : null;

        public static void WriteLeaderboardRecord(string leaderboardId, string ownerId, string handle, long score, string metadata = "{}")
        {
            if (!Leaderboards.TryGetValue(leaderboardId, out var lb)) Leaderboards[leaderboardId] = lb = new List<NLeaderboardRecord>();
            lb.RemoveAll(r => r.OwnerId == ownerId);
            lb.Add(new NLeaderboardRecord { LeaderboardId = leaderboardId, OwnerId = ownerId, Handle = handle, Score = score, Metadata = metadata });
            Save();
        }

        public static void Notify(string userId, string subject, string content, long code)
        {
            foreach (var c in Connected.Where(c => c.UserId == userId).ToList())
                c.OnNotification?.Invoke(new NNotification { Id = Guid.NewGuid().ToString(), Subject = subject, Content = content, Code = code });
        }

        internal static string Key(string bucket, string collection, string record, string userId) => string.Join("\n", bucket, collection, record, userId ?? "");

        internal static bool CanRead(NStorageData o, string userId)
            => o.PermissionRead == StoragePermissionRead.PublicRead || o.PermissionRead == StoragePermissionRead.OwnerRead && o.UserId == userId;

        internal static NStorageData Put(string bucket, string collection, string record, string userId, string value, StoragePermissionRead read, StoragePermissionWrite write)
        {
            var version = Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(value))).ToLowerInvariant();
            return Storage[Key(bucket, collection, record, userId)] = new NStorageData { Bucket = bucket, Collection = collection, Record = record, UserId = userId ?? "",
                Value = value, Version = version, PermissionRead = read, PermissionWrite = write };
        }

        internal static string CallRpc(string id, string payload, string userId)
        {
            if (!rpcs.TryGetValue(id, out var handler)) throw new NError(ErrorCode.RuntimeFunctionNotFound, "RPC function not found: " + id);
            try { return handler(payload ?? "", userId); }
            catch (Exception e) when (!(e is NError)) { throw new NError(ErrorCode.RuntimeFunctionException, e.Message); }
        }

        // An identity that sign-in cannot check (Google: not signed in) or that is empty is refused.
        internal static void Check(string kind, string id)
        {
            if (kind == "google") throw new NError(ErrorCode.AuthError, "Could not check the Google profile: not signed in.");
            if (string.IsNullOrEmpty(id)) throw new NError(ErrorCode.BadInput, "An ID is required.");
        }

        internal static INSession Authenticate(NAuthenticateMessage m, bool register)
        {
            Check(m.Kind, m.Id);
            Ids.TryGetValue(m.Kind + ":" + m.Id, out var userId);
            if (register)
            {
                if (userId != null) throw new NError(ErrorCode.UserRegisterInuse, "ID in use.");
                userId = Guid.NewGuid().ToString();
                Users[userId] = new NSelf { Id = userId, Handle = Guid.NewGuid().ToString("N").Substring(0, 10), CreatedAt = Now };
                Ids[m.Kind + ":" + m.Id] = userId;
            }
            else if (userId == null) throw new NError(ErrorCode.UserNotFound, "ID not found.");
            return NSession.Restore(Jwt.Make(new JObject { ["exp"] = (Now + TokenExpiryMs) / 1000, ["han"] = Users[userId].Handle, ["uid"] = userId }));
        }

        // Tickets with the same required count and properties match once there are as many as the count.
        internal static INMatchmakeTicket Matchmake(NClient client, string key, int count)
        {
            var ticket = Guid.NewGuid().ToString();
            Pool.Add((key, client, ticket));
            var group = Pool.Where(t => t.key == key).Take(count).ToList();
            if (group.Count == count)
            {
                Pool.RemoveAll(group.Contains);
                var token = new NMatchToken { Token = Jwt.Make(new JObject { ["exp"] = (Now + 30000) / 1000, ["mid"] = Guid.NewGuid().ToString(), ["nod"] = "nakama" }) };
                var presence = group.Select(t => (INUserPresence)new NUserPresence { UserId = t.client.UserId }).ToList();
                Pending += () => group.ForEach(t => t.client.OnMatchmakeMatched?.Invoke(new NMatchmakeMatched { Token = token, Presence = presence }));
            }
            return new NMatchmakeTicket { Ticket = ticket };
        }
    }
}
