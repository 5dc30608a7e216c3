/// <summary>
/// The game server's address, on this machine unless set otherwise.
/// </summary>
public static class ServerURL
{
    public static string address = "http://127.0.0.1:8093/";
}
