public static class LoginURL
{
    public static string requestURL
    {
        get { return ServerURL.address + "login"; }
    }
}
