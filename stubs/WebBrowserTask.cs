// Stand-in for the phone's web browser launcher (Microsoft.Phone.Tasks.WebBrowserTask): it prints
// the link that the phone would open.
using System;

namespace Microsoft.Phone.Tasks
{
    public class WebBrowserTask
    {
        public string URL { get; set; }

        public void Show()
        {
            Console.WriteLine("browse " + this.URL);
        }
    }
}
