// Stand-in for Photon Chat (classic): an in-process chat service. Clients connect under a user id, publish an
// online status with a message, follow friends' statuses and send private messages (the sender gets its own copy,
// as the real service sends it). Everything reaches the listener inside ChatClient.Service(), a call after it was
// sent, as answers of a server do.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ExitGames.Client.Photon.Chat
{
    /// <summary>
    /// Every ChatClient in the process shares one static table of online clients keyed by user id.
    /// Calls queue listener callbacks into the clients' inboxes, and only ChatClient.Service()
    /// drains them, so a client that never calls Service hears nothing.
    /// </summary>
    public interface IChatClientListener
    {
        void OnConnected();
        void OnDisconnected();
        void OnPrivateMessage(string sender, object message, string channelName);
        void OnStatusUpdate(string user, int status, bool gotMessage, object message);
    }

    public class AuthenticationValues
    {
        public AuthenticationValues(string userId) { UserId = userId; }
        public string UserId { get; }
    }

    public class ChatClient
    {
        const int Offline = 0, Online = 2;
        static readonly Dictionary<string, ChatClient> s_online = new Dictionary<string, ChatClient>();
        static ChatClient() { Host.Resetting += s_online.Clear; }

        readonly IChatClientListener m_listener;
        readonly List<Action> m_inbox = new List<Action>();
        readonly HashSet<string> m_friends = new HashSet<string>();
        int m_status;
        object m_statusMessage;

        public ChatClient(IChatClientListener listener) { m_listener = listener; }
        public string UserId { get; private set; }

        public bool Connect(string appId, string appVersion, AuthenticationValues authValues)
        {
            UserId = authValues.UserId;
            if (s_online.TryGetValue(UserId, out var old)) old.m_status = Offline;
            s_online[UserId] = this;
            m_inbox.Add(m_listener.OnConnected);
            Publish(Online, null);
            return true;
        }
        /// <summary>Delivers what arrived since the last call.</summary>
        public void Service()
        {
            var now = m_inbox.ToArray();
            m_inbox.Clear();
            foreach (var a in now) a();
        }
        public bool SetOnlineStatus(int status, object message)
        {
            if (!Connected) return false;
            Publish(status, message);
            return true;
        }
        public bool AddFriends(string[] friends)
        {
            if (!Connected) return false;
            foreach (var f in friends)
            {
                m_friends.Add(f);
                var c = s_online.TryGetValue(f, out var x) ? x : null;
                int status = c?.m_status ?? Offline;
                object msg = c?.m_statusMessage;
                m_inbox.Add(() => m_listener.OnStatusUpdate(f, status, status != Offline, msg));
            }
            return true;
        }
        /// <summary>
        /// The encrypt argument is ignored here, unlike Photon Chat, which encrypts the message
        /// when it is true.
        /// </summary>
        public bool SendPrivateMessage(string target, object message, bool encrypt)
        {
            if (!Connected) return false;
            string channel = UserId + ":" + target, sender = UserId;
            if (s_online.TryGetValue(target, out var to) && to.m_status != Offline)
                to.m_inbox.Add(() => to.m_listener.OnPrivateMessage(sender, message, channel));
            m_inbox.Add(() => m_listener.OnPrivateMessage(sender, message, channel));
            return true;
        }

        bool Connected => UserId != null && s_online.TryGetValue(UserId, out var c) && c == this;
        void Publish(int status, object message)
        {
            m_status = status;
            m_statusMessage = message;
            foreach (var c in s_online.Values)
                if (c != this && c.m_friends.Contains(UserId))
                {
                    var (user, l) = (UserId, c.m_listener);
                    c.m_inbox.Add(() => l.OnStatusUpdate(user, status, true, message));
                }
        }
    }
}
