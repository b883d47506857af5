namespace ValtaDex
{
    /// <summary>
    /// The steps of a file upload handled by TCPSocketListener.ProcessClientData: the file name
    /// line, then the data lines up to [EOF], then closed.
    /// </summary>
    public enum STATE
    {
        FILE_NAME_READ,
        DATA_READ,
        FILE_CLOSED
    }
}
