// Stand-in for the phone's vibration motor (Microsoft.Devices.VibrateController): it prints what the
// motor would do.
using System;

namespace Microsoft.Devices
{
    public class VibrateController
    {
        private static VibrateController mDefault = new VibrateController();

        public static VibrateController Default
        {
            get { return mDefault; }
        }

        public void Start(TimeSpan duration)
        {
            Console.WriteLine("vibrate " + (int)duration.TotalMilliseconds + " ms");
        }

        public void Stop()
        {
        }
    }
}
