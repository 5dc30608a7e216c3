public static class SendOneSignal
{
    public static string requestURL
    {
        get { return ServerURL.address + "onesignal"; }
    }
}
