// Stand-in for the WebView2 browser (the Microsoft.Web.WebView2 package), only the members that
// strikeKeyboardMain calls. It loads no page: it shows the address it was sent to, and takes the keys
// typed into it as a page would.
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Web.WebView2.Core;

namespace Microsoft.Web.WebView2.WinForms
{
    public class CoreWebView2CreationProperties
    {
        public string AdditionalBrowserArguments { get; set; }
    }

    public class WebView2 : TextBox
    {
        public WebView2()
        {
            Multiline = true;
        }

        public CoreWebView2CreationProperties CreationProperties { get; set; }

        public CoreWebView2 CoreWebView2 { get; private set; }

        public Task EnsureCoreWebView2Async()
        {
            CoreWebView2 = CoreWebView2 ?? new CoreWebView2(this);
            return Task.CompletedTask;
        }
    }
}

namespace Microsoft.Web.WebView2.Core
{
    public class CoreWebView2Settings
    {
        public bool IsStatusBarEnabled { get; set; } = true;
        public bool IsZoomControlEnabled { get; set; } = true;
        public bool AreDefaultContextMenusEnabled { get; set; } = true;
        public bool AreDevToolsEnabled { get; set; } = true;
    }

    public class CoreWebView2
    {
        private readonly TextBox page;

        internal CoreWebView2(TextBox page)
        {
            this.page = page;
        }

        public CoreWebView2Settings Settings { get; } = new CoreWebView2Settings();

        public void Navigate(string uri)
        {
            page.Text = uri + "\r\n";
            page.SelectionStart = page.TextLength;
        }
    }
}
