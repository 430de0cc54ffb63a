// Stands in for the Nakama 0.10 client's messages; each one does the server's part in process (see NServer).
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Nakama
{
    public abstract class NMessage<T>
    {
        [JsonIgnore] public string Payload => GetType().Name + JsonConvert.SerializeObject(this);
        internal abstract T Run(NClient client);
    }

    public class NAuthenticateMessage
    {
        public string Kind, Id;
        public static NAuthenticateMessage Device(string id) => new NAuthenticateMessage { Kind = "device", Id = id };
        public static NAuthenticateMessage Custom(string id) => new NAuthenticateMessage { Kind = "custom", Id = id };
        public static NAuthenticateMessage Google(string oauthToken) => new NAuthenticateMessage { Kind = "google", Id = oauthToken };
    }

    public class NSelfFetchMessage : NMessage<INSelf>
    {
        public static NSelfFetchMessage Default() => new NSelfFetchMessage();
        internal override INSelf Run(NClient c) => NServer.Users[c.UserId].Copy();
    }

    public class NSelfUpdateMessage : NMessage<bool>
    {
        public string handle, metadata;
        internal override bool Run(NClient c)
        {
            var self = NServer.Users[c.UserId];
            if (handle != null && NServer.Users.Values.Any(u => u != self && u.Handle == handle)) throw new NError(ErrorCode.UserHandleInuse, "Handle is in use.");
            if (metadata != null) try { JObject.Parse(metadata); } catch (JsonException) { throw new NError(ErrorCode.BadInput, "Metadata must be a JSON object."); }
            self.Handle = handle ?? self.Handle;
            self.Metadata = metadata ?? self.Metadata;
            return true;
        }
        public class Builder
        {
            readonly NSelfUpdateMessage m = new NSelfUpdateMessage();
            public Builder Handle(string handle) { m.handle = handle; return this; }
            public Builder Metadata(string metadata) { m.metadata = metadata; return this; }
            public NSelfUpdateMessage Build() => m;
        }
    }

    public class NSelfLinkMessage : NMessage<bool>
    {
        public string kind, id;
        public static NSelfLinkMessage Device(string id) => new NSelfLinkMessage { kind = "device", id = id };
        public static NSelfLinkMessage Google(string oauthToken) => new NSelfLinkMessage { kind = "google", id = oauthToken };
        internal override bool Run(NClient c)
        {
            NServer.Check(kind, id);
            if (NServer.Ids.TryGetValue(kind + ":" + id, out var owner) && owner != c.UserId) throw new NError(ErrorCode.UserLinkInuse, "Identity is in use.");
            NServer.Ids[kind + ":" + id] = c.UserId;
            return true;
        }
    }

    public class NStorageFetchMessage : NMessage<INResultSet<INStorageData>>
    {
        public List<string[]> keys = new List<string[]>();
        internal override INResultSet<INStorageData> Run(NClient c)
        {
            var set = new NResultSet<INStorageData>();
            foreach (var k in keys)
                if (NServer.Storage.TryGetValue(NServer.Key(k[0], k[1], k[2], k[3]), out var o) && NServer.CanRead(o, c.UserId)) set.Results.Add(o);
            return set;
        }
        public class Builder
        {
            readonly NStorageFetchMessage m = new NStorageFetchMessage();
            public Builder Fetch(string bucket, string collection, string record, string userId = null) { m.keys.Add(new[] { bucket, collection, record, userId }); return this; }
            public NStorageFetchMessage Build() => m;
        }
    }

    public class NStorageListMessage : NMessage<INResultSet<INStorageData>>
    {
        public string bucket, collection, userId;
        internal override INResultSet<INStorageData> Run(NClient c)
        {
            var set = new NResultSet<INStorageData>();
            foreach (var o in NServer.Storage.Values.Where(o => o.Bucket == bucket && (collection == null || o.Collection == collection)
                    && (userId == null || o.UserId == userId) && NServer.CanRead(o, c.UserId)).OrderBy(o => o.Record, StringComparer.Ordinal))
                set.Results.Add(o);
            return set;
        }
        public class Builder
        {
            readonly NStorageListMessage m = new NStorageListMessage();
            public Builder Bucket(string bucket) { m.bucket = bucket; return this; }
            public Builder Collection(string collection) { m.collection = collection; return this; }
            public Builder UserId(string userId) { m.userId = userId; return this; }
            public NStorageListMessage Build() => m;
        }
    }

    // Updates the caller's own objects: "init" sets a top-level field that is missing, "replace" sets it.
    public class NStorageUpdateMessage : NMessage<INResultSet<INStorageKey>>
    {
        public List<(string[] key, StoragePermissionRead read, StoragePermissionWrite write, IList<string[]> ops)> updates = new();
        internal override INResultSet<INStorageKey> Run(NClient c)
        {
            var set = new NResultSet<INStorageKey>();
            foreach (var (k, read, write, ops) in updates)
            {
                NServer.Storage.TryGetValue(NServer.Key(k[0], k[1], k[2], c.UserId), out var old);
                if (!string.IsNullOrEmpty(k[3]) && k[3] != old?.Version || old?.PermissionWrite == StoragePermissionWrite.NoWrite)
                    throw new NError(ErrorCode.StorageRejected, "Storage update rejected.");
                var value = old == null ? new JObject() : JObject.Parse(old.Value);
                foreach (var op in ops)
                    if (op[0] == "replace" || value[op[1].TrimStart('/')] == null) value[op[1].TrimStart('/')] = JToken.Parse(op[2]);
                set.Results.Add(NServer.Put(k[0], k[1], k[2], c.UserId, value.ToString(Formatting.None), read, write));
            }
            return set;
        }
        public class Builder
        {
            readonly NStorageUpdateMessage m = new NStorageUpdateMessage();
            public Builder Update(string bucket, string collection, string record, string version, StoragePermissionRead read, StoragePermissionWrite write, IList<string[]> ops)
            { m.updates.Add((new[] { bucket, collection, record, version }, read, write, ops)); return this; }
            public NStorageUpdateMessage Build() => m;
        }
        public class StorageUpdateBuilder
        {
            readonly List<string[]> ops = new List<string[]>();
            public StorageUpdateBuilder Init(string path, string value) { ops.Add(new[] { "init", path, value }); return this; }
            public StorageUpdateBuilder Replace(string path, string value) { ops.Add(new[] { "replace", path, value }); return this; }
            public IList<string[]> Build() => ops;
        }
    }

    // Lists records best score first; filtered by an owner it answers the page that holds the owner's record.
    public class NLeaderboardRecordsListMessage : NMessage<INResultSet<INLeaderboardRecord>>
    {
        public string leaderboardId, ownerId;
        public long limit = 10;
        internal override INResultSet<INLeaderboardRecord> Run(NClient c)
        {
            var set = new NResultSet<INLeaderboardRecord>();
            var all = NServer.Leaderboards.TryGetValue(leaderboardId, out var lb) ? lb.OrderByDescending(r => r.Score).ToList() : new List<NLeaderboardRecord>();
            int start = ownerId == null ? 0 : all.FindIndex(r => r.OwnerId == ownerId);
            if (start < 0) return set;
            for (int i = 0; i < all.Count; i++) all[i].Rank = i + 1;
            foreach (var r in all.Skip((int)(start / limit * limit)).Take((int)limit)) set.Results.Add(r);
            return set;
        }
        public class Builder
        {
            readonly NLeaderboardRecordsListMessage m = new NLeaderboardRecordsListMessage();
            public Builder(string leaderboardId) { m.leaderboardId = leaderboardId; }
            public Builder Limit(long limit) { m.limit = limit; return this; }
            public Builder FilterByPagingToOwnerId(string ownerId) { m.ownerId = ownerId; return this; }
            public NLeaderboardRecordsListMessage Build() => m;
        }
    }

    public class NRuntimeRpcMessage : NMessage<INRuntimeRpc>
    {
        public string id, payload;
        internal override INRuntimeRpc Run(NClient c) => new NRuntimeRpc { Id = id, Payload = NServer.CallRpc(id, payload, c.UserId) };
        public class Builder
        {
            readonly NRuntimeRpcMessage m = new NRuntimeRpcMessage();
            public Builder(string id) { m.id = id; }
            public Builder Payload(string payload) { m.payload = payload; return this; }
            public NRuntimeRpcMessage Build() => m;
        }
    }

    public class NMatchmakeAddMessage : NMessage<INMatchmakeTicket>
    {
        public long count;
        public SortedDictionary<string, string> properties = new SortedDictionary<string, string>();
        internal override INMatchmakeTicket Run(NClient c) => NServer.Matchmake(c, count + JsonConvert.SerializeObject(properties), (int)count);
        public class Builder
        {
            readonly NMatchmakeAddMessage m = new NMatchmakeAddMessage();
            public Builder(long requiredCount) { m.count = requiredCount; }
            public Builder AddProperty(string key, HashSet<string> values) { m.properties[key] = string.Join(",", values.OrderBy(v => v, StringComparer.Ordinal)); return this; }
            public NMatchmakeAddMessage Build() => m;
        }
    }

    public class NMatchmakeRemoveMessage : NMessage<bool>
    {
        public string ticket;
        public static NMatchmakeRemoveMessage Default(INMatchmakeTicket ticket) => new NMatchmakeRemoveMessage { ticket = ticket.Ticket };
        internal override bool Run(NClient c)
        {
            if (NServer.Pool.RemoveAll(t => t.ticket == ticket && t.client == c) == 0) throw new NError(ErrorCode.BadInput, "Matchmake ticket not found.");
            return true;
        }
    }
}
