// Stand-in for the outside CSharpCustomTabControl library (a custom-drawn TabControl), which no
// package registry serves. RENVELINTabControl uses only TabControl's own members.
namespace CSharpCustomTabControl
{
    public class CustomTabControl : System.Windows.Forms.TabControl
    {
    }
}
