/*
 * Pairs SuspendListenerTracking with ResumeListenerTracking so callers can pause tracking.
 */
namespace C1.LiveLinq.Listeners
{
    internal interface IWithDeferredMode
    {
        void SuspendListenerTracking();
        void ResumeListenerTracking();
    }
}
