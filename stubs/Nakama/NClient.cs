// Stands in for the Nakama 0.10 client (INClient, NClient and its Builder, NManagedClient); it talks to NServer in process, never to an address.
using System;
using System.Collections.Generic;

namespace Nakama
{
    public interface INClient
    {
        string Host { get; }
        uint Port { get; }
        bool SSL { get; }
        long ServerTime { get; }
        Action<INDisconnectEvent> OnDisconnect { get; set; }
        Action<INError> OnError { get; set; }
        Action<INMatchmakeMatched> OnMatchmakeMatched { get; set; }
        Action<INNotification> OnNotification { get; set; }
        void Connect(INSession session, Action<bool> callback);
        void Disconnect();
        void Login(NAuthenticateMessage message, Action<INSession> callback, Action<INError> errback);
        void Register(NAuthenticateMessage message, Action<INSession> callback, Action<INError> errback);
        void Send<T>(NMessage<T> message, Action<T> callback, Action<INError> errback);
    }

    // Answers at once, on the caller's thread.
    public class NClient : INClient
    {
        public string Host { get; private set; } = "127.0.0.1";
        public uint Port { get; private set; } = 7350;
        public bool SSL { get; private set; }
        public long ServerTime => NServer.Now;
        public Action<INDisconnectEvent> OnDisconnect { get; set; }
        public Action<INError> OnError { get; set; }
        public Action<INMatchmakeMatched> OnMatchmakeMatched { get; set; }
        public Action<INNotification> OnNotification { get; set; }
        internal string UserId => session?.Id;
        INSession session;

        static NError Unreachable() => new NError(ErrorCode.Unknown, "ConnectFailure: the server cannot be reached.");

        public void Connect(INSession session, Action<bool> callback)
        {
            bool ok = !NServer.Down && !session.HasExpired(DateTime.UtcNow) && NServer.Users.ContainsKey(session.Id);
            if (ok) { this.session = session; if (!NServer.Connected.Contains(this)) NServer.Connected.Add(this); }
            callback?.Invoke(ok);
        }

        public void Disconnect()
        {
            if (!NServer.Connected.Remove(this)) return;
            NServer.Pool.RemoveAll(t => t.client == this);
            OnDisconnect?.Invoke(new NDisconnectEvent { Code = 1000, Reason = "Disconnected by the client." });
        }

        public void Login(NAuthenticateMessage message, Action<INSession> callback, Action<INError> errback) => Answer(() => NServer.Authenticate(message, false), callback, errback);
        public void Register(NAuthenticateMessage message, Action<INSession> callback, Action<INError> errback) => Answer(() => NServer.Authenticate(message, true), callback, errback);

        public void Send<T>(NMessage<T> message, Action<T> callback, Action<INError> errback) => Answer(() =>
        {
            if (!NServer.Connected.Contains(this)) throw new NError(ErrorCode.Unknown, "The socket is not connected.");
            return message.Run(this);
        }, callback, errback);

        static void Answer<T>(Func<T> call, Action<T> callback, Action<INError> errback)
        {
            T result;
            try { result = NServer.Down ? throw Unreachable() : call(); }
            catch (NError e) { errback?.Invoke(e); return; }
            finally { NServer.Save(); }
            callback?.Invoke(result);
            var pending = NServer.Pending;
            NServer.Pending = null;
            pending?.Invoke();
        }

        public class Builder
        {
            readonly NClient c = new NClient();
            public Builder(string serverKey) { }
            public Builder Host(string host) { c.Host = host; return this; }
            public Builder Port(uint port) { c.Port = port; return this; }
            public Builder SSL(bool ssl) { c.SSL = ssl; return this; }
            public Builder ConnectTimeout(uint ms) => this;
            public Builder Timeout(uint ms) => this;
            public NClient Build() => c;
        }
    }

    // Queues every answer and event; ExecuteActions runs the ones queued so far on the caller's thread (the game calls it from Update).
    public class NManagedClient : INClient
    {
        readonly INClient client;
        readonly Queue<Action> actions = new Queue<Action>();

        public NManagedClient(INClient client)
        {
            this.client = client;
            client.OnDisconnect = Q<INDisconnectEvent>(e => OnDisconnect?.Invoke(e));
            client.OnError = Q<INError>(e => OnError?.Invoke(e));
            client.OnMatchmakeMatched = Q<INMatchmakeMatched>(m => OnMatchmakeMatched?.Invoke(m));
            client.OnNotification = Q<INNotification>(n => OnNotification?.Invoke(n));
        }

        Action<T> Q<T>(Action<T> a) => a == null ? null : v => actions.Enqueue(() => a(v));

        public void ExecuteActions()
        {
            for (int n = actions.Count; n > 0; n--) actions.Dequeue()();
        }

        public string Host => client.Host;
        public uint Port => client.Port;
        public bool SSL => client.SSL;
        public long ServerTime => client.ServerTime;
        public Action<INDisconnectEvent> OnDisconnect { get; set; }
        public Action<INError> OnError { get; set; }
        public Action<INMatchmakeMatched> OnMatchmakeMatched { get; set; }
        public Action<INNotification> OnNotification { get; set; }
        public void Connect(INSession session, Action<bool> callback) => client.Connect(session, Q(callback));
        public void Disconnect() => client.Disconnect();
        public void Login(NAuthenticateMessage message, Action<INSession> callback, Action<INError> errback) => client.Login(message, Q(callback), Q(errback));
        public void Register(NAuthenticateMessage message, Action<INSession> callback, Action<INError> errback) => client.Register(message, Q(callback), Q(errback));
        public void Send<T>(NMessage<T> message, Action<T> callback, Action<INError> errback) => client.Send(message, Q(callback), Q(errback));
    }
}
