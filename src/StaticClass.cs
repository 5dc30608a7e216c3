public static class StaticClass
{
    public static string nativeShareLink;
}
