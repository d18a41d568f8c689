namespace ObriMex.Resources
{
    /// <summary>
    /// Keys of the font resources in App.xaml.
    /// </summary>
    public static class AppFonts
    {
        public const string AppFont = "AppFont";
        public const string AppFontBold = "AppFontBold";
    }
}
