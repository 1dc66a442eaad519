namespace PromoPlugin
{
    public static class PrimarySettings
    {
        // Off skips cutting the app's name out of its store page.
        public static bool receive_app_name = true;
    }
}
