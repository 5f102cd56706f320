// Stand-in for the result of XNA's asynchronous guide dialogs: here a dialog is finished as soon
// as it is shown.
using System;
using System.Threading;

namespace Microsoft.Xna.Framework.GamerServices
{
    /// <summary>
    /// A guide dialog that has already completed.
    /// </summary>
    internal sealed class GuideResult : IAsyncResult
    {
        private readonly object state;
        private ManualResetEvent waitHandle;

        public GuideResult(object state)
        {
            this.state = state;
        }

        public object AsyncState
        {
            get { return state; }
        }

        public WaitHandle AsyncWaitHandle
        {
            get
            {
                if (waitHandle == null)
                    waitHandle = new ManualResetEvent(true);
                return waitHandle;
            }
        }

        public bool CompletedSynchronously
        {
            get { return true; }
        }

        public bool IsCompleted
        {
            get { return true; }
        }
    }
}
