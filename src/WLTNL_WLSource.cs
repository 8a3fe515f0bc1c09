namespace WLTNTNLModel
{
    /// <summary>
    /// Where the FTP settings of a manifest transmit come from.
    /// </summary>
    public enum WLTNL_WLSource
    {
        WLDatabase = 1,
    }
}
