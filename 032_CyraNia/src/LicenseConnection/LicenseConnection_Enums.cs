namespace CyraNia.LicenseConnection
{
    /// <summary>
    /// Message Types
    /// </summary>
    public enum MessageType : byte
    {
        /// <summary>
        /// These numbers are the type byte written on the wire, so changing one breaks exchange
        /// with peers still using the old value.
        /// </summary>
        UserJoined = 1,
        UserLeft = 2,
        Text = 3,
        SetNameRequest = 4,
        SetNameDenied = 5,
        NameSet = 6,
        UserListRequest = 7,
        UserList = 8,
        Disconnect = 9,
        KeepAlive = 10
    }

    /// <summary>
    /// Request From Management
    /// </summary>
    public enum ManagerRequestType
    {
        /// <summary>
        /// Nothing
        /// </summary>
        None,
        /// <summary>
        /// License and upgrade Activation
        /// </summary>
        Activate
    }
}
