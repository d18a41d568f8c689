/*
 * Three ways to open a linked item: web view, deep link, browser.
 */
namespace ObriMex.Models
{
    public enum LinkeableItemType 
    {
        WebView = 0,
        DeepLink,
        Browser
    }    
}
