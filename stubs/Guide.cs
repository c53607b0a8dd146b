// Stand-in for the phone's message box (Microsoft.Xna.Framework.GamerServices.Guide), which
// MonoGame does not have: the box prints its title and text and is answered with its first button.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Microsoft.Xna.Framework.GamerServices
{
    public enum MessageBoxIcon
    {
        Alert
    }

    public static class Guide
    {
        public static bool IsVisible { get; private set; }

        public static IAsyncResult BeginShowMessageBox(string title, string text, IEnumerable<string> buttons, int focusButton, MessageBoxIcon icon, AsyncCallback callback, object state)
        {
            IsVisible = true;
            Console.WriteLine(title);
            Console.WriteLine(text);
            TaskCompletionSource<int?> answer = new TaskCompletionSource<int?>(state);
            answer.SetResult(0);
            IsVisible = false;
            if (callback != null)
            {
                callback(answer.Task);
            }
            return answer.Task;
        }

        public static int? EndShowMessageBox(IAsyncResult result)
        {
            return ((Task<int?>)result).Result;
        }
    }
}
