/*
 * Holds one user's online and room status, with setters limited to derived types and the same
 * assembly.
 */
using System;

public class FriendInfo
{
    [System.Obsolete("Use UserId.")]
    public string Name { get { return this.UserId; } }

    public string UserId { get; protected internal set; }
    public bool IsOnline { get; protected internal set; }
    public string Room { get; protected internal set; }
    public bool IsInRoom { get { return this.IsOnline && !string.IsNullOrEmpty(this.Room); } }

    public override string ToString()
    {
        // Offline is checked first, so an online user with an empty Room prints as on master.
        return string.Format("{0}\t is: {1}", this.UserId, !this.IsOnline ? "offline" : this.IsInRoom ? "playing" : "on master");
    }
}
