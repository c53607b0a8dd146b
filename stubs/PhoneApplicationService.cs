// Stand-in for the phone's Microsoft.Phone.Shell.PhoneApplicationService, which this machine lacks.
// State lives in memory, as on the phone; PhoneHost raises Deactivated and Activated when the game
// window loses and regains focus, and the process lives on, so the instance is always preserved.
using System;
using System.Collections.Generic;

namespace Microsoft.Phone.Shell
{
    public class PhoneApplicationService
    {
        private static PhoneApplicationService mCurrent = new PhoneApplicationService();

        private Dictionary<string, object> mState = new Dictionary<string, object>();

        public static PhoneApplicationService Current
        {
            get { return mCurrent; }
        }

        public IDictionary<string, object> State
        {
            get { return this.mState; }
        }

        public event EventHandler<ActivatedEventArgs> Activated;

        public event EventHandler<DeactivatedEventArgs> Deactivated;

        public void RaiseDeactivated()
        {
            if (this.Deactivated != null)
            {
                this.Deactivated(this, new DeactivatedEventArgs());
            }
        }

        public void RaiseActivated()
        {
            if (this.Activated != null)
            {
                this.Activated(this, new ActivatedEventArgs());
            }
        }
    }

    public class ActivatedEventArgs : EventArgs
    {
        public bool IsApplicationInstancePreserved
        {
            get { return true; }
        }
    }

    public class DeactivatedEventArgs : EventArgs
    {
    }
}
